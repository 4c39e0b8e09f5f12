using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Encryptor
{
    /// <summary>
    /// Decrypts firmware packages: AES in CBC mode with PKCS7 padding, the key being the UTF-8
    /// bytes of the key string (16, 24 or 32 of them) and the IV its first 16 bytes.
    /// </summary>
    public class AESEncryptor
    {
        /// <summary>
        /// Writes the plain image to targetPath. Returns false, and writes nothing, when the
        /// source is missing or does not decrypt with this key.
        /// </summary>
        public static bool DecryptFile(string sourcePath, string targetPath, string key)
        {
            try
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                using (Aes aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = keyBytes;
                    aes.IV = keyBytes.Take(16).ToArray();
                    byte[] data = File.ReadAllBytes(sourcePath);
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, 0, data.Length);
                        File.WriteAllBytes(targetPath, plain);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("DecryptFile throws exception:" + ex.Message);
                return false;
            }
        }
    }
}
