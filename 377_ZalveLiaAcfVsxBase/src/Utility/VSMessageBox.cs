namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Message box owned by the shell's main window (IVsUIShell.ShowMessageBox), so that it is modal
    /// to the whole environment. Outside the shell it falls back to a plain message box.
    /// </summary>
    public static class VSMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            IVsUIShell shell = Context.GlobalServices.Get(typeof(SVsUIShell)) as IVsUIShell;
            if (shell == null)
            {
                return MessageBox.Show(text, caption, buttons, icon);
            }
            Guid empty = Guid.Empty;
            int result;
            shell.ShowMessageBox(0, ref empty, caption, text, string.Empty, 0, ToOleButtons(buttons),
                OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, ToOleIcon(icon), 0, out result);
            // The shell answers with the Win32 button ids, which DialogResult shares.
            return (DialogResult)result;
        }

        private static OLEMSGBUTTON ToOleButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return OLEMSGBUTTON.OLEMSGBUTTON_OKCANCEL;
                case MessageBoxButtons.AbortRetryIgnore: return OLEMSGBUTTON.OLEMSGBUTTON_ABORTRETRYIGNORE;
                case MessageBoxButtons.YesNoCancel: return OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL;
                case MessageBoxButtons.YesNo: return OLEMSGBUTTON.OLEMSGBUTTON_YESNO;
                case MessageBoxButtons.RetryCancel: return OLEMSGBUTTON.OLEMSGBUTTON_RETRYCANCEL;
                default: return OLEMSGBUTTON.OLEMSGBUTTON_OK;
            }
        }

        private static OLEMSGICON ToOleIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return OLEMSGICON.OLEMSGICON_CRITICAL;
                case MessageBoxIcon.Warning: return OLEMSGICON.OLEMSGICON_WARNING;
                case MessageBoxIcon.Question: return OLEMSGICON.OLEMSGICON_QUERY;
                case MessageBoxIcon.Information: return OLEMSGICON.OLEMSGICON_INFO;
                default: return OLEMSGICON.OLEMSGICON_NOICON;
            }
        }
    }
}
