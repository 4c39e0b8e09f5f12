namespace FirmwareUpgrade.Properties
{
    /// <summary>
    /// Application settings of the protocol-list upload, read from FirmwareUpgrade.exe.config
    /// (section applicationSettings); the defaults point at an FTP server on this machine.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("127.0.0.1")]
        public string FtpHost
        {
            get { return (string)this["FtpHost"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("2121")]
        public int FtpPort
        {
            get { return (int)this["FtpPort"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("lift")]
        public string FtpUser
        {
            get { return (string)this["FtpUser"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("lift123")]
        public string FtpPassword
        {
            get { return (string)this["FtpPassword"]; }
        }

        /// <summary>
        /// The password that FrmPassword asks for before the protocol list is uploaded.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("123456")]
        public string UploadPassword
        {
            get { return (string)this["UploadPassword"]; }
        }
    }
}
