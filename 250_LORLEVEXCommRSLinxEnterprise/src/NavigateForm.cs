/*
 * A modal dialog in which the user picks a node in the hosted RSWhoWrapper tree and confirms it as
 * a connection path. When the form is first shown and on every selection change,
 * RSLEPathValidation is rerun; its result enables or disables OK and supplies the status image and
 * text. OK copies the selected node path into ConnectionPath before closing. Both buttons save the
 * window size and state to user settings, and the constructor restores them. The CommBrowser
 * constructor swaps in a validator that carries that browser's dependency dictionary.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
    public partial class NavigateForm : Form
    {
        private RSLEPathValidation m_rslePathValidation;
        private Properties.Settings m_settings;
        private ReadOnlyDictionary<string, BrowserItemDependency> m_itemDependencyInjectionList;
      

        public NavigateForm()
        {
            m_settings = new Properties.Settings();
            // Reload re-reads the persisted values that RestoreWindowState uses below.
            m_settings.Reload();
            InitializeComponent();
            // Must follow InitializeComponent, because m_rswho is null until that method creates
            // it.
            m_rswho.SelectionChanged += RSWhoWrapperControl_SelectionChanged;
            m_rslePathValidation = new RSLEPathValidation(m_rswho, null);
            // Runs after InitializeComponent so the saved size and state are applied to the fully
            // built form.
            RestoreWindowState();
        }

        public NavigateForm(CommBrowser baseCommBrowserObj)
            : this()
        {
            // A null browser and a browser without a dependency dictionary both lead to a null
            // list.
            if (baseCommBrowserObj != null && baseCommBrowserObj.ItemSelectedDependencyDictionary != null)
            {
                m_itemDependencyInjectionList = baseCommBrowserObj.ItemSelectedDependencyDictionary;
            }
            else
            {
                m_itemDependencyInjectionList= null;
            }
            // Replaces the validator built by the chained constructor, which had a null dependency
            // list.
            m_rslePathValidation = new RSLEPathValidation(m_rswho, m_itemDependencyInjectionList);
        }

        private void NavigateForm_Shown(object sender, EventArgs e)
        {
            // Uses the validator from the constructor; the parameterless constructor gives
            // one with a null dependency list.
            ButtonOK.Enabled = m_rslePathValidation.ValidateSelection();
            // Read after ValidateSelection so the image and text match the result just computed.
            ItemStatusImage.Image = m_rslePathValidation.ItemStatusImage;
            ItemStatusMessage.Text = m_rslePathValidation.ItemStatusText;
        }

        private void RSWhoWrapperControl_SelectionChanged(object sender, EventArgs<string> e)
        {
            ButtonOK.Enabled = m_rslePathValidation.ValidateSelection();
            ItemStatusImage.Image = m_rslePathValidation.ItemStatusImage;
            ItemStatusMessage.Text = m_rslePathValidation.ItemStatusText;
        }

        public string ConnectionPath { get; private set; }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // ConnectionPath is set only here, so after Cancel it stays null. The button's
            // DialogResult of OK is what ShowDialog returns once Close runs.
            ConnectionPath = m_rswho.SelectedNodePath;
            SaveWindowState();
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            SaveWindowState();
            // Closing the form here causes a null exception, queue it up instead
            this.BeginInvoke(new MethodInvoker(Close));
        }

        #region Internal Form State Persist

        private void SaveWindowState()
        {
            // The current Size is stored even when the form is maximized or minimized, together
            // with WindowState.
            m_settings.WindowHeight = Size.Height;
            m_settings.WindowWidth = Size.Width;
            m_settings.WindowState = WindowState;
            m_settings.Save();
        }

        private void RestoreWindowState()
        {
            // Lets make sure we have a window position from a previous run.  On first run 
            //   this is initialized to -1.
            if (m_settings.WindowHeight > -1)
            {
                // On a first run both values are -1, so the designer size is kept. Otherwise, for
                // example, a stored 600 replaces the height.
                Height = m_settings.WindowHeight;
            }
            if (m_settings.WindowWidth > -1)
            {
                Width = m_settings.WindowWidth;
            }
            WindowState = m_settings.WindowState;
        }

        #endregion Internal Form State Persist
    }
}
