using System;
using System.Windows.Forms;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// The browse dialog: the RSWho panel of this driver in a sizable window. Continue (OK or a
    /// double-click) closes it with DialogResult.OK and the picked path; Cancel closes it with
    /// DialogResult.Cancel. Its size and state are kept in the user settings.
    /// </summary>
    public class NavigateForm : Form
    {
        private readonly EmbeddedPanel m_panel;
        private readonly Properties.Settings m_settings = new Properties.Settings();
        private IWin32Window m_owner;

        public NavigateForm(CommBrowser baseCommBrowserObj)
        {
            m_settings.Reload();
            Text = Properties.Resources.MenuText;
            ShowIcon = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            m_panel = new EmbeddedPanel(baseCommBrowserObj);
            m_panel.Continue += (sender, e) => CloseWith(DialogResult.OK);
            m_panel.Cancel += (sender, e) => CloseWith(DialogResult.Cancel);
            Controls.Add(m_panel);
            RestoreWindowState();
        }

        /// <summary>The path picked in the panel; null until the dialog is confirmed.</summary>
        public string ConnectionPath { get; private set; }

        /// <summary>Makes the window of another thread or process the owner of this dialog.</summary>
        public void SetOwner(IWin32Window owner)
        {
            m_owner = owner;
            if (IsHandleCreated) NativeMethods.SetWindowLong(Handle, NativeMethods.GWL_HWNDPARENT, owner.Handle);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_owner != null) NativeMethods.SetWindowLong(Handle, NativeMethods.GWL_HWNDPARENT, m_owner.Handle);
        }

        private void CloseWith(DialogResult result)
        {
            if (result == DialogResult.OK) ConnectionPath = m_panel.ConnectionPath;
            DialogResult = result;
            SaveWindowState();
            Close();
        }

        private void SaveWindowState()
        {
            m_settings.WindowHeight = Size.Height;
            m_settings.WindowWidth = Size.Width;
            m_settings.WindowState = WindowState;
            m_settings.Save();
        }

        /// <summary>-1 means no earlier run, so the default size stays.</summary>
        private void RestoreWindowState()
        {
            if (m_settings.WindowHeight > -1) Height = m_settings.WindowHeight;
            if (m_settings.WindowWidth > -1) Width = m_settings.WindowWidth;
            WindowState = m_settings.WindowState;
        }
    }
}
