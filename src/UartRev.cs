/*
 * Assembles serial frames byte by byte and lays frames out for sending. RevOneFrame takes one
 * received byte per call and steps a state machine kept in Header1, Header2, IsUpdate and Cnt,
 * filling Handle, BagLen, Buf and the CRC bytes and returning true when a frame ends. For sending,
 * the fields are set, CalcCrc16ForFrame fills the CRC, and getUartFrame lays out the bytes.
 */
using System;

namespace FirmwareUpgrade
{
    class UartRev
    {
        public byte Header1, Header2, Handle, BagLen, CRC_H, CRC_L;//帧头 数据长度 帧号
        public byte[] Buf;//数据域
        public bool Flag;//接收顺利

        public const byte HEADER1_DEF = 0xaa, HEADER2_DEF = 0x10;
        private int Cnt = 0;
        private bool IsUpdate = false;

        public UartRev()
        {
            InitiComData();
        }

        public void InitiComData()
        {
            // 0xff is none of the accepted first bytes, so the next RevOneFrame call starts a
            // header search.
            Header1 = 0xff;
            Header2 = 0xff;
            Cnt = 0;//计数器
            Flag = false;//标志位 是否接受完成
            IsUpdate = false;
            Buf = new byte[256];
        }

        //全帧数据  
        public uint GetDataLength()
        {
            // Two header bytes, Handle, BagLen, the payload and two CRC bytes: BagLen 10 gives 16.
            return (uint)(BagLen + 6);
        }


        public bool RevOneFrame(byte Da)
        {
            // 79, 69 and 85 equal 0x4f, 0x45 and 0x55, the first bytes paired with 0x4b, 0x52 and
            // 0x50 below; until Header1 holds one of them or 0xaa, each byte becomes the new
            // Header1.
            if (Header1 != HEADER1_DEF
                && Header1 != 79
                && Header1 != 69
                && Header1 != 85)
            {
                if (HEADER1_DEF == Da)
                {
                    IsUpdate = true;
                }
                else
                {
                    Header2 = 255;
                }
                Header1 = Da;
                Cnt = 0;
            }
            else if (IsUpdate)
            {
                // This path reads BagLen before Handle. With BagLen 3, Cnt 2 and 3 fill Buf[0] and
                // Buf[1], Cnt 4 is CRC_H and Cnt 5 CRC_L, which ends the frame; Flag is not set
                // here.
                switch (Cnt)
                {
                    case 0:
                        BagLen = (Da);
                        break;
                    case 1:
                        Handle = (Da);
                        break;
                    default:
                        if (Cnt < BagLen + 1)
                            Buf[Cnt - 2] = (Da);
                        else if (Cnt == (BagLen + 1))
                            CRC_H = (Da);
                        else if (Cnt == (BagLen + 2))
                        {
                            CRC_L = (Da);
                            IsUpdate = false;
                            return true;
                        }
                        break;
                }

                if (Cnt < 0x7fff)
                    Cnt++;
                else
                    IsUpdate = false;
                return false;
            }
            else if (Header2 != 0x4b
                     && Header2 != 0x52
                     && Header2 != 0x50)
            {
                Header2 = Da;

                // A second byte that does not pair with the first sends Header1 back to 0xff,
                // restarting the header search at the next byte.
                if ((Header1 == 0x4f) && (Header2 != 0x4b))
                    Header1 = 0xff;
                if ((Header1 == 0x45) && (Header2 != 0x52))
                    Header1 = 0xff;
                if ((Header1 == 0x55) && (Header2 != 0x50))
                    Header1 = 0xff;
                Cnt = 0;
            }
            else
            {
                // Here Handle comes before BagLen. With BagLen 2, Cnt 2 and 3 fill Buf[0] and
                // Buf[1], Cnt 4 is CRC_H and Cnt 5 CRC_L; headers and Cnt are not reset
                // afterwards, only by InitiComData.
                switch (Cnt)
                {
                    case 0:
                        Handle = (Da);
                        break;
                    case 1:
                        BagLen = (Da);
                        break;
                    default:
                        if (Cnt - 2 < BagLen)
                            Buf[Cnt - 2] = (Da);
                        else if ((Cnt - 2) == BagLen)
                            CRC_H = (Da);
                        else if ((Cnt - 3) == BagLen)
                        {
                            CRC_L = (Da);
                            Console.WriteLine(RevBufToString());
                            Flag = true;
                            return true;
                        }
                        break;
                }

                // Cnt stops at 258, where a frame of the largest BagLen (255) completes.
                if (Cnt < 258)
                    Cnt++;

                return false;
            }

            return false;
        }

