/*
 * Hosts a forms-based EmbeddedPanel, built from the given CommBrowser, inside this WPF control
 * through Host. Its Cancel and Continue events are re-raised here with this control as sender,
 * ConnectionPath is read straight from it, and disposing this control disposes it.
 */
using System;
using System.Windows.Controls;


namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// Interaction logic for WpfEmbeddedPanel.xaml
    /// </summary>
    public partial class WpfEmbeddedPanel : UserControl, IEmbeddedPanel, IDisposable
    {
        private EmbeddedPanel m_embeddedPanel;

        #region Construction and Destruction

        public WpfEmbeddedPanel(CommBrowser browser)
        {
            InitializeComponent();
            m_embeddedPanel = new EmbeddedPanel(browser);
            m_embeddedPanel.Cancel += new EventHandler(WpfEmbeddedPanel_Cancel);
            m_embeddedPanel.Continue += new EventHandler(WpfEmbeddedPanel_Continue);
            // Setting the panel as Host's child is what puts it on screen inside this control.
            Host.Child = m_embeddedPanel;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released, since the inner panel is the only resource
            // held.
            if (disposing && m_embeddedPanel != null)
                m_embeddedPanel.Dispose();
        }

        #endregion

        /// <summary>
        /// Returns the concat of the DDE Server and DDE Topic
        /// </summary>
        public string ConnectionPath
        {
            get { return m_embeddedPanel.ConnectionPath; }
        }

        /// <summary>
        /// Returns the panel control
        /// </summary>
        public Control PanelControl
        {
            // The WPF wrapper itself is returned, not the inner forms panel.
            get { return this; }
        }



        public event EventHandler Cancel;

        public event EventHandler Continue;

        private void WpfEmbeddedPanel_Cancel(object sender, EventArgs e)
        {
            // Listeners receive this control as sender rather than the inner panel.
            Cancel(this, e);
        }

        private void WpfEmbeddedPanel_Continue(object sender, EventArgs e)
        {
            Continue(this, e);
        }


    }
}
