using System.Drawing;
using System.Windows.Forms;

namespace FirmwareUpgrade
{
    /// <summary>
    /// A modal message box whose buttons carry the given texts (in the order of the buttons of
    /// MessageBoxButtons), so that they follow the program's language.
    /// </summary>
    public class MessageBoxEX : Form
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, params string[] buttonTexts)
        {
            using (MessageBoxEX box = new MessageBoxEX(text, caption, buttons, buttonTexts))
            {
                return box.ShowDialog();
            }
        }

        private MessageBoxEX(string text, string caption, MessageBoxButtons buttons, string[] buttonTexts)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new[] { DialogResult.OK }; break;
            }

            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 130);

            Label label = new Label();
            label.Text = text;
            label.Location = new Point(15, 15);
            label.Size = new Size(330, 60);
            Controls.Add(label);

            for (int i = 0; i < results.Length; i++)
            {
                Button button = new Button();
                button.Text = (buttonTexts != null && i < buttonTexts.Length) ? buttonTexts[i] : results[i].ToString();
                button.DialogResult = results[i];
                button.Size = new Size(90, 26);
                button.Location = new Point(ClientSize.Width - (results.Length - i) * 100, 90);
                Controls.Add(button);
                if (i == 0)
                    AcceptButton = button;
            }
        }
    }
}
