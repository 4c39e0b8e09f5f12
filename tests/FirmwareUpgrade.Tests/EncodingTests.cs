/*
 * Checks the main window's byte blocks against its editors without a device. Most tests fill a
 * block, show it with a Set...Data call through frm.Call, then rebuild it with Get...Data into the
 * form's field and compare bytes. Floors use the code of FormPublicFloor. The tests also cover
 * skipped entries, the ten-row limit of the double-door list, the public-floor tick, the lowest
 * floor and the select-all box of the room-call rooms.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    /// <summary>
    /// The byte blocks that the screen's editors give and take (Get.../Set...Data).
    /// </summary>
    public class EncodingTests
    {
        /// <summary>
        /// The filler of every unused byte in the blocks built here.
        /// </summary>
        const byte U = 0xFF;

        [Fact]
        public void DoubleDoorFloorsRoundTripFloorMinus5Included()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                byte[] block = Enumerable.Repeat(U, 40).ToArray();
                // floor code, door: -5 back, -1 front, -6 back, -8 front, 1 back, 20 front
                new byte[] { 0, 1, 4, 0, 100, 1, 102, 0, 5, 1, 24, 0 }.CopyTo(block, 0);
                // Bytes from 20 hold the room values. Byte 20 = 1 gives room 1's combo index 1,
                // and byte 22, left at U, leaves room 3 unticked.
                block[20] = 1;
                block[21] = 0;

                frm.Call("SetDoubOpenDoorData", block);

                DataGridView grid = frm.Get<DataGridView>("dataGridView1");
                // Codes 0, 4, 100, 102, 5 and 24 read back as floors -5, -1, -6, -8, 1 and 20; for
                // example 24 - 4 = 20.
                Assert.Equal(new[] { "-5", "-1", "-6", "-8", "1", "20" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                Assert.Equal("后门", grid.Rows[0].Cells[1].Value);
                Assert.False(DeviceTests.Room(frm, "dodlFlowLayoutPanel", 3).Checked);
                Assert.Equal(1, DeviceTests.RoomCombo(frm, "dodlFlowLayoutPanel", 1).SelectedIndex);

                frm.Call("GetDoubOpenDoorData");
                // The rebuilt block equals the original byte for byte, U filler included.
                Assert.Equal(block, frm.Get<byte[]>("doubOpenDoorInfo"));

                // An unset floor (as floor 0 is saved) takes its door byte with it.
                new byte[] { U, 1, 7, 0 }.CopyTo(block, 0);
                // The pair (U, 1) is dropped and (7, 0) reads as floor 7 - 4 = 3, so six rows
                // become five.
                frm.Call("SetDoubOpenDoorData", block);
                Assert.Equal(new[] { "3", "-6", "-8", "1", "20" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            });
        }

        [Fact]
        public void DoubleDoorRowsStopAtTenAndDeleteTheSelectedOne()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                frm.Get<CheckBox>("doubleODCheckBox").Enabled = true;
                frm.Get<CheckBox>("doubleODCheckBox").Checked = true;
                for (int i = 0; i < 11; i++)
                {
                    frm.Get<ComboBox>("dobFloorComboBox").Text = (i + 1).ToString();
                    frm.Press("addDobItemBtn");
                }
                DataGridView grid = frm.Get<DataGridView>("dataGridView1");
                // Eleven adds leave ten rows; the eleventh is refused.
                Assert.Equal(10, grid.RowCount);

                // Selecting the fourth row (floor 4) makes comDelBtn remove it, and the later rows
                // move up.
                grid.CurrentCell = grid.Rows[3].Cells[0];
                frm.Press("comDelBtn");
                Assert.Equal(new[] { "1", "2", "3", "5" }, grid.Rows.Cast<DataGridViewRow>().Take(4).Select(r => (string)r.Cells[0].Value));
            });
        }

        [Fact]
        public void LowestFloorDurationAndPublicFloorCodes()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                // No protocol chosen yet: every option is enabled, the public floor one too; it
                // counts only while ticked.
                ComboBox publicFloor = Ui.AllControls(frm.Get<Control>("formPublicFloor1")).OfType<ComboBox>().Single();
                // Floor -8 has code 102, but byte 6 stays 0 while publicFloorCheckBox is unticked.
                publicFloor.Text = "-8";
                frm.Call("GetLiftControlData");
                Assert.Equal(0, frm.Get<byte[]>("liftInfo")[6]);
                frm.Get<CheckBox>("publicFloorCheckBox").Checked = true;
                frm.Call("GetLiftControlData");
                Assert.Equal(102, frm.Get<byte[]>("liftInfo")[6]);
                // Floor -5 has code 0, the same value byte 6 holds when the box is unticked.
                publicFloor.Text = "-5";
                frm.Call("GetLiftControlData");
                Assert.Equal(0, frm.Get<byte[]>("liftInfo")[6]);

                // Without basement the duration is not set.
                frm.Get<ComboBox>("comboBox4").SelectedIndex = 0;
                frm.Get<ComboBox>("comboBox6").SelectedIndex = 3;
                frm.Call("GetLiftControlData");
                // With comboBox4 at index 0, byte 17 stays U even though comboBox6 is at index 3.
                // Index 1 writes 4 for that same duration.
                Assert.Equal(U, frm.Get<byte[]>("liftInfo")[17]);
                frm.Get<ComboBox>("comboBox4").SelectedIndex = 1;
                frm.Call("GetLiftControlData");
                Assert.Equal(4, frm.Get<byte[]>("liftInfo")[17]);

                frm.Get<ComboBox>("comboBox3").SelectedIndex = 0;
                ComboBox lowest = frm.Get<ComboBox>("comboBox2");
                // Each pair traces the floor code: -8 gives 94 + 8 = 102, -6 gives 100, -5 gives
                // -5 + 5 = 0, and 5 gives 5 + 4 = 9.
                foreach (var pair in new[] { new { Floor = "-8", Code = 102 }, new { Floor = "-6", Code = 100 }, new { Floor = "-5", Code = 0 }, new { Floor = "5", Code = 9 } })
                {
                    lowest.Text = pair.Floor;
                    frm.Call("GetLiftControlData");
                    Assert.Equal(pair.Code, frm.Get<byte[]>("liftInfo")[15]);
                    // Moving the selection first means the next assertion only passes if
                    // SetLiftControlData writes the floor back.
                    lowest.SelectedIndex = 8;
                    frm.Call("SetLiftControlData", frm.Get<byte[]>("liftInfo"));
                    Assert.Equal(pair.Floor, lowest.Text);
                }
            });
        }

        [Fact]
        public void RoomCallBlockIsTheInverseOfItsScreen()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                byte[] block = Enumerable.Repeat(U, 30).ToArray();
                // Bytes 0..19 go U, 1, 0, U, 0, 1, and so on: U wherever i % 3 == 0, otherwise i %
                // 2.
                for (int i = 0; i < 20; i++)
                    block[i] = (byte)(i % 3 == 0 ? U : i % 2);

                frm.Call("SetRoomCallLiftData", block);
                // Byte 0 is U, so room 1 is unticked and its combo disabled.
                Assert.False(DeviceTests.RoomCombo(frm, "rclFlowLayoutPanel", 1).Enabled);
                frm.Call("GetRoomCallLiftData");
                Assert.Equal(block, frm.Get<byte[]>("roomCallLiftInfo"));

                // The select-all box ticks every room.
                frm.Get<CheckBox>("rclCheckBox").Checked = false;
                // Unticking first makes the tick a change even if the box starts ticked, so the
                // select-all runs.
                frm.Get<CheckBox>("rclCheckBox").Checked = true;
                frm.Call("GetRoomCallLiftData");
                // Every room is now ticked, so none of the first 20 bytes is U.
                Assert.DoesNotContain(U, frm.Get<byte[]>("roomCallLiftInfo").Take(20));
            });
        }

        [Fact]
        public void VirtualRoomRowsAreFourBytesEach()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                frm.Get<NumericUpDown>("vrRoomNumericUpDown").Value = 1201;
                // The virtual room stays 65535 for the second row, since only the room number
                // changes before it.
                frm.Get<NumericUpDown>("vrVRoomNumericUpDown").Value = 65535;
                frm.Get<CheckBox>("vRoomNumCheckBox").Checked = true;
                frm.Press("vrAddBtn");
                frm.Get<NumericUpDown>("vrRoomNumericUpDown").Value = 7;
                frm.Press("vrAddBtn");

                frm.Call("GetVRoomNumData");
                byte[] block = frm.Get<byte[]>("vRoomNumInfo");
                // Each row is the room, then the virtual room, two bytes each with the high byte
                // first: 1201 = 04 B1, 65535 = FF FF, 7 = 00 07.
                Assert.Equal(new byte[] { 0x04, 0xB1, 0xFF, 0xFF, 0x00, 0x07, 0xFF, 0xFF, U }, block.Take(9));
                Assert.All(block.Skip(8), b => Assert.Equal(U, b));

                // Row two's room becomes FF FF, so SetVRoomNumData skips that row and shows one
                // row.
                block[4] = U;
                block[5] = U;
                frm.Call("SetVRoomNumData", block);
                DataGridView grid = frm.Get<DataGridView>("dataGridView2");
                Assert.Equal(1, grid.RowCount);
                Assert.Equal(new object[] { "1201", "65535" }, new[] { grid.Rows[0].Cells[0].Value, grid.Rows[0].Cells[1].Value });
            });
        }
    }
}
