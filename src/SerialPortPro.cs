/*
 * Drives a serial link to a device. It builds outgoing frames, guards them with a CRC-16 from
 * Calc_CRC, writes them to Com, and waits for the reply that a background reader thread parses.
 * OpenCom starts ReceiveData, which queues matching replies in Rev; SendLiftCmd then finds them
 * through CheckAck by handle. OpenCom115200 instead starts RevUpdateData, which acknowledges each
 * incoming frame and publishes the last one through RevDa and RevFlag. SendCmd, SendISPCmd,
 * SendStr and EP_Jump poll those two fields. A port must be opened before the senders run, since
 * Com is null until then.
 */
using System;
using System.Collections.Generic; 
using System.IO.Ports;
using System.Threading;
using FWUpgradeLib;

namespace FirmwareUpgrade
{
    class SerialPortPro
    {
        /// <summary>
        /// Null until OpenCom or OpenCom115200 first runs.
        /// </summary>
        public SerialPort Com;
        /// <summary>
        /// Parser used by RevUpdateData. It is reset there after each frame and after a gap of over
        /// 500 ms.
        /// </summary>
        private ComData RevBuf;
        /// <summary>
        /// Last frame completed by RevUpdateData. The senders read its Handle once RevFlag is set.
        /// ReceiveData never updates it.
        /// </summary>
        private ComData RevDa;
        private Thread RevThread;
        private Thread RevUpdateThread;

        private bool ComFlag = false;                    //串口是否打开成功
        /// <summary>
        /// Set by both reader threads when a frame completes. The senders clear it before they
        /// write and again when they consume a frame.
        /// </summary>
        private bool RevFlag = false;                    //串口是否收到数据

        /// <summary>
        /// Copy of the reply that CheckAck last took from Rev.
        /// </summary>
        public UartRev RevLiftBuf;
        public UartRev RevLBufData;
        /// <summary>
        /// Latest frame with handle 0xf0 and first header byte 'U'. The same object is also queued
        /// in Rev.
        /// </summary>
        public UartRev RevDebugData;

        /// <summary>
        /// Parser that ReceiveData reuses across frames. Each finished frame is copied out before
        /// the parser moves on.
        /// </summary>
        private UartRev RevTmp;

        /// <summary>
        /// Loop condition of both reader threads. It is set before a thread starts and cleared by
        /// the close methods.
        /// </summary>
        private bool RevThreadFlag = false;
        /// <summary>
        /// Milliseconds, used by SendCmd and SendISPCmd. SendLiftCmd takes a parameter of the same
        /// name, which hides this one.
        /// </summary>
        public const int WaitAckDly = 10000; // 等一个数据回应几秒钟
        /// <summary>
        /// Replies queued by ReceiveData for CheckAck, oldest first. Both uses here lock the list
        /// itself.
        /// </summary>
        public List<UartRev> Rev = new List<UartRev>();
        /// <summary>
        /// Hex dump of the last frame that SendLiftCmd built, each byte followed by a space.
        /// </summary>
        public string TxStr = "";

        public SerialPortPro()
        {
            RevDa = new ComData();
            RevBuf = new ComData();
            RevBuf.InitiComData();
            RevLiftBuf = new UartRev();
            RevLBufData = new UartRev();
            RevDebugData = new UartRev();
            RevTmp = new UartRev();
            ComFlag = false;
        }

        public string systemDate()
        {
            string strDateTime = "";
            DateTime currentTime = new DateTime();
            currentTime = System.DateTime.Now;
            // No part is zero-padded, so five past nine shows as "9:5".
            strDateTime = currentTime.Year.ToString() + "-" + currentTime.Month.ToString() + "-" + currentTime.Day.ToString() + " " + currentTime.Hour.ToString() + ":" + currentTime.Minute.ToString();
            return strDateTime;
        }

        public bool GetSerialPortOpenFlag()
        {
            return (ComFlag);
        }

