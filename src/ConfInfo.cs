/*
 * Holds one configuration record: a version string, a protocol number, name and description, and
 * six on/off feature settings, each read and written through a get/set method pair. The string and
 * protocol setters store what they are given unchanged, while the six feature setters turn any
 * nonzero input into 1, so those fields only ever read back as 0 or 1.
 */
namespace FirmwareUpgrade
{
	public class ConfInfo
	{
        /// <summary>
        /// Null until setVersionFunction is called, as are the two protocol strings; every int
        /// field starts at 0.
        /// </summary>
        string strConfVer;

        int iProtocolNum;//ProtocolNumber
        string strProtocolName;//ProtocolName
        string strProtocolDesc;//ProtocolDesc

        int iLiftAddress;
        int iDoubleDoor;
        int iDifferApt;
        int iVirtualApt;
        int iThirdPartyAddr;
        int publicFloorSettings;

		public ConfInfo()
		{

		}

        public string getVersionFunction()
        {
            return strConfVer;
        }
        public void setVersionFunction(string value)
        {
            strConfVer = value;
        }

        public int getProtocolNumFunction()
        {
            return iProtocolNum;
        }
        /// <summary>
        /// No range check: any int, negative included, is stored and returned as given.
        /// </summary>
        public void setProtocolNumFunction(int value)
        {
            iProtocolNum = value;
        }
        public string getProtocolNameFunction()
        {
            return strProtocolName;
        }
        public void setProtocolNameFunction(string value)
        {
            strProtocolName = value;
        }
        public string getProtocolDescFunction()
        {
            return strProtocolDesc;
        }
        public void setProtocolDescFunction(string value)
        {
            strProtocolDesc = value;
        }
        public int getLiftAddressFunction()
        {
            return iLiftAddress;
        }
        /// <summary>
        /// Collapses the input to a flag: 0 stores 0, and any other value, such as 2 or -1, stores
        /// 1.
        /// </summary>
        public void setLiftAddressFunction(int value)
        {
            if (value == 0x00)
                iLiftAddress = 0;
            else
                iLiftAddress = 1;
        }
        /// <summary>
        /// Returns 0 before any set call, and afterwards 0 or 1.
        /// </summary>
        public int getDoubleDoorFunction()
        {
            return iDoubleDoor;
        }
        public void setDoubleDoorFunction(int value)
        {
            if (value == 0x00)
                iDoubleDoor = 0;
            else
                iDoubleDoor = 1;
        }
        public int getDifferAptFunction()
        {
            return iDifferApt;
        }
        public void setDifferAptFunction(int value)
        {
            if (value == 0x00)
                iDifferApt = 0;
            else
                iDifferApt = 1;
        }
        public int getVirtualAptFunction()
        {
            return iVirtualApt;
        }
        public void setVirtualAptFunction(int value)
        {
            if (value == 0x00)
                iVirtualApt = 0;
            else
                iVirtualApt = 1;
        }
        public int getThirdPartyAddrFunction()
        {
            return iThirdPartyAddr;
        }
        public void setThirdPartyAddrFunction(int value)
        {
            if (value == 0x00)
                iThirdPartyAddr = 0;
            else
                iThirdPartyAddr = 1;
        }
        public int getPublicFloorSettingsFunction()
        {
            return publicFloorSettings;
        }
        /// <summary>
        /// Same rule as the other feature setters, so publicFloorSettings holds 0 or 1 after any
        /// call.
        /// </summary>
        public void setPublicFloorSettingsFunction(int value)
        {
            if (value == 0x00)
                publicFloorSettings = 0;
            else
                publicFloorSettings = 1;
        }
	}
}
