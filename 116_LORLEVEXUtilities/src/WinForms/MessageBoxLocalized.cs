using System.Windows.Forms;

namespace LORLEVEX.Utilities.WinForms
{
    /// <summary>
    /// Shows a Windows Forms message box; the caller passes the reading-order options of its
    /// UI culture.
    /// </summary>
    public static class MessageBoxLocalized
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// A message with an OK button in front of the given window.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }
    }
}
