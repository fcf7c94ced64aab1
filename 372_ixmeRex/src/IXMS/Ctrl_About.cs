using System.Drawing;
using System.Windows.Forms;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// The small about box in the corner of the configuration page: the add-in's name, version and
    /// build date.
    /// </summary>
    public class Ctrl_About : UserControl
    {
        public Ctrl_About()
        {
            Label text = new Label();
            text.Dock = DockStyle.Fill;
            text.TextAlign = ContentAlignment.MiddleRight;
            text.Text = "ixmeRex " + Connect.ixmeRexCompiledVersion + "\r\n" + Connect.ixmeRexCompiledDate;
            Controls.Add(text);
        }
    }
}
