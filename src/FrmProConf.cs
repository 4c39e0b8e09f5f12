/*
 * Adds lift protocols to the XML configuration, lists them, removes the most recent one, and,
 * after a password prompt, copies the configuration and hands the copy off for upload. Protocol
 * records live in the shared MainFrm.protocolList and on disk through XmlReadWriteUtils.
 * exitCurrForm re-reads the file into that list, refreshes the next protocol number and raises
 * ProtocolListChanged, and UpdateShowLiftProItemFunction then refills the grid from the list. Save, cancel
 * and recovery all go through exitCurrForm, so the number box shows the stored count plus one.
 * Every action logs a timestamped line through PrintLogMsg, and the upload hand-off is the static
 * SolmeviaEvent carrying the copy's path.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace FirmwareUpgrade
{
    public partial class FrmProConf : Form
    {
        /// <summary>
        /// Created once in the constructor and recreated on demand after it has been disposed.
        /// After ShowDialog, its check-mark label decides whether the password was accepted.
        /// </summary>
        private FrmPassword pageFrmPassword = null;

        /// <summary>
        /// Static, so handlers attach to the class rather than to one window. exitCurrForm raises
        /// it after MainFrm.protocolList has been reloaded from the XML file, so listeners can
        /// refresh their own views.
        /// </summary>
        public static event EventHandler ProtocolListChanged;

        /// <summary>
        /// Carries the path of the timestamped configuration copy made in btnSyncUpload_Click,
        /// wrapped in SolmeviaEventArgs.
        /// </summary>
        public static event EventHandler<SolmeviaEventArgs> SolmeviaEvent;

        public void RaiseSolmeviaEvent(string message)
        {
            OnSolmeviaEvent(new SolmeviaEventArgs(message));
        }

        protected virtual void OnSolmeviaEvent(SolmeviaEventArgs e)
        {
            // The null-conditional invoke makes raising the event with no subscribers a no-op.
            SolmeviaEvent?.Invoke(this, e);
        }

        public FrmProConf()
        {
            InitializeComponent();

            // The next protocol number is the stored count plus one; e.g. 12 stored protocols
            // gives 13. The box is read-only and always set this way, so buttonT_Click can
            // int.Parse it without further checks.
            int currPNum = XmlReadWriteUtils.getCurrProCount();
            currPNum++;
            Console.WriteLine("新增协议编号：" + currPNum.ToString());
            this.textBoxNo.Text = currPNum.ToString();

            pageFrmPassword = new FrmPassword();
            pageFrmPassword.TopMost = true;

            // Replaces the designer's captions with strings looked up by key in
            // Program.fuLanguage. The number, name and description labels share their keys with
            // the matching grid column headers.
            GetButtonTButton().Text = Program.fuLanguage.look("LCS.save"); //"保存";
            GetButtonFButton().Text = Program.fuLanguage.look("LCS.cancel"); //"取消";
            GetCheckBoxLiftStatus().Text = Program.fuLanguage.look("LCS.liftStatusCheckBox"); //"查询电梯状态";
            GetCheckBoxDoubleOD().Text = Program.fuLanguage.look("LCS.doubleODCheckBox"); //"双开门";
            GetCheckBoxRoomCL().Text = Program.fuLanguage.look("LCS.roomCLCheckBox"); //"不同房号呼叫不同电梯";
            GetCheckBoxVRoomNum().Text = Program.fuLanguage.look("LCS.vRoomNumCheckBox"); //"虚拟房号";
            GetCheckBoxThirdPartyDevAddr().Text = Program.fuLanguage.look("LCS.thirdPartyDevAddrCheckBox"); //"第三方通讯设备地址";
            GetbtnSyncUpload().Text = Program.fuLanguage.look("LCS.syncUpload"); //"同步上传";
            GetGroupBox1().Text = Program.fuLanguage.look("LCS.EnableSelect"); //"选择需要使能项目";
            GetGroupBox3().Text = Program.fuLanguage.look("LCS.groupBox"); //"输出区";

            GetLabelNo().Text = Program.fuLanguage.look("LCS.pNum"); //"协议编号：";
            GetLabelName().Text = Program.fuLanguage.look("LCS.pName"); //"协议名称：";
            GetLabelDesc().Text = Program.fuLanguage.look("LCS.pDesc"); //"协议描述：";
            GetLabel1().Text = Program.fuLanguage.look("LCS.pDTLAP"); //"← 删除最后添加的协议";

            GetbtnDelProButton().Text = Program.fuLanguage.look("LCS.comVRBtn"); //"删行";
            GetGroupBox2().Text = Program.fuLanguage.look("LCS.ProList"); //"协议列表";
            GetColumnNo().HeaderText = Program.fuLanguage.look("LCS.pNum"); //"协议编号";
            GetColumnName().HeaderText = Program.fuLanguage.look("LCS.pName"); //"协议名称";
            GetColumnDesc().HeaderText = Program.fuLanguage.look("LCS.pDesc"); //"协议描述";

        }

        /// <summary>
        /// get FrmPassWord 
        /// </summary>
        public FrmPassword GetpageFrmPassword()
        {
            // Rebuilds the password window when it was never created or was closed and disposed,
            // so callers always get a usable instance.
            if (pageFrmPassword == null || pageFrmPassword.IsDisposed)
            {
                pageFrmPassword = new FrmPassword();
                pageFrmPassword.TopMost = true;
            }

            return pageFrmPassword;
        }

        /// <summary>
        /// get btnSyncUpload
        /// </summary>
        public Button GetbtnSyncUpload()
        {
            return this.btnSyncUpload;
        }

        /// <summary>
        /// get label1
        /// </summary>
        public Label GetLabel1()
        {
            return this.label1;
        }

        /// <summary>
        /// get btnDelProButton
        /// </summary>
        public Button GetbtnDelProButton()
        {
            return this.btnDelPro;
        }

        /// <summary>
        /// get groupBox2
        /// </summary>
        public GroupBox GetGroupBox2()
        {
            return this.groupBox2;
        }

        /// <summary>
        /// get ColumnNo
        /// </summary>
        public DataGridViewTextBoxColumn GetColumnNo()
        {
            return this.ColumnNo;
        }

        /// <summary>
        /// get ColumnName
        /// </summary>
        public DataGridViewTextBoxColumn GetColumnName()
        {
            return this.ColumnName;
        }

        /// <summary>
        /// get ColumnDesc
        /// </summary>
        public DataGridViewTextBoxColumn GetColumnDesc()
        {
            return this.ColumnDesc;
        }

        /// <summary>
        /// get button T
        /// </summary>
        public Button GetButtonTButton()
        {
            return this.buttonT;
        }

        /// <summary>
        /// get button F
        /// </summary>
        public Button GetButtonFButton()
        {
            return this.buttonF;
        }

        /// <summary>
        /// get check box lift status
        /// </summary>
        public CheckBox GetCheckBoxLiftStatus()
        {
            return this.checkBoxLiftStatus;
        }

        /// <summary>
        /// get check box double OD
        /// </summary>
        public CheckBox GetCheckBoxDoubleOD()
        {
            return this.checkBoxDoubleOD;
        }

        /// <summary>
        /// get check box room CL
        /// </summary>
        public CheckBox GetCheckBoxRoomCL()
        {
            return this.checkBoxRoomCL;
        }

        /// <summary>
        /// get check box VRoom num
        /// </summary>
        public CheckBox GetCheckBoxVRoomNum()
        {
            return this.checkBoxVRoomNum;
        }

        /// <summary>
        /// get check box third party dev addr
        /// </summary>
        public CheckBox GetCheckBoxThirdPartyDevAddr()
        {
            return this.checkBoxThirdPartyDevAddr;
        }

        /// <summary>
        /// get group box1
        /// </summary>
        public GroupBox GetGroupBox1()
        {
            return this.groupBox1;
        }

        /// <summary>
        /// get group box 3
        /// </summary>
        public GroupBox GetGroupBox3()
        {
            return this.groupBox3;
        }


        /// <summary>
        /// get label No
        /// </summary>
        public Label GetLabelNo()
        {
            return this.labelNo;
        }

        /// <summary>
        /// get label Name
        /// </summary>
        public Label GetLabelName()
        {
            return this.labelName;
        }

        /// <summary>
        /// get label Desc
        /// </summary>
        public Label GetLabelDesc()
        {
            return this.labelDesc;
        }


        /// <summary>
        /// These handlers do nothing. The box states are read only when buttonT_Click builds the
        /// ConfInfo.
        /// </summary>
        private void checkBoxLiftStatus_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxDoubleOD_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxRoomCL_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxVRoomNum_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxThirdPartyDevAddr_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void PrintLogMsg(String text)
        {
            AppendLogLine(richTextBox3, text);
        }

        /// <summary>
        /// Appends a timestamped line to a log box; the main window's log uses it too.
        /// </summary>
        public static void AppendLogLine(RichTextBox logBox, String text)
        {
            // Prefixes the time with a four-digit fraction of a second, e.g. "14:05:09 1234
            // text".
            String txt = String.Format("{0}  {1}", DateTime.Now.ToString("HH:mm:ss ffff"), text);
            // A newline goes before every entry but the first, so the box never starts with a
            // blank line.
            if (logBox.TextLength == 0)
            {
                logBox.AppendText(txt);
            }
            else
            {
                logBox.AppendText("\n" + txt);
            }
            // Moving the caret to the end and scrolling to it keeps the newest entry in view.
            logBox.Select(logBox.TextLength, 0);
            logBox.ScrollToCaret();
        }

        private void buttonT_Click(object sender, EventArgs e)
        {
            // A name shorter than two characters, including an empty one, is rejected with a
            // logged and displayed notice, and nothing is written.
            if (this.textBoxName.Text.Length < 2)
            {
                PrintLogMsg(Program.fuLanguage.look("LCS.pNoticeName"));
                DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.pNoticeName"),
                    Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK,
                    new[] { Program.fuLanguage.look("LCS.okHandle") });
            }
            else
            {
                ConfInfo lpInfo = new ConfInfo();
                lpInfo.setProtocolNumFunction(int.Parse(this.textBoxNo.Text));
                lpInfo.setProtocolNameFunction(this.textBoxName.Text);
                lpInfo.setProtocolDescFunction(this.textBoxDesc.Text);

                // Each enabled option is stored as 1 and each cleared one as 0 in the ConfInfo
                // record.
                if (checkBoxLiftStatus.Checked)
                    lpInfo.setLiftAddressFunction(1);
                else
                    lpInfo.setLiftAddressFunction(0);

                if (checkBoxDoubleOD.Checked)
                    lpInfo.setDoubleDoorFunction(1);
                else
                    lpInfo.setDoubleDoorFunction(0);

                if (checkBoxRoomCL.Checked)
                    lpInfo.setDifferAptFunction(1);
                else
                    lpInfo.setDifferAptFunction(0);

                if (checkBoxVRoomNum.Checked)
                    lpInfo.setVirtualAptFunction(1);
                else
                    lpInfo.setVirtualAptFunction(0);

                if (checkBoxThirdPartyDevAddr.Checked)
                    lpInfo.setThirdPartyAddrFunction(1);
                else
                    lpInfo.setThirdPartyAddrFunction(0);

                // Logging and resetting the inputs happen only after this write returns, so if it
                // throws, the entered values stay in place.
                XmlReadWriteUtils.addNewProtocolToXml(lpInfo);

                //记录log
                PrintLogMsg("New lift protocol (" + this.textBoxNo.Text + "-" + this.textBoxName.Text + ") add success.");

                //不退出，清空内容
                textBoxName.Text = "";
                textBoxDesc.Text = "";
                GetCheckBoxLiftStatus().Checked = false;
                GetCheckBoxDoubleOD().Checked = false;
                GetCheckBoxRoomCL().Checked = false;
                GetCheckBoxVRoomNum().Checked = false;
                GetCheckBoxThirdPartyDevAddr().Checked = false;

                // Keeps the window open but re-reads the count so the number box advances. It also
                // clears the grid, reloads MainFrm.protocolList and raises ProtocolListChanged. The grid
                // must be cleared first because UpdateShowLiftProItemFunction only appends rows.
                exitCurrForm(true, false);
                UpdateShowLiftProItemFunction();
            }
        }

        private void buttonF_Click(object sender, EventArgs e)
        {
            // Cancel reloads the list and raises ProtocolListChanged like a save, then hides rather than
            // closes the form, so the same instance can be shown again.
            exitCurrForm(true, true);
        }

        private void exitCurrForm(bool reloadList, bool isExit)
        {
            int currPNum = XmlReadWriteUtils.getCurrProCount();
            currPNum++;
            Console.WriteLine("新增协议编号：" + currPNum.ToString());
            this.textBoxNo.Text = currPNum.ToString();

            if (reloadList)
            {
                // The grid is emptied here and refilled only by UpdateShowLiftProItemFunction.
                this.dataGridView1.Rows.Clear();
                //读取协议文件到内存中
                MainFrm.protocolList.Clear();
                XmlReadWriteUtils.ReadXmlFile(MainFrm.protocolList);
                ProtocolListChanged?.Invoke(this, EventArgs.Empty);
            }

            if (isExit)
                this.Hide();
        }

        /// <summary>
        /// 更新显示在列表框中的协议
        /// </summary>
        public void UpdateShowLiftProItemFunction()
        {
            int pListCount = MainFrm.protocolList.Count();
            // RowCount includes the blank new-entry row a DataGridView shows while users may add
            // rows, hence the minus one. If the grid already shows as many rows as the list holds,
            // nothing is redrawn.
            int listShowListCount = this.dataGridView1.RowCount - 1;

            Console.WriteLine("UpdateShowLiftProItemFunction> " + pListCount.ToString() + "/" + listShowListCount.ToString());

            if (listShowListCount == pListCount)
                return;

            // One array is reused for every row; AddLiftProItemFunction copies each string into a
            // cell before the next iteration overwrites it.
            string[] strProData = new string[3];
            // Rows are appended for every list item without clearing first. E.g. with 3 protocols
            // and a grid showing only its new-entry row (RowCount 1, so 0), three rows are added.
            for (int i = 0; i < pListCount; i++)
            {
                strProData[0] = MainFrm.protocolList[i].getProtocolNumFunction().ToString();
                strProData[1] = MainFrm.protocolList[i].getProtocolNameFunction();
                strProData[2] = MainFrm.protocolList[i].getProtocolDescFunction();

                Console.WriteLine("UpdateShowLiftProItemFunction> " + i.ToString() + "：" + strProData[0] + "; " + strProData[1] + "; " + strProData[2]);

                AddLiftProItemFunction(strProData);
            }
        }

        private void AddLiftProItemFunction(string[] strProData)
        {
            try
            {
                // Rows.Add() inserts above the new-entry row and returns its index, which is then
                // filled column by column. A failure is logged rather than stopping the caller's
                // loop.
                int newIndex = this.dataGridView1.Rows.Add();
                Console.WriteLine("AddLiftProItemFunction> index=" + newIndex.ToString());
                this.dataGridView1.Rows[newIndex].Cells[0].Value = strProData[0];
                this.dataGridView1.Rows[newIndex].Cells[1].Value = strProData[1];
                this.dataGridView1.Rows[newIndex].Cells[2].Value = strProData[2];
            }
            catch (Exception ex)
            {
                //记录log
                PrintLogMsg("Add lift protocol item throws exception:" + ex.Message);
            }
        }

        private void btnDelPro_Click(object sender, EventArgs e)
        {
            try
            {
                int currPNum = XmlReadWriteUtils.getCurrProCount();
                // Nothing is deleted while the stored count is below 10. E.g. a count of 12
                // removes grid row index 11, the last protocol row when the grid mirrors the list,
                // and passes 12 to DelCurrProItem.
                if (currPNum < 10)
                {
                    PrintLogMsg(Program.fuLanguage.look("LCS.pDelProFail"));
                    DialogResult = MessageBoxEX.Show(Program.fuLanguage.look("LCS.pDelProFail"),
                        Program.fuLanguage.look("LCS.Notice"), MessageBoxButtons.OK,
                        new[] { Program.fuLanguage.look("LCS.okHandle") });
                    return;
                }

                //记录log
                PrintLogMsg("Del lift protocol last line row:" + currPNum.ToString() + " success.");

                // The grid row is removed first. If this removal or the XML deletion throws, the
                // catch rebuilds the configuration file and reloads.
                this.dataGridView1.Rows.RemoveAt(currPNum - 1);
                XmlReadWriteUtils.DelCurrProItem(currPNum);
            }
            catch (Exception ex)
            {
                //记录log
                PrintLogMsg("Deleting lift protocol throws exception:" + ex.Message);

                // RestoreXmlConfigurationFile ends with exitCurrForm(true, true), so after a
                // failed delete the form is reloaded and hidden.
                RestoreXmlConfigurationFile();

                return;
            }

            // On success, as after an add, the list is reloaded, ProtocolListChanged is raised and the grid
            // is refilled.
            exitCurrForm(true, false);
            UpdateShowLiftProItemFunction();
        }

        private void btnSyncUpload_Click(object sender, EventArgs e)
        {
            if (pageFrmPassword == null || pageFrmPassword.IsDisposed)
            {
                pageFrmPassword = new FrmPassword();
                pageFrmPassword.TopMost = true;
            }

            // ShowDialog blocks until the password window closes. The outcome is then read from
            // that window's label, not from a dialog result.
            pageFrmPassword.ShowDialog();

            // A check mark in that label means the password was accepted.
            if ("√" == pageFrmPassword.GetPWlabel2().Text)
            {
                //删除之前已经下载的configDown.xml
                if (File.Exists("db\\configDown.xml"))
                    File.Delete("db\\configDown.xml");

                string xmlPath0 = @"db\config";

                // The copy's name adds the time of day; e.g. 14:05:09.1234 gives
                // db\config14-05-09-1234.xml. File.Copy does not overwrite, so it throws if a file
                // of that name already exists.
                string xmlPath2 = string.Format("{0}{1}.xml", xmlPath0, DateTime.Now.ToString("HH-mm-ss-ffff"));
                File.Copy(@"db\config.xml", xmlPath2);

                PrintLogMsg("passward Ok," + "copy and upload " + xmlPath2 + "!");
                // Subscribers to SolmeviaEvent receive the copy's path; for this form, that
                // hand-off is the upload step.
                RaiseSolmeviaEvent(xmlPath2); //上传数据
            }
            else
            {
                // Without a check mark, any text in the password box is logged as a wrong
                // password, and an empty box as a skipped upload.
                if (pageFrmPassword.GetPWTextBox().Text.Length > 0)
                {
                    PrintLogMsg("passward Error!");
                }
                else
                    PrintLogMsg("No upload!");
            }
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <param name="file_path"></param>
        /// <returns></returns>
        public bool is_exist(string file_path)
        {
            // File.Exists returns false rather than throwing for null, empty, invalid or
            // inaccessible paths.
            if (File.Exists(file_path))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private void RestoreXmlConfigurationFile()
        {
            string xmlPath = @"db\config.xml";
            try
            {
                if (is_exist(xmlPath))
                {
                    // The current file is deleted and XmlReadWriteUtils.WriteXmlFile writes a
                    // fresh one. Failures are logged and not rethrown.
                    File.Delete(xmlPath);
                }
                XmlReadWriteUtils.WriteXmlFile();

                //记录log
                PrintLogMsg("Restore the xml configuration file success.");
            }
            catch (Exception ex)
            {
                //记录log
                PrintLogMsg("Restore the xml configuration file throws exception:" + ex.Message);
            }

            // Runs whether or not the rewrite succeeded: it reloads MainFrm.protocolList from the
            // file, clears the grid, raises ProtocolListChanged and hides the form.
            exitCurrForm(true, true);
        }
    }
}
