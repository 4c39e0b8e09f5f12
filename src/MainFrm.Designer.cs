namespace FirmwareUpgrade
{
    partial class MainFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.portLabel = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.button8 = new System.Windows.Forms.Button();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.proConfButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.LoadBinbutton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.FWListComboBox = new System.Windows.Forms.ComboBox();
            this.button9 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button16 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.button18 = new System.Windows.Forms.Button();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.settingsTabPage = new System.Windows.Forms.TabPage();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.lowestFloorLabel = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.basementLabel = new System.Windows.Forms.Label();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.durationLabel = new System.Windows.Forms.Label();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.debugTabPage = new System.Windows.Forms.TabPage();
            this.epTO6958ptCB = new System.Windows.Forms.CheckBox();
            this.ptTOepCB = new System.Windows.Forms.CheckBox();
            this.ptTOlcCB = new System.Windows.Forms.CheckBox();
            this.lcTO6958ptCB = new System.Windows.Forms.CheckBox();
            this.MCUdebugCB = new System.Windows.Forms.CheckBox();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.liftStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.liftStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.liftStatusFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.setLiftCountLabel = new System.Windows.Forms.Label();
            this.setLiftNumCombox = new System.Windows.Forms.ComboBox();
            this.doubleODCheckBox = new System.Windows.Forms.CheckBox();
            this.comFloorDoorTypeLabel = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.floorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dodl2FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.dobFloorComboBox = new System.Windows.Forms.ComboBox();
            this.dobDoorComboBox = new System.Windows.Forms.ComboBox();
            this.addDobItemBtn = new System.Windows.Forms.Button();
            this.comDelBtn = new System.Windows.Forms.Button();
            this.dodlGroupBox = new System.Windows.Forms.GroupBox();
            this.dodlFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.doblCheckBox = new System.Windows.Forms.CheckBox();
            this.roomCLCheckBox = new System.Windows.Forms.CheckBox();
            this.rclCheckBox = new System.Windows.Forms.CheckBox();
            this.rclGroupBox = new System.Windows.Forms.GroupBox();
            this.rclFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.vRoomNumCheckBox = new System.Windows.Forms.CheckBox();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.roomColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vRoomColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vrFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.vrRoomNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.vrVRoomNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.vrAddBtn = new System.Windows.Forms.Button();
            this.vrDelBtn = new System.Windows.Forms.Button();
            this.thirdPartyDevAddrCheckBox = new System.Windows.Forms.CheckBox();
            this.thirdPartyDevAddrLabel = new System.Windows.Forms.Label();
            this.thirdPartyDevAddrTextBox = new System.Windows.Forms.TextBox();
            this.publicFloorCheckBox = new System.Windows.Forms.CheckBox();
            this.formPublicFloor1 = new FirmwareUpgrade.usercontrol.FormPublicFloor();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.doBackDoWork = new System.ComponentModel.BackgroundWorker();
            this.tabControl3.SuspendLayout();
            this.settingsTabPage.SuspendLayout();
            this.debugTabPage.SuspendLayout();
            this.liftStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.dodl2FlowLayoutPanel.SuspendLayout();
            this.dodlGroupBox.SuspendLayout();
            this.rclGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.vrFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vrRoomNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vrVRoomNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // portLabel
            // 
            this.portLabel.Location = new System.Drawing.Point(10, 13);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(50, 20);
            // 
            // comboBox1: the port names; a path such as /tmp/ttyLIFT0 can be typed
            // 
            this.comboBox1.Location = new System.Drawing.Point(60, 10);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(140, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(210, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 23);
            this.button1.Click += new System.EventHandler(this.button1_Click_2);
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.Items.AddRange(new object[] { "中文", "English" });
            this.languageComboBox.Location = new System.Drawing.Point(320, 10);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(90, 20);
            this.languageComboBox.SelectedIndex = 0;
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(420, 9);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(120, 23);
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(550, 10);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(60, 21);
            // 
            // proConfButton
            // 
            this.proConfButton.Location = new System.Drawing.Point(630, 9);
            this.proConfButton.Name = "proConfButton";
            this.proConfButton.Size = new System.Drawing.Size(110, 23);
            this.proConfButton.Click += new System.EventHandler(this.proConfButton_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(750, 9);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(90, 23);
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // LoadBinbutton
            // 
            this.LoadBinbutton.Location = new System.Drawing.Point(10, 41);
            this.LoadBinbutton.Name = "LoadBinbutton";
            this.LoadBinbutton.Size = new System.Drawing.Size(110, 23);
            this.LoadBinbutton.Click += new System.EventHandler(this.LoadBinbutton_Click);
            // 
            // textBox1: path of the firmware package
            // 
            this.textBox1.Location = new System.Drawing.Point(130, 42);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(340, 21);
            // 
            // textBox2: version of the firmware package
            // 
            this.textBox2.Location = new System.Drawing.Point(480, 42);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(60, 21);
            // 
            // FWListComboBox: the versions loaded before
            // 
            this.FWListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FWListComboBox.Location = new System.Drawing.Point(550, 42);
            this.FWListComboBox.Name = "FWListComboBox";
            this.FWListComboBox.Size = new System.Drawing.Size(70, 20);
            this.FWListComboBox.SelectedIndexChanged += new System.EventHandler(this.FWListComboBox_SelectedIndexChanged);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(630, 41);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(110, 23);
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(750, 42);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 21);
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(10, 73);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(110, 23);
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(130, 73);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(110, 23);
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point(250, 73);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(110, 23);
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // button18
            // 
            this.button18.Location = new System.Drawing.Point(370, 73);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(110, 23);
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.settingsTabPage);
            this.tabControl3.Controls.Add(this.debugTabPage);
            this.tabControl3.Location = new System.Drawing.Point(10, 105);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(1240, 600);
            // 
            // settingsTabPage
            // 
            this.settingsTabPage.Controls.Add(this.protocolLabel);
            this.settingsTabPage.Controls.Add(this.comboBox3);
            this.settingsTabPage.Controls.Add(this.lowestFloorLabel);
            this.settingsTabPage.Controls.Add(this.comboBox2);
            this.settingsTabPage.Controls.Add(this.basementLabel);
            this.settingsTabPage.Controls.Add(this.comboBox4);
            this.settingsTabPage.Controls.Add(this.durationLabel);
            this.settingsTabPage.Controls.Add(this.comboBox6);
            this.settingsTabPage.Controls.Add(this.mainFlowLayoutPanel);
            this.settingsTabPage.Name = "settingsTabPage";
            this.settingsTabPage.BackColor = System.Drawing.Color.White;
            // 
            // protocolLabel
            // 
            this.protocolLabel.Location = new System.Drawing.Point(8, 12);
            this.protocolLabel.Name = "protocolLabel";
            this.protocolLabel.Size = new System.Drawing.Size(100, 20);
            // 
            // comboBox3: the lift protocols
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Location = new System.Drawing.Point(110, 8);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(200, 20);
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // lowestFloorLabel
            // 
            this.lowestFloorLabel.Location = new System.Drawing.Point(330, 12);
            this.lowestFloorLabel.Name = "lowestFloorLabel";
            this.lowestFloorLabel.Size = new System.Drawing.Size(90, 20);
            // 
            // comboBox2: the lowest floor
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] { "-8", "-7", "-6", "-5", "-4", "-3", "-2", "-1", "1", "2", "3", "4", "5" });
            this.comboBox2.Location = new System.Drawing.Point(420, 8);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(60, 20);
            this.comboBox2.SelectedIndex = 7;
            // 
            // basementLabel
            // 
            this.basementLabel.Location = new System.Drawing.Point(500, 12);
            this.basementLabel.Name = "basementLabel";
            this.basementLabel.Size = new System.Drawing.Size(90, 20);
            // 
            // comboBox4: the basement floors
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8" });
            this.comboBox4.Location = new System.Drawing.Point(590, 8);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(60, 20);
            this.comboBox4.SelectedIndex = 0;
            // 
            // durationLabel
            // 
            this.durationLabel.Location = new System.Drawing.Point(670, 12);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(90, 20);
            // 
            // comboBox6: the duration, 1 .. 10 or none
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "-" });
            this.comboBox6.Location = new System.Drawing.Point(760, 8);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(60, 20);
            this.comboBox6.SelectedIndex = 10;
            // 
            // mainFlowLayoutPanel
            // 
            this.mainFlowLayoutPanel.AutoScroll = true;
            this.mainFlowLayoutPanel.Location = new System.Drawing.Point(0, 40);
            this.mainFlowLayoutPanel.Name = "mainFlowLayoutPanel";
            this.mainFlowLayoutPanel.Size = new System.Drawing.Size(1230, 530);
            // 
            // debugTabPage
            // 
            this.debugTabPage.Controls.Add(this.epTO6958ptCB);
            this.debugTabPage.Controls.Add(this.ptTOepCB);
            this.debugTabPage.Controls.Add(this.ptTOlcCB);
            this.debugTabPage.Controls.Add(this.lcTO6958ptCB);
            this.debugTabPage.Controls.Add(this.MCUdebugCB);
            this.debugTabPage.Controls.Add(this.richTextBox2);
            this.debugTabPage.Name = "debugTabPage";
            // 
            // epTO6958ptCB
            // 
            this.epTO6958ptCB.Location = new System.Drawing.Point(8, 8);
            this.epTO6958ptCB.Name = "epTO6958ptCB";
            this.epTO6958ptCB.Size = new System.Drawing.Size(120, 20);
            this.epTO6958ptCB.Text = "EP>375010";
            // 
            // ptTOepCB
            // 
            this.ptTOepCB.Location = new System.Drawing.Point(140, 8);
            this.ptTOepCB.Name = "ptTOepCB";
            this.ptTOepCB.Size = new System.Drawing.Size(120, 20);
            this.ptTOepCB.Text = "375010>EP";
            // 
            // ptTOlcCB
            // 
            this.ptTOlcCB.Location = new System.Drawing.Point(272, 8);
            this.ptTOlcCB.Name = "ptTOlcCB";
            this.ptTOlcCB.Size = new System.Drawing.Size(120, 20);
            this.ptTOlcCB.Text = "375010>LC";
            // 
            // lcTO6958ptCB
            // 
            this.lcTO6958ptCB.Location = new System.Drawing.Point(404, 8);
            this.lcTO6958ptCB.Name = "lcTO6958ptCB";
            this.lcTO6958ptCB.Size = new System.Drawing.Size(120, 20);
            this.lcTO6958ptCB.Text = "LC>375010";
            // 
            // MCUdebugCB
            // 
            this.MCUdebugCB.Location = new System.Drawing.Point(536, 8);
            this.MCUdebugCB.Name = "MCUdebugCB";
            this.MCUdebugCB.Size = new System.Drawing.Size(120, 20);
            this.MCUdebugCB.Text = "MCU Debug";
            // 
            // richTextBox2: the device's debug output
            // 
            this.richTextBox2.Location = new System.Drawing.Point(0, 36);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(1230, 534);
            this.richTextBox2.WordWrap = false;
            // 
            // richTextBox1: the log of PrintMsg
            // 
            this.richTextBox1.Location = new System.Drawing.Point(10, 712);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(1240, 200);
            this.richTextBox1.WordWrap = false;
            // 
            // liftStatusCheckBox (this and the controls below are laid out in mainFlowLayoutPanel by AddLiftStatusCheckArea)
            // 
            this.liftStatusCheckBox.Name = "liftStatusCheckBox";
            // 
            // liftStatusGroupBox
            // 
            this.liftStatusGroupBox.Controls.Add(this.liftStatusFlowLayoutPanel);
            this.liftStatusGroupBox.Name = "liftStatusGroupBox";
            this.liftStatusGroupBox.Size = new System.Drawing.Size(900, 60);
            this.liftStatusGroupBox.Margin = new System.Windows.Forms.Padding(10, 0, 300, 0);
            // 
            // liftStatusFlowLayoutPanel
            // 
            this.liftStatusFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.liftStatusFlowLayoutPanel.Name = "liftStatusFlowLayoutPanel";
            this.liftStatusFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            // 
            // setLiftCountLabel
            // 
            this.setLiftCountLabel.Name = "setLiftCountLabel";
            this.setLiftCountLabel.Size = new System.Drawing.Size(90, 20);
            // 
            // setLiftNumCombox
            // 
            this.setLiftNumCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setLiftNumCombox.Name = "setLiftNumCombox";
            this.setLiftNumCombox.Size = new System.Drawing.Size(40, 20);
            // 
            // doubleODCheckBox
            // 
            this.doubleODCheckBox.Name = "doubleODCheckBox";
            // 
            // comFloorDoorTypeLabel
            // 
            this.comFloorDoorTypeLabel.Name = "comFloorDoorTypeLabel";
            // 
            // dataGridView1: floor and door of each double-open floor
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.floorColumn, this.doorColumn });
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(260, 160);
            // 
            // floorColumn
            // 
            this.floorColumn.Name = "floorColumn";
            this.floorColumn.Width = 100;
            // 
            // doorColumn
            // 
            this.doorColumn.Name = "doorColumn";
            this.doorColumn.Width = 100;
            // 
            // dodl2FlowLayoutPanel: the inputs of a new double-open floor
            // 
            this.dodl2FlowLayoutPanel.Controls.Add(this.dobFloorComboBox);
            this.dodl2FlowLayoutPanel.Controls.Add(this.dobDoorComboBox);
            this.dodl2FlowLayoutPanel.Controls.Add(this.addDobItemBtn);
            this.dodl2FlowLayoutPanel.Controls.Add(this.comDelBtn);
            this.dodl2FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 300, 0);
            this.dodl2FlowLayoutPanel.Name = "dodl2FlowLayoutPanel";
            this.dodl2FlowLayoutPanel.Size = new System.Drawing.Size(360, 34);
            // 
            // dobFloorComboBox
            // 
            this.dobFloorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dobFloorComboBox.Name = "dobFloorComboBox";
            this.dobFloorComboBox.Size = new System.Drawing.Size(60, 20);
            // 
            // dobDoorComboBox
            // 
            this.dobDoorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dobDoorComboBox.Name = "dobDoorComboBox";
            this.dobDoorComboBox.Size = new System.Drawing.Size(80, 20);
            // 
            // addDobItemBtn
            // 
            this.addDobItemBtn.Name = "addDobItemBtn";
            this.addDobItemBtn.Size = new System.Drawing.Size(90, 23);
            this.addDobItemBtn.Click += new System.EventHandler(this.addDobItemBtn_Click);
            // 
            // comDelBtn
            // 
            this.comDelBtn.Name = "comDelBtn";
            this.comDelBtn.Size = new System.Drawing.Size(90, 23);
            this.comDelBtn.Click += new System.EventHandler(this.comDelBtn_Click);
            // 
            // dodlGroupBox: the door of each room
            // 
            this.dodlGroupBox.Controls.Add(this.dodlFlowLayoutPanel);
            this.dodlGroupBox.Margin = new System.Windows.Forms.Padding(10, 0, 100, 0);
            this.dodlGroupBox.Name = "dodlGroupBox";
            this.dodlGroupBox.Size = new System.Drawing.Size(1100, 190);
            // 
            // dodlFlowLayoutPanel
            // 
            this.dodlFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dodlFlowLayoutPanel.Name = "dodlFlowLayoutPanel";
            // 
            // doblCheckBox: ticks or unticks every room
            // 
            this.doblCheckBox.Checked = true;
            this.doblCheckBox.Name = "doblCheckBox";
            this.doblCheckBox.Size = new System.Drawing.Size(1080, 26);
            this.doblCheckBox.CheckedChanged += new System.EventHandler(this.DoubOD_CheckedChanged);
            // 
            // roomCLCheckBox
            // 
            this.roomCLCheckBox.Name = "roomCLCheckBox";
            // 
            // rclCheckBox
            // 
            this.rclCheckBox.Name = "rclCheckBox";
            // 
            // rclGroupBox: the lift that each room calls
            // 
            this.rclGroupBox.Controls.Add(this.rclFlowLayoutPanel);
            this.rclGroupBox.Margin = new System.Windows.Forms.Padding(10, 0, 100, 0);
            this.rclGroupBox.Name = "rclGroupBox";
            this.rclGroupBox.Size = new System.Drawing.Size(1100, 170);
            // 
            // rclFlowLayoutPanel
            // 
            this.rclFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rclFlowLayoutPanel.Name = "rclFlowLayoutPanel";
            // 
            // vRoomNumCheckBox
            // 
            this.vRoomNumCheckBox.Name = "vRoomNumCheckBox";
            // 
            // dataGridView2: room number and virtual room number
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.roomColumn, this.vRoomColumn });
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(260, 160);
            // 
            // roomColumn
            // 
            this.roomColumn.Name = "roomColumn";
            this.roomColumn.Width = 100;
            // 
            // vRoomColumn
            // 
            this.vRoomColumn.Name = "vRoomColumn";
            this.vRoomColumn.Width = 100;
            // 
            // vrFlowLayoutPanel: the inputs of a new virtual room row
            // 
            this.vrFlowLayoutPanel.Controls.Add(this.vrRoomNumericUpDown);
            this.vrFlowLayoutPanel.Controls.Add(this.vrVRoomNumericUpDown);
            this.vrFlowLayoutPanel.Controls.Add(this.vrAddBtn);
            this.vrFlowLayoutPanel.Controls.Add(this.vrDelBtn);
            this.vrFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 300, 0);
            this.vrFlowLayoutPanel.Name = "vrFlowLayoutPanel";
            this.vrFlowLayoutPanel.Size = new System.Drawing.Size(360, 34);
            // 
            // vrRoomNumericUpDown
            // 
            this.vrRoomNumericUpDown.Maximum = new decimal(new int[] { 65534, 0, 0, 0 });
            this.vrRoomNumericUpDown.Name = "vrRoomNumericUpDown";
            this.vrRoomNumericUpDown.Size = new System.Drawing.Size(70, 21);
            // 
            // vrVRoomNumericUpDown
            // 
            this.vrVRoomNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.vrVRoomNumericUpDown.Name = "vrVRoomNumericUpDown";
            this.vrVRoomNumericUpDown.Size = new System.Drawing.Size(70, 21);
            // 
            // vrAddBtn
            // 
            this.vrAddBtn.Name = "vrAddBtn";
            this.vrAddBtn.Size = new System.Drawing.Size(90, 23);
            this.vrAddBtn.Click += new System.EventHandler(this.vrAddBtn_Click);
            // 
            // vrDelBtn
            // 
            this.vrDelBtn.Name = "vrDelBtn";
            this.vrDelBtn.Size = new System.Drawing.Size(90, 23);
            this.vrDelBtn.Click += new System.EventHandler(this.vrDelBtn_Click);
            // 
            // thirdPartyDevAddrCheckBox
            // 
            this.thirdPartyDevAddrCheckBox.Name = "thirdPartyDevAddrCheckBox";
            // 
            // thirdPartyDevAddrLabel
            // 
            this.thirdPartyDevAddrLabel.Name = "thirdPartyDevAddrLabel";
            this.thirdPartyDevAddrLabel.Size = new System.Drawing.Size(60, 20);
            // 
            // thirdPartyDevAddrTextBox
            // 
            this.thirdPartyDevAddrTextBox.Name = "thirdPartyDevAddrTextBox";
            this.thirdPartyDevAddrTextBox.Size = new System.Drawing.Size(60, 21);
            // 
            // publicFloorCheckBox
            // 
            this.publicFloorCheckBox.Name = "publicFloorCheckBox";
            // 
            // formPublicFloor1
            // 
            this.formPublicFloor1.Name = "formPublicFloor1";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2: hands the device's debug frames to ParseFrame
            // 
            this.timer2.Interval = 200;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // doBackDoWork
            // 
            this.doBackDoWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doBackDoWork_DoWork);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1260, 920);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.proConfButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.LoadBinbutton);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.FWListComboBox);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.button17);
            this.Controls.Add(this.button18);
            this.Controls.Add(this.tabControl3);
            this.Controls.Add(this.richTextBox1);
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
            this.tabControl3.ResumeLayout(false);
            this.settingsTabPage.ResumeLayout(false);
            this.debugTabPage.ResumeLayout(false);
            this.liftStatusGroupBox.ResumeLayout(false);
            this.liftStatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.dodl2FlowLayoutPanel.ResumeLayout(false);
            this.dodlGroupBox.ResumeLayout(false);
            this.dodlGroupBox.PerformLayout();
            this.rclGroupBox.ResumeLayout(false);
            this.rclGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.vrFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vrRoomNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vrVRoomNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button proConfButton;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button LoadBinbutton;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ComboBox FWListComboBox;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage settingsTabPage;
        private System.Windows.Forms.Label protocolLabel;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label lowestFloorLabel;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label basementLabel;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.FlowLayoutPanel mainFlowLayoutPanel;
        private System.Windows.Forms.TabPage debugTabPage;
        private System.Windows.Forms.CheckBox epTO6958ptCB;
        private System.Windows.Forms.CheckBox ptTOepCB;
        private System.Windows.Forms.CheckBox ptTOlcCB;
        private System.Windows.Forms.CheckBox lcTO6958ptCB;
        private System.Windows.Forms.CheckBox MCUdebugCB;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.CheckBox liftStatusCheckBox;
        private System.Windows.Forms.GroupBox liftStatusGroupBox;
        private System.Windows.Forms.FlowLayoutPanel liftStatusFlowLayoutPanel;
        private System.Windows.Forms.Label setLiftCountLabel;
        private System.Windows.Forms.ComboBox setLiftNumCombox;
        private System.Windows.Forms.CheckBox doubleODCheckBox;
        private System.Windows.Forms.Label comFloorDoorTypeLabel;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn floorColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn doorColumn;
        private System.Windows.Forms.FlowLayoutPanel dodl2FlowLayoutPanel;
        private System.Windows.Forms.ComboBox dobFloorComboBox;
        private System.Windows.Forms.ComboBox dobDoorComboBox;
        private System.Windows.Forms.Button addDobItemBtn;
        private System.Windows.Forms.Button comDelBtn;
        private System.Windows.Forms.GroupBox dodlGroupBox;
        private System.Windows.Forms.FlowLayoutPanel dodlFlowLayoutPanel;
        private System.Windows.Forms.CheckBox doblCheckBox;
        private System.Windows.Forms.CheckBox roomCLCheckBox;
        private System.Windows.Forms.CheckBox rclCheckBox;
        private System.Windows.Forms.GroupBox rclGroupBox;
        private System.Windows.Forms.FlowLayoutPanel rclFlowLayoutPanel;
        private System.Windows.Forms.CheckBox vRoomNumCheckBox;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.DataGridViewTextBoxColumn roomColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vRoomColumn;
        private System.Windows.Forms.FlowLayoutPanel vrFlowLayoutPanel;
        private System.Windows.Forms.NumericUpDown vrRoomNumericUpDown;
        private System.Windows.Forms.NumericUpDown vrVRoomNumericUpDown;
        private System.Windows.Forms.Button vrAddBtn;
        private System.Windows.Forms.Button vrDelBtn;
        private System.Windows.Forms.CheckBox thirdPartyDevAddrCheckBox;
        private System.Windows.Forms.Label thirdPartyDevAddrLabel;
        private System.Windows.Forms.TextBox thirdPartyDevAddrTextBox;
        private System.Windows.Forms.CheckBox publicFloorCheckBox;
        private FirmwareUpgrade.usercontrol.FormPublicFloor formPublicFloor1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.ComponentModel.BackgroundWorker doBackDoWork;
    }
}
