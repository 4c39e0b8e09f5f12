/*
 * Moves text and bytes between files and the tool's rich text boxes, and reads Intel-style hex
 * records while rewriting runs of data records as longer lines. ReadHexFile feeds each line to one
 * shared HexFileLine instance and reads back its record type, length, offset and data. The raw
 * file goes into the first box and the merged listing into the second. The merging state lives in
 * locals, so each call starts a fresh run. The readers catch only IOException, report it to the
 * console and leave the boxes filled as far as they got.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FirmwareUpgrade
{
    class FileClass
    {
        /// <summary>
        /// Record type codes as carried in the type field of each hex line. RECORD_TYPE_UNKNOW
        /// serves only as the starting value of the previous-type tracker in ReadHexFile.
        /// </summary>
        public const int RECORD_TYPE_UNKNOW = 0xFF;
        public const int RECORD_TYPE_DATA = 0x00;
        public const int RECORD_TYPE_EOF = 0x01;
        public const int RECORD_TYPE_EXTSEGMENT = 0x02;
        public const int RECORD_TYPE_STASEGMENT = 0x03;
        public const int RECORD_TYPE_EXTLINEARADDR = 0x04;
        public const int RECORD_TYPE_STALINEARREC = 0x05;
        
        public void WriteTxtFile(string Filename, RichTextBox TextBox)
        {
            try
            {
                // FileMode.Create replaces any existing file, and each entry of Lines is written
                // followed by a line break.
                FileStream waf = new FileStream(Filename, FileMode.Create);
                StreamWriter swf = new StreamWriter(waf);
                foreach (string line in TextBox.Lines)
                {
                   swf.WriteLine(line);
                }
                swf.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine("WriteTxtFile throws exception:" + e.Message);
            } 
        }

        public void ReadTxtFile(string Filename, RichTextBox TextBox)
        {
            try
            {
                string LineStr;
                FileStream raf = new FileStream(Filename, FileMode.Open);
                StreamReader srf = new StreamReader(raf);
                LineStr = srf.ReadLine();
                TextBox.Clear();
                while (LineStr != null)
                {
                    // Every line, the last one included, gets CRLF appended, so the box ends with
                    // a trailing line break.
                    TextBox.Text = TextBox.Text + LineStr + "\r\n";
                    LineStr = srf.ReadLine();
                }
                srf.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine("ReadTxtFile throws exception:" + e.Message);
            } 
        }

        public byte[] ReadBinFile(string Filename)
        {
            try
            {
                FileStream rf = new FileStream(Filename, FileMode.Open);
                BinaryReader br = new BinaryReader(rf);
                // The whole file is read in one call, with the length cast to int. An IOException
                // yields null, so callers must check the result.
                byte[]  rbytes = br.ReadBytes((int)rf.Length);             
                br.Close();
                return rbytes;
            }
            catch (IOException e)
            {
                Console.WriteLine("ReadBinFile throws exception:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// One parser instance is shared by every ReadHexFile call and refilled per line, so only
        /// the fields of the current line are meaningful.
        /// </summary>
        HexFileLine mHexFileLine = new HexFileLine();
  
        public void  ReadHexFile(string Filename, RichTextBox TextBox1, RichTextBox TextBox2)
        {
            string LineStr;
            int RecType;
            int lenCountter;
            // lenCountter is the byte total of the run being merged, with 0 meaning no run, and
            // str holds its text. Lastoffset and Lastcounter are the offset and length of the
            // run's last record, and RecType is the previous line's type.
            int Lastcounter = 0, Lastoffset = 0;
    
            try
            {
                FileStream rf = new FileStream(Filename, FileMode.Open);
                StreamReader sr = new StreamReader(rf);
                LineStr = sr.ReadLine();
                TextBox1.Clear();
                TextBox2.Clear();
                lenCountter = 0;
                string str="",countstr="";
                RecType = RECORD_TYPE_UNKNOW;
                while(LineStr != null)
                {
                    mHexFileLine.newHexFileLine(LineStr);
                    switch(mHexFileLine.RecType)
                    {
                        case RECORD_TYPE_EOF:
                            // A pending run is written out first, as for any other non-data record.
                            if (lenCountter > 0)
                                goto default;
                            TextBox2.Text = TextBox2.Text + LineStr + "\r\n";
                            break;
                        case RECORD_TYPE_DATA:
                            if(lenCountter == 0)
                            {
                                // Skips the colon and the two length digits, keeping the address,
                                // type and RecLen data bytes as hex. That is 4 + 2 + 2*RecLen
                                // characters, so the run text stops after the last data byte.
                                str = LineStr.Substring(3, mHexFileLine.RecLen * 2 + 6);
                                Lastcounter = lenCountter = mHexFileLine.RecLen;
                                Lastoffset = mHexFileLine.OffsetAddr;
                            }
                            else
                            {
                                // A new run starts when merging would pass 124 bytes or when the
                                // record does not begin where the last one ended. Example: after
                                // 16 bytes at offset 0x0010, a record at 0x0020 continues the run,
                                // while one at 0x0030 closes it. The 124 limit keeps the count
                                // within two hex digits.
                                if (lenCountter + mHexFileLine.RecLen > 124 || (Lastoffset + Lastcounter != mHexFileLine.OffsetAddr))
                                {
                                    // The count is written as two uppercase hex digits: 5 becomes
                                    // "05" and 32 becomes "20".
                                    countstr = string.Format("{0:X}", lenCountter);
                                    if (countstr.Length == 1)
                                        countstr = "0" + countstr;

                                    TextBox2.Text = TextBox2.Text + ":" + countstr + str + "\r\n";

                                    str = LineStr.Substring(3, mHexFileLine.RecLen * 2 + 6);
                                    Lastcounter = lenCountter = mHexFileLine.RecLen;
                                    Lastoffset = mHexFileLine.OffsetAddr;
                                }
                                else
                                {
                                    lenCountter += mHexFileLine.RecLen;
                                    Lastcounter = mHexFileLine.RecLen;
                                    // Only the data part is appended, since the run keeps the
                                    // first record's address and type.
                                    str = str + mHexFileLine.DataStr;
                                    Lastoffset = mHexFileLine.OffsetAddr;
                                }
                            }
                            break;
                        default:
                            // A pending run is written out when the previous line had another
                            // type, such as data, and the run holds any bytes. The run is then
                            // cleared and the record itself is copied unchanged.
                            if(RecType != mHexFileLine.RecType && lenCountter > 0)
                            {
                                countstr = string.Format("{0:X}", lenCountter);
                                if (countstr.Length == 1)
                                    countstr = "0" + countstr;
                                TextBox2.Text = TextBox2.Text + ":" + countstr + str + "\r\n";
                            }
                            TextBox2.Text = TextBox2.Text + LineStr + "\r\n";
                            Lastcounter = lenCountter = 0;
                            str = "";
                            RecType = mHexFileLine.RecType;
                            break;
                    }
                    // Records this line's type for the next iteration's comparison in the default
                    // branch.
                    RecType = mHexFileLine.RecType;
 
                    // The first box receives every input line unchanged, whatever its type.
                    TextBox1.Text = TextBox1.Text + LineStr + "\r\n";
                    LineStr = sr.ReadLine();
                }   
                sr.Close(); 
            }   
            catch(IOException e)
            {
                Console.WriteLine("ReadHexFile throws exception:" + e.Message);
            } 
        }
    }
}
