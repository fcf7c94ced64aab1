/*
 * Builds a drive startup wizard whose page list depends on values read from the device during
 * construction. The constructor reads parameter 0x41 of port 0 into torqueMode and adds pages in a
 * fixed order. Feedback pages are added only when that value is 4 and a port reports config code
 * 32, 33 or 36. Test pages are added only when the device is online, and reference pages depend on
 * the same value. OnLoad closes the form unless port 10 reports identity 161, then registers
 * LostCommEvent through an acquisition update object. FilterPagesTorqueMode, when called, toggles
 * the visibility of the conditional pages.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    [SupportedClientLevelsAttribute(ClientLevelFlags.All)]
    [SupportedProtocolsAttribute(ProtocolFlags.DPI)]
    [SupportedClientVersionAttribute("6.00,5.01,2.01,2.00")]
    [WizardDescTipAttribute("PF755HPC_StartupWizard.Properties.Resources", typeof(PF755HPC_StartupWizardClass))]
    [WizardType(WizardTypes.Startup)]
    public class PF755HPC_StartupWizardClass : TreeWizardFormHPC
    {
        /// <summary>
        /// Hold the conditionally added pages; each stays null when its condition fails at
        /// construction, and Dispose clears them without disposing them.
        /// </summary>
        private WizardPageHPC m_filteredSpeedFeedback;
        private WizardPageHPC m_filteredPositionFeedback;
        private WizardPageHPC m_filteredSpeedReference;
        private WizardPageHPC m_filteredTorqueReference;
        private IContainer components;

        /// <summary>
        /// Builds only the designer layout and adds no pages.
        /// </summary>
        public PF755HPC_StartupWizardClass()
        {
            InitializeComponent();
        }

        public PF755HPC_StartupWizardClass(DeviceAccess da) : base(da)
        {
            InitializeComponent();

            StartDynamicPeripheralChecks(0x41);

            // Any exception while reading the device or building pages is shown in an error box,
            // and the wizard keeps the pages added so far; for example, a failed parameter read
            // leaves only the first four pages.
            try
            {
                AddPageHPC(new IntroPage(this));
                AddPageHPC(new PF755HPC_PreferencesPage(this));
                AddPageHPC(new PF755HPC_ControlModePage(this));
                AddPageHPC(new PF755HPC_MotorDataPage(this));

                int torqueMode;
                bool online;

                // This value drives every later page choice; for example, 4 adds both feedback
                // pages (if a matching port exists), the reference page and the torque reference
                // page, while 3 skips the reference page.
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 0x41, ParameterType.RealParameter), out torqueMode);
                if (torqueMode == 4)
                {
                    int[] ports;
                    DeviceAccessObj.GetPortsInUse(out ports);
                    // Stops at the first port whose config code matches, so each feedback page is
                    // added at most once even if several ports qualify.
                    foreach (int port in ports)
                    {
                        int configCode;
                        DeviceAccessObj.GetConfigCode(port, out configCode);
                        if ((configCode == 32) || (configCode == 33) || (configCode == 36))
                        {
                            this.m_filteredSpeedFeedback = new PF755HPC_SpeedFeedbackPage(this);
                            AddPageHPC(this.m_filteredSpeedFeedback);
                            this.m_filteredPositionFeedback = new PF755HPC_PositionFeedbackPage(this);
                            AddPageHPC(this.m_filteredPositionFeedback);
                            break;
                        }
                    }
                }

                AddPageHPC(new PF755HPC_StopModePage(this));

                DeviceAccessObj.IsDeviceOnline(out online);
                // The direction test is added only when online; motor ID also needs the value not
                // to be 1, so offline neither page exists.
                if (online)
                {
                    AddPageHPC(new PF755HPC_DirectionTest(this));

                    if (torqueMode != 1)
                    {
                        AddPageHPC(new PF755HPC_MotorID(this));
                    }
                }

                AddPageHPC(new PF755HPC_StartStopPage(this));

                // Zero, negative values and 3 leave out the reference page, while 1, 2 or 4
                // include it.
                if ((torqueMode > 0) && (torqueMode != 3))
                {
                    this.m_filteredSpeedReference = new PF755HPC_ReferencePage(this);
                    AddPageHPC(this.m_filteredSpeedReference);
                }

                AddPageHPC(new PF755HPC_RampRatesPage(this));
                AddPageHPC(new PF755HPC_DigitalInputsPage(this));

                if (torqueMode == 4)
                {
                    this.m_filteredTorqueReference = new PF755HPC_TorqueReferencePage(this);
                    AddPageHPC(this.m_filteredTorqueReference);
                }

                AddPageHPC(new PF755HPC_SummaryPage(this));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Port 10 must report identity 161; otherwise an error box is shown and the form closes
        /// before base.OnLoad runs, so no acquisition update is created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            int portType;
            int identity;
            int configCode;
            bool reserved;
            string productCode;
            string majRev; 
            
            DeviceAccessObj.GetPortDeviceInfo(10, out portType, out identity, out configCode, out reserved, out productCode, out majRev);

            if (identity != 161)
            {
                RtlAwareMessageBox.Show(this,
                                        Properties.Resources.Port10NotFound,
                                        Properties.Resources.Port10NotFoundHeader, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Error, 
                                        MessageBoxDefaultButton.Button1,
                                        (MessageBoxOptions)0);
                this.Close();
                return;
            }

            base.OnLoad(e);
            // The returned object is kept in m_acqUpdate and released in OnFormClosing.
            this.m_acqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(this.LostCommEvent));
        }

        /// <summary>
        /// Shows the lost text for CommLost and the regained text for any other loss type, both
        /// with an empty caption.
        /// </summary>
        public void LostCommEvent(object sender, CommLostEventArgs e)
        {
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                RtlAwareMessageBox.Show(this,
                                        Properties.Resources.CommLostText,
                                        String.Empty,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information,
                                        MessageBoxDefaultButton.Button1,
                                        (MessageBoxOptions)0);
            }
            else
            {
                RtlAwareMessageBox.Show(this,
                                        Properties.Resources.CommRegainText,
                                        String.Empty,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information,
                                        MessageBoxDefaultButton.Button1,
                                        (MessageBoxOptions)0);
            }
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Disposal happens only when the form closes with OK; any other dialog result leaves
            // m_acqUpdate as it is.
            if (this.DialogResult == DialogResult.OK)
            {
                this.m_acqUpdate.Dispose();
                this.m_acqUpdate = null;
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Walks every page and sets offline and online visibility together, leaving pages of other
        /// types untouched. Position feedback shows for 6 or 7, reference for 1, 3, 4 or 5, and
        /// torque reference for 2, 3, 4 or 5. For example, 3 shows both reference pages and hides
        /// position feedback. Pages that were never added at construction cannot be shown this way.
        /// </summary>
        public override void FilterPagesTorqueMode(int torqueMode)
        {
            foreach (WizardPageHPC page in this.Pages)
            {
                if (page is PF755HPC_PositionFeedbackPage)
                {
                    if ((torqueMode == 6) || (torqueMode == 7))
                    {
                        page.VisibleOffline = true;
                        page.VisibleOnline = true;
                    }
                    else
                    {
                        page.VisibleOffline = false;
                        page.VisibleOnline = false;
                    }
                }
                else if (page is PF755HPC_ReferencePage)
                {
                    if ((torqueMode == 1) || (torqueMode == 3) || (torqueMode == 4) || (torqueMode == 5))
                    {
                        page.VisibleOffline = true;
                        page.VisibleOnline = true;
                    }
                    else
                    {
                        page.VisibleOffline = false;
                        page.VisibleOnline = false;
                    }
                }
                else if (page is PF755HPC_TorqueReferencePage)
                {
                    if ((torqueMode == 2) || (torqueMode == 3) || (torqueMode == 4) || (torqueMode == 5))
                    {
                        page.VisibleOffline = true;
                        page.VisibleOnline = true;
                    }
                    else
                    {
                        page.VisibleOffline = false;
                        page.VisibleOnline = false;
                    }
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the page references are cleared below.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            //null these objects without delete them otherwise
            //double deletion occurs during base_dispose
            this.m_filteredSpeedFeedback = null;
            this.m_filteredPositionFeedback = null;
            this.m_filteredSpeedReference = null;
            this.m_filteredTorqueReference = null;
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies localized resources and tooltips to controls inherited from the base form, sets
        /// IsImmediateCommit2, hides the maximize box and title page numbering. Layout is suspended
        /// first and resumed at the end, so it is computed once after all settings are applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_StartupWizardClass));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.WizardsplitContainer.Panel1.SuspendLayout();
            this.WizardsplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
            this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            // 
            // pagePanel
            // 
            resources.ApplyResources(this.pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeViewLabel
            // 
            resources.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            // 
            // buttonPanelTopBorderGroupBox
            // 
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream")) ?? this.wizNavTreeViewImageList.ImageStream;
            this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
            // 
            // WizardsplitContainer.Panel2
            // 
            this.WizardsplitContainer.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // PF755HPC_StartupWizardClass
            // 
            resources.ApplyResources(this, "$this");
            this.IsImmediateCommit2 = true;
            this.MaximizeBox = false;
            this.Name = "PF755HPC_StartupWizard";
            this.ShowPageOfInTitle = false;
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.WizardsplitContainer.Panel1.ResumeLayout(false);
            this.WizardsplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
