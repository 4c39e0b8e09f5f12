/*
 * Parses incoming frames one byte at a time. RevOneFrame skips bytes until it sees 0xaa. It then
 * stores the length, handle, data and two CRC bytes, and returns true on the last byte.
 * SerialPortPro calls it for each received byte. After a frame completes, InitiComData must run
 * before the next byte. Otherwise Cnt stays at BagLen + 2, and every further byte would overwrite
 * CRC_L and be reported as another complete frame.
 */
namespace FirmwareUpgrade
{
    class ComData
    {
        //帧头定义
        public const byte HEADER1_DEF = 0xaa;  // 帧头第一个字节
        public const byte HEADER2_DEF = 0x10;  // 帧头第二个字节

        public byte Header1=0xff;             // 帧头第一个字节
        /// <summary>
        /// RevOneFrame never sets Header2, so it stays 0xff.
        /// </summary>
        public byte Header2=0xff;             // 帧头第二个字节
        public byte Handle;                 // 命令命令
        public byte BagLen;                 //包的长度
        public byte[] Buf;                  // 数据缓冲区
        public byte CRC_H;                  // CRC校验字高位
        public byte CRC_L;                  // CRC校验字低位
        public bool Flag;                   // 接收到的数据是否有效
        int Cnt;                            // 收到数据计数

        public ComData()
        {
            InitiComData();
        }

        public void InitiComData()
        {
            Header1 = 0xff;
            Header2 = 0xff;
            Cnt = 0;
            Flag = false;
            // A fresh array is allocated each time, so anyone still holding the old Buf keeps the
            // previous frame's bytes.
            Buf = new byte[1024];
        }

        public uint GetComDataLength()
        {
            return (uint)(BagLen + 5);
        }

        public bool RevOneFrame(byte Da)
        {
            if (Header1 != HEADER1_DEF)
            {
                //查找到包头的第一个字节
                if (HEADER1_DEF == Da)
                {
                    //第一个包头字节匹配成功
                    Header1 = Da;
                    //重新记录包位置
                    Cnt = 0;
                }
            }
            else
            {
                switch (Cnt)
                {
                    case 0:
                        BagLen = Da;
                        break;
                    case 1:
                        Handle = Da;
                        break;
                    default:
                        // BagLen counts the handle plus the data bytes. With BagLen 3, Cnt 2 and 3
                        // fill Buf[0] and Buf[1], Cnt 4 is CRC_H and Cnt 5 is CRC_L. With BagLen 1
                        // the frame carries a handle and no data.
                        if (Cnt < (BagLen + 1))
                        {
                            Buf[Cnt - 2] = Da;
                        }
                        else if (Cnt == (BagLen + 1))
                        {
                            CRC_H = Da;
                        }
                        else if (Cnt == (BagLen + 2))
                        {
                            CRC_L = Da;
                            return true;
                        }
                        break;
                }
                if (Cnt < 0x7fff) Cnt++;
            }
            return false;
        }

    }
}
