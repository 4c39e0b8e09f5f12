/*
 * Tests the main window's start, its single-instance guard, the language switch and the serial
 * port. Each test runs in Ui.Run with a work directory and starts MainFrm through Ui.Start or
 * DeviceTests.StartOnPort. The tests read private controls and fields by name with Get and press
 * buttons by name with Press. Notices are caught through Modals, and the port tests use a LiftStub
 * whose PortPath serves as the port name.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartWritesTheProtocolListAndOpensTheWindowInChinese()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();

                // Start is expected to write db/config.xml in the work directory, and the protocol
                // box lists its nine entries as number-name.
                Assert.True(File.Exists(Path.Combine(work, "db", "config.xml")));
                Assert.Equal(9, frm.Get<ComboBox>("comboBox3").Items.Count);
                Assert.Equal("1-Calravia", frm.Get<ComboBox>("comboBox3").Items[0]);
                Assert.Equal("打开串口", frm.Get<Button>("button1").Text);
                Assert.Contains("Lift protocol list version:V0.1", frm.Log());
            });
        }

        [Fact]
        public void SecondStartShowsTheNoticeAndNoWindow()
        {
            Ui.Run(work =>
            {
                bool isNew;
                // Mono keeps named mutexes inside one process: the first start is this one.
                using (Mutex first = new Mutex(false, "SyviTor", out isNew))
                using (Modals modals = new Modals())
                {
                    // Main is private and static, so reflection calls it; with the SyviTor mutex
                    // held, it is expected to show the notice and open no MainFrm.
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                    Assert.Contains(modals.Texts, t => t.Contains("The SW is already running"));
                }
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainFrm);
            });
        }

        [Fact]
        public void LanguageSwitchesEveryTextAndTheDoorCells()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                // Adds a door row for floor 3 with the back-door text, so the switch can be
                // checked on grid cells as well as controls.
                frm.Call("addDobItemBtnFunction", "3", "后门");

                // Index 1 switches to English; index 0 later brings Chinese back.
                frm.Get<ComboBox>("languageComboBox").SelectedIndex = 1;

                Assert.Equal("Device version", frm.Get<Button>("button8").Text);
                Assert.Equal("Double-open doors", frm.Get<CheckBox>("doubleODCheckBox").Text);
                Assert.Equal("Back", frm.Get<DataGridView>("dataGridView1").Rows[0].Cells[1].Value);
                // The room cells in the double-door panel are expected to be relabelled too.
                Assert.Contains(Ui.AllControls(frm.Get<FlowLayoutPanel>("dodlFlowLayoutPanel")), c => c.Text == "Room01");
                // Every text of the window comes from the language file, none is left as its key.
                Assert.DoesNotContain(Ui.AllControls(frm), c => c.Text.StartsWith("LCS."));

                frm.Get<ComboBox>("languageComboBox").SelectedIndex = 0;
                Assert.Equal("读取设备版本", frm.Get<Button>("button8").Text);
            });
        }

        [Fact]
        public void PortOpensOnTheStandInAndClosesAgain()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = DeviceTests.StartOnPort(stub.PortPath);
                    // While the port is open, the button offers to close it and the port box is
                    // disabled, so the port cannot change underneath.
                    Assert.Equal("关闭串口", frm.Get<Button>("button1").Text);
                    Assert.False(frm.Get<ComboBox>("comboBox1").Enabled);
                    Assert.True(frm.Get<SerialPortPro>("ComPort").GetSerialPortOpenFlag());

                    // A second press of the same button closes the port and restores both
                    // controls.
                    frm.Press("button1");
                    Assert.Equal("打开串口", frm.Get<Button>("button1").Text);
                    Assert.True(frm.Get<ComboBox>("comboBox1").Enabled);
                    Assert.False(frm.Get<SerialPortPro>("ComPort").GetSerialPortOpenFlag());
                });
            }
        }

        [Fact]
        public void ReceiveThreadEndsWhenTheDeviceIsGone()
        {
            Ui.Run(work =>
            {
                MainFrm frm;
                // Disposing LiftStub right after the start removes the device while the port is
                // still open.
                using (LiftStub stub = new LiftStub())
                    frm = DeviceTests.StartOnPort(stub.PortPath);
                System.Threading.Thread reader = frm.Get<SerialPortPro>("ComPort").Get<System.Threading.Thread>("RevThread");
                // RevThread must finish within 3 seconds once the device is gone.
                Ui.WaitFor(() => !reader.IsAlive, "the end of the receive thread", 3000);
            });
        }

        [Fact]
        public void PortThatDoesNotExistShowsTheOpenFailNotice()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                // A path with no device behind it makes the open fail.
                frm.Get<ComboBox>("comboBox1").Text = "/tmp/no-such-port";
                using (Modals modals = new Modals())
                {
                    frm.Press("button1");
                    Assert.Contains(modals.Texts, t => t.Contains("串口打开失败！"));
                }
                // After the failure, the button still offers to open and the window stays up.
                Assert.Equal("打开串口", frm.Get<Button>("button1").Text);
                Assert.True(frm.Visible);
            });
        }

        [Fact]
        public void ClosingTheWindowClosesThePort()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = DeviceTests.StartOnPort(stub.PortPath);
                    SerialPortPro port = frm.Get<SerialPortPro>("ComPort");

                    // Closing the window must close the port and stop the receive thread, as the
                    // next two checks require.
                    frm.Close();

                    Assert.False(port.GetSerialPortOpenFlag());
                    Assert.False(port.Get<System.Threading.Thread>("RevThread").IsAlive);
                });
            }
        }
    }
}