        //十六进制字符串转换
        private string ByteToHex(byte ch)
        {
            // X gives upper-case digits without padding, so 0x0A becomes A and then 0A.
            string result = string.Format($"{ch:X}");
            if (result.Length == 1)
                result = "0" + result;
            return result;
        }

        /* 
        *	函数名:CalcCrc16ForFrame //计算数据校验和
        *	功能说明: CalcCrc16ForFrame
        *	说  明:CRC16  多项式码＝0x8005 (x16＋x15＋x2＋1)
        *	返 回 值: 无 (结果写入 CRC_H/CRC_L)
        */
        public void CalcCrc16ForFrame()
        {

            // Covers Header1, Header2, Handle, BagLen and the payload, in that order, but not the
            // CRC bytes; the result overwrites CRC_H and CRC_L.
            var data = new byte[BagLen + 4];
            data[0] = Header1;
            data[1] = Header2;
            data[2] = Handle;
            data[3] = BagLen;
            for (int i = 0; i < BagLen; i++)
            {
                data[i + 4] = Buf[i];
            }
            ushort CRC = Calc_CRC(data, 0, data.Length, 0x8005);
            CRC_H = (byte)(CRC >> 8);
            CRC_L = (byte)(CRC & 0xff);

        }

        public byte[] getUartFrame()
        {
            // Same layout as GetDataLength: 4 header bytes, BagLen payload bytes, then CRC high
            // and low.
            var data = new byte[BagLen + 6];
            data[0] = Header1;
            data[1] = Header2;
            data[2] = Handle;
            data[3] = BagLen;
            var i = 0;
            for (; i < BagLen; i++)
            {
                data[i + 4] = Buf[i];
            }
            data[i + 4] = CRC_H;
            i++;
            data[i + 4] = CRC_L;
            return data;
        }
        //校验函数
        private ushort Calc_CRC(byte[] data, int start, int length, ushort poly)
        {
            // Starts from 0 with no final XOR, most significant bit first: when the top bits of
            // crc and the data byte differ, the shifted crc is XORed with poly, so from 0 a byte
            // 0x80 gives 0x8005 after its first bit.
            ushort crc = 0;
            while (length-- > 0)  //循环调用统计缓冲区内容 
            {
                byte dat = data[start++];
                for (var i = 8; i > 0; i--)
                {
                    bool crcTopBit = (crc & 0x8000) != 0;
                    bool dataTopBit = (dat & 0x80) != 0;
                    if (crcTopBit != dataTopBit)
                        crc = (ushort)((crc << 1) ^ poly);
                    else
                        crc <<= 1;
                    dat <<= 1;
                }
            } return crc;
        }

        public string RevBufToString()
        {
            string s = "";
            s = ByteToHex(Header1);
            s = s + " " + ByteToHex(Header2);
            s = s + " " + ByteToHex(Handle);
            s = s + " " + ByteToHex(BagLen);
            for (int i = 0; i < BagLen; i++)
            {
                s = s + " " + ByteToHex(Buf[i]);
            }
            s = s + " " + ByteToHex(CRC_H);
            s = s + " " + ByteToHex(CRC_L);
            return s;
        }
    }
}
