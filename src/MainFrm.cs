/*
 * Main window of a tool that talks to a lift-control device over a serial port. It reads and
 * writes five settings blocks, of 20, 10, 40, 30 and 220 bytes, shows the device version and its
 * debug frames, and flashes a firmware image that it decrypts from a bin file. Block reads and
 * writes run on the doBackDoWork worker: the first command is sent there, and each reply goes
 * through ParseFrame to ParseBackOK, which sends the command for the next block until the chain
 * ends. Flashing runs on its own thread and reports through _syncContext. The same blocks can also
 * be saved to and loaded from SQLite files through liftDB.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FWUpgradeLib;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirmwareUpgrade.Properties;
using System.Threading;
using FluentFTP;
using System.Data.SQLite;
using Encryptor;
using FirmwareUpgrade.ServicePacket;
using FirmwareUpgrade.usercontrol;

namespace FirmwareUpgrade
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Serial link to the device. It holds a 9600 baud connection for settings commands and a
        /// separate 115200 baud connection for flashing, and it owns the queue of received frames
        /// (Rev) that timer2_Tick drains.
        /// </summary>
        private SerialPortPro ComPort;
        /// <summary>
        /// Access to the SQLite settings file. Its LBCList, LCCList, DODList, RCLList and VRCList
        /// tables mirror the five device blocks, and FWUList holds the current firmware path (index
        /// 0) and version (index 1).
        /// </summary>
        private LiftConfDB liftDB;
        /// <summary>
        /// The lift protocols of db/config.xml; FrmProConf reloads it after every change.
        /// </summary>
        public static List<ConfInfo> protocolList = new List<ConfInfo>();
        /// <summary>
        /// Protocol window, created on first use. proConfButton_Click creates a new one once the
        /// old one is disposed.
        /// </summary>
        private FrmProConf frmProConf;

        /// <summary>
        /// Decrypted firmware image. It stays null until a bin file is loaded, and button9_Click
        /// refuses to flash while it is null or empty.
        /// </summary>
        private byte[] fw;
        // The five settings blocks as the device holds them.
        private byte[] liftInfo = new byte[20];
        /// <summary>
        /// Each reply of the upload chain replaces one of these arrays with a new one of the same
        /// size, so their lengths never change.
        /// </summary>
        private byte[] liftCheckInfo = new byte[10];
        private byte[] doubOpenDoorInfo = new byte[40];
        private byte[] roomCallLiftInfo = new byte[30];
        private byte[] vRoomNumInfo = new byte[220];

        /// <summary>
        /// UI-thread context captured in the constructor. The flash thread and the worker post
        /// progress, message boxes and control changes through it.
        /// </summary>
        private SynchronizationContext _syncContext;
        /// <summary>
        /// Captured by button13_Click on the UI thread. The upload chain posts OnConnected through
        /// it once the last block has arrived.
        /// </summary>
        private SynchronizationContext mainThreadSynContext;
        private Thread DownLoadthread;
        /// <summary>
        /// Set while the flash thread runs and cleared by ShowDownLoadResult; timer1_Tick stops its
        /// timer once the flag is false.
        /// </summary>
        private bool DownloadthreadFlag = false;
        private int CurLine = 0;
        private const int RECORD_TYPE_UNKNOW = FileClass.RECORD_TYPE_UNKNOW;

        // Created by AddLiftStatusCheckArea.
        private Label setLiftNumLabel;
        /// <summary>
        /// Lift-number boxes built by AddLiftStatusCheckArea. ShowLiftNumInputBox_ValueChanged
        /// shows as many of them as setLiftNumCombox's index plus one.
        /// </summary>
        private ComboBox liftNum1comboBox;
        private ComboBox liftNum2comboBox;
        private ComboBox liftNum3comboBox;
        private ComboBox liftNum4comboBox;
        private ComboBox liftNum5comboBox;
        private ComboBox liftNum6comboBox;
        private ComboBox liftNum7comboBox;

        public MainFrm()
        {
            // The synchronization context is read after InitializeComponent has created the
            // controls on this UI thread, so posts from other threads run on this thread.
            InitializeComponent();
            _syncContext = SynchronizationContext.Current;

            ComPort = new SerialPortPro();
            liftDB = new LiftConfDB();
            comboBox1.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            FormPublicFloor.AddFloors(dobFloorComboBox);
            // The lift-status area must exist before SetLanguageText runs, because that method
            // sets setLiftNumLabel's text.
            AddLiftStatusCheckArea();
            // Wired once AddLiftStatusCheckArea has made the lift-number boxes that it shows.
            setLiftNumCombox.SelectedIndexChanged += new EventHandler(this.ShowLiftNumInputBox_ValueChanged);

            // A new install has no protocol list yet: write the built-in one.
            if (!File.Exists("db/config.xml"))
                XmlReadWriteUtils.WriteXmlFile();
            // The protocol list fills comboBox3 before readDBDataUpdate runs, because
            // SetLiftControlData selects a protocol by its index. Clearing first keeps the static
            // list from holding a second copy.
            protocolList.Clear();
            XmlReadWriteUtils.ReadXmlFile(protocolList);
            UpdateProtocolComboBox();
            // The handlers subscribe to static events, so MainFrm_FormClosing removes them again.
            FrmProConf.ProtocolListChanged += FrmProConf_ProtocolListChanged;
            FrmProConf.SolmeviaEvent += FrmProConf_SolmeviaEvent;

            SetLanguageText();
            PrintMsg("Lift protocol list version:" + XmlReadWriteUtils.ReadConfXmlFileVer("db\\config.xml"), 2);
            // The stored settings are shown first, then the last firmware package is decrypted and
            // loaded again, so a flash can start without reloading the file.
            readDBDataUpdate();
            readFWUpdatePackageInfo();
        }

        /// <summary>
        /// Appends a timestamped line to the log box, or to the debug box for type 1 (the device's
        /// debug output). Worker threads may call it.
        /// </summary>
        public void PrintMsg(string text, int type)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so a worker that
            // logs never waits for the UI.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, int>(PrintMsg), text, type);
                return;
            }
            FrmProConf.AppendLogLine(type == 1 ? richTextBox2 : richTextBox1, text);
        }

        /// <summary>
        /// Opens the port typed or chosen in comboBox1, or closes it when it is open.
        /// </summary>
        private void OpenComPort()
        {
            // Opening uses the settings baud rate of 9600 and the port name typed or chosen in
            // comboBox1. Closing shuts both the 9600 and the 115200 connection, whichever of them
            // is open.
            if (ComPort.GetSerialPortOpenFlag() == false)
            {
                if (ComPort.OpenCom(comboBox1.Text, 9600) == true)
                {
                    button1.Text = Program.fuLanguage.look("LCS.button1_close");
                    comboBox1.Enabled = false;
                    PrintMsg("Serial port " + comboBox1.Text + " is open.", 0);
                }
                else
                {
                    MessageBoxEX.Show(Program.fuLanguage.look("LCS.OpenFail"), Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK, Program.fuLanguage.look("LCS.okHandle"));
                }
            }
            else
            {
                ComPort.CloseCom();
                ComPort.CloseCom115200();
                button1.Text = Program.fuLanguage.look("LCS.button1_open");
                comboBox1.Enabled = true;
                PrintMsg("Serial port " + comboBox1.Text + " is closed.", 0);
            }
        }

        /// <summary>
        /// Runs the first step of a device job on the worker thread; ParseBackOK runs the rest of
        /// the chain from the reply.
        /// </summary>
        private void doBackDoWork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Each argument, "CHECKVERSION", "DOWNLOAD_CONFIG" or any other string (treated as
            // upload), picks the first command, its data and the step label used in the log lines.
            if (ComPort.GetSerialPortOpenFlag() == false)
            {
                PrintMsg("The serial port is not open!", 0);
                return;
            }

            byte handle;
            byte[] data;
            string step;
            byte[] vRevLiftBuf;
            switch ((string)e.Argument)
            {
                case "CHECKVERSION":
                    handle = UART_CMD.HANDLE_CHECK_VERSION;
                    data = new byte[0];
                    step = "version-C1";
                    break;
                case "DOWNLOAD_CONFIG":
                    // GetLiftControlData reads the controls into liftInfo, which becomes the first
                    // block sent. The later blocks of the download chain are read from the
                    // controls in ParseBackOK as each reply arrives.
                    GetLiftControlData();
                    handle = UART_CMD.HANDLE_DOWNLOAD_BASE_CONF;
                    data = liftInfo;
                    step = "down-80";
                    break;
                default: // "UPLOAD_CONFIG"
                    handle = UART_CMD.HANDLE_UPLOAD_BASE_CONF;
                    // An upload starts by sending 20 zero bytes. The device's reply carries the
                    // real base settings, which ParseBackOK copies into liftInfo.
                    data = new byte[20];
                    step = "up-81";
                    break;
            }

            // A timer fires only on the thread that enables it: the UI thread. The chain's own
            // timer2.Enabled = true on this worker thread then finds it running.
            _syncContext.Post(state => timer2.Enabled = true, null);
            // SendLiftCmd waits up to 3000 ms. On success, the frame that is parsed is read from
            // ComPort.RevLiftBuf, and a timeout ends the job with a log line only.
            PrintMsg("Sending " + step + ",please wait...", 0);
            if (ComPort.SendLiftCmd(handle, data, 3000, out vRevLiftBuf) == true)
            {
                PrintMsg("Reply " + step + ". \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                ParseFrame(ComPort.RevLiftBuf, false);
            }
            else
            {
                PrintMsg("Device timeout(" + step + ")", 0);
            }
        }

        /// <summary>
        /// Routes a reply by its first header byte: 'O' or 'U' takes the success path, 'E' the
        /// failure path, and a frame with any other header is dropped without a message.
        /// </summary>
        private void ParseFrame(UartRev RevBuf, bool Flag)
        {
            if (RevBuf.Header1 == 'O' || RevBuf.Header1 == 'U')
                ParseBackOK(RevBuf, Flag);
            else if (RevBuf.Header1 == 'E')
                ParseBackER(RevBuf, Flag);
        }

        /// <summary>
        /// Shows the five blocks that the read chain brought from the device.
        /// </summary>
        private void OnConnected(object state)
        {
            // Runs on the UI thread through mainThreadSynContext. It fills every settings control
            // from the blocks the upload chain has just stored.
            SetLiftControlData(liftInfo);
            SetLiftCheckData(liftCheckInfo);
            SetDoubOpenDoorData(doubOpenDoorInfo);
            SetRoomCallLiftData(roomCallLiftInfo);
            SetVRoomNumData(vRoomNumInfo);
        }

        /// <summary>
        /// Takes the debug frames (handle 0xF0) that the receive thread queued and parses them, so
        /// that the filter boxes decide what is printed.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            // The lock keeps the receive thread from changing the list while it is scanned. After
            // RemoveAt, the i-- makes the loop check the frame that moved into slot i: for [F0,
            // 81, F0], index 0 is removed, the 81 frame is checked next and stays queued, and the
            // second F0 frame is then found at index 1.
            lock (ComPort.Rev)
            for (int i = 0; i < ComPort.Rev.Count; i++)
            {
                UartRev frame = ComPort.Rev[i];
                if (frame.Handle == 0xF0)
                {
                    ComPort.Rev.RemoveAt(i--);
                    ParseFrame(frame, false);
                }
            }
        }

        /// <summary>
        /// The end of a successful flash.
        /// </summary>
        private void ShowDownLoadResult()
        {
            // Called on the flash thread, so the message box and the control unlock are posted to
            // the UI thread.
            _syncContext.Post(RefreshMsg, "Firmware download success, file len=" + fw.Length);
            DownloadthreadFlag = false;
            _syncContext.Post(state => unlockOperate(), null);
        }

        private void FWListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is refilled after every load, which leaves no choice.
            if (FWListComboBox.SelectedIndex < 0)
                return;
            // readVerInfoToTable loads the chosen version's row into oldFWInfo. That row's path
            // and version are then saved as the current firmware record, and
            // readFWUpdatePackageInfo decrypts that package again.
            if (liftDB.readVerInfoToTable(FWListComboBox.Text))
            {
                // oldFWInfo holds version, remark and path; the chosen package becomes the current one.
                liftDB.FWUList[0] = liftDB.oldFWInfo[2];
                liftDB.FWUList[1] = liftDB.oldFWInfo[0];
                liftDB.saveConfDataToTable("fwUpdate");
                readFWUpdatePackageInfo();
            }
        }

        /// <summary>
        /// Rebuilds the list in protocolList order, so an item's index matches its ConfInfo for
        /// comboBox3_SelectedIndexChanged. The earlier selection comes back only if its index still
        /// exists: index 4 in a list that has shrunk to 3 leaves no item selected.
        /// </summary>
        private void UpdateProtocolComboBox()
        {
            int index = comboBox3.SelectedIndex;
            comboBox3.Items.Clear();
            foreach (ConfInfo info in protocolList)
            {
                comboBox3.Items.Add(info.getProtocolNumFunction() + "-" + info.getProtocolNameFunction());
            }
            if (index < comboBox3.Items.Count)
                comboBox3.SelectedIndex = index;
        }

        /// <summary>
        /// Enables the option boxes that the chosen protocol supports; the others are disabled and
        /// unticked.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is used directly as the index into protocolList, which
            // UpdateProtocolComboBox keeps parallel to the combo items.
            if (comboBox3.SelectedIndex < 0)
                return;
            ConfInfo info = protocolList[comboBox3.SelectedIndex];
            EnableOption(liftStatusCheckBox, info.getLiftAddressFunction());
            EnableOption(doubleODCheckBox, info.getDoubleDoorFunction());
            EnableOption(roomCLCheckBox, info.getDifferAptFunction());
            EnableOption(vRoomNumCheckBox, info.getVirtualAptFunction());
            EnableOption(thirdPartyDevAddrCheckBox, info.getThirdPartyAddrFunction());
            EnableOption(publicFloorCheckBox, info.getPublicFloorSettingsFunction());
        }

        /// <summary>
        /// A flag of zero disables the box and also clears its tick. That raises its CheckedChanged
        /// handler, which hides the matching panel, and GetLiftControlData then writes 0 for the
        /// option.
        /// </summary>
        private static void EnableOption(CheckBox box, int flag)
        {
            box.Enabled = flag != 0;
            if (!box.Enabled)
                box.Checked = false;
        }

        private void FrmProConf_ProtocolListChanged(object sender, EventArgs e)
        {
            UpdateProtocolComboBox();
        }

        /// <summary>
        /// e.Message carries the path of the file to upload. A failed upload is logged rather than
        /// thrown to the caller.
        /// </summary>
        private void FrmProConf_SolmeviaEvent(object sender, SolmeviaEventArgs e)
        {
            try
            {
                FtpService.UploadFile(e.Message);
                PrintMsg("Upload " + e.Message + " to the FTP server " + Settings.Default.FtpHost + " success.", 0);
            }
            catch (Exception ex)
            {
                PrintMsg("Upload " + e.Message + " throws exception:" + ex.Message, 0);
            }
        }

        /// <summary>
        /// The window is modeless and reused while it exists. It is recreated once closing has
        /// disposed it, and it is refreshed from the protocol list before each showing.
        /// </summary>
        private void proConfButton_Click(object sender, EventArgs e)
        {
            if (frmProConf == null || frmProConf.IsDisposed)
                frmProConf = new FrmProConf();
            frmProConf.UpdateShowLiftProItemFunction();
            if (!frmProConf.Visible)
                frmProConf.Show(this);
            frmProConf.Activate();
        }

        /// <summary>
        /// Prints a picture of the settings page: page setup first, then the print preview.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            // Copied from the screen: Mono's Control.DrawToBitmap paints no child controls.
            tabControl3.SelectedTab = settingsTabPage;
            // Refresh paints the tab before its screen area is copied. CopyFromScreen takes
            // whatever is on screen there, so the window must be visible and not covered.
            settingsTabPage.Refresh();
            Rectangle area = settingsTabPage.RectangleToScreen(settingsTabPage.ClientRectangle);
            Bitmap bitmap = new Bitmap(area.Width, area.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);
            }
            imageDocument document = new imageDocument(bitmap);
            if (document.ShowPageSettingsDialog() == DialogResult.OK)
                document.showPrintPreviewDialog();
        }

        /// <summary>
        /// Index 1 picks English and any other index picks Chinese. For each door cell, the
        /// position of its text in the old list picks the text at the same position in the new
        /// list. For example, the old "back" text becomes the new "back" text, and a cell that
        /// matches no old text keeps its value.
        /// </summary>
        private void languageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The door cells hold texts of the language in force, which GetDoubOpenDoorData
            // compares with: carry them over.
            string[] oldDoors = DoorTexts();
            Program.fuLanguage.setLanguage(languageComboBox.SelectedIndex == 1 ? Language.English : Language.Chinese);
            string[] doors = DoorTexts();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                int door = Array.IndexOf(oldDoors, row.Cells[1].Value);
                if (door >= 0)
                    row.Cells[1].Value = doors[door];
            }
            SetLanguageText();
        }

        /// <summary>
        /// The order front, back, both is the order every door combo and door cell relies on.
        /// </summary>
        private string[] DoorTexts()
        {
            return new[] { Program.fuLanguage.look("LCS.Front"), Program.fuLanguage.look("LCS.Back"), Program.fuLanguage.look("LCS.Both") };
        }

        /// <summary>
        /// Sets every text of the window in the current language.
        /// </summary>
        private void SetLanguageText()
        {
            // button1's text follows the port state, and the two "all" boxes show the text for
            // their checked state, so this method can run at any time without resetting either of
            // them.
            Language lang = Program.fuLanguage;
            Text = lang.look("LCS.title");
            portLabel.Text = lang.look("LCS.portLabel");
            button1.Text = lang.look(ComPort.GetSerialPortOpenFlag() ? "LCS.button1_close" : "LCS.button1_open");
            button8.Text = lang.look("LCS.button8");
            proConfButton.Text = lang.look("LCS.ProList");
            printButton.Text = lang.look("LCS.print");
            LoadBinbutton.Text = lang.look("LCS.LoadBinbutton");
            button9.Text = lang.look("LCS.button9");
            button16.Text = lang.look("LCS.button16");
            button13.Text = lang.look("LCS.button13");
            button17.Text = lang.look("LCS.button17");
            button18.Text = lang.look("LCS.button18");
            settingsTabPage.Text = lang.look("LCS.settingsPage");
            debugTabPage.Text = lang.look("LCS.debugPage");
            protocolLabel.Text = lang.look("LCS.protocolLabel");
            lowestFloorLabel.Text = lang.look("LCS.lowestFloorLabel");
            basementLabel.Text = lang.look("LCS.basementLabel");
            durationLabel.Text = lang.look("LCS.durationLabel");

            liftStatusCheckBox.Text = lang.look("LCS.liftStatusCheckBox");
            doubleODCheckBox.Text = lang.look("LCS.doubleODCheckBox");
            roomCLCheckBox.Text = lang.look("LCS.roomCLCheckBox");
            vRoomNumCheckBox.Text = lang.look("LCS.vRoomNumCheckBox");
            thirdPartyDevAddrCheckBox.Text = lang.look("LCS.thirdPartyDevAddrCheckBox");
            publicFloorCheckBox.Text = lang.look("LCS.publicFloorCheckBox");
            setLiftCountLabel.Text = lang.look("LCS.setLiftCountLabel");
            setLiftNumLabel.Text = lang.look("LCS.setLiftNumLabel");
            comFloorDoorTypeLabel.Text = lang.look("LCS.comFloorDoorTypeLabel");
            thirdPartyDevAddrLabel.Text = lang.look("LCS.thirdPartyDevAddrLabel");
            formPublicFloor1.LabelText = lang.look("LCS.publicFloorLabel");
            dodlGroupBox.Text = lang.look("LCS.dodlGroupBox");
            rclGroupBox.Text = lang.look("LCS.rclGroupBox");
            doblCheckBox.Text = lang.look(doblCheckBox.Checked ? "LCS.CheckBoxNo" : "LCS.CheckBoxAll");
            rclCheckBox.Text = lang.look(rclCheckBox.Checked ? "LCS.CheckBoxNo" : "LCS.CheckBoxAll");
            floorColumn.HeaderText = lang.look("LCS.floor");
            doorColumn.HeaderText = lang.look("LCS.door");
            roomColumn.HeaderText = lang.look("LCS.room");
            vRoomColumn.HeaderText = lang.look("LCS.vRoom");
            addDobItemBtn.Text = lang.look("LCS.add");
            vrAddBtn.Text = lang.look("LCS.add");
            comDelBtn.Text = lang.look("LCS.comVRBtn");
            vrDelBtn.Text = lang.look("LCS.comVRBtn");

            string[] doors = DoorTexts();
            SetItemTexts(dobDoorComboBox, doors);
            SetRoomTexts(dodlFlowLayoutPanel, doors[0], doors[1]);
            SetRoomTexts(rclFlowLayoutPanel, lang.look("LCS.rclLift1"), lang.look("LCS.rclLift2"));
        }

        /// <summary>
        /// Names the room boxes (tags 1 .. 20) of a panel and sets the entries of their combos.
        /// </summary>
        private void SetRoomTexts(FlowLayoutPanel panel, params string[] comboTexts)
        {
            // Every control in the panel needs a numeric Tag, since int.Parse throws on anything
            // else. Controls tagged above 30 are skipped. A check box with tag 7 is named with the
            // room text plus "07".
            foreach (Control item in panel.Controls)
            {
                int num = int.Parse(item.Tag.ToString());
                if (num > 30)
                    continue;
                if (item is CheckBox)
                    item.Text = Program.fuLanguage.look("LCS.comBox1Room") + num.ToString().PadLeft(2, '0');
                else if (item is ComboBox)
                    SetItemTexts((ComboBox)item, comboTexts);
            }
        }

        /// <summary>
        /// The first call fills an empty box and selects entry 0. Later calls replace each entry's
        /// text in place, which keeps the current selection, so texts must not have more entries
        /// than the box already holds.
        /// </summary>
        private static void SetItemTexts(ComboBox box, string[] texts)
        {
            if (box.Items.Count == 0)
            {
                box.Items.AddRange(texts);
                box.SelectedIndex = 0;
                return;
            }
            for (int i = 0; i < texts.Length; i++)
                box.Items[i] = texts[i];
        }

        /// <summary>
        /// Handles a success reply and, for the settings chains, sends the next command from inside
        /// this call. Download: the reply to the base block sends liftCheckInfo, and so on through
        /// doubOpenDoorInfo, roomCallLiftInfo and vRoomNumInfo. Upload: each reply's data is copied
        /// into the block just requested, then the next block is requested with zero bytes. The
        /// chain therefore nests one ParseFrame call per step, and a timeout at any step ends it
        /// there.
        /// </summary>
        private void ParseBackOK(UartRev RevBuf, bool Flag)
        {
            byte[] vRevLiftBuf;

            switch (RevBuf.Handle)
            {
                case UART_CMD.HANDLE_CHECK_VERSION://device status
                    byte[] devSt = RevBuf.Buf;
                    // One byte carries the version, the high four bits as major and the low four
                    // as minor: 0x23 shows as "V2.3".
                    int higherVer = getHigh4(devSt[0]);
                    int lowerVer = getLow4(devSt[0]);
                    string devStStr = "V" + higherVer + "." + lowerVer;
                    textBox3.Text = devStStr;
                    PrintMsg("Return the device version:" + devStStr, 2);
                    break;

                case 0xF0://debug信息
                    byte[] debugInfo = RevBuf.Buf;
                    // The first byte of the payload is the debug type, so the data is BagLen minus
                    // one bytes long. With BagLen 5, the type byte is followed by four data bytes,
                    // which BitConverter.ToString prints as "AA-BB-CC-DD".
                    int bagLen = RevBuf.BagLen-1;
                    byte[] debugData = new byte[bagLen];
                    int type = debugInfo[0];
                    string outStr;

                    for (int i = 0; i < bagLen; i++)
                    {
                        debugData[i] = debugInfo[i + 1];
                    }

                    outStr = "";
                    // Each type is printed to the debug box only while its filter box is ticked.
                    // Unknown types go to the console.
                    switch (type)
                    {
                        case 0://EP->375010
                            if (epTO6958ptCB.Checked)
                            {
                                outStr = "EP>375010:";
                                string dataStr = BitConverter.ToString(debugData);
                                PrintMsg(outStr + dataStr, 1);
                            }
                            break;

                        case 1://375010->EP
                            if (ptTOepCB.Checked)
                            {
                                outStr = "375010>EP:";
                                string dataStr = BitConverter.ToString(debugData);
                                PrintMsg(outStr + dataStr, 1);
                            }
                            break;

                        case 2://375010->LC
                            if (ptTOlcCB.Checked)
                            {
                                outStr = "375010>LC:";
                                string dataStr = BitConverter.ToString(debugData);
                                PrintMsg(outStr + dataStr, 1);
                            }
                            break;

                        case 3://LC->375010
                            if (lcTO6958ptCB.Checked)
                            {
                                outStr = "LC>375010:";
                                string dataStr = BitConverter.ToString(debugData);
                                PrintMsg(outStr + dataStr, 1);
                            }
                            break;

                        case 4://MCU Debug Info
                            if (MCUdebugCB.Checked)
                            {
                                outStr = "MCU Debug:";
                                string dataStr = BitConverter.ToString(debugData);
                                PrintMsg(outStr + dataStr, 1);
                            }
                            break;

                        default:
                            Console.WriteLine("Unkwon debug info type!");
                            break;
                    }
                    break;

                case UART_CMD.HANDLE_DOWNLOAD_BASE_CONF://liftCheckInfo-82
                    // The device has acknowledged the base block, so the lift-check block is read
                    // from the controls and sent next.
                    GetLiftCheckData();
                    PrintMsg("Downloading liftCheckInfo-82,please wait...", 0);
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_DOWNLOAD_LIFT_CONF, liftCheckInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Download successful-82. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf,false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(down-82)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_UPLOAD_BASE_CONF://liftCheckInfo-83
                    // The reply carries the device's 20-byte base block, which is copied into
                    // liftInfo before the lift-check block is requested.
                    byte[] liftSetInfo = RevBuf.Buf;
                    liftInfo = new byte[20];
                    for (int i = 0; i < 20; i++)
                    {
                        liftInfo[i] = liftSetInfo[i];
                    }

                    PrintMsg("Uploading liftCheckInfo-83,please wait...", 0);
                    liftCheckInfo = new byte[10];
                    for (int i = 0; i < 10; i++)
                    {
                        liftCheckInfo[i] = 0;
                    }
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_UPLOAD_LIFT_CONF, liftCheckInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Uploaded successfully-83. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(up-83)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_DOWNLOAD_LIFT_CONF://doubOpenDoorInfo-84
                    // Next comes the double-door block, read from the door grid and panels.
                    GetDoubOpenDoorData();
                    PrintMsg("Downloading doubOpenDoorInfo-84,please wait...", 0);
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_DOWNLOAD_DOD_CONF, doubOpenDoorInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Download successful-84. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(down-84)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_UPLOAD_LIFT_CONF://doubOpenDoorInfo-85
                    // The reply carries the 10-byte lift-check block. The double-door block is
                    // requested next with 40 zero bytes.
                    byte[] doubOpenDoorSetInfo = RevBuf.Buf;
                    liftCheckInfo = new byte[10];
                    for (int i = 0; i < 10; i++)
                    {
                        liftCheckInfo[i] = doubOpenDoorSetInfo[i];
                    }

                    PrintMsg("Uploading doubOpenDoorInfo-85,please wait...", 0);
                    doubOpenDoorInfo = new byte[40];
                    for (int i = 0; i < 40; i++)
                    {
                        doubOpenDoorInfo[i] = 0;
                    }
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_UPLOAD_DOD_CONF, doubOpenDoorInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Uploaded successfully-85. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(up-85)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_DOWNLOAD_DOD_CONF://roomCallLiftInfo-86
                    // Next comes the room-call block.
                    GetRoomCallLiftData();
                    PrintMsg("Downloading roomCallLiftInfo-86,please wait...", 0);
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_DOWNLOAD_RCL_CONF, roomCallLiftInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Download successful-86. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(down-86)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_UPLOAD_DOD_CONF://roomCallLiftInfo-87
                    // The reply carries the 40-byte double-door block. The room-call block is
                    // requested next with 30 zero bytes.
                    byte[] roomCallLiftSetInfo = RevBuf.Buf;
                    doubOpenDoorInfo = new byte[40];
                    for (int i = 0; i < 40; i++)
                    {
                        doubOpenDoorInfo[i] = roomCallLiftSetInfo[i];
                    }

                    PrintMsg("Uploading roomCallLiftInfo-87,please wait...", 0);
                    roomCallLiftInfo = new byte[30];
                    for (int i = 0; i < 30; i++)
                    {
                        roomCallLiftInfo[i] = 0;
                    }
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_UPLOAD_RCL_CONF, roomCallLiftInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Uploaded successfully-87. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(up-87)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_DOWNLOAD_RCL_CONF://vRoomNumInfo-88
                    // Last block of the download chain: the virtual room numbers.
                    GetVRoomNumData();
                    PrintMsg("Downloading vRoomNumInfo-88,please wait...", 0);
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_DOWNLOAD_VRN_CONF, vRoomNumInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Download successful-88. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(down-88)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_UPLOAD_RCL_CONF://vRoomNumInfo-89
                    // The reply carries the 30-byte room-call block. The last block, 220 bytes, is
                    // requested next.
                    byte[] vRoomNumSetInfo = RevBuf.Buf;
                    roomCallLiftInfo = new byte[30];
                    for (int i = 0; i < 30; i++)
                    {
                        roomCallLiftInfo[i] = vRoomNumSetInfo[i];
                    }

                    PrintMsg("Uploading vRoomNumInfo-89,please wait...", 0);
                    vRoomNumInfo = new byte[220];
                    for (int i = 0; i < 220; i++)
                    {
                        vRoomNumInfo[i] = 0;
                    }
                    if (ComPort.SendLiftCmd(UART_CMD.HANDLE_UPLOAD_VRN_CONF, vRoomNumInfo, 3000, out vRevLiftBuf) == true)
                    {
                        timer2.Enabled = true;
                        PrintMsg("Uploaded successfully-89. \n" + ComPort.RevLiftBuf.RevBufToString(), 0);
                        ParseFrame(ComPort.RevLiftBuf, false);
                    }
                    else
                    {
                        PrintMsg("Device timeout(up-89)", 0);
                    }
                    break;

                case UART_CMD.HANDLE_DOWNLOAD_VRN_CONF://90
                    // The device has acknowledged the last download block, so nothing more is
                    // sent.
                    PrintMsg("Download complete.", 0);//90
                    break;
                case UART_CMD.HANDLE_UPLOAD_VRN_CONF://91
                    // The reply carries the 220-byte virtual-room block, which completes all five
                    // arrays. Only then is OnConnected posted to show them.
                    byte[] vRoomNumSetInfoDone = RevBuf.Buf;
                    vRoomNumInfo = new byte[220];
                    for (int i = 0; i < 220; i++)
                    {
                        vRoomNumInfo[i] = vRoomNumSetInfoDone[i];
                    }
                    mainThreadSynContext.Post(OnConnected, null);

                    PrintMsg("Upload and show is complete.", 0);//91
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Logs the handle of a failure reply and ends any chain that was running, because no
        /// further command is sent.
        /// </summary>
        private void ParseBackER(UartRev RevBuf, bool Flag)
        {
            PrintMsg("ParseBackER>Received message of fail:" + RevBuf.Handle.ToString(),0);
        }

        private void button1_Click_2(object sender, EventArgs e)
        {
            OpenComPort();
        }

        private void SelectionCurLine(int lineCnt)
        {
        }

        /// <summary>
        /// Stops itself once DownloadthreadFlag has been cleared.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            SelectionCurLine(CurLine);
            if (DownloadthreadFlag == false)
            {
                timer1.Stop();
            }
        }

        /// <summary>
        /// Closes both serial connections on exit so that the port is released for other programs,
        /// and leaves the protocol window's static events.
        /// </summary>
        private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ComPort != null)
            {
                ComPort.CloseCom();
                ComPort.CloseCom115200();
            }
            FrmProConf.ProtocolListChanged -= FrmProConf_ProtocolListChanged;
            FrmProConf.SolmeviaEvent -= FrmProConf_SolmeviaEvent;
        }

        /// <summary>
        /// The value must lie between progressBar1's Minimum and Maximum, or the assignment throws.
        /// DownFirmwareBin clamps it to fw.Length for that reason.
        /// </summary>
        private void RefreshProgress(object v)
        {
            this.progressBar1.Value = (int)v;
        }

        private void RefreshMsg(object v)
        {
            MessageBox.Show((String)v);
        }

        /// <summary>
        /// Runs on its own thread and sends the image in chunks with command 0x90 and the chunk's
        /// offset. It then sends the padded length and a CRC with 0x92, and then 0x91, each step
        /// only after the previous one is acknowledged. Any failure posts an error box, unlocks the
        /// controls and ends the thread.
        /// </summary>
        private void DownFirmwareBin()//
        {
            DownloadthreadFlag = true;
            String err;
            int i;

            int downSize = CONST.HANDLE_DOWNLOAD_CONFIG_DEF;
            // Rounds the length up to a multiple of 4: an image of 1001 bytes becomes 1004, and
            // bytes 1001 to 1003 are filled below.
            int length = (int)(Math.Ceiling((decimal)fw.Length / 4) * 4);

            byte[] FWData = new byte[length];
            Array.Copy(fw, FWData, fw.Length);

            for (i = fw.Length; i < (FWData.Length); ++i)
                FWData[i] = CONST.RECORD_TYPE_UNKNOW;

            _syncContext.Post(RefreshProgress, 0);

            i = 0;

            // Each pass sends downSize bytes at offset i, except the last pass, which sends what
            // remains. If downSize were 512, a 1004-byte image would go as 512 bytes at offset 0
            // and 492 bytes at offset 512.
            while (i < (FWData.Length))
            {
                int len = downSize;

                if ((i + len) >= (FWData.Length))
                    len = (FWData.Length - i);

                byte[] curData = new byte[len];
                Array.Copy(FWData, i, curData, 0, curData.Length);

                // The offset goes as a 32-bit address with the chunk, so the device places each
                // chunk at its own address.
                if (ComPort.SendISPCmd(0x90, (UInt32)i, curData) == false)
                {
                    err = "Device feedback timeout, FW address=" + i;
                    _syncContext.Post(RefreshMsg, err);
                    _syncContext.Post(state => unlockOperate(), null);
                    return;
                }
                i = i + len;

                // The padding bytes are not counted, since the maximum was set to fw.Length.
                _syncContext.Post(RefreshProgress, Math.Min(i, fw.Length));
            }

            // The CRC covers the padded image, padding included.
            UInt16 CRC = ComPort.Calc_CRC(FWData, 0, FWData.Length, 32773);
            byte[] dat = new byte[6];

            // Length and CRC go big-endian: 1004 bytes is sent as 00 00 03 EC, followed by the
            // CRC's high byte and then its low byte.
            dat[0] = (byte)(FWData.Length >> 24 & 0xFF);
            dat[1] = (byte)(FWData.Length >> 16 & 0xFF);
            dat[2] = (byte)(FWData.Length >> 8 & 0xFF);
            dat[3] = (byte)(FWData.Length & 0xFF);
            dat[4] = (byte)(CRC >> 8 & 0xFF);
            dat[5] = (byte)(CRC & 0xFF);
            if (!ComPort.SendCmd(0x92, dat))
            {
                err = "Device feedback timeout, file len=" + FWData.Length + " CRC " + CRC;
                _syncContext.Post(RefreshMsg, err);
                _syncContext.Post(state => unlockOperate(), null);
                return;
            }

            if (!ComPort.SendCmd(0x91))
            {
                err = "Device feedback timeout, file len=" + FWData.Length + " CRC " + CRC;
                _syncContext.Post(RefreshMsg, err);
                _syncContext.Post(state => unlockOperate(), null);
                return;
            }
            // DTR is cleared only after the final command succeeds. On the failure paths it is
            // left as button9_Click set it.
            ComPort.Com.DtrEnable = false;

            ShowDownLoadResult();
        }

        /// <summary>
        /// Decrypts the chosen file into a copy whose name is the bare file name with "Encryptor"
        /// removed, so the path is relative to the working directory. For example,
        /// "FWEncryptor.Bin" becomes "FW.Bin". The copy is then read as the firmware image, and the
        /// package is recorded in the database.
        /// </summary>
        private void LoadBinbutton_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Filter = "Bin File(*.Bin)|*.Bin";
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    // Choosing the file that is already loaded changes nothing.
                    if (openFile.FileName == textBox1.Text)//do not open the same file or cancel open file.
                    {
                        return;
                    }

                    saveFileDialog1.InitialDirectory = "d:\\";
                    saveFileDialog1.Filter = "All files(*.*)|*>**";
                    saveFileDialog1.FilterIndex = 2;
                    saveFileDialog1.RestoreDirectory = true;

                    saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(openFile.FileName).Replace("Encryptor", "") + Path.GetExtension(openFile.FileName);
                    string strSaveFilePath = saveFileDialog1.FileName;

                    if (AESEncryptor.DecryptFile(openFile.FileName, strSaveFilePath, CONST.DESKeyString))
                    {
                        FileClass tmpf = new FileClass();
                        fw = tmpf.ReadBinFile(strSaveFilePath);

                        if (fw != null)
                        {
                            progressBar1.Minimum = 0;
                            // The bar's maximum is the unpadded image length, which
                            // DownFirmwareBin's progress values are clamped to.
                            progressBar1.Maximum = fw.Length;
                        }
                        showBinPackageInfo(openFile.FileName, strSaveFilePath, 1);
                    }
                    else
                    {
                        DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.decryption"), Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK, Program.fuLanguage.look("LCS.okHandle"));
                    }

                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Load Bin file throws exception:" + err.Message);
            }

        }
        /// <summary>
        /// Reads the version from the first two bytes that readBinForVer returns (bytes 3 and 7
        /// give "V3.7"). It saves path and version as the current firmware record and adds them to
        /// the version table. iIndex 1, used after a manual load, refills FWListComboBox. iIndex 0,
        /// used at startup and by a list choice, leaves the list and its selection alone.
        /// </summary>
        private void showBinPackageInfo(string strFileName, string saveFilePath, int iIndex)
        {
            textBox1.Text = strFileName;
            PrintMsg("Bin file path:" + strFileName, 2);
            byte[] vBuf = Program.fuLanguage.readBinForVer(saveFilePath);
            int high = vBuf[0];
            int lower = vBuf[1];
            string strVer = "V" + high + "." + lower;
            textBox2.Text = strVer;
            PrintMsg("Bin version:" + strVer, 2);
            //update db.
            liftDB.FWUList[0] = strFileName;
            liftDB.FWUList[1] = strVer;
            liftDB.saveConfDataToTable("fwUpdate");

            string strRemark = "NULL";
            liftDB.saveFWVerToTable(strVer, strRemark, strFileName);

            if (iIndex > 0)
            {
                FWListComboBox.Items.Clear();
                int iCount = liftDB.oldFWVer.Count();
                PrintMsg("vercount=" + iCount.ToString(), 2);

                for (int i = 0; i < iCount; i++)
                {
                    FWListComboBox.Items.Add(liftDB.oldFWVer[i].ToString());
                }
            }
        }
        //Check device details
        private void button8_Click(object sender, EventArgs e)
        {
            // IsBusy makes clicks while another device job runs do nothing, since the worker runs
            // one job at a time.
            if (!doBackDoWork.IsBusy)
            {
                doBackDoWork.RunWorkerAsync("CHECKVERSION");
            }
        }

        /// <summary>
        /// Flashing uses the 115200 baud connection, so both connections are closed first and the
        /// fast one is opened on the same port name. An exception while opening leaves the port
        /// closed, which the next check reports.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            ComPort.CloseCom();
            ComPort.CloseCom115200();
            if (ComPort.GetSerialPortOpenFlag() == false)
            {
                string port = comboBox1.Text;
                try
                {
                    if (ComPort.OpenCom115200(port,115200) == true)
                    {
                        button1.Text = Program.fuLanguage.look("LCS.button1_close");
                        comboBox1.Enabled = false;
                    }
                    else
                    {
                        DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.OpenFail"), Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK, Program.fuLanguage.look("LCS.okHandle"));
                    }
                }
                catch
                {
                }
            }

            if (ComPort.GetSerialPortOpenFlag() == false)
            {
                PrintMsg("The serial port is not open!", 0);
                return;
            }

            // Nothing is flashed until a firmware image has been loaded.
            if (fw == null || fw.Length == 0)
            {
                DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.ImportFW"), Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK, Program.fuLanguage.look("LCS.okHandle"));
                return;
            }

            // The controls stay locked until DownFirmwareBin or ShowDownLoadResult posts
            // unlockOperate, whether the flash ends in success or failure.
            lockOperate();

            // Controlling DTR and RTS
            ComPort.Com.DtrEnable = true;
            // The DTR and RTS changes and both 200 ms pauses run on the UI thread, so the window
            // does not respond for about 400 ms before the flash thread starts.
            ComPort.Com.RtsEnable = true;

            System.Threading.Thread.Sleep(200);

            ComPort.Com.RtsEnable = false;

            System.Threading.Thread.Sleep(200);

            DownLoadthread = new Thread(DownFirmwareBin);
            DownLoadthread.Start();
        }
        /// <summary>
        /// Disables every control that could start another port job or change the settings while a
        /// flash runs.
        /// </summary>
        private void lockOperate()
        {
            LoadBinbutton.Enabled = false;
            button1.Enabled = false;
            comboBox1.Enabled = false;
            button8.Enabled = false;
            button9.Enabled = false;
            languageComboBox.Enabled = false;
            button13.Enabled = false;
            button16.Enabled = false;
            button17.Enabled = false;
            button18.Enabled = false;
            tabControl3.Enabled = false;
        }
        /// <summary>
        /// Reverses lockOperate control by control. It must run on the UI thread, which is why the
        /// flash thread posts it.
        /// </summary>
        private void unlockOperate()
        {
            LoadBinbutton.Enabled = true;
            button1.Enabled = true;
            comboBox1.Enabled = true;
            button8.Enabled = true;
            button9.Enabled = true;
            languageComboBox.Enabled = true;
            button13.Enabled = true;
            button16.Enabled = true;
            button17.Enabled = true;
            button18.Enabled = true;
            tabControl3.Enabled = true;
        }
        /// <summary>
        /// Only shows or hides the group. The option's value is read from the check box itself in
        /// GetLiftControlData.
        /// </summary>
        private void liftStatus_CheckedChanged(object sender, EventArgs e)
        {
            if (liftStatusCheckBox.Checked)
            {
                liftStatusGroupBox.Show();
            }
            else
            {
                liftStatusGroupBox.Hide();
            }
        }

        /// <summary>
        /// The address box is re-enabled each time it is shown, and its text is kept when it is
        /// hidden.
        /// </summary>
        private void thirdPartyDevAddr_CheckedChanged(object sender, EventArgs e)
        {
            if (thirdPartyDevAddrCheckBox.Checked)
            {
                thirdPartyDevAddrLabel.Show();
                thirdPartyDevAddrTextBox.Show();
                thirdPartyDevAddrTextBox.Enabled = true;
            }
            else
            {
                thirdPartyDevAddrLabel.Hide();
                thirdPartyDevAddrTextBox.Hide();
            }
        }

        private void publicFloor_CheckedChanged(object sender, EventArgs e)
        {
            if (publicFloorCheckBox.Checked)
            {
                formPublicFloor1.Show();
            }
            else
            {
                formPublicFloor1.Hide();
            }
        }

        /// <summary>
        /// The door grid, its extra panel and the door group show and hide together with the
        /// double-door option.
        /// </summary>
        private void doubleOD_CheckedChanged(object sender, EventArgs e)
        {
            if (doubleODCheckBox.Checked)
            {
                comFloorDoorTypeLabel.Show();
                dataGridView1.Show();
                dodl2FlowLayoutPanel.Show();
                dodlGroupBox.Show();
            }
            else
            {
                comFloorDoorTypeLabel.Hide();
                dataGridView1.Hide();
                dodl2FlowLayoutPanel.Hide();
                dodlGroupBox.Hide();
            }
        }

        private void roomCL_CheckedChanged(object sender, EventArgs e)
        {
            if (roomCLCheckBox.Checked)
            {
                rclGroupBox.Show();
                rclCheckBox.Show();
            }
            else
            {
                rclGroupBox.Hide();
                rclCheckBox.Hide();
            }
        }

        private void vRoomNum_CheckedChanged(object sender, EventArgs e)
        {
            if (vRoomNumCheckBox.Checked)
            {
                dataGridView2.Show();
                vrFlowLayoutPanel.Show();
            }
            else
            {
                dataGridView2.Hide();
                vrFlowLayoutPanel.Hide();
            }
        }

        /// <summary>
        /// Index k shows the first k+1 boxes and hides the rest, so index 2 shows boxes 1 to 3. An
        /// index of -1 changes nothing.
        /// </summary>
        private void ShowLiftNumInputBox_ValueChanged(object sender, EventArgs e)
        {
            switch (setLiftNumCombox.SelectedIndex)
            {
                case 0:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Hide();
                    liftNum3comboBox.Hide();
                    liftNum4comboBox.Hide();
                    liftNum5comboBox.Hide();
                    liftNum6comboBox.Hide();
                    liftNum7comboBox.Hide();
                    break;

                case 1:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Hide();
                    liftNum4comboBox.Hide();
                    liftNum5comboBox.Hide();
                    liftNum6comboBox.Hide();
                    liftNum7comboBox.Hide();
                    break;

                case 2:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Show();
                    liftNum4comboBox.Hide();
                    liftNum5comboBox.Hide();
                    liftNum6comboBox.Hide();
                    liftNum7comboBox.Hide();
                    break;

                case 3:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Show();
                    liftNum4comboBox.Show();
                    liftNum5comboBox.Hide();
                    liftNum6comboBox.Hide();
                    liftNum7comboBox.Hide();
                    break;

                case 4:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Show();
                    liftNum4comboBox.Show();
                    liftNum5comboBox.Show();
                    liftNum6comboBox.Hide();
                    liftNum7comboBox.Hide();
                    break;

                case 5:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Show();
                    liftNum4comboBox.Show();
                    liftNum5comboBox.Show();
                    liftNum6comboBox.Show();
                    liftNum7comboBox.Hide();
                    break;

                case 6:
                    liftNum1comboBox.Show();
                    liftNum2comboBox.Show();
                    liftNum3comboBox.Show();
                    liftNum4comboBox.Show();
                    liftNum5comboBox.Show();
                    liftNum6comboBox.Show();
                    liftNum7comboBox.Show();
                    break;
            }
        }

        private void button16_Click(object sender, EventArgs e)
        {
            if (!doBackDoWork.IsBusy)
            {
                doBackDoWork.RunWorkerAsync("DOWNLOAD_CONFIG");
            }
        }

        /// <summary>
        /// The worker starts first and the UI context is captured right after. The upload chain
        /// uses that context only at its last step, after several device round trips.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            if (!doBackDoWork.IsBusy)
            {
                doBackDoWork.RunWorkerAsync("UPLOAD_CONFIG");
            }
            mainThreadSynContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Loading a database file switches liftDB to it, and later saves also go to that file. The
        /// five tables are then shown again.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Filter = "DB File(*.db)|*.db";
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    if (openFile.FileName == textBox1.Text)//do not open the same file or cancel open file.
                    {
                        return;
                    }
                    liftDB.changeDBPath(openFile.FileName);
                    readDBDataUpdate();
                    PrintMsg("Import complete.", 0);
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Load DB file throws exception:" + err.Message);
            }
        }
        /// <summary>
        /// Each table is read and shown on its own. A table that fails to load is logged to the
        /// console and leaves its controls as they were.
        /// </summary>
        private void readDBDataUpdate()
        {
            bool bRlt = false;
            bRlt = liftDB.readConfDataToTable("liftBaseConf");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>liftBaseConf fail!");
            }
            else
                SetLiftControlData(liftDB.LBCList);
            bRlt = liftDB.readConfDataToTable("liftCheckConf");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>liftCheckConf fail!");
            }
            else
                SetLiftCheckData(liftDB.LCCList);
            bRlt = liftDB.readConfDataToTable("doubOpenDoor");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>doubOpenDoor fail!");
            }
            else
                SetDoubOpenDoorData(liftDB.DODList);
            bRlt = liftDB.readConfDataToTable("roomCallLift");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>roomCallLift fail!");
            }
            else
                SetRoomCallLiftData(liftDB.RCLList);
            bRlt = liftDB.readConfDataToTable("vrRoomConf");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>vrRoomConf fail!");
            }
            else
                SetVRoomNumData(liftDB.VRCList);

        }

        /// <summary>
        /// Decrypts the package recorded as current, if its file still exists, in the same way as
        /// LoadBinbutton_Click. It passes iIndex 0 so that the version list and its selection are
        /// not rebuilt.
        /// </summary>
        private void readFWUpdatePackageInfo()
        {
            bool bRlt = false;

            bRlt = liftDB.readConfDataToTable("fwUpdate");
            if (bRlt == false)
            {
                Console.WriteLine("loading conf>fwUpdate fail!");
            }
            else
            {
                if (File.Exists(liftDB.FWUList[0]))
                {
                    saveFileDialog1.InitialDirectory = "d:\\";
                    saveFileDialog1.Filter = "All files(*.*)|*>**";
                    saveFileDialog1.FilterIndex = 2;
                    saveFileDialog1.RestoreDirectory = true;

                    saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(liftDB.FWUList[0]).Replace("Encryptor", "") + Path.GetExtension(liftDB.FWUList[0]);
                    string strSaveFilePath = saveFileDialog1.FileName;

                    if (AESEncryptor.DecryptFile(liftDB.FWUList[0], strSaveFilePath, CONST.DESKeyString))
                    {
                        FileClass tmpf = new FileClass();
                        fw = tmpf.ReadBinFile(strSaveFilePath);

                        if (fw != null)
                        {
                            progressBar1.Minimum = 0;
                            progressBar1.Maximum = fw.Length;
                        }
                        showBinPackageInfo(liftDB.FWUList[0], strSaveFilePath, 0);
                    }
                    else
                    {
                        DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.decryption"), Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK, Program.fuLanguage.look("LCS.okHandle"));
                    }
                }
                else
                {
                    PrintMsg("Loads an invalid bin file,Please try again...", 2);
                }
            }

        }
        //Export to the specified database
        private void button17_Click(object sender, EventArgs e)
        {
            // Exports the current control values into the chosen file, which becomes liftDB's file
            // from then on.
            try
            {
                //保存对话框
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.Filter = "DB File(*.db)|*.db";
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    if (saveFile.FileName == textBox1.Text)//do not open the same file or cancel open file.
                    {
                        return;
                    }
                    Console.WriteLine("save db>" + saveFile.FileName + " | " + textBox1.Text);

                    // A file that does not exist yet starts as a copy of db/liftConf.db, so it has
                    // the tables that the saves below write into.
                    if (File.Exists(saveFile.FileName) == false)
                    {
                        bool overwrite = true;
                        File.Copy("db/liftConf.db", saveFile.FileName, overwrite);
                    }

                    liftDB.changeDBPath(saveFile.FileName);
                    SaveLiftControlData();
                    SaveLiftCheckData();
                    SaveDoubOpenDoorData();
                    SaveRoomCallLiftData();
                    SaveVRoomNumData();
                    PrintMsg("Export complete.", 0);
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Export DB data throws exception:" + err.Message);
            }
        }

        /// <summary>
        /// Returns bits 7 to 4 as 0 to 15: 0xA5 gives 10.
        /// </summary>
        public static int getHigh4(byte data)
        {
            int height4 = (data & 0xf0) >> 4;  //获取高四位

            return height4;
        }

        /// <summary>
        /// Returns bits 3 to 0 as 0 to 15: 0xA5 gives 5.
        /// </summary>
        public static int getLow4(byte data)
        {
            int low4 = data & 0x0f;  //获取低四位

            return low4;
        }

        /// <summary>
        /// Fills the base-settings controls from a 20-byte block, read from the device or the
        /// database. The protocol is set first, because its change event unticks unsupported
        /// options, and the ticks from the block are applied after it. An exception, such as a
        /// protocol index past the end of the list, is logged and leaves the later controls
        /// unchanged.
        /// </summary>
        private void SetLiftControlData(byte[] info)
        {
            try
            {
                comboBox3.SelectedIndex = (int)info[0];
                if (info[1] > 0)
                    liftStatusCheckBox.Checked = true;
                else
                    liftStatusCheckBox.Checked = false;
                if (info[2] > 0)
                    doubleODCheckBox.Checked = true;
                else
                    doubleODCheckBox.Checked = false;
                if (info[3] > 0)
                    roomCLCheckBox.Checked = true;
                else
                    roomCLCheckBox.Checked = false;
                if (info[4] > 0)
                    vRoomNumCheckBox.Checked = true;
                else
                    vRoomNumCheckBox.Checked = false;
                // Byte 5 goes into the address box even when the option is off.
                if (info[5] > -1)
                    thirdPartyDevAddrTextBox.Text = info[5].ToString();

                // Byte 15, the lowest floor: values 0 to 9 map to index value+3 (0 gives index 3),
                // and 100, 101 and 102 map to index 2, 1 and 0. Any other value selects index 7
                // and logs an error. GetLiftControlData reverses this mapping.
                int tempByte = info[15];
                if (tempByte > -1 && tempByte < 10)
                    comboBox2.SelectedIndex = tempByte + 3;
                else
                {
                    if (100 == tempByte)
                        comboBox2.SelectedIndex = 2;
                    else if (101 == tempByte)
                        comboBox2.SelectedIndex = 1;
                    else if (102 == tempByte)
                        comboBox2.SelectedIndex = 0;
                    else
                    {
                        comboBox2.SelectedIndex = 7;
                        PrintMsg("Lowest floor value Error：" + tempByte.ToString(), 0);
                    }
                }
                comboBox4.SelectedIndex = (int)info[16];
                // Byte 17 holds the duration plus one: 5 selects index 4. A stored 0 gives -1, and
                // anything that gives more than 10, such as the unknown marker, falls back to
                // index 10.
                tempByte = info[17] - 1;
                if (tempByte > 10 || tempByte < 0)
                    comboBox6.SelectedIndex = 10;
                else
                    comboBox6.SelectedIndex = tempByte;
            }
            catch (Exception err)
            {
                PrintMsg("Upload lift set info:" + err.Message, 0);
            }
        }
        /// <summary>
        /// Reads the controls into liftInfo and stores all 20 bytes in the database's base table.
        /// </summary>
        private void SaveLiftControlData()
        {
            GetLiftControlData();
            for (int i = 0; i < 20; i++)
            {
                liftDB.LBCList[i] = this.liftInfo[i];
            }
            liftDB.saveConfDataToTable("liftBaseConf");
        }
        //get device Settings
        private void GetLiftControlData()
        {
            //Download parameter Settings
            liftInfo = new byte[20];

            // Byte 0 is the protocol's index in comboBox3, or CONST.RECORD_TYPE_UNKNOW when no
            // protocol is shown.
            if (this.comboBox3.Text.Length > 0)//Lift Application Scenarios ComboBox
            {
                byte tempByte = (byte)this.comboBox3.SelectedIndex;
                liftInfo[0] = tempByte;
            }
            else
            {
                liftInfo[0] = CONST.RECORD_TYPE_UNKNOW;
            }

            // The flag is set when the box is both enabled and ticked, so an unticked box sends 0.
            if (this.liftStatusCheckBox.Enabled && this.liftStatusCheckBox.Checked)//CheckBox(Lift Station Open)
            {
                liftInfo[1] = 0x01;
            }
            else
            {
                liftInfo[1] = 0x00;
            }
            if (this.doubleODCheckBox.Enabled && this.doubleODCheckBox.Checked)//CheckBox(Open the elevator to open the door)
            {
                liftInfo[2] = 0x01;
            }
            else
            {
                liftInfo[2] = 0x00;
            }
            if (this.roomCLCheckBox.Enabled && this.roomCLCheckBox.Checked)//CheckBox(Open the room elevator)
            {
                liftInfo[3] = 0x01;
            }
            else
            {
                liftInfo[3] = 0x00;
            }
            if (this.vRoomNumCheckBox.Enabled && this.vRoomNumCheckBox.Checked)//CheckBox(Opens a virtual room number.)
            {
                liftInfo[4] = 0x01;
            }
            else
            {
                liftInfo[4] = 0x00;
            }
            // Byte 5 is the address typed in. int.Parse throws on text that is not a number, and
            // the byte cast keeps only the low 8 bits, so 300 is sent as 44.
            if ((this.thirdPartyDevAddrCheckBox.Enabled && this.thirdPartyDevAddrCheckBox.Checked) &&
             thirdPartyDevAddrTextBox.Text.Length > 0)//Text(Third party access address)
            {
                int tempByte = int.Parse(this.thirdPartyDevAddrTextBox.Text);
                liftInfo[5] = (byte)tempByte;
            }
            else
            {
                liftInfo[5] = 0x00;
            }

            if (this.publicFloorCheckBox.Enabled && this.publicFloorCheckBox.Checked)
            {
                liftInfo[6] = this.formPublicFloor1.PublicFloorData;
            }
            else
            {
                liftInfo[6] = 0x00;
            }
            // Bytes 7 to 14 are always zero. Byte 15 reverses SetLiftControlData's mapping: index
            // 0, 1 and 2 give 102, 101 and 100, and index 3 and above give index minus 3, so index
            // 5 sends 2.
            for (int i = 7; i < 15; i++)
            {
                liftInfo[i] = 0;
            }
            //Lowest level
            if (2 == this.comboBox2.SelectedIndex)
                liftInfo[15] = 100;
            else if (1 == this.comboBox2.SelectedIndex)
                liftInfo[15] = 101;
            else if (this.comboBox2.SelectedIndex == 0)
                liftInfo[15] = 102;
            else
                liftInfo[15] = (byte)(this.comboBox2.SelectedIndex - 3);

            // Byte 16 is the basement index. Byte 17 is the duration index plus one, sent only
            // when a basement is chosen and the duration index is below 10; otherwise it holds the
            // unknown marker.
            liftInfo[16] = (byte)this.comboBox4.SelectedIndex;
            if (this.comboBox4.SelectedIndex > 0 && this.comboBox6.SelectedIndex < 10)//The basement and the length of time
            {
                liftInfo[17] = (byte)(this.comboBox6.SelectedIndex + 1);
            }
            else
            {
                liftInfo[17] = CONST.RECORD_TYPE_UNKNOW;
            }

            for (int i = 18; i < 20; i++)
            {
                liftInfo[i] = 0;
            }
        }
    }
}
