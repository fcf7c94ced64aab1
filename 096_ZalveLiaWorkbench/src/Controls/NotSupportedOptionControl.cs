/*
 * Windows Forms user control showing one caller-supplied message in a label that fills it.
 */
using System.Windows.Forms;

namespace ZalveLia.Workbench.Controls
{
    public partial class NotSupportedOptionControl : UserControl
    {
        public NotSupportedOptionControl(string message)
        {
            InitializeComponent();
            LabelMessage.Text = message;
        }
    }
}
