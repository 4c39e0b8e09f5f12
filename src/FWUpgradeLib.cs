namespace FWUpgradeLib
{
    /// <summary>
    /// Constants shared by the firmware and lift-settings code.
    /// </summary>
    class CONST
    {
        // Marks an unset byte, as FileClass.RECORD_TYPE_UNKNOW does.
        public const int RECORD_TYPE_UNKNOW = 0xFF;
        // Firmware chunk size: a multiple of 4 that keeps SendISPCmd's length byte (len + 5) under 256.
        public const int HANDLE_DOWNLOAD_CONFIG_DEF = 128;
        // AES key of the firmware packages (16 UTF-8 bytes, AES-128).
        public const string DESKeyString = "LiftFWUpgrade-01";
    }

    /// <summary>
    /// Handle bytes of the lift frames (1B 10 handle len ...). Each download handle carries a
    /// block to the device; each upload handle asks for the block of the handle before it.
    /// </summary>
    class UART_CMD
    {
        public const byte HANDLE_DOWNLOAD_BASE_CONF = 0x80;  // liftInfo
        public const byte HANDLE_UPLOAD_BASE_CONF = 0x81;
        public const byte HANDLE_DOWNLOAD_LIFT_CONF = 0x82;  // liftCheckInfo
        public const byte HANDLE_UPLOAD_LIFT_CONF = 0x83;
        public const byte HANDLE_DOWNLOAD_DOD_CONF = 0x84;   // doubOpenDoorInfo
        public const byte HANDLE_UPLOAD_DOD_CONF = 0x85;
        public const byte HANDLE_DOWNLOAD_RCL_CONF = 0x86;   // roomCallLiftInfo
        public const byte HANDLE_UPLOAD_RCL_CONF = 0x87;
        public const byte HANDLE_DOWNLOAD_VRN_CONF = 0x88;   // vRoomNumInfo
        public const byte HANDLE_UPLOAD_VRN_CONF = 0x89;
        public const byte HANDLE_CHECK_VERSION = 0xC1;
    }
}
