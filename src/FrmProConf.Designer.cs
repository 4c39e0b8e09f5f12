namespace FirmwareUpgrade
{
    partial class FrmProConf
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxNo = new System.Windows.Forms.TextBox();
            this.labelNo = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxDesc = new System.Windows.Forms.TextBox();
            this.labelDesc = new System.Windows.Forms.Label();
            this.checkBoxLiftStatus = new System.Windows.Forms.CheckBox();
            this.checkBoxDoubleOD = new System.Windows.Forms.CheckBox();
            this.checkBoxRoomCL = new System.Windows.Forms.CheckBox();
            this.checkBoxVRoomNum = new System.Windows.Forms.CheckBox();
            this.checkBoxThirdPartyDevAddr = new System.Windows.Forms.CheckBox();
            this.buttonF = new System.Windows.Forms.Button();
            this.buttonT = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDelPro = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSyncUpload = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.richTextBox3 = new System.Windows.Forms.RichTextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNo
            // 
            this.textBoxNo.Enabled = false;
            this.textBoxNo.Font = new System.Drawing.Font("宋体", 9F);
            this.textBoxNo.Location = new System.Drawing.Point(293, 52);
            this.textBoxNo.Name = "textBoxNo";
            this.textBoxNo.ReadOnly = true;
            this.textBoxNo.Size = new System.Drawing.Size(116, 21);
            this.textBoxNo.TabIndex = 95;
            // 
            // labelNo
            // 
            this.labelNo.AutoSize = true;
            this.labelNo.Location = new System.Drawing.Point(125, 55);
            this.labelNo.Name = "labelNo";
            this.labelNo.Size = new System.Drawing.Size(65, 12);
            this.labelNo.TabIndex = 94;
            this.labelNo.Text = "协议编号：";
            // 
            // textBoxName
            // 
            this.textBoxName.Font = new System.Drawing.Font("宋体", 9F);
            this.textBoxName.Location = new System.Drawing.Point(293, 95);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(116, 21);
            this.textBoxName.TabIndex = 97;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(118, 98);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(71, 12);
            this.labelName.TabIndex = 96;
            this.labelName.Text = "*协议名称：";
            // 
            // textBoxDesc
            // 
            this.textBoxDesc.Font = new System.Drawing.Font("宋体", 9F);
            this.textBoxDesc.Location = new System.Drawing.Point(293, 138);
            this.textBoxDesc.Name = "textBoxDesc";
            this.textBoxDesc.Size = new System.Drawing.Size(116, 21);
            this.textBoxDesc.TabIndex = 99;
            // 
            // labelDesc
            // 
            this.labelDesc.AutoSize = true;
            this.labelDesc.Location = new System.Drawing.Point(125, 141);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(65, 12);
            this.labelDesc.TabIndex = 98;
            this.labelDesc.Text = "协议描述：";
            // 
            // checkBoxLiftStatus
            // 
            this.checkBoxLiftStatus.AutoSize = true;
            this.checkBoxLiftStatus.Location = new System.Drawing.Point(41, 29);
            this.checkBoxLiftStatus.Name = "checkBoxLiftStatus";
            this.checkBoxLiftStatus.Size = new System.Drawing.Size(96, 16);
            this.checkBoxLiftStatus.TabIndex = 100;
            this.checkBoxLiftStatus.Text = "查询电梯状态";
            this.checkBoxLiftStatus.UseVisualStyleBackColor = true;
            this.checkBoxLiftStatus.CheckedChanged += new System.EventHandler(this.checkBoxLiftStatus_CheckedChanged);
            // 
            // checkBoxDoubleOD
            // 
            this.checkBoxDoubleOD.AutoSize = true;
            this.checkBoxDoubleOD.Location = new System.Drawing.Point(41, 63);
            this.checkBoxDoubleOD.Name = "checkBoxDoubleOD";
            this.checkBoxDoubleOD.Size = new System.Drawing.Size(60, 16);
            this.checkBoxDoubleOD.TabIndex = 101;
            this.checkBoxDoubleOD.Text = "双开门";
            this.checkBoxDoubleOD.UseVisualStyleBackColor = true;
            this.checkBoxDoubleOD.CheckedChanged += new System.EventHandler(this.checkBoxDoubleOD_CheckedChanged);
            // 
            // checkBoxRoomCL
            // 
            this.checkBoxRoomCL.AutoSize = true;
            this.checkBoxRoomCL.Location = new System.Drawing.Point(41, 97);
            this.checkBoxRoomCL.Name = "checkBoxRoomCL";
            this.checkBoxRoomCL.Size = new System.Drawing.Size(144, 16);
            this.checkBoxRoomCL.TabIndex = 102;
            this.checkBoxRoomCL.Text = "不同房号呼叫不同电梯";
            this.checkBoxRoomCL.UseVisualStyleBackColor = true;
            this.checkBoxRoomCL.CheckedChanged += new System.EventHandler(this.checkBoxRoomCL_CheckedChanged);
            // 
            // checkBoxVRoomNum
            // 
            this.checkBoxVRoomNum.AutoSize = true;
            this.checkBoxVRoomNum.Location = new System.Drawing.Point(41, 132);
            this.checkBoxVRoomNum.Name = "checkBoxVRoomNum";
            this.checkBoxVRoomNum.Size = new System.Drawing.Size(72, 16);
            this.checkBoxVRoomNum.TabIndex = 103;
            this.checkBoxVRoomNum.Text = "虚拟房号";
            this.checkBoxVRoomNum.UseVisualStyleBackColor = true;
            this.checkBoxVRoomNum.CheckedChanged += new System.EventHandler(this.checkBoxVRoomNum_CheckedChanged);
            // 
            // checkBoxThirdPartyDevAddr
            // 
            this.checkBoxThirdPartyDevAddr.AutoSize = true;
            this.checkBoxThirdPartyDevAddr.Location = new System.Drawing.Point(41, 167);
            this.checkBoxThirdPartyDevAddr.Name = "checkBoxThirdPartyDevAddr";
            this.checkBoxThirdPartyDevAddr.Size = new System.Drawing.Size(132, 16);
            this.checkBoxThirdPartyDevAddr.TabIndex = 104;
            this.checkBoxThirdPartyDevAddr.Text = "第三方通讯设备地址";
            this.checkBoxThirdPartyDevAddr.UseVisualStyleBackColor = true;
            this.checkBoxThirdPartyDevAddr.CheckedChanged += new System.EventHandler(this.checkBoxThirdPartyDevAddr_CheckedChanged);
            // 
            // buttonF
            // 
            this.buttonF.Location = new System.Drawing.Point(122, 405);
            this.buttonF.Name = "buttonF";
            this.buttonF.Size = new System.Drawing.Size(75, 23);
            this.buttonF.TabIndex = 105;
            this.buttonF.Text = "取消";
            this.buttonF.UseVisualStyleBackColor = true;
            this.buttonF.Click += new System.EventHandler(this.buttonF_Click);
            // 
            // buttonT
            // 
            this.buttonT.Location = new System.Drawing.Point(301, 405);
            this.buttonT.Name = "buttonT";
            this.buttonT.Size = new System.Drawing.Size(75, 23);
            this.buttonT.TabIndex = 106;
            this.buttonT.Text = "保存";
            this.buttonT.UseVisualStyleBackColor = true;
            this.buttonT.Click += new System.EventHandler(this.buttonT_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxLiftStatus);
            this.groupBox1.Controls.Add(this.checkBoxDoubleOD);
            this.groupBox1.Controls.Add(this.checkBoxRoomCL);
            this.groupBox1.Controls.Add(this.checkBoxVRoomNum);
            this.groupBox1.Controls.Add(this.checkBoxThirdPartyDevAddr);
            this.groupBox1.Location = new System.Drawing.Point(81, 175);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(363, 202);
            this.groupBox1.TabIndex = 108;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择需要使能项目";
            // 
            // dataGridView1
            // 
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNo,
            this.ColumnName,
            this.ColumnDesc});
            this.dataGridView1.Location = new System.Drawing.Point(1, 20);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(435, 342);
            this.dataGridView1.TabIndex = 109;
            // 
            // ColumnNo
            // 
            this.ColumnNo.HeaderText = "协议编号";
            this.ColumnNo.Name = "ColumnNo";
            this.ColumnNo.ReadOnly = true;
            this.ColumnNo.Width = 80;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "协议名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 135;
            // 
            // ColumnDesc
            // 
            this.ColumnDesc.HeaderText = "协议描述";
            this.ColumnDesc.Name = "ColumnDesc";
            this.ColumnDesc.ReadOnly = true;
            this.ColumnDesc.Width = 175;
            // 
            // btnDelPro
            // 
            this.btnDelPro.Location = new System.Drawing.Point(18, 368);
            this.btnDelPro.Name = "btnDelPro";
            this.btnDelPro.Size = new System.Drawing.Size(75, 23);
            this.btnDelPro.TabIndex = 0;
            this.btnDelPro.Text = "删行";
            this.btnDelPro.UseVisualStyleBackColor = true;
            this.btnDelPro.Click += new System.EventHandler(this.btnDelPro_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.DeepPink;
            this.groupBox2.Controls.Add(this.btnSyncUpload);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.dataGridView1);
            this.groupBox2.Controls.Add(this.btnDelPro);
            this.groupBox2.Font = new System.Drawing.Font("宋体", 9F);
            this.groupBox2.Location = new System.Drawing.Point(498, 37);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(436, 400);
            this.groupBox2.TabIndex = 110;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "协议列表";
            // 
            // btnSyncUpload
            // 
            this.btnSyncUpload.Location = new System.Drawing.Point(341, 368);
            this.btnSyncUpload.Name = "btnSyncUpload";
            this.btnSyncUpload.Size = new System.Drawing.Size(75, 23);
            this.btnSyncUpload.TabIndex = 111;
            this.btnSyncUpload.Text = "同步上传";
            this.btnSyncUpload.UseVisualStyleBackColor = true;
            this.btnSyncUpload.Click += new System.EventHandler(this.btnSyncUpload_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(101, 375);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 12);
            this.label1.TabIndex = 110;
            this.label1.Text = "← 删除最后添加的协议";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.richTextBox3);
            this.groupBox3.Font = new System.Drawing.Font("宋体", 10F);
            this.groupBox3.Location = new System.Drawing.Point(36, 446);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(928, 206);
            this.groupBox3.TabIndex = 111;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "输出区";
            // 
            // richTextBox3
            // 
            this.richTextBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox3.Font = new System.Drawing.Font("宋体", 9F);
            this.richTextBox3.Location = new System.Drawing.Point(3, 19);
            this.richTextBox3.Name = "richTextBox3";
            this.richTextBox3.ReadOnly = true;
            this.richTextBox3.RightMargin = 50000;
            this.richTextBox3.Size = new System.Drawing.Size(922, 184);
            this.richTextBox3.TabIndex = 0;
            this.richTextBox3.Text = "";
            this.richTextBox3.WordWrap = false;
            // 
            // FrmProConf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonT);
            this.Controls.Add(this.buttonF);
            this.Controls.Add(this.textBoxDesc);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxNo);
            this.Controls.Add(this.labelNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmProConf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CALBERIXLiftConfSuite-add new protocol";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox textBoxNo;
        private System.Windows.Forms.Label labelNo;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxDesc;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.CheckBox checkBoxLiftStatus;
        private System.Windows.Forms.CheckBox checkBoxDoubleOD;
        private System.Windows.Forms.CheckBox checkBoxRoomCL;
        private System.Windows.Forms.CheckBox checkBoxVRoomNum;
        private System.Windows.Forms.CheckBox checkBoxThirdPartyDevAddr;
        private System.Windows.Forms.Button buttonF;
        private System.Windows.Forms.Button buttonT;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnDelPro;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDesc;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RichTextBox richTextBox3;
        private System.Windows.Forms.Button btnSyncUpload;
    }

}
