/*
 * Moves four lift configuration blocks between byte arrays and the main form's controls: lift
 * status check (10 bytes), double-open doors (40 bytes), room call lift (30 bytes) and virtual
 * room numbers (220 bytes). AddLiftStatusCheckArea creates and lays out the controls that every
 * other method reads or writes, so it has to run first. Each Set method takes a block and fills
 * the controls. Each Get method rebuilds the form's byte field for that block from the controls.
 * Each Save method calls its Get method, copies the bytes into the matching liftDB list and calls
 * saveConfDataToTable with that block's table name. RECORD_TYPE_UNKNOW marks a byte as unset
 * throughout, and the per-room loops rely on each room's checkbox sitting just before its combo in
 * the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using FluentFTP;
using FirmwareUpgrade.ServicePacket;
using FirmwareUpgrade.usercontrol;

namespace FirmwareUpgrade
{
    public partial class MainFrm : System.Windows.Forms.Form
    {
        // lift status check configuration
        private void SetLiftCheckData(byte[] info)
        {
            // Any exception, such as an array shorter than 8 bytes, is only logged, so controls
            // already set keep their new values and the rest keep their old ones.
            try
            {
                // Byte 0 holds the lift count as stored; the count combo lists "1" to "7", so its
                // index is the byte minus 1. For example, byte 3 gives index 2, which shows "3". A
                // byte of 0 gives -1 and falls back to index 0.
                int num = info[0] - 1;
                if (num > 7 || num < 0)
                    this.setLiftNumCombox.SelectedIndex = 0;
                else
                    this.setLiftNumCombox.SelectedIndex = num;
                // Shows the first index + 1 lift combos and hides the rest. For example, index 2
                // shows combos 1 to 3 and hides combos 4 to 7.
                switch (this.setLiftNumCombox.SelectedIndex)
                {
                    case 0:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Hide();
                        this.liftNum3comboBox.Hide();
                        this.liftNum4comboBox.Hide();
                        this.liftNum5comboBox.Hide();
                        this.liftNum6comboBox.Hide();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 1:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Hide();
                        this.liftNum4comboBox.Hide();
                        this.liftNum5comboBox.Hide();
                        this.liftNum6comboBox.Hide();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 2:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Show();
                        this.liftNum4comboBox.Hide();
                        this.liftNum5comboBox.Hide();
                        this.liftNum6comboBox.Hide();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 3:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Show();
                        this.liftNum4comboBox.Show();
                        this.liftNum5comboBox.Hide();
                        this.liftNum6comboBox.Hide();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 4:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Show();
                        this.liftNum4comboBox.Show();
                        this.liftNum5comboBox.Show();
                        this.liftNum6comboBox.Hide();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 5:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Show();
                        this.liftNum4comboBox.Show();
                        this.liftNum5comboBox.Show();
                        this.liftNum6comboBox.Show();
                        this.liftNum7comboBox.Hide();
                        break;
                    case 6:
                        this.liftNum1comboBox.Show();
                        this.liftNum2comboBox.Show();
                        this.liftNum3comboBox.Show();
                        this.liftNum4comboBox.Show();
                        this.liftNum5comboBox.Show();
                        this.liftNum6comboBox.Show();
                        this.liftNum7comboBox.Show();
                        break;
                }
                // Bytes 1 to 7 each hold one lift's number, 1 to 20, which is one more than the
                // combo index. For example, byte 5 selects index 4, whose text is "5". Hidden
                // combos are set as well, so their values survive if the count is raised later.
                num = info[1] - 1;
                if (num > 20 || num < 0)
                    this.liftNum1comboBox.SelectedIndex = 0;
                else
                    this.liftNum1comboBox.SelectedIndex = num;
                num = info[2] - 1;
                if (num > 20 || num < 0)
                    this.liftNum2comboBox.SelectedIndex = 0;
                else
                    this.liftNum2comboBox.SelectedIndex = num;
                num = info[3] - 1;
                if (num > 20 || num < 0)
                    this.liftNum3comboBox.SelectedIndex = 0;
                else
                    this.liftNum3comboBox.SelectedIndex = num;
                num = info[4] - 1;
                if (num > 20 || num < 0)
                    this.liftNum4comboBox.SelectedIndex = 0;
                else
                    this.liftNum4comboBox.SelectedIndex = num;
                num = info[5] - 1;
                if (num > 20 || num < 0)
                    this.liftNum5comboBox.SelectedIndex = 0;
                else
                    this.liftNum5comboBox.SelectedIndex = num;
                num = info[6] - 1;
                if (num > 20 || num < 0)
                    this.liftNum6comboBox.SelectedIndex = 0;
                else
                    this.liftNum6comboBox.SelectedIndex = num;
                // Byte 7 is the last lift byte read here; bytes 8 and 9 are ignored on load.
                num = info[7] - 1;
                if (num > 20 || num < 0)
                    this.liftNum7comboBox.SelectedIndex = 0;
                else
                    this.liftNum7comboBox.SelectedIndex = num;
            }
            catch (Exception e)
            {
                // The error is written to the console only; the user gets no message.
                Console.WriteLine("lift check throws exception:" + e.Message);
            }
        }

        /// <summary>
        /// GetLiftCheckData has to run first because it replaces liftCheckInfo with a fresh array
        /// built from the controls. The 10 bytes are then copied into liftDB.LCCList and stored
        /// under the "liftCheckConf" table.
        /// </summary>
        private void SaveLiftCheckData()
        {
            // get array data
            GetLiftCheckData();

            // transform data
            for (int i = 0; i < 10; i++)
            {
                liftDB.LCCList[i] = liftCheckInfo[i];
            }

            liftDB.saveConfDataToTable("liftCheckConf");
        }

        /// <summary>
        /// Builds the 10-byte lift check block. Byte 0 is the lift count, bytes 1 to 7 are the lift
        /// numbers, and bytes 8 and 9 are zero. When the feature's checkbox is off, bytes 0 to 7
        /// are all RECORD_TYPE_UNKNOW.
        /// </summary>
        private void GetLiftCheckData()
        {
            // A new array on every call means no bytes from an earlier save can leak into this
            // one.
            liftCheckInfo = new byte[10];

            if (liftStatusCheckBox.Checked)
            {
                // Index + 1 stores the count itself. For example, index 6 stores 7.
                liftCheckInfo[0] = (byte)(this.setLiftNumCombox.SelectedIndex + 1);

                int val;
                // Lift k's byte is taken only when k is no more than the chosen count. For
                // example, a count of 3 fills bytes 1 to 3 from the combos and marks bytes 4 to 7
                // RECORD_TYPE_UNKNOW. The combo texts must be integers, because int.Parse throws
                // and this method has no catch.
                if (this.liftNum1comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 0)
                {
                    val = int.Parse(this.liftNum1comboBox.Text);
                    // Combo texts run from "1" to "20", so the value fits in a byte unchanged.
                    liftCheckInfo[1] = (byte)val;
                }
                else
                {
                    // An empty combo text also marks the lift as unset.
                    liftCheckInfo[1] = RECORD_TYPE_UNKNOW;
                }

                if (this.liftNum2comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 1)
                {
                    val = int.Parse(this.liftNum2comboBox.Text);
                    liftCheckInfo[2] = (byte)val;
                }
                else
                {
                    liftCheckInfo[2] = RECORD_TYPE_UNKNOW;
                }

                if (this.liftNum3comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 2)
                {
                    val = int.Parse(this.liftNum3comboBox.Text);
                    liftCheckInfo[3] = (byte)val;
                }
                else
                {
                    liftCheckInfo[3] = RECORD_TYPE_UNKNOW;
                }
                if (this.liftNum4comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 3)
                {
                    val = int.Parse(this.liftNum4comboBox.Text);
                    liftCheckInfo[4] = (byte)val;
                }
                else
                {
                    liftCheckInfo[4] = RECORD_TYPE_UNKNOW;
                }
                if (this.liftNum5comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 4)
                {
                    val = int.Parse(this.liftNum5comboBox.Text);
                    liftCheckInfo[5] = (byte)val;
                }
                else
                {
                    liftCheckInfo[5] = RECORD_TYPE_UNKNOW;
                }
                if (this.liftNum6comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 5)
                {
                    val = int.Parse(this.liftNum6comboBox.Text);
                    liftCheckInfo[6] = (byte)val;
                }
                else
                {
                    liftCheckInfo[6] = RECORD_TYPE_UNKNOW;
                }
                if (this.liftNum7comboBox.Text.Length > 0 && int.Parse(setLiftNumCombox.Text) > 6)
                {
                    val = int.Parse(this.liftNum7comboBox.Text);
                    liftCheckInfo[7] = (byte)val;
                }
                else
                {
                    liftCheckInfo[7] = RECORD_TYPE_UNKNOW;
                }
            }
            else
            {
                // With the feature off, the count byte and all seven lift bytes are marked unset.
                for (int i = 0; i < 8; i++)
                {
                    liftCheckInfo[i] = RECORD_TYPE_UNKNOW;
                }
            }
            // Bytes 8 and 9 are zero whether or not the feature is on.
            for (int j = 8; j < 10; j++)
            {
                liftCheckInfo[j] = 0;
            }
        }

        // double open door check configuration
        private void SetDoubOpenDoorData(byte[] info)
        {
            int val, mode;
            int num_idx = 0;

            try
            {
                // Rows are removed from the last one down, so each index still points at an
                // existing row while the loop runs.
                int oldRows = dataGridView1.RowCount;
                for (int i = oldRows - 1; i >= 0; i--)
                {
                    dataGridView1.Rows.RemoveAt(i);
                }

                // Bytes 0 to 19 are read as up to ten (floor, door) pairs. The floor byte is read
                // first, then the door byte, which a rejected floor skips.
                while (num_idx < 20)
                {
                    val = info[num_idx];
                    num_idx++;

                    // Floor encoding, the inverse of the save path. Codes 0 to 4 stand for floors
                    // -5 to -1, codes 100 to 102 stand for -6 to -8, and any other code c stands
                    // for floor c - 4. For example, 3 is floor -2 and 7 is floor 3. Codes 0 to 103
                    // are taken, 0 (floor -5) included; an unused pair (0xFF) is skipped.
                    if (val < (4 + 100) && val >= 0)
                    {
                        string s1 = "";

                        // Codes 5 to 99 skip the switch and become code - 4, that is, floors 1 to
                        // 95.
                        if (val < 5 || val >= 100)
                        {
                            switch (val)
                            {
                                case 100:
                                    s1 = "-6";
                                    break;
                                case 101:
                                    s1 = "-7";
                                    break;
                                case 102:
                                    s1 = "-8";
                                    break;
                                case 0:
                                    s1 = "-5";
                                    break;
                                case 1:
                                    s1 = "-4";
                                    break;
                                case 2:
                                    s1 = "-3";
                                    break;
                                case 3:
                                    s1 = "-2";
                                    break;
                                case 4:
                                    s1 = "-1";
                                    break;
                                // Of the codes that pass the range check, only 103 reaches this
                                // branch, and it shows as floor "1".
                                case 255:
                                default:
                                    s1 = "1";
                                    break;
                            }
                        }
                        else
                        {
                            s1 = (val - 4).ToString();
                        }

                        // The door byte follows its floor byte directly and is read only when the
                        // floor was accepted.
                        mode = info[num_idx];
                        num_idx++;
                        // Mode 1 shows Back. Modes 0 and 2, and any mode outside 0 to 2, show
                        // Front.
                        if (mode < 3 && mode > -1)
                        {
                            string s2;
                            switch (mode)
                            {
                                case 0:
                                    s2 = Program.fuLanguage.look("LCS.Front");
                                    break;
                                case 1:
                                    s2 = Program.fuLanguage.look("LCS.Back");
                                    break;
                                case 2:
                                default:
                                    s2 = Program.fuLanguage.look("LCS.Front");
                                    break;
                            }
                            // Each accepted pair becomes one grid row of floor text and door text,
                            // the same form GetDoubOpenDoorData reads back.
                            addDobItemBtnFunction(s1, s2);
                        }
                        else
                        {
                            addDobItemBtnFunction(s1, Program.fuLanguage.look("LCS.Front"));
                        }
                    }
                    else
                    {
                        // The rejected pair's door byte is skipped too, so the next pair starts
                        // at its floor byte.
                        num_idx++;
                        continue;
                    }
                }

                // Bytes 20 to 39 hold one setting per room, so room n uses byte 19 + n.
                string[] MOLArray = new string[20];
                for (int i = 0; i < 20; i++)
                {
                    MOLArray[i] = (info[20 + i]).ToString();
                }
                foreach (Control item in dodlFlowLayoutPanel.Controls)
                {
                    if (item is CheckBox)
                    {
                        CheckBox temp = (CheckBox)item;
                        // Room checkboxes are tagged 1 to 20. The master box is tagged 100 and is
                        // skipped by the test below.
                        int num = int.Parse(temp.Tag.ToString());

                        if (num > 30)
                        {
                            continue;
                        }

                        // A room is ticked unless its byte is RECORD_TYPE_UNKNOW. Changing Checked
                        // runs AddDoubOpenDoorLiftCtrl_CheckedChanged, which resets the combo of
                        // any unticked room to index 0 and disables it.
                        if (RECORD_TYPE_UNKNOW == int.Parse(MOLArray[num - 1]))
                        {
                            temp.Checked = false;
                        }
                        else
                        {
                            temp.Checked = true;
                        }
                    }
                }

                // combobox
                foreach (Control item in dodlFlowLayoutPanel.Controls)
                {
                    // This pass runs after the checkbox pass, so the handler's reset to index 0
                    // cannot overwrite the values set here.
                    if (item is ComboBox)
                    {
                        ComboBox temp = (ComboBox)item;
                        int num = int.Parse(temp.Tag.ToString());
                        if (100 == num)
                        {
                            continue;
                        }


                        int val1 = int.Parse(MOLArray[num - 1]);

                        // An unset room shows index 1 (Back). Otherwise the byte is used directly
                        // as the index: 0 selects Front and 1 selects Back. A byte with no
                        // matching item throws, and the catch below stops the load.
                        if (RECORD_TYPE_UNKNOW == val1)
                            temp.SelectedIndex = 1;
                        else
                            temp.SelectedIndex = int.Parse(MOLArray[num - 1]);

                    }
                }
            }
            catch (Exception e)
            {
                // As above, failures are only logged, so the grid and the room controls may end up
                // partly filled.
                Console.WriteLine("double-open-door throws exception:" + e.Message);
            }
        }

        /// <summary>
        /// GetDoubOpenDoorData rebuilds doubOpenDoorInfo first. All 40 bytes are then copied into
        /// liftDB.DODList and stored under "doubOpenDoor".
        /// </summary>
        private void SaveDoubOpenDoorData()
        {
            // get array data
            GetDoubOpenDoorData();

            // transform data
            for (int i = 0; i < 40; i++)
            {
                liftDB.DODList[i] = doubOpenDoorInfo[i];
            }
            liftDB.saveConfDataToTable("doubOpenDoor");
        }

        /// <summary>
        /// Builds the 40-byte double-open block. Bytes 0 to 19 hold up to ten (floor, door) pairs
        /// from dataGridView1, and bytes 20 to 39 hold one setting per room from
        /// dodlFlowLayoutPanel.
        /// </summary>
        private void GetDoubOpenDoorData()
        {
            // The size of 10 matches the ten-row cap in addDobItemBtn_Click; a grid with more rows
            // would index past these arrays.
            string[] floor = new string[10];
            string[] door = new string[10];
            string[] flArray = new string[40];
            string[] flArrayBD = new string[40];

            doubOpenDoorInfo = new byte[40];
            int val;
            int num_idx = 0;
            // Each row writes two bytes at num_idx: its floor code, then its door code.
            for (int i = 0, maxRow = dataGridView1.RowCount; i < maxRow; i++)
            {
                // Both cells must hold values, because ToString is called on them directly.
                floor[i] = dataGridView1.Rows[i].Cells[0].Value.ToString();
                door[i] = dataGridView1.Rows[i].Cells[1].Value.ToString();

                // The floor text must be an integer, or int.Parse throws out of this method.
                val = int.Parse(floor[i]);
                if (val < 0)
                {
                    // Negative floors map back to the load codes. For example, -2 becomes 3 and -7
                    // becomes 101.
                    switch (val)
                    {
                        case -8:
                            doubOpenDoorInfo[num_idx] = 102;
                            break;
                        case -7:
                            doubOpenDoorInfo[num_idx] = 101;
                            break;
                        case -6:
                            doubOpenDoorInfo[num_idx] = 100;
                            break;
                        case -5:
                            doubOpenDoorInfo[num_idx] = 0;
                            break;
                        case -4:
                            doubOpenDoorInfo[num_idx] = 1;
                            break;
                        case -3:
                            doubOpenDoorInfo[num_idx] = 2;
                            break;
                        case -2:
                            doubOpenDoorInfo[num_idx] = 3;
                            break;
                        case -1:
                            doubOpenDoorInfo[num_idx] = 4;
                            break;
                        case 0:
                        default:
                            // Floors below -8 have no code and are stored as RECORD_TYPE_UNKNOW.
                            doubOpenDoorInfo[num_idx] = RECORD_TYPE_UNKNOW;
                            break;
                    }
                }
                else
                {
                    // Other floors are shifted up by 4. For example, floor 3 becomes code 7. The
                    // byte cast keeps only the low 8 bits, so floors above 251 wrap around.
                    int num1 = (val + 4);
                    doubOpenDoorInfo[num_idx] = ((byte)num1);
                }
                num_idx++;

                // The door text is compared with the current language's strings, so rows must have
                // been filled in that language. Both is stored as 1, the same as Back, and any
                // other text is stored as RECORD_TYPE_UNKNOW.
                if (door[i] == Program.fuLanguage.look("LCS.Front"))
                {
                    val = 0;
                }
                else if (door[i] == Program.fuLanguage.look("LCS.Back"))
                {
                    val = 1;
                }
                else if (door[i] == Program.fuLanguage.look("LCS.Both"))
                {
                    val = 1;
                }
                else
                {
                    val = RECORD_TYPE_UNKNOW;
                }
                doubOpenDoorInfo[num_idx] = (byte)val;
                num_idx++;
            }

            // Pads the unused pairs up to byte 19. For example, three rows fill bytes 0 to 5, and
            // bytes 6 to 19 become RECORD_TYPE_UNKNOW.
            while (num_idx < 20)
            {
                doubOpenDoorInfo[num_idx] = RECORD_TYPE_UNKNOW;
                num_idx++;
            }
            // Collects each room's combo index and tick state by tag, with room n going to array
            // slot n - 1.
            foreach (Control item in dodlFlowLayoutPanel.Controls)
            {
                // combox
                if (item is ComboBox)
                {
                    ComboBox temple = (ComboBox)item;
                    int num = int.Parse(temple.Tag.ToString());
                    flArray[num - 1] = temple.SelectedIndex.ToString();
                }

                // checkbox
                if (item is CheckBox)
                {
                    CheckBox temp = (CheckBox)item;
                    int num = int.Parse(temp.Tag.ToString());

                    // The master checkbox (tag 100) is not a room and is skipped.
                    if (100 == num)
                    {
                        continue;
                    }

                    flArrayBD[num - 1] = temp.Checked ? "1" : "0";
                }
            }
            // Writes bytes 20 to 39, one for each room 1 to 20.
            for (int l = 0; l < 20; l++)
            {
                // The tick state was stored as "1" or "0"; parsing it in base 2 gives 1 or 0.
                int t = Convert.ToInt32(flArrayBD[l], 2);
                if (t > 0)
                {
                    // A ticked room stores its combo index, 0 for Front or 1 for Back. An index
                    // above 2 and any unticked room are stored as RECORD_TYPE_UNKNOW.
                    int num_16 = StringToInt(flArray[l], 0);

                    if (num_16 > 2)
                        doubOpenDoorInfo[20 + l] = RECORD_TYPE_UNKNOW;
                    else
                        doubOpenDoorInfo[20 + l] = ((byte)num_16);
                }
                else
                {
                    doubOpenDoorInfo[20 + l] = RECORD_TYPE_UNKNOW;
                }
            }
        }
        /// <summary>
        /// Builds every lift section on mainFlowLayoutPanel in display order: lift status,
        /// double-open doors, room call lift, virtual rooms, third-party address and public floor.
        /// It then hides the detail controls and resets the section checkboxes. The order of the
        /// Controls.Add calls sets the layout order, because flow panels place their controls in
        /// that order.
        /// </summary>
        private void AddLiftStatusCheckArea()
        {
            #region lift check configuration
            liftStatusCheckBox.Size = new Size(300, 40);
            liftStatusCheckBox.Margin = new Padding(10, 0, 400, 0);
            liftStatusCheckBox.CheckedChanged += new EventHandler(this.liftStatus_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(liftStatusCheckBox);

            setLiftCountLabel.Font = new Font("宋体", 9);
            setLiftCountLabel.Margin = new Padding(10, -1, 10, 0);

            this.setLiftNumCombox.Font = new Font("宋体", 9);
            // The count combo lists "1" to "7" and starts at index 6, that is, seven lifts.
            for (int j = 1; j < 8; j++)
            {
                setLiftNumCombox.Items.Add(j.ToString());
            }
            setLiftNumCombox.SelectedIndex = 6;
            setLiftNumCombox.Margin = new Padding(0, -10, 50, 0);

            setLiftNumLabel = new Label();
            setLiftNumLabel.Font = new Font("宋体", 9);
            setLiftNumLabel.Size = new Size(130, 40);
            setLiftNumLabel.Margin = new Padding(10, -1, 10, 0);
            setLiftNumLabel.Text = Program.fuLanguage.look("LCS.setLiftNumLabel");

            liftNum1comboBox = new ComboBox();
            liftNum1comboBox.Font = new Font("宋体", 9);
            liftNum1comboBox.Size = new Size(40, 40);
            // Each lift combo lists "1" to "20", and lift k starts at index k - 1, so its default
            // number is k.
            for (int j = 1; j < 21; j++)
            {
                liftNum1comboBox.Items.Add((object)j.ToString());
            }
            liftNum1comboBox.SelectedIndex = 0;
            liftNum1comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum2comboBox = new ComboBox();
            liftNum2comboBox.Font = new Font("宋体", 9);
            liftNum2comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum2comboBox.Items.Add(j.ToString());
            }
            liftNum2comboBox.SelectedIndex = 1;
            liftNum2comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum3comboBox = new ComboBox();
            liftNum3comboBox.Font = new Font("宋体", 9);
            liftNum3comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum3comboBox.Items.Add(j.ToString());
            }
            liftNum3comboBox.SelectedIndex = 2;
            liftNum3comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum4comboBox = new ComboBox();
            liftNum4comboBox.Font = new Font("宋体", 9);
            liftNum4comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum4comboBox.Items.Add(j.ToString());
            }
            liftNum4comboBox.SelectedIndex = 3;
            liftNum4comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum5comboBox = new ComboBox();
            liftNum5comboBox.Font = new Font("宋体", 9);
            liftNum5comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum5comboBox.Items.Add(j.ToString());
            }
            liftNum5comboBox.SelectedIndex = 4;
            liftNum5comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum6comboBox = new ComboBox();
            liftNum6comboBox.Font = new Font("宋体", 9);
            liftNum6comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum6comboBox.Items.Add(j.ToString());
            }
            liftNum6comboBox.SelectedIndex = 5;
            liftNum6comboBox.Margin = new Padding(0, -10, 5, 0);

            liftNum7comboBox = new ComboBox();
            liftNum7comboBox.Font = new Font("宋体", 9);
            liftNum7comboBox.Size = new Size(40, 40);
            for (int j = 1; j < 21; j++)
            {
                liftNum7comboBox.Items.Add(j.ToString());
            }
            liftNum7comboBox.SelectedIndex = 6;
            liftNum7comboBox.Margin = new Padding(0, -10, 5, 0);

            // Adds the count label, the count combo, the number label and then the seven lift
            // combos, in the order they appear on screen.
            this.liftStatusFlowLayoutPanel.Controls.Add(this.setLiftCountLabel);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.setLiftNumCombox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.setLiftNumLabel);

            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum1comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum2comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum3comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum4comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum5comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum6comboBox);
            this.liftStatusFlowLayoutPanel.Controls.Add(this.liftNum7comboBox);
            mainFlowLayoutPanel.Controls.Add(liftStatusGroupBox);

            #endregion

            #region double is door open configuration
            doubleODCheckBox.Size = new Size(600, 40);
            doubleODCheckBox.Margin = new Padding(10, 0, 200, 0);
            doubleODCheckBox.CheckedChanged += new EventHandler(this.doubleOD_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(doubleODCheckBox);

            AddDoubOpenDoorLiftControl();
            #endregion

            #region  room call control of lift configuration
            roomCLCheckBox.Size = new Size(300, 40);
            roomCLCheckBox.Margin = new Padding(10, 0, 400, 0);
            roomCLCheckBox.CheckedChanged += new EventHandler(this.roomCL_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(roomCLCheckBox);

            // rclCheckBox is ticked before its handler is attached, so this setup does not run
            // RoomCLift_CheckedChanged.
            rclCheckBox.Name = "rclCheckBox";
            rclCheckBox.Font = new Font("宋体", 9);
            rclCheckBox.Size = new Size(120, 26);
            rclCheckBox.Checked = true;
            rclCheckBox.CheckedChanged += new EventHandler(this.RoomCLift_CheckedChanged);
            rclCheckBox.Margin = new Padding(620, 0, 0, 0);

            // Adds the room call lift controls, which depend on rclCheckBox being set up above.
            AddRoomCallLiftControl();
            #endregion

            #region Virtual Room number configuration
            vRoomNumCheckBox.Size = new Size(400, 40);
            vRoomNumCheckBox.Margin = new Padding(10, 0, 400, 0);
            vRoomNumCheckBox.CheckedChanged += new EventHandler(this.vRoomNum_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(vRoomNumCheckBox);
            AddVirtualRoomNumConf();
            #endregion

            #region thirdPartyDevAddrCheckBox
            thirdPartyDevAddrCheckBox.Size = new Size(500, 40);
            thirdPartyDevAddrCheckBox.Margin = new Padding(10, 0, 400, 0);
            thirdPartyDevAddrCheckBox.CheckedChanged += new EventHandler(this.thirdPartyDevAddr_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(thirdPartyDevAddrCheckBox);

            thirdPartyDevAddrLabel.Font = new Font("宋体", 9);
            thirdPartyDevAddrLabel.Margin = new Padding(10, 5, 0, 0);
            mainFlowLayoutPanel.Controls.Add(thirdPartyDevAddrLabel);

            thirdPartyDevAddrTextBox.Font = new Font("宋体", 9);
            thirdPartyDevAddrTextBox.Margin = new Padding(50, 0, 200, 0);
            mainFlowLayoutPanel.Controls.Add(thirdPartyDevAddrTextBox);
            #endregion

            #region public floor configuration 
            publicFloorCheckBox.Size = new Size(600, 40);
            publicFloorCheckBox.Margin = new Padding(10, 0, 400, 0);
            publicFloorCheckBox.CheckedChanged += new EventHandler(this.publicFloor_CheckedChanged);
            mainFlowLayoutPanel.Controls.Add(publicFloorCheckBox);

            formPublicFloor1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
            formPublicFloor1.Font = new Font("宋体", 9);
            formPublicFloor1.Size = new Size(1072, 214);
            formPublicFloor1.Margin = new Padding(10, 1, 410, 0);
            mainFlowLayoutPanel.Controls.Add(formPublicFloor1);
            #endregion

            //hide it
            liftStatusGroupBox.Hide();
            // The detail controls start hidden, and only the section checkboxes show.
            comFloorDoorTypeLabel.Hide();
            dataGridView1.Hide();
            dodl2FlowLayoutPanel.Hide();
            dodlGroupBox.Hide();

            rclGroupBox.Hide();
            dataGridView2.Hide();

            vrFlowLayoutPanel.Hide();
            thirdPartyDevAddrLabel.Hide();
            thirdPartyDevAddrTextBox.Hide();
            formPublicFloor1.Hide();

            // initialize checkbox setting status
            liftStatusCheckBox.Checked = false;
            // The handlers are attached above, so any checkbox that changes value here runs its
            // handler.
            doubleODCheckBox.Checked = false;
            roomCLCheckBox.Checked = false;
            vRoomNumCheckBox.Checked = false;
            thirdPartyDevAddrCheckBox.Checked = false;

            liftStatusCheckBox.Enabled = true;
            // The double-open section's checkbox starts disabled, while the lift status checkbox
            // stays usable.
            doubleODCheckBox.Enabled = false;
        }

        /// <summary>
        /// Adds the double-open section to mainFlowLayoutPanel: the label, the pair grid, the
        /// button panel and the group box holding the master checkbox and the per-room controls.
        /// </summary>
        private void AddDoubOpenDoorLiftControl()
        {

            comFloorDoorTypeLabel.Font = new Font("宋体", 9);
            comFloorDoorTypeLabel.Size = new Size(300, 30);
            comFloorDoorTypeLabel.Margin = new Padding(12, 10, 500, -10);
            mainFlowLayoutPanel.Controls.Add(comFloorDoorTypeLabel);



            addDobItemBtn.BackColor = Color.Transparent;
            addDobItemBtn.ImageAlign = ContentAlignment.TopLeft;

            comDelBtn.BackColor = Color.Transparent;
            comDelBtn.ImageAlign = ContentAlignment.TopLeft;

            dodl2FlowLayoutPanel.BackColor = Color.FromArgb(250, 20, 150);
            mainFlowLayoutPanel.Controls.Add(dataGridView1);
            mainFlowLayoutPanel.Controls.Add(dodl2FlowLayoutPanel);

            // Tag 100 keeps the master box out of the per-room loops, which skip tags above 30 or
            // equal to 100.
            doblCheckBox.Tag = 100;
            dodlFlowLayoutPanel.Controls.Add(doblCheckBox);
            // The combo items are Front then Back, so a combo's index equals the door byte stored
            // for that room: 0 for Front, 1 for Back.
            AddRoomControls(dodlFlowLayoutPanel, this.AddDoubOpenDoorLiftCtrl_CheckedChanged,
                            Program.fuLanguage.look("LCS.Front"), Program.fuLanguage.look("LCS.Back"));

            mainFlowLayoutPanel.Controls.Add(dodlGroupBox);
        }

        /// <summary>
        /// Adds a CheckBox and a ComboBox for each of the rooms 1 to 20, both tagged with the room.
        /// </summary>
        private void AddRoomControls(FlowLayoutPanel panel, EventHandler roomCheckedChanged, params string[] comboTexts)
        {
            // Each room's checkbox is added just before its combo, and the loops elsewhere in this
            // file that carry a room's state from checkbox to combo depend on that order.
            for (int i = 1; i <= 20; i++)
            {
                CheckBox item = new CheckBox();
                if (i == 1)
                {
                    item.Location = new Point(0, 20);
                }
                item.Tag = i;
                // Checked is set before the handler is attached, so building the controls fires no
                // events.
                item.Checked = true;
                // The room number is padded to two digits. For example, room 7 gets the suffix
                // "07".
                item.Text = Program.fuLanguage.look("LCS.comBox1Room") + i.ToString().PadLeft(2, '0');
                item.Size = new Size(60, 40);
                item.Margin = new Padding(10, -10, 0, 2);
                item.CheckedChanged += roomCheckedChanged;
                panel.Controls.Add(item);

                ComboBox box = new ComboBox();
                box.Tag = i;
                box.Size = new Size(70, 40);
                box.Items.AddRange(comboTexts);
                box.SelectedIndex = 0;
                box.Margin = new Padding(0, 8, 10, 2);
                box.Left = item.Left + item.Width;
                panel.Controls.Add(box);
            }
        }

        /// <summary>
        /// Rebuilds each room's tick state from its checkbox, then enables or disables that room's
        /// combo. This works in a single pass only because each checkbox comes before its combo in
        /// the panel.
        /// </summary>
        private void AddDoubOpenDoorLiftCtrl_CheckedChanged(object sender, EventArgs e)
        {
            bool[] flag = new bool[20];

            foreach (Control item in dodlFlowLayoutPanel.Controls)
            {
                // checkbox
                if (item is CheckBox)
                {
                    CheckBox temp = (CheckBox)item;
                    int num = int.Parse(temp.Tag.ToString());

                    // Skips the master checkbox (tag 100), which is not a room.
                    if (num > 30)
                    {
                        continue;
                    }

                    if (temp.Checked)
                    {
                        flag[num - 1] = true;
                    }
                    else
                    {
                        flag[num - 1] = false;
                    }
                }

                // combobox
                if (item is ComboBox)
                {
                    ComboBox temp = (ComboBox)item;
                    int num = int.Parse(temp.Tag.ToString());
                    if (flag[num - 1])
                    {
                        temp.Enabled = true;
                    }
                    else
                    {
                        // An unticked room's combo goes back to index 0 (Front) and is locked.
                        temp.SelectedIndex = 0;
                        temp.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Parses through decimal, so "2.0" gives 2 and "2.7" gives 2 (the fraction is dropped).
        /// Null, text that cannot be parsed, or a value outside the int range all give defValue,
        /// because the overflow exception is caught.
        /// </summary>
        public static int StringToInt(object source, int defValue)
        {
            try
            {
                if (source != null)
                {
                    decimal v = decimal.Parse(source.ToString());
                    return (int)v;
                }
                return defValue;
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// The master checkbox swaps its label between two localized strings and copies its state
        /// to every checkbox in the panel.
        /// </summary>
        private void DoubOD_CheckedChanged(object sender, EventArgs e)
        {
            if (doblCheckBox.Checked)
            {
                doblCheckBox.Text = Program.fuLanguage.look("LCS.CheckBoxNo");
            }
            else
            {
                doblCheckBox.Text = Program.fuLanguage.look("LCS.CheckBoxAll");
            }

            foreach (Control item in dodlFlowLayoutPanel.Controls)
            {
                if (item is CheckBox)
                {
                    CheckBox temp = (CheckBox)item;
                    // Setting each room box here runs AddDoubOpenDoorLiftCtrl_CheckedChanged, so
                    // the room combos are enabled or locked to match.
                    temp.Checked = doblCheckBox.Checked;
                }
            }
        }

        // set room call lift configuration
        private void SetRoomCallLiftData(byte[] info)
        {
            try
            {
                bool[] flag = new bool[20];
                string[] floorArray = new string[20];
                for (int i = 0; i < 20; i++)
                {
                    // Bytes 0 to 19 hold one setting per room, room n at byte n - 1, and each
                    // value is logged to the console.
                    floorArray[i] = (info[i]).ToString();
                    Console.WriteLine("RoomCallLift>" + floorArray[i]);
                }

                foreach (Control item in rclFlowLayoutPanel.Controls)
                {
                    if (item is CheckBox)
                    {
                        CheckBox temp = (CheckBox)item;
                        int num = int.Parse(temp.Tag.ToString());

                        if (num > 30)
                        {
                            continue;
                        }

                        // A room is ticked unless its byte is RECORD_TYPE_UNKNOW, and the same
                        // state is kept in flag for the combo pass.
                        if (RECORD_TYPE_UNKNOW == int.Parse(floorArray[num - 1]))
                        {
                            temp.Checked = false;
                            flag[num - 1] = false;
                        }
                        else
                        {
                            temp.Checked = true;
                            flag[num - 1] = true;
                        }
                    }
                }

                // The combos are set in a second pass, once every room's flag is known.
                foreach (Control item in rclFlowLayoutPanel.Controls)
                {
                    if (item is ComboBox)
                    {
                        ComboBox temp = (ComboBox)item;
                        int num = int.Parse(temp.Tag.ToString());
                        Console.WriteLine("RoomCallLift>tag=" + num.ToString() + " | " + floorArray[num - 1]);
                        if (flag[num - 1])
                        {
                            temp.Enabled = true;
                            // Only the values 0 and 1 match the two combo items. For example, byte
                            // 1 selects the second item, and byte 5 falls back to index 0.
                            if (int.Parse(floorArray[num - 1]) < 2) // need call outer floor support
                                temp.SelectedIndex = int.Parse(floorArray[num - 1]);
                            else
                                temp.SelectedIndex = 0;
                        }
                        else
                        {
                            // An unticked room shows index 0 with its combo disabled.
                            temp.SelectedIndex = 0;
                            temp.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("room-authorized-callLift throws exception:" + e.Message);
            }
        }

        /// <summary>
        /// GetRoomCallLiftData rebuilds roomCallLiftInfo first. All 30 bytes are then copied into
        /// liftDB.RCLList and stored under "roomCallLift".
        /// </summary>
        private void SaveRoomCallLiftData()
        {
            // get array data
            GetRoomCallLiftData();

            // transform data
            for (int i = 0; i < 30; i++)
            {
                liftDB.RCLList[i] = roomCallLiftInfo[i];
            }
            liftDB.saveConfDataToTable("roomCallLift");
        }

        private void AddRoomCallLiftControl()
        {
            mainFlowLayoutPanel.Controls.Add(rclCheckBox);
            // The combo's index is the room's byte: 0 or 1.
            AddRoomControls(rclFlowLayoutPanel, this.RoomCallLiftCtrl_CheckedChanged,
                            Program.fuLanguage.look("LCS.rclLift1"), Program.fuLanguage.look("LCS.rclLift2"));
            // The group box is added after rclCheckBox, so it appears below it in the main panel.
            mainFlowLayoutPanel.Controls.Add(rclGroupBox);
        }

        /// <summary>
        /// A room that may not call the lift has its combo disabled.
        /// </summary>
        private void RoomCallLiftCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // The handler is attached only to the room checkboxes made by AddRoomControls, so the
            // sender is always a CheckBox.
            CheckBox room = (CheckBox)sender;
            foreach (Control item in rclFlowLayoutPanel.Controls)
            {
                // Both Tags are boxed ints, so Equals compares their values; == on object would
                // compare references and never match.
                if (item is ComboBox && item.Tag.Equals(room.Tag))
                    item.Enabled = room.Checked;
            }
        }

        private void RoomCLift_CheckedChanged(object sender, EventArgs e)
        {
            // The label swaps between two localized strings, and every room checkbox is set to the
            // master's state.
            rclCheckBox.Text = Program.fuLanguage.look(rclCheckBox.Checked ? "LCS.CheckBoxNo" : "LCS.CheckBoxAll");
            foreach (Control item in rclFlowLayoutPanel.Controls)
            {
                // Each change runs RoomCallLiftCtrl_CheckedChanged, which enables or disables that
                // room's combo.
                if (item is CheckBox)
                    ((CheckBox)item).Checked = rclCheckBox.Checked;
            }
        }

        /// <summary>
        /// The inverse of SetRoomCallLiftData: byte n-1 is room n's combo index, or
        /// RECORD_TYPE_UNKNOW when the room is unticked; bytes 20 to 29 are RECORD_TYPE_UNKNOW.
        /// </summary>
        private void GetRoomCallLiftData()
        {
            // Every byte starts out unset, so bytes 20 to 29 and any unticked room stay
            // RECORD_TYPE_UNKNOW.
            roomCallLiftInfo = new byte[30];
            for (int i = 0; i < 30; i++)
            {
                roomCallLiftInfo[i] = RECORD_TYPE_UNKNOW;
            }
            // Each room's checkbox comes before its combo.
            bool[] flag = new bool[20];
            // Every control in this panel must have a numeric Tag, because int.Parse is called on
            // each one.
            foreach (Control item in rclFlowLayoutPanel.Controls)
            {
                int num = int.Parse(item.Tag.ToString());
                if (item is CheckBox)
                    flag[num - 1] = ((CheckBox)item).Checked;
                else if (item is ComboBox && flag[num - 1])
                    roomCallLiftInfo[num - 1] = (byte)((ComboBox)item).SelectedIndex;
            }
        }

        private void addDobItemBtnFunction(string floor, string door)
        {
            // Adds one row of floor text and door text to the pair grid.
            dataGridView1.Rows.Add(floor, door);
        }

        private void addDobItemBtn_Click(object sender, EventArgs e)
        {
            // The block holds ten (floor, door) pairs.
            if (dataGridView1.RowCount >= 10)
            {
                PrintMsg("At most 10 double-open floors.", 0);
                return;
            }
            // The floor text is read with int.Parse when saving, so it must be an integer. The
            // door text must match one of the localized door strings, or it is saved as unset.
            addDobItemBtnFunction(dobFloorComboBox.Text, dobDoorComboBox.Text);
        }

        private void comDelBtn_Click(object sender, EventArgs e)
        {
            DeleteCurrentRow(dataGridView1);
        }

        /// <summary>
        /// Removes the grid's current row. When the grid has no current row, for example when it is
        /// empty, nothing happens.
        /// </summary>
        private static void DeleteCurrentRow(DataGridView grid)
        {
            if (grid.CurrentRow != null)
                grid.Rows.Remove(grid.CurrentRow);
        }

        private void AddVirtualRoomNumConf()
        {
            // Adds the virtual room grid and its button panel to the main panel, in that order.
            mainFlowLayoutPanel.Controls.Add(dataGridView2);
            mainFlowLayoutPanel.Controls.Add(vrFlowLayoutPanel);
        }

        private void vrAddBtn_Click(object sender, EventArgs e)
        {
            // The block holds 55 rows.
            if (dataGridView2.RowCount >= 55)
            {
                PrintMsg("At most 55 virtual rooms.", 0);
                return;
            }
            // NumericUpDown values are decimals; they are stored as text and read back with
            // Convert.ToInt32 when saving.
            dataGridView2.Rows.Add(vrRoomNumericUpDown.Value.ToString(), vrVRoomNumericUpDown.Value.ToString());
        }

        private void vrDelBtn_Click(object sender, EventArgs e)
        {
            DeleteCurrentRow(dataGridView2);
        }

        /// <summary>
        /// 55 rows of 4 bytes: room high, room low, virtual room high, virtual room low. Unused
        /// rows are RECORD_TYPE_UNKNOW.
        /// </summary>
        private void GetVRoomNumData()
        {
            // The block holds 55 rows of 4 bytes, 220 bytes in all, and every byte starts out as
            // RECORD_TYPE_UNKNOW.
            vRoomNumInfo = new byte[220];
            for (int i = 0; i < 220; i++)
            {
                vRoomNumInfo[i] = RECORD_TYPE_UNKNOW;
            }
            for (int i = 0; i < dataGridView2.RowCount; i++)
            {
                // Each row gives a room number and a virtual room number, in that order.
                int room = Convert.ToInt32(dataGridView2.Rows[i].Cells[0].Value);
                int vRoom = Convert.ToInt32(dataGridView2.Rows[i].Cells[1].Value);
                // Numbers are stored high byte first. For example, 1203 is 0x04B3 and is stored as
                // 4 then 179. Only the low 16 bits are kept.
                vRoomNumInfo[i * 4] = (byte)(room >> 8);
                vRoomNumInfo[i * 4 + 1] = (byte)(room & 0xFF);
                vRoomNumInfo[i * 4 + 2] = (byte)(vRoom >> 8);
                vRoomNumInfo[i * 4 + 3] = (byte)(vRoom & 0xFF);
            }
        }

        /// <summary>
        /// Shows every row whose room is not 0xFFFF.
        /// </summary>
        private void SetVRoomNumData(byte[] info)
        {
            // The grid is cleared first so that a reload does not add duplicate rows. There is no
            // catch here, so an array shorter than 220 bytes throws to the caller.
            dataGridView2.Rows.Clear();
            for (int i = 0; i < 55; i++)
            {
                // Rebuilds each number high byte first. For example, bytes 4 and 179 give 1203.
                int room = (info[i * 4] << 8) | info[i * 4 + 1];
                int vRoom = (info[i * 4 + 2] << 8) | info[i * 4 + 3];
                if (room != 0xFFFF)
                    dataGridView2.Rows.Add(room.ToString(), vRoom.ToString());
            }
        }

        /// <summary>
        /// GetVRoomNumData rebuilds vRoomNumInfo first. All 220 bytes are then copied into
        /// liftDB.VRCList and stored under "vrRoomConf".
        /// </summary>
        private void SaveVRoomNumData()
        {
            // get array data
            GetVRoomNumData();

            // transform data
            for (int i = 0; i < 220; i++)
            {
                liftDB.VRCList[i] = vRoomNumInfo[i];
            }
            liftDB.saveConfDataToTable("vrRoomConf");
        }


    }

}
