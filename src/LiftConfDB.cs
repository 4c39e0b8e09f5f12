/*
 * Keeps lift configuration tables and firmware version records in a SQLite file and mirrors each
 * table in a public array. A save first deletes every row of the named table and then inserts one
 * row per array element. A read copies the first rows of a table back into the matching array, so
 * callers fill an array before saving it and read a table before using its array. The public save
 * and read methods open and close the connection themselves, while the private helpers and
 * delConfDataToTable expect it already open. Every statement runs through the one shared
 * SQLiteCommand.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace FirmwareUpgrade
{
    class LiftConfDB
    {

        /// <summary>
        /// Starts on db/liftConf.db, a relative path; connectToDatabase replaces this object, and
        /// later Open calls use the new file.
        /// </summary>
        SQLiteConnection conn;
        /// <summary>
        /// Shared by every query and insert; each user sets Connection and CommandText and clears
        /// Parameters first, so nothing from an earlier statement carries over.
        /// </summary>
        SQLiteCommand cmd = new SQLiteCommand();

        /// <summary>
        /// Array lengths match the row counts the save and read switches use: 20 for liftBaseConf,
        /// 10 liftCheckConf, 40 doubOpenDoor, 30 roomCallLift, 220 vrRoomConf and 2 fwUpdate, each
        /// element being one row's single value.
        /// </summary>
        public byte[] LBCList = new byte[20];
        public byte[] LCCList = new byte[10];
        public byte[] DODList = new byte[40];
        public byte[] RCLList = new byte[30];
        public byte[] VRCList = new byte[220];
        public string[] FWUList = new string[2];

        /// <summary>
        /// oldFWInfo gets the first three columns of the row readVerInfoToTable matches; oldFWVer
        /// is replaced by initVerInfoToList with one entry per fwVerInfo row, so its starting
        /// length of 3 lasts only until the first load.
        /// </summary>
        public string[] oldFWInfo = new string[3];
        public string[] oldFWVer = new string[3];

        public LiftConfDB()
        {
            conn = new SQLiteConnection("Data Source=db/liftConf.db");
        }

        public void createNewDatabase(string strDBName)
        {
            SQLiteConnection.CreateFile("MyDatabase.sqlite");
        }

        public void connectToDatabase(string strDBName)
        {
            // Only builds the connection object; nothing is opened until a read or save method
            // calls Open.
            conn = new SQLiteConnection("Data Source=" + strDBName);
        }
        //更改数据库路径
        public void changeDBPath(string strDBName)
        {
            createNewDatabase(strDBName);
            connectToDatabase(strDBName);
        }
        //表名加引号
        private static string quoteName(string strName)
        {
            // Wraps the name in double quotes and doubles any quote inside, so it is read as an
            // SQL identifier; for example my"tab becomes "my""tab", and null is treated as an
            // empty name.
            return "\"" + (strName ?? "").Replace("\"", "\"\"") + "\"";
        }
        //添加一条记录
        void saveHandle(string strTableName, byte iValue)
        {
            // The byte is written into the SQL as decimal digits from 0 to 255; with one value and
            // no column list, the table must have exactly one column.
            string sql = string.Format(" INSERT INTO " + quoteName(strTableName) + " VALUES (" + iValue.ToString() + ") ");
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            cmd.ExecuteNonQuery();
        }
        void saveFWUHandle(string strValue)
        {
            // Parameterized, so the string is stored as given; fwUpdate must have exactly one
            // column.
            string sql = " INSERT INTO fwUpdate VALUES (@value) ";
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@value", strValue);
            cmd.ExecuteNonQuery();
        }

        void saveFWVerHandle(string strVer, string strDesc, string strPath)
        {
            // Values go in column order version, description, path, which readVerInfoToTable later
            // reads back as oldFWInfo[0], [1] and [2].
            string sql = " INSERT INTO fwVerInfo VALUES (@ver,@desc,@path) ";
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@ver", strVer);
            cmd.Parameters.AddWithValue("@desc", strDesc);
            cmd.Parameters.AddWithValue("@path", strPath);
            cmd.ExecuteNonQuery();
        }

        public bool saveFWVerToTable(string strVer, string strDesc, string strPath)
        {
            bool bRet = true;

            // Open sits outside the try, so if it throws, the exception reaches the caller without
            // the finally running.
            conn.Open();
            try
            {
                // Reloads oldFWVer from the table before the check, so the duplicate test sees
                // versions saved by earlier calls.
                initVerInfoToList();

                int size = oldFWVer.Count();
                for (int i = 0; i < size; i++)
                {
                    // Exact, case-sensitive string match: with 1.0 already stored, saving 1.0
                    // again returns false and writes nothing, while 1.0a is inserted.
                    if (oldFWVer[i] == strVer)
                    {
                        bRet = false;
                        break;
                    }
                }

                if (bRet == true)
                    saveFWVerHandle(strVer, strDesc, strPath);

                // Reloads once more so oldFWVer includes a version just inserted.
                initVerInfoToList();
            }
            finally
            {
                // Also after a failed insert, so that later Open calls still work.
                conn.Close();
            }

            return bRet;
        }

        //将配置信息保存到数据库表里
        public bool saveConfDataToTable(string strTableName)
        {
            bool bRet = true;
            byte iValue;
            string strValue = "";

            conn.Open();
            try
            {
                // Every existing row goes before the inserts, and there is no transaction, so a
                // failure part way leaves only the rows written so far. For a name outside the
                // switch this DELETE still runs, so an existing table is left empty, and a table
                // that does not exist makes it throw to the caller.
                delConfDataToTable(strTableName);
                switch (strTableName)
                {
                    case "liftBaseConf":
                        for (int i = 0; i < 20; i++)
                        {
                            iValue = LBCList[i];
                            saveHandle(strTableName, iValue);
                        }
                        break;
                    case "liftCheckConf":
                        for (int i = 0; i < 10; i++)
                        {
                            iValue = LCCList[i];
                            saveHandle(strTableName, iValue);
                        }
                        break;
                    case "doubOpenDoor":
                        for (int i = 0; i < 40; i++)
                        {
                            iValue = DODList[i];
                            saveHandle(strTableName, iValue);
                        }
                        break;
                    case "roomCallLift":
                        for (int i = 0; i < 30; i++)
                        {
                            iValue = RCLList[i];
                            saveHandle(strTableName, iValue);
                        }
                        break;
                    case "vrRoomConf":
                        for (int i = 0; i < 220; i++)
                        {
                            iValue = VRCList[i];
                            saveHandle(strTableName, iValue);
                        }
                        break;
                    case "fwUpdate":
                        for (int i = 0; i < 2; i++)
                        {
                            strValue = FWUList[i];
                            saveFWUHandle(strValue);
                        }
                        break;
                    default:
                        Console.WriteLine("saveConfDataToTable> unkown table!");
                        break;
                }
            }
            finally
            {
                // Also after a failed delete or insert, so that later Open calls still work.
                conn.Close();
            }
            // True whenever the method returns; errors surface only as exceptions, after the
            // finally has closed the connection.
            return bRet;
        }
        //删除表数据
        public bool delConfDataToTable(string strTableName)
        {
            bool bRet = false;
            // Needs conn already open, as saveConfDataToTable arranges; it returns false whether
            // or not rows were removed.
            string sql = string.Format(" DELETE FROM " + quoteName(strTableName));
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            cmd.ExecuteNonQuery();

            return bRet;
        }
        //读取版本信息表里的版本entry信息
        public bool readVerInfoToTable(string strVer)
        {
            bool bRet = false;
            DataTable dt = null;
            // The catch closes the connection too, so a failed read leaves it usable.
            try
            {
                /*
                * 读数据库
                */
                conn.Open();

                // Version is bound as a parameter; only the first matching row is read even if
                // several match.
                string sql = " SELECT * FROM fwVerInfo WHERE Version = @ver ";
                Console.WriteLine("readVerInfoToTable>str=" + sql);

                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@ver", strVer);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                dt = new DataTable();
                da.Fill(dt);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Copies the first three columns; the cast throws for a NULL or non-text
                    // value, which the catch turns into a false return, leaving oldFWInfo partly
                    // overwritten.
                    int count = 3;
                    for (int i = 0; i < count; i++)
                    {
                        object obj = dt.Rows[0][i];
                        oldFWInfo[i] = (string)obj;
                        Console.WriteLine("readVerInfoToTable>fwVerInfo(" + i.ToString() + "):" + oldFWInfo[i]);
                    }
                    bRet = true;
                    Console.WriteLine("readVerInfoToTable> read VerInfo success!");
                }
                else
                {
                    // No row matches: false, and oldFWInfo keeps its earlier contents.
                    bRet = false;
                    Console.WriteLine("readVerInfoToTable> new DataTable fail!");
                }
                conn.Close();
            }
            catch (Exception ex)
            {
                conn.Close();
                Console.WriteLine("readVerInfoToTable throws exception:" + ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// Expects conn already open, as saveFWVerToTable arranges, and never closes it. Its errors
        /// are printed and swallowed: a failed query leaves oldFWVer as it was, and a failed cast
        /// midway leaves the new, partly filled array.
        /// </summary>
        bool initVerInfoToList()
        {
            bool bRet = false;
            DataTable dt = null;
            try
            {
                string sql = string.Format(" SELECT Version FROM fwVerInfo ");
                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.Parameters.Clear();
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                dt = new DataTable();
                da.Fill(dt);

                if (dt != null)
                {
                    int count = dt.Rows.Count;
                    // An empty table gives a zero-length array, so the duplicate loop in
                    // saveFWVerToTable finds nothing.
                    oldFWVer = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        object obj = dt.Rows[i][0];
                        oldFWVer[i] = (string)obj;
                    }
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("initVerInfoToList throws exception:" + ex.Message);
            }

            return bRet;
        }

        //读取表数据
        public bool readConfDataToTable(string strTableName)
        {
            bool bRet = false;
            DataTable dt = null;

            try
            {
                conn.Open();
                string sql = string.Format(" SELECT * FROM " + quoteName(strTableName));

                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.Parameters.Clear();
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                dt = new DataTable();
                da.Fill(dt);

                if (dt != null)
                {
                    switch (strTableName)
                    {
                        case "liftBaseConf":
                            // A table needs at least as many rows as its array: with 25 rows the
                            // first 20 are copied and the rest ignored, while with 19 it returns
                            // false and LBCList is left untouched. The other cases follow the same
                            // rule with their own counts.
                            if (dt.Rows.Count >= 20)
                            {
                                for (int i = 0; i < 20; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    // Parsing through text makes a stored value above 255 throw,
                                    // which lands in the catch, where the connection is closed.
                                    LBCList[i] = byte.Parse(obj.ToString());
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        case "liftCheckConf":
                            if (dt.Rows.Count >= 10)
                            {
                                for (int i = 0; i < 10; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    LCCList[i] = byte.Parse(obj.ToString());
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        case "doubOpenDoor":
                            if (dt.Rows.Count >= 40)
                            {
                                for (int i = 0; i < 40; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    DODList[i] = byte.Parse(obj.ToString());
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        case "roomCallLift":
                            if (dt.Rows.Count >= 30)
                            {
                                for (int i = 0; i < 30; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    RCLList[i] = byte.Parse(obj.ToString());
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        case "vrRoomConf":
                            if (dt.Rows.Count >= 220)
                            {
                                for (int i = 0; i < 220; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    VRCList[i] = byte.Parse(obj.ToString());
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        case "fwUpdate":
                            if (dt.Rows.Count >= 2)
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    object obj = dt.Rows[i][0];
                                    // fwUpdate values are text and cast directly; a NULL or
                                    // non-text value throws into the catch, possibly after
                                    // FWUList[0] is already set.
                                    FWUList[i] = (string)obj;
                                }
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;


                        // Unknown names still run the SELECT above, so a missing table throws into
                        // the catch instead of reaching here.
                        default:
                            bRet = false;
                            Console.WriteLine("readConfDataToTable> unkown table!");
                            break;

                    }

                 
                }
                conn.Close();
            }
            catch (Exception ex)
            {
                // A failed Open, query or parse ends here: the method returns false, and earlier
                // array elements may already hold new values.
                conn.Close();
                Console.WriteLine("readConfDataToTable throws exception:" + ex.Message);
            }

            return bRet;
        }
    }
}
