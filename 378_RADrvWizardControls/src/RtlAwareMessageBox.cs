using System.Globalization;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>A message box that reads right to left where the user's language does.</summary>
    public static class RtlAwareMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                options |= MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
        }
    }
}
