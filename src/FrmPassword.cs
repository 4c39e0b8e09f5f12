/*
 * The form lends its own text box and result label to the caller through two getters, and only its
 * own handlers write to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FirmwareUpgrade.Properties;

namespace FirmwareUpgrade
{
    /// <summary>
    /// Asks for the upload password. OK sets label2 to "√" when the text matches
    /// Settings.UploadPassword, else to "×", and closes; FrmProConf reads both afterwards. Each
    /// time the window opens, the box and the label start empty.
    /// </summary>
    public partial class FrmPassword : Form
    {
        public FrmPassword()
        {
            InitializeComponent();
        }

        public TextBox GetPWTextBox()
        {
            return this.textBox1;
        }

        public Label GetPWlabel2()
        {
            return this.label2;
        }

        /// <summary>
        /// Only the showing side clears, so the verdict stays in label2 after the form hides and
        /// the caller can still read it.
        /// </summary>
        private void FrmPassword_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.textBox1.Text = "";
                this.label2.Text = "";
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive.
            this.label2.Text = (this.textBox1.Text == Settings.Default.UploadPassword) ? "√" : "×";
            this.Close();
        }

        /// <summary>
        /// AcceptButton lets Enter run the same check as clicking OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Text = "Password:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(140, 21);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(250, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 16);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(100, 56);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FrmPassword
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(300, 96);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password";
            this.VisibleChanged += new System.EventHandler(this.FrmPassword_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonOK;
    }
}
