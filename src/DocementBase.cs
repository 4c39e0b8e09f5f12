/*
 * Extends PrintDocument with two helpers that show a print preview dialog or a page setup dialog
 * bound to this document and return the user's DialogResult, and it carries a public Verdana 10
 * Font field.
 */
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace FirmwareUpgrade
{
    internal class DocementBase : PrintDocument
    {
        public System.Drawing.Font Font = new System.Drawing.Font("Verdana", 10);

        private PictureBox pictureBox1;

        public DialogResult showPrintPreviewDialog()
        {
            // The dialog is disposed once ShowDialog returns.
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            // Binding the dialog to this document makes the preview run this document's page
            // printing and show the pages it draws.
            dlg.Document = this;
            DialogResult rst = dlg.ShowDialog();
            dlg.Dispose();
            return rst;
        }

        public DialogResult ShowPageSettingsDialog()
        {
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.Document = this;
            DialogResult rst = dlg.ShowDialog();
            return rst;
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(100, 50);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        }
    }
}
