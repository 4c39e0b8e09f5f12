/*
 * Parses one Intel HEX text record into public fields. A caller calls newHexFileLine per line on
 * one instance, then checks RecType to decide whether to read Buf and OffsetAddr or ExtLinearAddr.
 * Buf, RecLen and DataStr keep earlier values when a line lacks the leading colon.
 */
using System;

namespace FirmwareUpgrade
{
    class HexFileLine
    {
        public const int RECORD_TYPE_UNKNOW           = 0xFF;
        public const int RECORD_TYPE_DATA             = 0x00;
        public const int RECORD_TYPE_EOF              = 0x01;
        public const int RECORD_TYPE_EXTSEGMENT       = 0x02;
        public const int RECORD_TYPE_STASEGMENT       = 0x03;
        public const int RECORD_TYPE_EXTLINEARADDR    = 0x04;
        public const int RECORD_TYPE_STALINEARREC     = 0x05;

        public int      RecType;
        public int      RecLen;
        public int      ExtLinearAddr;
        public int      OffsetAddr;
        public byte[]   Buf;
        public string   DataStr;

        #region Constructor

        public HexFileLine() { }

        #endregion

        public void newHexFileLine(String Line)
        {
            // Reset first so a line without a colon reads as an unknown type with zero addresses.
            RecType         = HexFileLine.RECORD_TYPE_UNKNOW;
            ExtLinearAddr   = 0;
            OffsetAddr      = 0;

            if (Line.StartsWith(":"))
            {
                // Intel HEX layout: characters 1–2 give the byte count, 3–6 the address, 7–8 the
                // type, and data starts at 9.
                RecLen      = Convert.ToInt32(Line.Substring(1, 2), 16);
                RecType     = Convert.ToInt32(Line.Substring(7, 2), 16);
                DataStr     = Line.Substring(9, RecLen * 2);

                switch (RecType)
                {
                    case RECORD_TYPE_DATA:
                        Buf = new byte[RecLen];
                        string _bytStr;
                        for (int _i = 0; _i < RecLen; _i++)
                        {
                            _bytStr = DataStr.Substring(_i * 2, 2);
                            Buf[_i] = Convert.ToByte(_bytStr, 16);
                        }
                        OffsetAddr = Convert.ToInt32(Line.Substring(3, 4), 16);
                        break;

                    case RECORD_TYPE_EXTLINEARADDR:
                        ExtLinearAddr = Convert.ToInt32(Line.Substring(9, 4), 16);
                        // Shifts the 16-bit upper address into bits 16–31, e.g. ":0200000408007A"
                        // gives 0x0800 * 65536 = 0x08000000.
                        ExtLinearAddr *= 65536;
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
