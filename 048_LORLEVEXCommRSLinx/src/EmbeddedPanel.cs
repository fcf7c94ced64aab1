/*
 * Hosts the RSWho ActiveX browser in a user control with OK and Cancel buttons, and reports the
 * user's choice through the Continue and Cancel events. The parameterless constructor builds the
 * ActiveX control at run time and wires its events. The other constructor chains to it first, so
 * m_rswho exists before being handed to the path validator. Each selection change enables OK only
 * when the validator accepts the selection. OK, Enter and the optional double-click store the
 * RSWho path in ConnectionPath before raising Continue, so Continue handlers can read it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LORLEVEX.Comm.RSLinx
{
    internal partial class EmbeddedPanel : UserControl
    {
        /// <summary>
        /// Stays null when no browser or dependency dictionary is supplied; it is passed on only to
        /// the validator.
        /// </summary>
        private ReadOnlyDictionary<string, BrowserItemDependency> m_itemDependencyInjectionList;
        private AxRSWHOLib.AxRSWho m_rswho;
        private RSLinxPathValidation m_rslinxPathValidation;

        public event EventHandler Cancel;
        protected virtual void OnCancel(EventArgs e)
        {
            if (Cancel != null)
            {
                Cancel(this, e);
            }
        }

        public event EventHandler Continue;
        protected virtual void OnContinue(EventArgs e)
        {
            if (Continue != null)
            {
                Continue.Invoke(this, e);
            }
        }

        public string ConnectionPath { get; set; }

        public EmbeddedPanel(CommBrowser baseCommBrowserObj) : this()
        {
            if (baseCommBrowserObj != null && baseCommBrowserObj.ItemSelectedDependencyDictionary != null)
            {
                m_itemDependencyInjectionList = baseCommBrowserObj.ItemSelectedDependencyDictionary;
            }
            else
                m_itemDependencyInjectionList = null;
            // Runs after this(), so m_rswho is already built, or still null in design mode.
            m_rslinxPathValidation = new RSLinxPathValidation(m_rswho, m_itemDependencyInjectionList);
        }

        public EmbeddedPanel()
        {
            InitializeComponent();

            // In design mode the ActiveX control is never created and m_rswho stays null, which
            // OnSizeChanged checks for.
            if (!DesignMode)
            {
                m_rswho = new AxRSWHOLib.AxRSWho();
                ((System.ComponentModel.ISupportInitialize)(m_rswho)).BeginInit();
                m_rswho.Dock = DockStyle.Fill;
                m_rswho.Enabled = true;
                m_rswho.Location = new System.Drawing.Point(12, 12);
                m_rswho.Name = "rswho";
                m_rswho.OcxState = null;
                m_rswho.Size = new System.Drawing.Size(20, 20);
                m_rswho.TabIndex = 0;
                m_rswho.PreviewKeyDown += new PreviewKeyDownEventHandler(RSWho_PreviewKeyDown);
                m_rswho.SelChanged += new AxRSWHOLib._DRSWhoEvents_SelChangedEventHandler(RSWho_SelChanged);
                m_rswho.ClientSize = new System.Drawing.Size(15, 15);
                m_rswho.Parent = RSWhoPanel;

                // Must run after m_rswho is created, because it may subscribe to the control's
                // double-click event.
                SetupDoubleClick();

                RSWhoPanel.Controls.Add(m_rswho);
                panel2.Controls.Add(OkButton);
                panel2.Controls.Add(this.CancelButton1);
                RSWhoPanel.Parent = this;
                panel2.Parent = this;

                panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
                RSWhoPanel.Dock = System.Windows.Forms.DockStyle.Top;
                Dock = System.Windows.Forms.DockStyle.Fill;
                ((System.ComponentModel.ISupportInitialize)(m_rswho)).EndInit();
                m_rswho.ViewStyle = 0;
            }
            OkButton.Click += new EventHandler(OkButton_Click);
            CancelButton1.Click += new EventHandler(CancelButton1_Click);
        }

        private void SetupDoubleClick()
        {
            // The default of 0 applies when the setting is absent; only the value 1 makes a
            // double-click confirm the selection like OK.
            int result = LORLEVEX.Utilities.UserSettings.GetUdcRegistrySetting("DeveloperMachine", "DoubleClickRSLinx", 0, true);
            if (result == 1)
                m_rswho.DoubleClickEvent += new AxRSWHOLib._DRSWhoEvents_DoubleClickEventHandler(RSWho_DoubleClick);
        }

        private void RSWho_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter confirms only while OK is enabled, meaning the validator accepted the current
            // selection; Escape cancels in every case.
            if (e.KeyData == Keys.Return && OkButton.Enabled)
            {
                OkButton_Click(this, EventArgs.Empty);
            }

            if (e.KeyData == Keys.Escape)
            {
                CancelButton1_Click(this, EventArgs.Empty);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The path is read at click time, so ConnectionPath is current before Continue
            // handlers run.
            ConnectionPath = m_rswho.GetPathStringToSelection();
            OnContinue(EventArgs.Empty);
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            OnCancel(EventArgs.Empty);
        }

        private void RSWho_SelChanged(object sender, AxRSWHOLib._DRSWhoEvents_SelChangedEvent e)
        {
            // Re-evaluated on every selection change, so OK tracks whether the latest selection is
            // valid.
            OkButton.Enabled = m_rslinxPathValidation.ValidateSelection();
        }

        private void RSWho_DoubleClick(object sender, AxRSWHOLib._DRSWhoEvents_DoubleClickEvent e)
        {
            ConnectionPath = m_rswho.GetPathStringToSelection();
            OnContinue(EventArgs.Empty);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // RSWhoPanel is docked at the top and the button panel at the bottom, so subtracting
            // 30 keeps room for the buttons; for example, a height of 400 gives the browser 370.
            // This is skipped in design mode, where m_rswho is null.
            if (m_rswho != null)
                RSWhoPanel.Height = this.Height - 30;

            base.OnSizeChanged(e);
        }
    }
}
