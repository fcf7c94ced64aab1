using System.Drawing;
using System.Windows.Forms;

namespace PF755HPC_StartupWizard
{
    /// <summary>Warns, before the motor identification runs, that the drive is commanded in
    /// reverse: OK runs it anyway, Cancel leaves it.</summary>
    public class MotorIDWarning : Form
    {
        public MotorIDWarning()
        {
            Text = "Motor Identification";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 120);
            Label text = new Label { Text = "The drive is commanded in the reverse direction. The motor will turn in reverse during the test.", Location = new Point(12, 12), Size = new Size(356, 60) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 84), Size = new Size(75, 24) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 84), Size = new Size(75, 24) };
            Controls.AddRange(new Control[] { text, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
