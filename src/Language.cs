using System.Collections.Generic;
using System.IO;

namespace FirmwareUpgrade
{
    /// <summary>
    /// The texts of the current language, read from lang/NAME.txt (one "key=text" a line).
    /// Chinese is the default.
    /// </summary>
    public class Language
    {
        public const string Chinese = "zh-CN";
        public const string English = "en-US";

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public Language()
        {
            setLanguage(Chinese);
        }

        public void setLanguage(string name)
        {
            texts.Clear();
            foreach (string line in File.ReadAllLines("lang/" + name + ".txt"))
            {
                int pos = line.IndexOf('=');
                if (pos > 0)
                    texts[line.Substring(0, pos)] = line.Substring(pos + 1);
            }
        }

        /// <summary>
        /// The text of key in the current language; the key itself when the file lacks it.
        /// </summary>
        public string look(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// The version of a decrypted firmware image: its last two bytes, major then minor.
        /// </summary>
        public byte[] readBinForVer(string path)
        {
            byte[] bin = File.ReadAllBytes(path);
            return new byte[] { bin[bin.Length - 2], bin[bin.Length - 1] };
        }
    }
}
