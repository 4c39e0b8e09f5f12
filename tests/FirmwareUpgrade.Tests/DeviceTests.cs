/*
 * Drives the main window against a LiftStub serial device. A test starts the form, types the
 * stub's port into comboBox1 and presses button1 before any device job. The helpers fill the
 * settings page, write it, and wait for the BackgroundWorker doBackDoWork to go idle, since each
 * device button runs its job on that worker and the next press must wait for it. The assertions
 * compare the form's byte blocks with the lines the stub prints, and the editors with what was
 * written after a read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Pressing button1 opens the port. DeviceJobsWithoutReplyOrPortLogWhy shows that without
        /// this step button8 only logs that the serial port is not open.
        /// </summary>
        internal static MainFrm StartOnPort(string port)
        {
            MainFrm frm = Ui.Start();
            frm.Get<ComboBox>("comboBox1").Text = port;
            frm.Press("button1");
            return frm;
        }

        /// <summary>
        /// Waits until the worker of the device jobs takes a new job.
        /// </summary>
        static void WhenIdle(MainFrm frm)
        {
            // Polls IsBusy until it is false. The text names the wait in the failure message if it
            // never ends.
            Ui.WaitFor(() => !frm.Get<System.ComponentModel.BackgroundWorker>("doBackDoWork").IsBusy, "the end of the device job");
        }

        static string Hex(byte[] block)
        {
            // For example, { 0x1B, 0x10 } becomes "1b 10", the form in which the stub prints the
            // bytes it kept.
            return BitConverter.ToString(block).Replace("-", " ").ToLowerInvariant();
        }

        /// <summary>
        /// Fills every editor of the settings page with values other than the defaults.
        /// </summary>
        internal static void EditSettings(MainFrm frm)
        {
            frm.Get<ComboBox>("comboBox3").SelectedIndex = 8;   // GiantKONE: double door, room call, third party
            frm.Get<CheckBox>("doubleODCheckBox").Checked = true;
            frm.Get<CheckBox>("roomCLCheckBox").Checked = true;
            frm.Get<CheckBox>("thirdPartyDevAddrCheckBox").Checked = true;
            frm.Get<TextBox>("thirdPartyDevAddrTextBox").Text = "42";
            frm.Get<ComboBox>("comboBox2").SelectedIndex = 3;   // -5
            frm.Get<ComboBox>("comboBox4").SelectedIndex = 2;
            frm.Get<ComboBox>("comboBox6").SelectedIndex = 4;

            // Two double-door rows are added: -5 with door index 1 and 12 with door index 0. The
            // write test expects them as { 0, 1, 16, 0 }, because -5 is coded 0 and floor 12 is
            // coded 12 + 4 = 16.
            frm.Get<ComboBox>("dobFloorComboBox").Text = "-5";
            frm.Get<ComboBox>("dobDoorComboBox").SelectedIndex = 1;
            frm.Press("addDobItemBtn");
            frm.Get<ComboBox>("dobFloorComboBox").Text = "12";
            frm.Get<ComboBox>("dobDoorComboBox").SelectedIndex = 0;
            frm.Press("addDobItemBtn");
            // Rooms are found by their Tag. Unticking room 2 and choosing index 1 for room 3 moves
            // both away from their starting values.
            Room(frm, "dodlFlowLayoutPanel", 2).Checked = false;
            RoomCombo(frm, "dodlFlowLayoutPanel", 3).SelectedIndex = 1;

            Room(frm, "rclFlowLayoutPanel", 5).Checked = false;
            RoomCombo(frm, "rclFlowLayoutPanel", 6).SelectedIndex = 1;

            // One virtual-room row: room 1201 shown as 301.
            frm.Get<DataGridView>("dataGridView2").Rows.Add("1201", "301");
        }

        /// <summary>
        /// Edits the settings page and writes it to the stand-in (button16).
        /// </summary>
        static MainFrm WriteEditedSettings(LiftStub stub)
        {
            // Waits first for the log line and then for the worker, so the returned form can take
            // the next device job at once.
            MainFrm frm = StartOnPort(stub.PortPath);
            EditSettings(frm);
            frm.Press("button16");
            Ui.WaitFor(() => frm.Log().Contains("Download complete."), "the end of the download");
            WhenIdle(frm);
            return frm;
        }

        internal static CheckBox Room(MainFrm frm, string panel, int room)
        {
            // Tag.Equals(room) compares with a boxed int, so only int Tags match. First throws
            // InvalidOperationException when no box carries that room number.
            return frm.Get<FlowLayoutPanel>(panel).Controls.OfType<CheckBox>().First(c => c.Tag.Equals(room));
        }

        internal static ComboBox RoomCombo(MainFrm frm, string panel, int room)
        {
            // The same lookup as Room, for the combo box of a room.
            return frm.Get<FlowLayoutPanel>(panel).Controls.OfType<ComboBox>().First(c => c.Tag.Equals(room));
        }

        [Fact]
        public void DeviceVersionShowsTheStandInsVersion()
        {
            // The stub built with "2.7" answers version requests with 2.7. After button8, textBox3
            // shows it with a leading V.
            using (LiftStub stub = new LiftStub("2.7"))
            {
                Ui.Run(work =>
                {
                    MainFrm frm = StartOnPort(stub.PortPath);
                    frm.Press("button8");
                    Ui.WaitFor(() => frm.Get<TextBox>("textBox3").Text == "V2.7", "the device version");
                });
            }
        }

        [Fact]
        public void DeviceJobsWithoutReplyOrPortLogWhy()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    // button1 is not pressed, so the port stays closed for the first button8.
                    MainFrm frm = Ui.Start();
                    frm.Press("button8");
                    Ui.WaitFor(() => frm.Log().Contains("The serial port is not open!"), "the closed-port line");

                    frm.Get<ComboBox>("comboBox1").Text = stub.PortPath;
                    frm.Press("button1");
                    // Pause keeps the stub from answering. WhenIdle makes sure no job is running,
                    // so button13's read must wait out its reply and log the timeout.
                    stub.Pause();
                    WhenIdle(frm);
                    frm.Press("button13");
                    Ui.WaitFor(() => frm.Log().Contains("Device timeout(up-81)"), "the timeout line");
                });
            }
        }

        [Fact]
        public void WriteSettingsSendsTheFiveBlocksOfTheScreen()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = WriteEditedSettings(stub);

                    // The five blocks go out as frames 80, 82, 84, 86 and 88, of 20, 10, 40, 30
                    // and 220 bytes. Each printed line must match, byte for byte, the block the
                    // form holds.
                    Assert.True(stub.Printed("lift frame 80: kept 20 bytes: " + Hex(frm.Get<byte[]>("liftInfo"))));
                    Assert.True(stub.Printed("lift frame 82: kept 10 bytes: " + Hex(frm.Get<byte[]>("liftCheckInfo"))));
                    Assert.True(stub.Printed("lift frame 84: kept 40 bytes: " + Hex(frm.Get<byte[]>("doubOpenDoorInfo"))));
                    Assert.True(stub.Printed("lift frame 86: kept 30 bytes: " + Hex(frm.Get<byte[]>("roomCallLiftInfo"))));
                    Assert.True(stub.Printed("lift frame 88: kept 220 bytes: " + Hex(frm.Get<byte[]>("vRoomNumInfo"))));
                    // Byte 0 carries the comboBox3 index 8 and byte 5 the third-party address 42
                    // set in EditSettings.
                    Assert.Equal(8, frm.Get<byte[]>("liftInfo")[0]);
                    Assert.Equal(42, frm.Get<byte[]>("liftInfo")[5]);
                    Assert.Equal(new byte[] { 0, 1, 16, 0 }, frm.Get<byte[]>("doubOpenDoorInfo").Take(4));
                });
            }
        }

        [Fact]
        public void ReadSettingsBringsBackWhatWasWritten()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = WriteEditedSettings(stub);

                    // Change the screen, then read the device back.
                    frm.Get<ComboBox>("comboBox3").SelectedIndex = 1;
                    // Each edit moves a value away from what was written, so each later assertion
                    // can only pass if button13 brought it back from the device.
                    frm.Get<ComboBox>("comboBox2").SelectedIndex = 10;
                    frm.Get<DataGridView>("dataGridView1").Rows.Clear();
                    frm.Get<DataGridView>("dataGridView2").Rows.Clear();
                    Room(frm, "rclFlowLayoutPanel", 5).Checked = true;
                    RoomCombo(frm, "rclFlowLayoutPanel", 6).SelectedIndex = 0;
                    Room(frm, "dodlFlowLayoutPanel", 2).Checked = true;

                    frm.Press("button13");
                    Ui.WaitFor(() => frm.Log().Contains("Upload and show is complete."), "the end of the upload");
                    // Lets the form process its queued updates after the log line, before the
                    // editors are read.
                    Ui.Pump(300);

                    Assert.Equal(8, frm.Get<ComboBox>("comboBox3").SelectedIndex);
                    Assert.Equal("-5", frm.Get<ComboBox>("comboBox2").Text);
                    Assert.Equal("42", frm.Get<TextBox>("thirdPartyDevAddrTextBox").Text);
                    Assert.Equal(2, frm.Get<ComboBox>("comboBox4").SelectedIndex);
                    Assert.Equal(4, frm.Get<ComboBox>("comboBox6").SelectedIndex);
                    DataGridView doors = frm.Get<DataGridView>("dataGridView1");
                    Assert.Equal(2, doors.RowCount);
                    // The door column comes back as the text for door index 1 on -5 and for index
                    // 0 on 12, in the order the rows were added.
                    Assert.Equal(new object[] { "-5", "后门" }, new[] { doors.Rows[0].Cells[0].Value, doors.Rows[0].Cells[1].Value });
                    Assert.Equal(new object[] { "12", "前门" }, new[] { doors.Rows[1].Cells[0].Value, doors.Rows[1].Cells[1].Value });
                    Assert.False(Room(frm, "dodlFlowLayoutPanel", 2).Checked);
                    Assert.Equal(1, RoomCombo(frm, "dodlFlowLayoutPanel", 3).SelectedIndex);
                    Assert.False(Room(frm, "rclFlowLayoutPanel", 5).Checked);
                    // The read unticks room 5 and also disables its combo.
                    Assert.False(RoomCombo(frm, "rclFlowLayoutPanel", 5).Enabled);
                    Assert.Equal(1, RoomCombo(frm, "rclFlowLayoutPanel", 6).SelectedIndex);
                    DataGridView vRooms = frm.Get<DataGridView>("dataGridView2");
                    Assert.Equal(1, vRooms.RowCount);
                    Assert.Equal(new object[] { "1201", "301" }, new[] { vRooms.Rows[0].Cells[0].Value, vRooms.Rows[0].Cells[1].Value });
                });
            }
        }

        [Fact]
        public void ReplyOfTheLargestLengthCompletes()
        {
            UartRev frame = new UartRev();
            // The frame is 'U', 'P', 0x89, the largest length byte 255, then 257 zero bytes: 261
            // bytes in all.
            byte[] bytes = new byte[] { (byte)'U', (byte)'P', 0x89, 255 }.Concat(new byte[257]).ToArray();
            // RevOneFrame takes one byte at a time and returns true when a frame is whole. The
            // first true must come at index 260, the last byte, neither earlier nor never, since
            // First throws if no byte completes the frame.
            Assert.Equal(bytes.Length - 1, Enumerable.Range(0, bytes.Length).First(i => frame.RevOneFrame(bytes[i])));
        }

        [Fact]
        public void DebugOutputPrintsOnlyTheTickedTypes()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = StartOnPort(stub.PortPath);
                    // The type boxes are ticked before any request, so the filter applies to every
                    // debug frame the stub sends.
                    frm.Get<CheckBox>("epTO6958ptCB").Checked = true;   // type 0
                    frm.Get<CheckBox>("ptTOlcCB").Checked = true;       // type 2
                    frm.Get<CheckBox>("MCUdebugCB").Checked = true;     // type 4

                    // Five frames: the stand-in sends one debug frame of each type.
                    for (int i = 0; i < 5; i++)
                    {
                        // Clearing textBox3 makes the wait see this request's reply and not the
                        // text left by the previous one.
                        frm.Get<TextBox>("textBox3").Text = "";
                        frm.Press("button8");
                        Ui.WaitFor(() => frm.Get<TextBox>("textBox3").Text == "V1.3", "the device version");
                        WhenIdle(frm);
                    }
                    RichTextBox debug = frm.Get<RichTextBox>("richTextBox2");
                    // The wait is given a longer limit of 5000 and expects three lines, one for
                    // each ticked type.
                    Ui.WaitFor(() => debug.Lines.Length == 3, "three debug lines", 5000);

                    Assert.Contains("EP>375010:1B-10-C1-00", debug.Text);
                    Assert.Contains("375010>LC:1B-10-C1-00", debug.Text);
                    Assert.Contains("MCU Debug:1B-10-C1-00", debug.Text);
                    // The types whose boxes are unticked print nothing.
                    Assert.DoesNotContain("375010>EP", debug.Text);
                    Assert.DoesNotContain("LC>375010", debug.Text);
                    // The MCU debug line goes only to richTextBox2, not to the log.
                    Assert.DoesNotContain("MCU Debug", frm.Log());
                });
            }
        }
    }
}
