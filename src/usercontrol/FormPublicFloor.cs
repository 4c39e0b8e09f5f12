using System.Drawing;
using System.Windows.Forms;

namespace FirmwareUpgrade.usercontrol
{
    /// <summary>
    /// Chooses the public floor (-8 .. -1, 1 .. 95). PublicFloorData gives it in the floor code
    /// of the double-door block: floor f >= 1 is f + 4, -1 .. -5 are 4 .. 0, -6 .. -8 are 100 .. 102.
    /// </summary>
    public class FormPublicFloor : UserControl
    {
        private Label floorLabel = new Label();
        private ComboBox floorComboBox = new ComboBox();

        public FormPublicFloor()
        {
            floorLabel.Location = new Point(10, 12);
            floorLabel.Size = new Size(90, 20);
            floorComboBox.Location = new Point(110, 8);
            floorComboBox.Size = new Size(70, 20);
            floorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AddFloors(floorComboBox);
            Controls.Add(floorLabel);
            Controls.Add(floorComboBox);
        }

        /// <summary>
        /// Fills a box with the floors that the floor code holds, -8 .. -1 and 1 .. 95, and
        /// chooses floor 1; the double-door floor input uses it too.
        /// </summary>
        public static void AddFloors(ComboBox box)
        {
            for (int f = -8; f <= 95; f++)
            {
                if (f != 0)
                    box.Items.Add(f.ToString());
            }
            // Floor 1
            box.SelectedIndex = 8;
        }

        /// <summary>
        /// The caption before the floor box, set by the main window in its language.
        /// </summary>
        public string LabelText
        {
            get { return floorLabel.Text; }
            set { floorLabel.Text = value; }
        }

        public byte PublicFloorData
        {
            get
            {
                int floor = int.Parse(floorComboBox.Text);
                if (floor > 0)
                    return (byte)(floor + 4);
                return (byte)(floor >= -5 ? floor + 5 : 94 - floor);
            }
        }
    }
}
