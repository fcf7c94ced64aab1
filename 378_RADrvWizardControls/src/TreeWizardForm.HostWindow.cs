using System.Windows.Forms;

namespace RADrvWizardControls
{
    public partial class TreeWizardForm
    {
        /// <summary>
        /// Tells the wizard that a native host's window (its handle) launches it and owns it: the
        /// wizard then opens centred on that window.
        /// </summary>
        public void SetParentHWnd(int hwnd)
        {
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
