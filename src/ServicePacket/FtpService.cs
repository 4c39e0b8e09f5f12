using System.IO;
using FluentFTP;
using FirmwareUpgrade.Properties;

namespace FirmwareUpgrade.ServicePacket
{
    /// <summary>
    /// Uploads a file to the FTP server named in the settings (FtpHost, FtpPort, FtpUser,
    /// FtpPassword), into the server's start folder under the file's own name.
    /// </summary>
    class FtpService
    {
        /// <summary>
        /// Throws when the server can't be reached or refuses the file.
        /// </summary>
        public static void UploadFile(string localPath)
        {
            // The program names its files with backslashes; FluentFTP opens them as given.
            string path = localPath.Replace('\\', Path.DirectorySeparatorChar);
            Settings settings = Settings.Default;
            using (FtpClient client = new FtpClient(settings.FtpHost, settings.FtpUser, settings.FtpPassword, settings.FtpPort))
            {
                client.Connect();
                FtpStatus status = client.UploadFile(path, Path.GetFileName(path));
                if (status != FtpStatus.Success)
                    throw new IOException("FTP upload of " + path + " returned " + status);
            }
        }
    }
}
