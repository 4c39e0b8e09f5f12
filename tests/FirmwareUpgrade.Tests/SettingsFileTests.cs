/*
 * Tests how lift settings are saved to and loaded from SQLite: the main window's export and import
 * buttons and the LiftConfDB table functions behind them. Rows reads the first column of every row
 * of a table as long, and Execute runs one statement; each opens its own connection, so files are
 * checked apart from the program's connection. MakeSettingsFile fills LiftConfDB's byte arrays on
 * a copy of db/liftConf.db and saves the five settings tables, so an import has known values to
 * show.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class SettingsFileTests
    {
        static List<long> Rows(string db, string table)
        {
            List<long> values = new List<long>();
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                // The table name is joined into the query text; the callers pass only fixed table
                // names.
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM " + table, conn))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        values.Add(Convert.ToInt64(reader[0]));
                }
            }
            return values;
        }

        static void Execute(string db, string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A settings file as the program writes it: three lifts numbered 4, 5, 6, floor 3 with
        /// both doors, room 7 not allowed to call the lift, virtual room 0101 -> 0801.
        /// </summary>
        static string MakeSettingsFile(string work)
        {
            string path = Path.Combine(work, "site.db");
            // Copying leaves db/liftConf.db unchanged; changeDBPath then sends the saves to the
            // copy.
            File.Copy("db/liftConf.db", path);
            LiftConfDB db = new LiftConfDB();
            db.changeDBPath(path);
            // LBCList[0] = 2 comes back as index 2 of comboBox3 on import, and that box stays at
            // -1 when liftBaseConf is missing.
            db.LBCList[0] = 2;
            db.LBCList[15] = 102;
            db.LBCList[16] = 1;
            db.LBCList[17] = 3;
            // The first byte 3 is the lift count and 4, 5, 6 the lift numbers; 0xFF marks the
            // unused places.
            new byte[] { 3, 4, 5, 6, 0xFF, 0xFF, 0xFF, 0xFF, 0, 0 }.CopyTo(db.LCCList, 0);
            // The first 20 door bytes start as 0xFF and the rest as 0; the first entry is then
            // set, which import shows as one row, floor 3, back door.
            for (int i = 0; i < 40; i++)
                db.DODList[i] = (byte)(i < 20 ? 0xFF : 0);
            db.DODList[0] = 7;
            db.DODList[1] = 1;
            // Each room may call the lift (1) except index 6, which is room 7; places from index
            // 20 on are 0xFF.
            for (int i = 0; i < 30; i++)
                db.RCLList[i] = (byte)(i == 6 || i >= 20 ? 0xFF : 1);
            for (int i = 0; i < 220; i++)
                db.VRCList[i] = 0xFF;
            // The pair 0x0101 -> 0x0801 is shown as 257 and 2049 in decimal.
            new byte[] { 0x01, 0x01, 0x08, 0x01 }.CopyTo(db.VRCList, 0);
            foreach (string table in new[] { "liftBaseConf", "liftCheckConf", "doubOpenDoor", "roomCallLift", "vrRoomConf" })
                db.saveConfDataToTable(table);
            return path;
        }

        [Fact]
        public void ExportWritesTheScreensBytesIntoTheFiveTables()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                DeviceTests.EditSettings(frm);
                string path = Path.Combine(work, "export.db");

                using (new Modals(Modals.ChooseFile(path)))
                    frm.Press("button17");

                Assert.Contains("Export complete.", frm.Log());
                // Each table holds one row per array byte, in order, so the rows equal the bytes
                // shown on screen.
                Assert.Equal(frm.Get<byte[]>("liftInfo").Select(b => (long)b), Rows(path, "liftBaseConf"));
                Assert.Equal(frm.Get<byte[]>("liftCheckInfo").Select(b => (long)b), Rows(path, "liftCheckConf"));
                Assert.Equal(frm.Get<byte[]>("doubOpenDoorInfo").Select(b => (long)b), Rows(path, "doubOpenDoor"));
                Assert.Equal(frm.Get<byte[]>("roomCallLiftInfo").Select(b => (long)b), Rows(path, "roomCallLift"));
                Assert.Equal(frm.Get<byte[]>("vRoomNumInfo").Select(b => (long)b), Rows(path, "vrRoomConf"));
                Assert.Equal(new long[] { 0, 1, 16, 0 }, Rows(path, "doubOpenDoor").Take(4));
                Assert.Equal(new long[] { 4, 0xB1, 1, 0x2D }, Rows(path, "vrRoomConf").Take(4));
            });
        }

        [Fact]
        public void ImportShowsTheFilesValues()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                string path = MakeSettingsFile(work);

                using (new Modals(Modals.ChooseFile(path)))
                    frm.Press("button18");

                Assert.Contains("Import complete.", frm.Log());
                Assert.Equal(2, frm.Get<ComboBox>("comboBox3").SelectedIndex);
                Assert.Equal("-8", frm.Get<ComboBox>("comboBox2").Text);
                Assert.Equal(2, frm.Get<ComboBox>("comboBox6").SelectedIndex);
                Assert.Equal("3", frm.Get<ComboBox>("setLiftNumCombox").Text);
                Assert.Equal("6", frm.Get<ComboBox>("liftNum3comboBox").Text);
                DataGridView doors = frm.Get<DataGridView>("dataGridView1");
                Assert.Equal(1, doors.RowCount);
                Assert.Equal(new object[] { "3", "后门" }, new[] { doors.Rows[0].Cells[0].Value, doors.Rows[0].Cells[1].Value });
                Assert.False(DeviceTests.Room(frm, "rclFlowLayoutPanel", 7).Checked);
                Assert.Equal(1, DeviceTests.RoomCombo(frm, "rclFlowLayoutPanel", 8).SelectedIndex);
                DataGridView vRooms = frm.Get<DataGridView>("dataGridView2");
                Assert.Equal(new object[] { "257", "2049" }, new[] { vRooms.Rows[0].Cells[0].Value, vRooms.Rows[0].Cells[1].Value });
            });
        }

        [Fact]
        public void ImportOfAFileLackingATableLoadsTheOthersAndLeavesTheDatabaseUsable()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                string path = MakeSettingsFile(work);
                Execute(path, "DROP TABLE liftBaseConf");

                using (new Modals(Modals.ChooseFile(path)))
                    frm.Press("button18");

                // With liftBaseConf gone, the protocol box stays unselected while the other tables
                // still load.
                Assert.Equal(-1, frm.Get<ComboBox>("comboBox3").SelectedIndex);
                Assert.Equal("3", frm.Get<ComboBox>("setLiftNumCombox").Text);
                Assert.Equal(1, frm.Get<DataGridView>("dataGridView1").RowCount);
                Assert.Equal(1, frm.Get<DataGridView>("dataGridView2").RowCount);

                // Later writes through the same connection still work.
                string export = Path.Combine(work, "after.db");
                using (new Modals(Modals.ChooseFile(export)))
                    frm.Press("button17");
                // The export writes 30 rows, one for each room-call byte, through the same
                // connection that the failed import used.
                Assert.Equal(30, Rows(export, "roomCallLift").Count);
            });
        }

        [Fact]
        public void TableReadNeedsTheArraysCountOfRowsAndSmallValues()
        {
            Ui.Run(work =>
            {
                LiftConfDB db = new LiftConfDB();
                // Nine rows are one short of LCCList's ten entries, so the read fails and leaves
                // the array all zero.
                for (int i = 0; i < 9; i++)
                    Execute("db/liftConf.db", "INSERT INTO liftCheckConf VALUES (" + (i + 1) + ")");
                Assert.False(db.readConfDataToTable("liftCheckConf"));
                Assert.Equal(new byte[10], db.LCCList);

                // A tenth row makes the count match, and the read fills 1 to 10.
                Execute("db/liftConf.db", "INSERT INTO liftCheckConf VALUES (10)");
                Assert.True(db.readConfDataToTable("liftCheckConf"));
                Assert.Equal(Enumerable.Range(1, 10).Select(i => (byte)i), db.LCCList);

                // 300 does not fit in a byte, so the read refuses the table.
                Execute("db/liftConf.db", "UPDATE liftCheckConf SET value = 300 WHERE value = 5");
                Assert.False(db.readConfDataToTable("liftCheckConf"));
                // The failed read left the connection closed: the next save opens it.
                Assert.True(db.saveConfDataToTable("liftCheckConf"));
                Assert.Equal(10, Rows("db/liftConf.db", "liftCheckConf").Count);

                // So does a failed save.
                Execute("db/liftConf.db", "DROP TABLE roomCallLift");
                Assert.Throws<SQLiteException>(() => db.saveConfDataToTable("roomCallLift"));
                Assert.True(db.readConfDataToTable("liftCheckConf"));
            });
        }

        [Fact]
        public void SaveFWVerToTableRefusesAVersionItHolds()
        {
            Ui.Run(work =>
            {
                LiftConfDB db = new LiftConfDB();
                Assert.True(db.saveFWVerToTable("V1.2", "NULL", "/tmp/a.Bin"));
                // A version already in the table is refused even with another path; a new version
                // is accepted.
                Assert.False(db.saveFWVerToTable("V1.2", "NULL", "/tmp/b.Bin"));
                Assert.True(db.saveFWVerToTable("V1.3", "NULL", "/tmp/c.Bin"));

                // oldFWVer lists the stored versions in the order they were saved.
                Assert.Equal(new[] { "V1.2", "V1.3" }, db.oldFWVer);
                Assert.True(db.readVerInfoToTable("V1.2"));
                // readVerInfoToTable fills oldFWInfo with the version, the second field and the
                // path of that entry.
                Assert.Equal(new[] { "V1.2", "NULL", "/tmp/a.Bin" }, db.oldFWInfo);

                // A failed insert leaves the connection closed.
                Execute("db/liftConf.db", "DROP TABLE fwVerInfo");
                // The insert into the dropped table throws, and the save after it must still
                // succeed.
                Assert.Throws<SQLiteException>(() => db.saveFWVerToTable("V1.4", "NULL", "/tmp/d.Bin"));
                Assert.True(db.saveConfDataToTable("liftCheckConf"));
            });
        }
    }
}
