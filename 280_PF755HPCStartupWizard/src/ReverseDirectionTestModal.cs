using System.Drawing;
using System.Windows.Forms;

namespace PF755HPC_StartupWizard
{
    /// <summary>
    /// Asks, after a direction test run, whether the motor (or encoder) direction is to be
    /// changed: the message and Yes / No.
    /// </summary>
    public class ReverseDirectionTestModal : Form
    {
        public ReverseDirectionTestModal(string message)
        {
            Text = "Direction Test";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 140);
            Label text = new Label { Text = message, Location = new Point(12, 12), Size = new Size(356, 80) };
            Button yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(212, 104), Size = new Size(75, 24) };
            Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(293, 104), Size = new Size(75, 24) };
            Controls.AddRange(new Control[] { text, yes, no });
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
