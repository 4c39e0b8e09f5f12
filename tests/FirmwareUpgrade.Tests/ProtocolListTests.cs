/*
 * Tests the protocol list kept in config.xml. This covers the FrmProConf window that adds, deletes
 * and hides, and the main window's options that follow the chosen protocol. It also covers the
 * password-guarded FTP upload and the XmlReadWriteUtils functions behind these. OpenProtocolWindow
 * presses the main button and pumps messages before reading the frmProConf field. AddProtocol
 * fills the name and double-door option before pressing buttonT. FtpServer runs pyftpdlib with the
 * host, port and account in Settings.Default, storing uploads in a fresh directory the test can
 * list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using FirmwareUpgrade.Properties;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class ProtocolListTests
    {
        static FrmProConf OpenProtocolWindow(MainFrm frm)
        {
            frm.Press("proConfButton");
            // Pumping lets the window appear before the field is read.
            Ui.Pump(100);
            return frm.Get<FrmProConf>("frmProConf");
        }

        static void AddProtocol(FrmProConf window, string name)
        {
            window.Get<TextBox>("textBoxName").Text = name;
            window.Get<CheckBox>("checkBoxDoubleOD").Checked = true;
            window.Press("buttonT");
        }

        [Fact]
        public void ProtocolWindowAddsDeletesTheLastAndHides()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                FrmProConf window = OpenProtocolWindow(frm);
                DataGridView grid = window.Get<DataGridView>("dataGridView1");
                Assert.True(window.Visible);
                // RowCount - 1 leaves out the grid's new-row line; the nine built-in protocols end
                // with GiantKONE at row 8.
                Assert.Equal(9, grid.RowCount - 1);
                Assert.Equal("GiantKONE", grid.Rows[8].Cells[1].Value);

                using (Modals modals = new Modals())
                {
                    // A one-character name is refused with a notice.
                    AddProtocol(window, "X");
                    Assert.Contains(modals.Texts, t => t.Contains("协议名称至少需要两个字符！"));
                    // Deleting while only built-in protocols exist is refused.
                    window.Press("btnDelPro");
                    Assert.Contains(modals.Texts, t => t.Contains("内置协议不能删除！"));
                }
                // Both refusals leave the file at nine protocols and the window open.
                Assert.Equal(9, XmlReadWriteUtils.getCurrProCount());
                Assert.True(window.Visible);

                // The new protocol takes number 10 and grid row 9, and the main box lists it as
                // 10-Schindler.
                AddProtocol(window, "Schindler");
                Assert.Equal(10, XmlReadWriteUtils.getCurrProCount());
                Assert.Equal("Schindler", grid.Rows[9].Cells[1].Value);
                ComboBox protocols = frm.Get<ComboBox>("comboBox3");
                Assert.Equal("10-Schindler", protocols.Items[9]);
                protocols.SelectedIndex = 9;
                // Double-door was checked in AddProtocol, so that option is enabled and lift
                // status is not.
                Assert.True(frm.Get<CheckBox>("doubleODCheckBox").Enabled);
                Assert.False(frm.Get<CheckBox>("liftStatusCheckBox").Enabled);

                // Deleting removes the added protocol from the file, the grid and the main box.
                window.Press("btnDelPro");
                Assert.Equal(9, XmlReadWriteUtils.getCurrProCount());
                Assert.Equal(9, grid.RowCount - 1);
                Assert.Equal(9, protocols.Items.Count);

                window.Press("buttonF");
                // buttonF hides the window rather than closing it.
                Assert.False(window.Visible);
                Assert.Equal(9, protocols.Items.Count);

                OpenProtocolWindow(frm);
                // Reopening shows the same window instance again, still with nine rows.
                Assert.True(window.Visible);
                Assert.Equal(9, grid.RowCount - 1);
            });
        }

        [Fact]
        public void ProtocolChoiceEnablesTheOptionsItSupports()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                CheckBox virtualRooms = frm.Get<CheckBox>("vRoomNumCheckBox");
                // Checked first, so the test can see that a protocol without virtual rooms also
                // clears the box.
                virtualRooms.Checked = true;

                frm.Get<ComboBox>("comboBox3").SelectedIndex = 2;   // Mitsubishi: double door, room call

                Assert.False(frm.Get<CheckBox>("liftStatusCheckBox").Enabled);
                Assert.True(frm.Get<CheckBox>("doubleODCheckBox").Enabled);
                Assert.True(frm.Get<CheckBox>("roomCLCheckBox").Enabled);
                Assert.False(virtualRooms.Enabled);
                Assert.False(virtualRooms.Checked);
                Assert.False(frm.Get<CheckBox>("thirdPartyDevAddrCheckBox").Enabled);

                frm.Get<ComboBox>("comboBox3").SelectedIndex = 1;   // Hitachi: lift status, room call, virtual rooms
                Assert.True(frm.Get<CheckBox>("liftStatusCheckBox").Enabled);
                Assert.False(frm.Get<CheckBox>("doubleODCheckBox").Enabled);
                Assert.True(virtualRooms.Enabled);
                Assert.False(frm.Get<CheckBox>("thirdPartyDevAddrCheckBox").Enabled);
            });
        }

        /// <summary>
        /// Debian's pyftpdlib on the port and with the account of the settings.
        /// </summary>
        sealed class FtpServer : IDisposable
        {
            /// <summary>
            /// A Guid-named directory per server keeps each test's uploads apart.
            /// </summary>
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "fwu-ftp-" + Guid.NewGuid().ToString("N"));
            private readonly Process process;

            public FtpServer()
            {
                Directory.CreateDirectory(Dir);
                Settings settings = Settings.Default;
                // pyftpdlib is given the settings' address, port and account, with -w allowing the
                // upload to be written into Dir.
                ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", string.Format(
                    "-m pyftpdlib -i {0} -p {1} -w -d {2} -u {3} -P {4}", settings.FtpHost, settings.FtpPort, Dir, settings.FtpUser, settings.FtpPassword));
                info.UseShellExecute = false;
                info.RedirectStandardError = true;
                process = Process.Start(info);
                // Reading stderr asynchronously keeps the redirected pipe from filling and
                // stalling the server.
                process.BeginErrorReadLine();
                // Polls until a TCP connect succeeds, so no upload starts before the server
                // listens.
                Ui.WaitFor(() =>
                {
                    try
                    {
                        using (new TcpClient(settings.FtpHost, settings.FtpPort))
                            return true;
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                }, "the FTP server");
            }

            public void Dispose()
            {
                // Kill and WaitForExit free the port before the next test starts a server.
                process.Kill();
                process.WaitForExit();
            }
        }

        static void SyncUpload(FrmProConf window, string password)
        {
            // Answers the password box with the given text and accepts it.
            using (new Modals(form =>
            {
                FrmPassword box = (FrmPassword)form;
                box.GetPWTextBox().Text = password;
                ((Button)box.AcceptButton).PerformClick();
            }))
            {
                window.Press("btnSyncUpload");
            }
        }

        [Fact]
        public void SyncUploadSendsTheListOnlyWithTheRightPassword()
        {
            using (FtpServer server = new FtpServer())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = Ui.Start();
                    FrmProConf window = OpenProtocolWindow(frm);
                    RichTextBox windowLog = window.Get<RichTextBox>("richTextBox3");

                    SyncUpload(window, "wrong");
                    // A wrong password and an empty one each log their own message and send
                    // nothing.
                    Assert.EndsWith("passward Error!", windowLog.Text);
                    SyncUpload(window, "");
                    Assert.EndsWith("No upload!", windowLog.Text);
                    Assert.Empty(Directory.GetFiles(server.Dir));

                    SyncUpload(window, Settings.Default.UploadPassword);
                    string[] uploaded = Directory.GetFiles(server.Dir);
                    Assert.Single(uploaded);
                    // The name is config, then three two-digit groups and four digits, then .xml.
                    Assert.Matches(@"^config\d\d-\d\d-\d\d-\d{4}\.xml$", Path.GetFileName(uploaded[0]));
                    // The upload must be a byte-for-byte copy of db/config.xml.
                    Assert.Equal(File.ReadAllBytes("db/config.xml"), File.ReadAllBytes(uploaded[0]));
                    Assert.Contains("to the FTP server 127.0.0.1 success.", frm.Log());
                });
            }
        }

        [Fact]
        public void SyncUploadWithoutServerLogsTheError()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                FrmProConf window = OpenProtocolWindow(frm);

                // With no server listening, the upload error is logged and both windows stay open.
                SyncUpload(window, Settings.Default.UploadPassword);

                Assert.Contains("throws exception:", frm.Log());
                Assert.True(frm.Visible);
                Assert.True(window.Visible);
            });
        }

        [Fact]
        public void XmlListRules()
        {
            Ui.Run(work =>
            {
                // A missing file counts no protocols.
                Assert.Equal(0, XmlReadWriteUtils.getCurrProCount());

                // ReadXmlFile appends without clearing the list, so two reads of the nine written
                // protocols give 18.
                XmlReadWriteUtils.WriteXmlFile();
                List<ConfInfo> list = new List<ConfInfo>();
                XmlReadWriteUtils.ReadXmlFile(list);
                XmlReadWriteUtils.ReadXmlFile(list);
                Assert.Equal(18, list.Count);

                foreach (int number in new[] { 10, 11 })
                {
                    ConfInfo info = new ConfInfo();
                    info.setProtocolNumFunction(number);
                    info.setProtocolNameFunction("P" + number);
                    info.setProtocolDescFunction("");
                    XmlReadWriteUtils.addNewProtocolToXml(info);
                }
                // DelCurrProItem removes protocol 10 by its number even though 11 comes after it,
                // leaving 1 to 9 and 11.
                XmlReadWriteUtils.DelCurrProItem(10);
                list.Clear();
                XmlReadWriteUtils.ReadXmlFile(list);
                Assert.Equal(Enumerable.Range(1, 9).Concat(new[] { 11 }), list.Select(p => p.getProtocolNumFunction()));
            });
        }
    }
}