        /// <summary>
        /// Any earlier port is closed and its reader thread ended first. On failure it returns
        /// false and leaves ComFlag as it was.
        /// </summary>
        public bool OpenCom(string com, int baudrate)   //有需要限制波特率的话，自己可更改一下
        {
            try
            {
                if (Com!=null) Com.Close();
                // A reader thread of the earlier port would go on reading the new one.
                if (RevThread != null) RevThread.Abort();
                if (RevUpdateThread != null) RevUpdateThread.Abort();
            }
            catch
            {

            }
            try
            {
                Com = new SerialPort(com, baudrate);
                Com.Open();
                // Must be true before Start, or ReceiveData's loop would exit at once.
                RevThreadFlag = true;
                RevThread = new Thread(ReceiveData);
                RevThread.Start();
                ComFlag = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the flag and closes the port, then ends the receive thread with Abort after 200 ms:
        /// under Mono, closing does not wake a ReadByte blocked in that thread.
        /// </summary>
        public void CloseCom()
        {
            try
            { 
                RevThreadFlag = false;
                if (Com!=null) Com.Close();
                ComFlag = false;
                Thread.Sleep(200);
                RevThread.Abort();
            }
            catch (Exception ex)
            {
                Console.WriteLine("CloseCom throws exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Same as OpenCom, but starts RevUpdateData, so replies reach RevDa and RevFlag instead of
        /// the Rev queue.
        /// </summary>
        public bool OpenCom115200(string com, int baudrate)   //有需要限制波特率的话，自己可更改一下
        {
            try
            {
                if (Com != null) Com.Close();
                // A reader thread of the earlier port would go on reading the new one.
                if (RevThread != null) RevThread.Abort();
                if (RevUpdateThread != null) RevUpdateThread.Abort();
            }
            catch
            {

            }
            try
            {
                Com = new SerialPort(com, baudrate);
                Com.Open();
                RevThreadFlag = true;
                RevUpdateThread = new Thread(RevUpdateData);
                RevUpdateThread.Start();
                ComFlag = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void CloseCom115200()
        {
            try
            {
                RevThreadFlag = false;
                if (Com != null) Com.Close();
                ComFlag = false;
                Thread.Sleep(200);
                // If no update thread was ever started, the NullReferenceException here is caught
                // and logged after the port is already closed.
                RevUpdateThread.Abort();
            }
            catch (Exception ex)
            {
                Console.WriteLine("CloseCom115200 throws exception:" + ex.Message);
            }
        }
        //CRC校验
        public ushort Calc_CRC(byte[] data, int start, int length, ushort poly)
        {
            // A CRC-16 processed most significant bit first, from an initial value of 0, with no
            // final XOR. For each bit, it compares the CRC's top bit with the data bit; when they
            // differ, it shifts and XORs in poly. For example, from crc 0 the data byte 0x80 makes
            // the first step 0x8005. The ushort cast drops the bit shifted past 16. Every caller
            // here passes 0x8005.
            ushort crc = 0;
            while (length-- > 0)
            {
                byte da = data[start++];
                for (int i = 0; i < 8; i++)
                {
                    bool j = (crc & 0x8000) != 0;
                    bool k = (da & 0x80) != 0;
                    if ((j) != (k)) crc = (ushort)((crc << 1) ^ (poly));
                    else crc <<= 1;
                    da <<= 1;
                }
            }
            return crc;
        }

        public bool IsNumberic(string oText)
        {
            try
            {
                // A null string converts to 0 without throwing, so it counts as numeric. A decimal
                // point, or a value outside int range, throws and returns false.
                int value = Convert.ToInt32(oText);
                return true;
            }
            catch
            {
                return false;
            }
        } 

        /// <summary>
        /// Builds an acknowledgment frame: handle 0x80, the received command as its data byte, then
        /// a zero byte, so BagLen 3 covers all three. RevUpdateData sends it for each frame whose
        /// handle is not 0x80.
        /// </summary>
        private void SendAck(byte Cmd)
        {
            byte[] da = new byte[7];
            da[0] = 0xaa;
            da[1] = 3;                      //包长度
            da[2] = 0x80;                   //HANDLE
            da[3] = Cmd;                    //
            // The CRC spans indices 1 to 4, from the length byte through this zero, and leaves the
            // 0xaa header out.
            da[4] = 0;                      //CRC
            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            da[5] = (byte)(crc >> 8);
            da[6] = (byte)(crc & 0xFF);
            Com.Write(da, 0, da.Length);
        }

        /// <summary>
        /// Sends a frame with header 0x1b 0x10, then Handle, the data length and Da. It then waits
        /// up to WaitAckDly ms for CheckAck to find a reply with the same handle in Rev. Only
        /// ReceiveData fills that queue, so the port must be opened with OpenCom. True means a
        /// reply arrived, which may be an 'E' 'R' one; the caller reads RevLiftBuf to tell.
        /// </summary>
        public Boolean SendLiftCmd(byte Handle, byte[] Da, long WaitAckDly,out byte[] sendedByte)
        {
            int len = Da.Length;

            Console.WriteLine("SendLiftCmd>start data_len={0}", len);

            int i;
            byte[] da = new byte[len + 6];
            //添加包头
            da[0] = 0x1b;
            da[1] = 0x10;
            da[2] = Handle;
            // Da must hold at most 255 bytes to fit this byte.
            da[3] = (byte)len;
            for (i = 0; i < len; i++)
            {
                da[i + 4] = Da[i];
            }
            //添加CRC
            ushort crc = Calc_CRC(da, 0, (len + 4), 0x8005);
            // Unlike the 0xaa frames, this CRC starts at index 0 and so covers both header bytes.
            // After the copy loop, i equals len, so the CRC goes at len + 4 and len + 5. With 2
            // data bytes, that is 6 and 7 of an 8-byte frame.
            i += 4;
            da[i++] = (byte)(crc >> 8);
            da[i] = (byte)(crc & 0xFF);
            RevFlag = false;
            TxStr = "";
            for (i = 0; i < da.Length; i++)
            {
                TxStr += (ByteToHex(da[i]) + " ");
            }
            string strTxStr = "";
            for (int j = 0; j < da.Length; j++)
            {
                strTxStr += " " + ByteToHex(da[j]);
            }
            Console.WriteLine("发送：" + strTxStr);
            Com.Write(da, 0, da.Length);
            // Set before waiting, so the caller gets the frame even on a timeout.
            sendedByte = da;
            long t;
            // SystemTimeMS counts on past midnight, so the elapsed time holds across it.
            t = SystemTimeMS();
            //等一个超时时间
            do
            {
                // CheckAck sleeps 100 ms per call, so the queue is scanned about ten times a
                // second.
                if (CheckAck(Handle)==true)
                {
                    return (true);
                }
            } while ((SystemTimeMS() - t) < WaitAckDly);
            Console.WriteLine("SendLiftCmd>end");
            return false;
        }
        /// <summary>
        /// Takes the oldest queued reply whose header bytes are 'O' 'K', 'U' 'P' or 'E' 'R' and
        /// whose handle matches. It copies that reply, with its first BagLen data bytes, into a new
        /// RevLiftBuf and removes it from Rev. Entries with another handle or header stay queued
        /// for later calls.
        /// </summary>
        private bool CheckAck(int Handle)
        {
            int i=0;
            Thread.Sleep(100);
            //在接收的命令队列找到相应命令应答
            // The receive thread adds to Rev meanwhile, so the scan holds its lock.
            lock (Rev)
            for(i=0; i<Rev.Count; i++)
            {
                Console.WriteLine("CheckAck>start h1={0}; h2={1}", Rev[i].Header1, Rev[i].Header2);
                if (Rev[i].Header1 == 'O' && Rev[i].Header2 == 'K')
                {
                    if (Rev[i].Handle == Handle)
                    {
                        //保存应答信息
                        RevLiftBuf = new UartRev();
                        RevLiftBuf.Header1 = Rev[i].Header1;
                        RevLiftBuf.Header2 = Rev[i].Header2;
                        RevLiftBuf.CRC_H = Rev[i].CRC_H;
                        RevLiftBuf.CRC_L = Rev[i].CRC_L;
                        RevLiftBuf.BagLen = Rev[i].BagLen;
                        RevLiftBuf.Handle = Rev[i].Handle;
                        RevLiftBuf.Flag = Rev[i].Flag;
                        for (int j = 0; j < Rev[i].BagLen; j++)
                        {
                            RevLiftBuf.Buf[j] = Rev[i].Buf[j];
                        }
                        //移除应答消息
                        Rev.RemoveAt(i);
                        Console.WriteLine("Down checkAck is OK.");
                        return (true);
                    }
                }
                else if (Rev[i].Header1 == 'U' && Rev[i].Header2 == 'P')
                {
                    if (Rev[i].Handle == Handle)
                    {
                        //保存应答信息
                        RevLiftBuf = new UartRev();
                        RevLiftBuf.Header1 = Rev[i].Header1;
                        RevLiftBuf.Header2 = Rev[i].Header2;
                        RevLiftBuf.CRC_H = Rev[i].CRC_H;
                        RevLiftBuf.CRC_L = Rev[i].CRC_L;
                        RevLiftBuf.BagLen = Rev[i].BagLen;
                        RevLiftBuf.Handle = Rev[i].Handle;
                        RevLiftBuf.Flag = Rev[i].Flag;
                        for (int j = 0; j < Rev[i].BagLen; j++)
                        {
                            RevLiftBuf.Buf[j] = Rev[i].Buf[j];
                        }
                        //移除应答消息
                        Rev.RemoveAt(i);
                        Console.WriteLine("upload checkAck is OK.");
                        return (true);
                    } 
                }
                else if (Rev[i].Header1 == 'E' && Rev[i].Header2 == 'R')
                {
                    if (Rev[i].Handle == Handle)
                    {
                        //保存应答信息
                        RevLiftBuf = new UartRev();
                        RevLiftBuf.Header1 = Rev[i].Header1;
                        RevLiftBuf.Header2 = Rev[i].Header2;
                        RevLiftBuf.CRC_H = Rev[i].CRC_H;
                        RevLiftBuf.CRC_L = Rev[i].CRC_L;
                        RevLiftBuf.BagLen = Rev[i].BagLen;
                        RevLiftBuf.Handle = Rev[i].Handle;
                        RevLiftBuf.Flag = Rev[i].Flag;
                        for (int j = 0; j < Rev[i].BagLen; j++)
                        {
                            RevLiftBuf.Buf[j] = Rev[i].Buf[j];
                        }
                        //移除应答消息
                        Rev.RemoveAt(i);
                        Console.WriteLine("CheckAck is ER.");
                        return (true);
                    }
                }
            }
            Console.WriteLine("CheckAck is Error.");
            return false;
        }

        //发送一个命令
        public bool SendCmd(byte Cmd, byte[] Data)
        {
            // The frame is 0xaa, length, Cmd, Data, CRC high, CRC low. The length byte counts Cmd
            // plus Data, so Data may hold at most 254 bytes. With 2 data bytes the length is 3,
            // the CRC covers indices 1 to 4, and it lands at 5 and 6.
            byte[] da = new byte[Data.Length + 5];
            //添加包头
            da[0] = ComData.HEADER1_DEF;
            da[1] = (byte)(Data.Length + 1);
            da[2] = Cmd;
            //添加包的其余内容
            System.Array.Copy(Data, 0, da, 3, Data.Length);
            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            int num = Data.Length + 3;
            da[num++] = (byte)(crc >> 8);
            da[num] = (byte)(crc & 0xFF);


            // Cleared before the write, so a frame flagged earlier isn't taken as this reply.
            RevFlag = false;
            Com.Write(da, 0, da.Length);
            long t;
            t = SystemTimeMS();
            //等一个超时时间
            do
            {
                Thread.Sleep(1);
                // A frame with another handle is consumed and the wait goes on. RevDa is updated
                // only by RevUpdateData, so the handle checked here comes from that thread.
                if (RevFlag == true)
                {
                    RevFlag = false;
                    if (RevDa.Handle == 0x80)
                    {
                        return (true);
                    }
                }
            } while ((SystemTimeMS() - t) < WaitAckDly);

            return false;
        }
        //发送一个ISP命令
        public bool SendISPCmd(byte Cmd, uint Addr, byte[] Data)
        {
            int len = Data.Length;
            int i;
            byte[] da = new byte[len + 9];
            //添加包头
            da[0] = ComData.HEADER1_DEF;
            // Counts Cmd, the four address bytes and Data, so Data may hold at most 250 bytes.
            da[1] = (byte)(len + 5);
            da[2] = Cmd;
            // Addr goes out big-endian: 0x12345678 puts 0x12, 0x34, 0x56 and 0x78 in da[3] to
            // da[6].
            da[3] = (byte)(Addr / 0x1000000);
            Addr %= 0x1000000;
            da[4] = (byte)(Addr / 0x010000);
            Addr %= 0x010000;
            da[5] = (byte)(Addr / 0x100);
            Addr %= 0x100;
            da[6] = (byte)Addr;

            for (i = 0; i < Data.Length; i++)
            {
                da[i + 7] = Data[i];
            }
            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            // After the copy loop, i equals len, so the CRC fills len + 7 and len + 8, the last
            // two bytes.
            i += 7;
            da[i++] = (byte)(crc >> 8);
            da[i] = (byte)(crc & 0xFF);
            RevFlag = false;
            Com.Write(da, 0, da.Length);
            long t;
            t = SystemTimeMS();
            //等一个超时时间
            do
            {
                Thread.Sleep(1);
                if (RevFlag == true)
                {
                    RevFlag = false;
                    if (RevDa.Handle == 0x80)
                    {
                        return (true);
                    }
                }
            } while ((SystemTimeMS() - t) < WaitAckDly);

            return false;
        }

        public bool EP_Jump()
        {
            // Writes a fixed 14-byte frame whose last two bytes are stored as given. It then waits
            // for a frame with handle 0x12.
            byte[] da = new byte[14];
            //添加包头
            da[0] = 0xaa;
            da[1] = 0xbb;
            da[2] = 0xcc;
            da[3] = 0xdd;
            da[4] = 0x00;
            da[5] = 0x00;
            da[6] = 0x00;
            da[7] = 0x00;
            da[8] = 65;
            da[9] = 0x00;
            da[10] = 0x00;
            da[11] = 0x00;
            //添加CRC
            da[12] = 0x3b;
            da[13] = 0x83;

            // RevFlag is left as it is before this write, so a frame flagged earlier is examined
            // on the first pass.
            Com.Write(da, 0, da.Length);
            long t;
            t = SystemTimeMS();
            //等一个超时时间
            do
            {
                Thread.Sleep(1);
                if (RevFlag == true)
                {
                    RevFlag = false;
                    if (RevDa.Handle == 0x12)
                    {
                        return (true);
                    }
                    // Any other frame restarts the 10 s window, so the wait only times out after
                    // 10 s with no frame at all.
                    t = SystemTimeMS();
                }
            } while ((SystemTimeMS() - t) <10000);

            return false;
        }


        /// <summary>
        /// Uses the same framing as SendCmd, with the string's characters as data, each cast to its
        /// low 8 bits. It writes and returns without waiting for a reply.
        /// </summary>
        public void SendStr(byte Cmd,string CmdStr)
        {
            char[] Data;
            int len;
            int i;
            Data = CmdStr.ToCharArray();
            len = Data.Length;
            byte[] da = new byte[len+5];
            //添加包头
            da[0] = ComData.HEADER1_DEF;
            // The string may hold at most 254 characters.
            da[1] = (byte)(len + 1);
            da[2] = Cmd;
            byte chk = ((byte)(da[1] ^ Cmd));

            byte chara;
            // 添加包的其余内容
            for (i = 0; i < len; i++)
            {
                chara = (byte)Data[i];
                da[i + 3] = chara;
                chk =(byte) (chk ^ chara);
            } 
            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            da[len + 3] = (byte)(crc >> 8);
            da[len + 4] = (byte)(crc & 0xFF);
            RevFlag = false;
            Com.Write(da, 0, da.Length);
            return;
        }

        /// <summary>
        /// Sends Cmd with one zero data byte, so the length byte is 2. It returns true on the first
        /// frame flagged within 10 s, whatever that frame's handle.
        /// </summary>
        public bool SendCmd(byte Cmd)
        {
            byte[] da = new byte[6];
            //添加包头
            da[0] = ComData.HEADER1_DEF;
            da[1] = 2;
            da[2] = Cmd;
            da[3] = 0;

            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            da[4] = (byte)(crc >> 8);
            da[5] = (byte)(crc & 0xFF);

            RevFlag = false;
            Com.Write(da, 0, da.Length);
            long t;
            t = SystemTimeMS();
            //等一个超时时间
            do
            {
                Thread.Sleep(1);
                if (RevFlag == true)
                {
                    RevFlag = false;
                    return (true);
                }
            } while ((SystemTimeMS() - t) < 10000);

            return false;
        }
        //发送一个包含头信息的内容
        public bool SendStr(string CmdStr)
        {
            char[] Data;
            int len;
            int i;
            len = CmdStr.Length;
            if (len == 0) return true;  //如果字符串为空，直接返回
            Data = CmdStr.ToCharArray();
            byte[] da = new byte[len + 4];
            //添加包头
            da[0] = ComData.HEADER1_DEF;
            // At most 255 characters fit this byte.
            da[1] = (byte)len;
            //取得 包的其余内容
            for (i = 0; i < len; i++)
            {
                da[i + 2] = (byte)Data[i];
            }
            //添加CRC
            ushort crc = Calc_CRC(da, 1, da[1] + 1, 0x8005);
            da[len + 2] = (byte)(crc >> 8);
            da[len + 3] = (byte)(crc & 0xFF);

            RevFlag = false;
            Com.Write(da, 0, da.Length);
            // ":00000001FF" is the Intel HEX end-of-file record.
            if (CmdStr.Equals(":00000001FF")) return true;  //结束命令无应答信号
             
            long t;
            t = SystemTimeMS();  
            //等一个超时时间
            do
            {
                Thread.Sleep(1);
                if (RevFlag == true)
                {
                    RevFlag = false;
                    // As in SendCmd, only a reply with handle 0x80 ends the wait early.
                    if (RevDa.Handle == 0x80)
                    {
                        return (true);
                    }
                }
            } while ((SystemTimeMS() - t) < 10000);

            return false;
        }

        public void SendComData(ComData Cmd)
        {
            uint len = Cmd.GetComDataLength();
            byte[] Da = new byte[len];
        }


        /// <summary>
        /// "{0:X}" gives uppercase hex without padding, so the leading zero is added here: 0x0A
        /// becomes "0A".
        /// </summary>
        public string ByteToHex(byte ch)
        {
            string wkStr = string.Format("{0:X}", ch);
            if (wkStr.Length == 1) wkStr = "0" + wkStr;
            return (wkStr);
        }

        public long SystemTimeMS()
        {
            long x=0;

            DateTime currentTime = new DateTime();
            currentTime = System.DateTime.Now;
            // Milliseconds of local time: those since midnight plus the day's start.
            x = currentTime.Hour * 60;
            x = (x + currentTime.Minute) * 60;
            x = (x + currentTime.Second) * 1000;
            x += currentTime.Millisecond;
            x += currentTime.Date.Ticks / TimeSpan.TicksPerMillisecond;

            return (x);

        }

        /// <summary>
        /// Reader loop started by OpenCom. It feeds each byte to RevTmp. When RevTmp.RevOneFrame
        /// reports a frame, it copies qualifying replies into Rev, resets RevTmp and sets RevFlag.
        /// It never touches RevDa.
        /// </summary>
        public void ReceiveData()
        {
            byte da;
            long revGapTime = 0;
            // Exceptions other than IOException are swallowed and reading goes on. An Abort still
            // ends the thread, since ThreadAbortException is raised again at the end of the catch.
            while (RevThreadFlag)
            {
                try
                {
                    revGapTime = SystemTimeMS();
                    // ReadByte blocks until a byte arrives; a blocked read is ended by CloseCom's
                    // Abort. A port that is gone (-1, or an IOException below) ends the loop.
                    int rev = Com.ReadByte();
                    if (rev < 0) break;
                    da = (byte)rev;
                    if (RevTmp.RevOneFrame(da))
                    {
                        Console.WriteLine("ReceiveData："+ 
                            RevTmp.Handle.ToString() + "—" +
                            RevTmp.Header1.ToString() + "—" +
                            RevTmp.Header2.ToString());
                        // Only these reply handles are queued for CheckAck, and only when they
                        // begin with 'O', 'U' or 'E'. Other complete frames are discarded, though
                        // they still set RevFlag.
                        if ((RevTmp.Handle >= UART_CMD.HANDLE_DOWNLOAD_BASE_CONF && RevTmp.Handle <= UART_CMD.HANDLE_UPLOAD_VRN_CONF) ||
                             RevTmp.Handle == UART_CMD.HANDLE_CHECK_VERSION ||
                             RevTmp.Handle == 0x50)       //03 80
                        {
                            if (RevTmp.Header1 == 'O' || RevTmp.Header1 == 'U' || RevTmp.Header1 == 'E')
                            {
                                // A new object is made per frame, because RevTmp is reused for the
                                // next frame.
                                RevLBufData = new UartRev();
                                RevLBufData.Header1 = RevTmp.Header1;
                                RevLBufData.Header2 = RevTmp.Header2;
                                RevLBufData.CRC_H = RevTmp.CRC_H;
                                RevLBufData.CRC_L = RevTmp.CRC_L;
                                RevLBufData.BagLen = RevTmp.BagLen;
                                RevLBufData.Handle = RevTmp.Handle;
                                RevLBufData.Flag = RevTmp.Flag;
                                for (int j = 0; j < RevTmp.BagLen; j++)
                                {
                                    RevLBufData.Buf[j] = RevTmp.Buf[j];
                                }
                                lock (Rev)
                                {
                                    // Past 100 entries the oldest is dropped first, so the queue
                                    // holds at most 101. At 101 it drops to 100 and goes back to
                                    // 101.
                                    if (Rev.Count > 100) Rev.RemoveAt(0);
                                    Rev.Add(RevLBufData);
                                }
                            }
                        }
                        if (RevTmp.Handle == 0xf0)
                        {
                            if (RevTmp.Header1 == 'U')
                            {
                                RevDebugData = new UartRev();
                                RevDebugData.Header1 = RevTmp.Header1;
                                RevDebugData.Header2 = RevTmp.Header2;
                                RevDebugData.CRC_H = RevTmp.CRC_H;
                                RevDebugData.CRC_L = RevTmp.CRC_L;
                                RevDebugData.BagLen = RevTmp.BagLen;
                                RevDebugData.Handle = RevTmp.Handle;
                                RevDebugData.Flag = RevTmp.Flag;
                                for (int j = 0; j < RevTmp.BagLen; j++)
                                {
                                    RevDebugData.Buf[j] = RevTmp.Buf[j];
                                }
                                lock (Rev)
                                {
                                    if (Rev.Count > 100) Rev.RemoveAt(0);
                                    Rev.Add(RevDebugData);
                                }
                            }
                        }
                        RevTmp.InitiComData();
                        RevFlag = true;
                    }
                    else
                    {

                    }
                }
                catch (System.IO.IOException)
                {
                    break;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Reader loop started by OpenCom115200. It parses bytes with RevBuf and acknowledges each
        /// finished frame that isn't itself an ack. It then publishes the frame through RevDa and
        /// sets RevFlag for the waiting sender.
        /// </summary>
        public void RevUpdateData()
        {
            byte da=0;
            long revGapTime = 0;
            while (RevThreadFlag)
            {
                try
                {
                    revGapTime = SystemTimeMS();
                    // A port that is gone (-1, or an IOException below) ends the loop.
                    int rev = Com.ReadByte();
                    if (rev < 0) break;
                    da = (byte)rev;

                    Console.WriteLine("RevUpdateData：" + da.ToString()) ;

                    // revGapTime is read before ReadByte blocks, so this measures the quiet time
                    // before the byte arrived. After more than 500 ms, a half-built frame is
                    // dropped and the byte is checked afresh as a possible 0xaa header.
                    if (SystemTimeMS() - revGapTime>500)
                    {
                        RevBuf.InitiComData();
                    }
                    if (RevBuf.RevOneFrame(da))
                    {
                        // RevDa points to the same object as RevBuf. The reset below replaces Buf
                        // but leaves Handle, so the waiting senders still see this frame's
                        // command.
                        RevDa = RevBuf;
                        if (RevDa.Handle != 0x80)
                        {
                            // Frames with handle 0x80 are acknowledgments and get none back.
                            SendAck(RevDa.Handle);
                        }
                        RevBuf.InitiComData();
                        RevFlag = true;
                    }
                }
                catch (System.IO.IOException)
                {
                    break;
                }
                catch
                {

                }
            }
        }

    }
}
