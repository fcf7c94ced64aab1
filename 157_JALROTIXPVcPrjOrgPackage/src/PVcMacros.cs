using System.Windows.Forms;

namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// The Tools menu's panel macros dialog. No file tells what it lists, so it is a plain dialog.
    /// </summary>
    public class PVcMacros : Form
    {
        public PVcMacros()
        {
            Text = "PVc Macros";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
        }
    }
}
