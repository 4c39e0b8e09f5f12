/*
 * Builds a fixed-size dialog with one text label and one button whose caption the caller supplies,
 * shows it modally over its parent and returns the result. Show is the only way in, because the
 * constructor is private.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareUpgrade
{
    /// <summary>
    /// A modal message box with one OK button that carries the given text, so that it follows the
    /// program's language. Every caller passes MessageBoxButtons.OK.
    /// </summary>
    public class MessageBoxEX : Form
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, params string[] buttonTexts)
        {
            // Only buttonTexts[0] becomes the button caption. A call with no button texts throws
            // IndexOutOfRangeException before any form is built.
            using (MessageBoxEX box = new MessageBoxEX(text, caption, buttonTexts[0]))
            {
                // The result is returned before the using block disposes the form.
                return box.ShowDialog();
            }
        }

        private MessageBoxEX(string text, string caption, string okText)
        {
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

            Button button = new Button();
            button.Text = okText;
            // Giving the button DialogResult.OK closes the modal dialog with OK when it is
            // clicked. Setting AcceptButton makes Enter do the same.
            button.DialogResult = DialogResult.OK;
            button.Size = new Size(90, 26);
            // The button is aligned to the right: 360 - 100 = 260, and the 90-pixel button ends at
            // 350, leaving a 10-pixel margin.
            button.Location = new Point(ClientSize.Width - 100, 90);
            Controls.Add(button);
            AcceptButton = button;
        }
    }
}
