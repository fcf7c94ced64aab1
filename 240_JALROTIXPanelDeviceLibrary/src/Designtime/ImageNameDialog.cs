using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Edits the image name of a state row: the name in the text box "textBoxText", which the cell
    /// editor reads after OK.
    /// </summary>
    public class ImageNameDialog : Form
    {
        public ImageNameDialog(string imageName)
        {
            TextBox textBox = new TextBox { Name = "textBoxText", Dock = DockStyle.Top, Text = imageName ?? string.Empty };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(textBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = PVcPanelDeviceLibStrRes.ImageName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 70);
        }
    }
}
