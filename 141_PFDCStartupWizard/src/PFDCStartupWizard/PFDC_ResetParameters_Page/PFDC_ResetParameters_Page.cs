/*
 * Lets the user restore a device's parameters to factory defaults from a wizard page. On load, the
 * page checks whether the device is online and writable. It then selects either the reset tab or a
 * tab that explains why no reset is possible; outside the designer the tab headers are shrunk so
 * code alone picks the tab. Clicking the defaults button asks for confirmation, writes a start
 * value to one parameter and polls another until a status bit appears or ten reads pass. A
 * confirmed reset refreshes the wizard's pages and adds an entry to the applied-changes list.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_ResetParameters_Page
{
    public class PFDC_ResetParameters_Page : PFDC_WizardPage
    {
        #region Constructor

        public PFDC_ResetParameters_Page()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Onscreen Components

        internal System.Windows.Forms.Label Label1;
        private System.Windows.Forms.TabControl OnlineOfflineTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        protected System.Windows.Forms.RichTextBox explanationLabel;
        protected System.Windows.Forms.RichTextBox descriptionLabel;
        protected System.Windows.Forms.Button defaultsButton;
        protected System.Windows.Forms.Panel checkPanel;
        protected System.Windows.Forms.Label completedLabel;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected System.Windows.Forms.Label Label3;
        protected System.Windows.Forms.RichTextBox offlineLabel;
        protected System.Windows.Forms.Label Label2;

        #endregion Onscreen Components

        #region Private Variables

        /// <summary>
        /// Set only after a confirmed reset and never cleared afterwards, so GetAppliedChanges
        /// keeps reporting it for the life of the page.
        /// </summary>
        private bool m_bResetComplete;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// DoReset writes StartResetValue to the first index to start the reset, then polls the
        /// second index for its completion bit.
        /// </summary>
        private const int ResetFactoryDefaultsIndex = 258;
        private const int StateReg3Index = 381;
        private const int StartResetValue = 1;

        #endregion Private Variables

        #region Enumerations

        private enum OnlineOfflineTabs
        {
            ShowOnline = 0,
            ShowOffline = 1
        }

        #endregion Enumerations

        #region OnLoad

        protected override void OnLoad(System.EventArgs e)
        {
            // In the designer no device is available, so the page skips tab hiding and Setup.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            if ((this.DesignMode))
            {
                this.OnlineOfflineTabControl.ItemSize = new Size(58, 18);
            }
            else
            {
                // With the control's fixed size mode, a 0 by 1 item size hides the tab headers,
                // leaving the tabs as panels switched only by Setup.
                this.OnlineOfflineTabControl.ItemSize = new Size(0, 1);
            }

            base.OnLoad(e);
            // Runs after the base load so the device access object is queried once the page is
            // initialised.
            Setup();
        }

        /// <summary>
        /// Reapplies the hidden-header size each time the wizard shows the page, not just on first
        /// load.
        /// </summary>
        public override void OnPageShow()
        {
            if ((this.DesignMode))
            {
                this.OnlineOfflineTabControl.ItemSize = new Size(58, 18);
            }
            else
            {
                this.OnlineOfflineTabControl.ItemSize = new Size(0, 1);
            }
            base.OnPageShow();
        }

        #endregion OnLoad

        #region Setup

        private void Setup()
        {
            bool onlineStatus;
            bool readOnly;
            DeviceAccessObj.IsDeviceOnline(out onlineStatus);
            readOnly = DeviceAccessObj.ReadOnlyMode;
            // The reset tab appears only when the device is both online and writable; otherwise
            // the offline tab appears, with read-only text taking precedence over offline text.
            if (onlineStatus && !readOnly)
            {
                //online
                this.OnlineOfflineTabControl.SelectedIndex = (int)OnlineOfflineTabs.ShowOnline;
                descriptionLabel.Rtf = My.Resources.PFDC_ResetParameters_Page2.ResetDescription;
                explanationLabel.Rtf = My.Resources.PFDC_ResetParameters_Page2.ResetExplanation;
            }
            else
            {
                //offline
                if (!readOnly)
                {
                    this.OnlineOfflineTabControl.SelectedIndex = (int)OnlineOfflineTabs.ShowOffline;
                    offlineLabel.Rtf = My.Resources.PFDC_ResetParameters_Page2.OfflineLabel;
                }
                else
                {
                    this.OnlineOfflineTabControl.SelectedIndex = (int)OnlineOfflineTabs.ShowOffline;
                    offlineLabel.Rtf = My.Resources.PFDC_ResetParameters_Page2.ReadOnlyLabel;
                }
            }
        }

        #endregion Setup

        #region GetAppliedIndices

        public override System.Collections.ArrayList GetAppliedChanges()
        {
            System.Collections.ArrayList ChangesMade = base.GetAppliedChanges();

            // Appends the reset message to whatever the base page reports, only once a reset has
            // succeeded.
            if ((m_bResetComplete))
                ChangesMade.Add(My.Resources.PFDC_ResetParameters_Page2.ParametersReset);
            return ChangesMade;
        }

        #endregion GetAppliedIndices

        #region Event Handlers

        private void defaultsButton_Click(object sender, System.EventArgs e)
        {
            // Only a Yes answer starts the reset; No leaves the device untouched.
            if (MessageBox.Show(My.Resources.PFDC_ResetParameters_Page2.ResetParametersQuestion, My.Resources.PFDC_ResetParameters_Page2.ResetParametersTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                DoReset();
        }

        #endregion Event Handlers

        #region Methods

        private void DoReset()
        {
            completedPicture.Visible = false;
            // Clears any pending fault or event before writing the reset command.
            DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

            int originalValue;
            DeviceAccessObj.GetParameterValue(portNumber, ResetFactoryDefaultsIndex, out originalValue);

            // A return of 0 from the write counts as acceptance; any other value shows
            // ErrorOnReset with no polling.
            if ((DeviceAccessObj.SetParameterValue(portNumber, ResetFactoryDefaultsIndex, StartResetValue) == 0))
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                int i = 0;
                int newValue = 0;
                const int bitSetValue = 128;
                // Polls until bit 128 of the state register is set or i passes 10. For example, if
                // the bit shows on the third read, i is 3 and the reset succeeds; if it never
                // shows, the loop ends with i at 11 and reports failure.
                while ((newValue & bitSetValue) != bitSetValue && i <= 10)
                {
                    //set value has changed
                    DeviceAccessObj.GetParameterValue(portNumber, StateReg3Index, out newValue);
                    i += 1;
                    // Sleeps on the calling UI thread, so the page is unresponsive during polling;
                    // the wait cursor above signals this.
                    Thread.Sleep(1000);
                }

                if (i <= 10)
                {
                    //successfully reset
                    DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

                    // Refreshes the other wizard pages after the device's parameters have been
                    // reset.
                    Wizard.RefreshPages();

                    completedLabel.Text = My.Resources.PFDC_ResetParameters_Page2.StatusResetYes;
                    completedPicture.Visible = true;
                    m_bResetComplete = true;
                }
                else
                {
                    //more than 10 seconds has passed, not reset
                    MessageBox.Show(My.Resources.PFDC_ResetParameters_Page2.CannotReset);
                    // Clears any earlier success text so a failed retry does not show a stale
                    // status.
                    completedLabel.Text = "";
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                MessageBox.Show(My.Resources.PFDC_ResetParameters_Page2.ErrorOnReset);
                completedLabel.Text = "";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on explicit disposal, not from a
            // finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds tabPage1 with the reset controls and tabPage2 with the offline text; layout and
        /// text come from the page's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_ResetParameters_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.OnlineOfflineTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.explanationLabel = new System.Windows.Forms.RichTextBox();
            this.descriptionLabel = new System.Windows.Forms.RichTextBox();
            this.defaultsButton = new System.Windows.Forms.Button();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.completedLabel = new System.Windows.Forms.Label();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.offlineLabel = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.OnlineOfflineTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            //
            // Label1
            //
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            //
            // OnlineOfflineTabControl
            //
            this.OnlineOfflineTabControl.AccessibleDescription = null;
            this.OnlineOfflineTabControl.AccessibleName = null;
            resources.ApplyResources(this.OnlineOfflineTabControl, "OnlineOfflineTabControl");
            this.OnlineOfflineTabControl.BackgroundImage = null;
            this.OnlineOfflineTabControl.Controls.Add(this.tabPage1);
            this.OnlineOfflineTabControl.Controls.Add(this.tabPage2);
            this.OnlineOfflineTabControl.Font = null;
            this.OnlineOfflineTabControl.Name = "OnlineOfflineTabControl";
            this.OnlineOfflineTabControl.SelectedIndex = 0;
            this.OnlineOfflineTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.OnlineOfflineTabControl.TabStop = false;
            //
            // tabPage1
            //
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.explanationLabel);
            this.tabPage1.Controls.Add(this.descriptionLabel);
            this.tabPage1.Controls.Add(this.defaultsButton);
            this.tabPage1.Controls.Add(this.checkPanel);
            this.tabPage1.Controls.Add(this.Label3);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            // explanationLabel
            //
            this.explanationLabel.AccessibleDescription = null;
            this.explanationLabel.AccessibleName = null;
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.explanationLabel.BackgroundImage = null;
            this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explanationLabel.Font = null;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            //
            // descriptionLabel
            //
            this.descriptionLabel.AccessibleDescription = null;
            this.descriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionLabel.BackgroundImage = null;
            this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionLabel.Font = null;
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.ReadOnly = true;
            //
            // defaultsButton
            //
            this.defaultsButton.AccessibleDescription = null;
            this.defaultsButton.AccessibleName = null;
            resources.ApplyResources(this.defaultsButton, "defaultsButton");
            this.defaultsButton.BackgroundImage = null;
            this.defaultsButton.Font = null;
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
            //
            // checkPanel
            //
            this.checkPanel.AccessibleDescription = null;
            this.checkPanel.AccessibleName = null;
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.BackgroundImage = null;
            this.checkPanel.Controls.Add(this.completedLabel);
            this.checkPanel.Controls.Add(this.completedPicture);
            this.checkPanel.Font = null;
            this.checkPanel.Name = "checkPanel";
            //
            // completedLabel
            //
            this.completedLabel.AccessibleDescription = null;
            this.completedLabel.AccessibleName = null;
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Font = null;
            this.completedLabel.Name = "completedLabel";
            //
            // completedPicture
            //
            this.completedPicture.AccessibleDescription = null;
            this.completedPicture.AccessibleName = null;
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.BackgroundImage = null;
            this.completedPicture.Font = null;
            this.completedPicture.ImageLocation = null;
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            //
            // Label3
            //
            this.Label3.AccessibleDescription = null;
            this.Label3.AccessibleName = null;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Font = null;
            this.Label3.Name = "Label3";
            //
            // tabPage2
            //
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.offlineLabel);
            this.tabPage2.Controls.Add(this.Label2);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            //
            // offlineLabel
            //
            this.offlineLabel.AccessibleDescription = null;
            this.offlineLabel.AccessibleName = null;
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.BackColor = System.Drawing.SystemColors.Control;
            this.offlineLabel.BackgroundImage = null;
            this.offlineLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.offlineLabel.Font = null;
            this.offlineLabel.Name = "offlineLabel";
            this.offlineLabel.ReadOnly = true;
            //
            // Label2
            //
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            //
            // PFDC_ResetParameters_Page
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.OnlineOfflineTabControl);
            this.Controls.Add(this.Label1);
            this.Name = "PFDC_ResetParameters_Page";
            this.OnlineOfflineTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
