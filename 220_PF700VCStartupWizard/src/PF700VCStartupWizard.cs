/*
 * Builds a startup wizard form over a device-access object. The constructor adds the pages in a
 * fixed sequence and reads the device family code once. That code decides whether the inertia
 * autotune and torque pages are included, and which window title is shown. One ramp-rates page
 * instance is shared with the digital-inputs page, and the reset page gets a reference to this
 * form. Finishing is refused while parameter 210 reads with bit 0x2 set.
 */
using System.Text;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700VCStartupWizard
{
    [SupportedProtocols(ProtocolFlags.DPI)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [SupportedClientVersion("5.02,-1,-1,2.00")]
    [WizardType(WizardTypes.Startup)]
    [WizardDescTip("PF700VCStartupWizard.Resources", typeof(PF700VCStartupWizard))]

    public class PF700VCStartupWizard : TreeWizardForm
    {
        private System.ComponentModel.IContainer components;

        public PF700VCStartupWizard(DeviceAccess da)
            : base(da)
        {
            // Designer setup must run first so the base panels and providers exist before pages
            // are added.
            InitializeComponent();
            AddPage(new PF700VC_Welcome_Page());

            PF700VC_ResetParameters_Page rspage = new PF700VC_ResetParameters_Page();
            TreeWizardForm parentForm = this;
            // SetParent takes its argument by ref, and `this` cannot be passed by ref in a class,
            // so a local copy is passed instead.
            rspage.SetParent(ref parentForm);
            AddPage(rspage);

            AddPage(new PF700VC_MotorControl_Page());
            AddPage(new PF700VC_MotorData_Page());
            AddPage(new PF700VC_StopBrakeModes_Page());
            AddPage(new PF700VC_DirectionTest_Page());
            AddPage(new PF700VC_AutoTune_Page());

            int familyCode;
            // The code read here feeds three later checks, so the lists of codes in them must be
            // kept in step.
            this.DeviceAccessObj.GetFamilyCode(PortNumber, out familyCode);
            // Only codes 103–106 and 111 get this page; a code such as 107 skips it and the torque
            // page.
            if (familyCode == 104 || familyCode == 105 || familyCode == 106 ||
                familyCode == 103 || familyCode == 111)
            {
                AddPage(new PF700VC_InertiaAutoTune_Page());
            }

            PF700VC_RampRates_Page rrpage = new PF700VC_RampRates_Page();
            AddPage(rrpage);

            AddPage(new PF700VC_SpeedTorqueControl_Page());
            if (familyCode == 104 || familyCode == 105 || familyCode == 106 ||
                familyCode == 103 || familyCode == 111)
            {
                AddPage(new PF700VC_Torque_Page());
            }
            // Receives the same ramp-rates instance created above, so that page must be built
            // before this one.
            AddPage(new PF700VC_DigitalIn_Page(rrpage));
            AddPage(new PF700VC_DigitalOut_Page());
            AddPage(new PF700VC_AnalogOut_Page());
            AddPage(new PendingChangesPage());

            // Runs after InitializeComponent, so it replaces the cancel tooltip that the resources
            // set there.
            this.WizardToolTip.SetToolTip(cancelBtn, My.Resources.Resources.CloseWithoutApplyTooltip);

            // For example, 105 gives the VC title, 111 gives the PC title and any other code gives
            // the generic title.
            if (familyCode == 104 || familyCode == 105 || familyCode == 106)
            {
                this.Text = My.Resources.Resources.PF700VCStartupWizard;
            }
            else if (familyCode == 103 || familyCode == 111)
            {
                this.Text = My.Resources.Resources.PF700PCStartupWizard;
            }
            else
            {
                this.Text = My.Resources.Resources.PF700StartupWizard;
            }
        }


        /// <summary>
        /// Releases the designer container, if any, only on explicit disposal, then lets the base
        /// form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VCStartupWizard));
            this.treePagePanel.SuspendLayout();
            this.wizNavTreeViewPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.AccessibleDescription = null;
            this.cancelBtn.AccessibleName = null;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.BackgroundImage = null;
            this.WizardInfoProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error"));
            this.WizardErrorProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error1"));
            this.cancelBtn.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment"))));
            this.WizardErrorProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            this.hlpButton.AccessibleDescription = null;
            this.hlpButton.AccessibleName = null;
            resources.ApplyResources(this.hlpButton, "hlpButton");
            this.hlpButton.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error"));
            this.WizardInfoProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error1"));
            this.hlpButton.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment"))));
            this.WizardErrorProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            this.nextButton.AccessibleDescription = null;
            this.nextButton.AccessibleName = null;
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.nextButton, resources.GetString("nextButton.Error"));
            this.WizardInfoProvider.SetError(this.nextButton, resources.GetString("nextButton.Error1"));
            this.nextButton.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment"))));
            this.WizardErrorProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            this.finishButton.AccessibleDescription = null;
            this.finishButton.AccessibleName = null;
            resources.ApplyResources(this.finishButton, "finishButton");
            this.finishButton.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.finishButton, resources.GetString("finishButton.Error"));
            this.WizardInfoProvider.SetError(this.finishButton, resources.GetString("finishButton.Error1"));
            this.finishButton.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment"))));
            this.WizardErrorProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            this.treePagePanel.AccessibleDescription = null;
            this.treePagePanel.AccessibleName = null;
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            this.treePagePanel.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error"));
            this.WizardInfoProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error1"));
            this.treePagePanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.treePagePanel, resources.GetString("treePagePanel.ToolTip"));
            // 
            // pagePanel
            // 
            this.pagePanel.AccessibleDescription = null;
            this.pagePanel.AccessibleName = null;
            resources.ApplyResources(this.pagePanel, "pagePanel");
            this.pagePanel.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error"));
            this.WizardInfoProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error1"));
            this.pagePanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.pagePanel, resources.GetString("pagePanel.ToolTip"));
            // 
            // wizNavTreeViewPanel
            // 
            this.wizNavTreeViewPanel.AccessibleDescription = null;
            this.wizNavTreeViewPanel.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            this.wizNavTreeViewPanel.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error"));
            this.WizardInfoProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error1"));
            this.wizNavTreeViewPanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.ToolTip"));
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.AccessibleDescription = null;
            this.wizNavTreeView.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
            this.wizNavTreeView.BackgroundImage = null;
            this.WizardInfoProvider.SetError(this.wizNavTreeView, resources.GetString("wizNavTreeView.Error"));
            this.WizardErrorProvider.SetError(this.wizNavTreeView, resources.GetString("wizNavTreeView.Error1"));
            this.wizNavTreeView.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding1"))));
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            this.WizardToolTip.SetToolTip(this.wizNavTreeView, resources.GetString("wizNavTreeView.ToolTip"));
            // 
            // wizNavTreeViewLabel
            // 
            this.wizNavTreeViewLabel.AccessibleDescription = null;
            this.wizNavTreeViewLabel.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
            this.WizardErrorProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error"));
            this.WizardInfoProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error1"));
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.ToolTip"));
            // 
            // buttonPanel
            // 
            this.buttonPanel.AccessibleDescription = null;
            this.buttonPanel.AccessibleName = null;
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error"));
            this.WizardInfoProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error1"));
            this.buttonPanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.buttonPanel, resources.GetString("buttonPanel.ToolTip"));
            // 
            // buttonPanelTopBorderGroupBox
            // 
            this.buttonPanelTopBorderGroupBox.AccessibleDescription = null;
            this.buttonPanelTopBorderGroupBox.AccessibleName = null;
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            this.buttonPanelTopBorderGroupBox.BackgroundImage = null;
            this.WizardInfoProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error"));
            this.WizardErrorProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error1"));
            this.buttonPanelTopBorderGroupBox.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment"))));
            this.WizardInfoProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment1"))));
            this.WizardInfoProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding"))));
            this.WizardErrorProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.ToolTip"));
            // 
            // backButton
            // 
            this.backButton.AccessibleDescription = null;
            this.backButton.AccessibleName = null;
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.BackgroundImage = null;
            this.WizardErrorProvider.SetError(this.backButton, resources.GetString("backButton.Error"));
            this.WizardInfoProvider.SetError(this.backButton, resources.GetString("backButton.Error1"));
            this.backButton.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment"))));
            this.WizardErrorProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment1"))));
            this.WizardErrorProvider.SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding"))));
            this.WizardInfoProvider.SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding1"))));
            this.WizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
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
            // wizardInfoProvider
            // 
            resources.ApplyResources(this.WizardInfoProvider, "wizardInfoProvider");
            // 
            // wizardErrorProvider
            // 
            resources.ApplyResources(this.WizardErrorProvider, "wizardErrorProvider");
            // 
            // PF700VCStartupWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "PF700VCStartupWizard";
            this.WizardToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.treePagePanel.ResumeLayout(false);
            this.wizNavTreeViewPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnFinish()
        {
            int eStopState = 0;

            //
            //Make sure the drive is stopped before entering the Apply.  Once we enter the Apply
            //from this Wizard, it cannot be stopped until the Apply has completed so that would
            //be a fault condition and it would not be good to leave us in that state.  So the fix is to not allow
            //the user to even get to the Apply (by pressing the Finish button) if we are still running.
            //
            if ((this.DeviceAccessObj.GetParameterValue(this.PortNumber, 210, out eStopState) == 0) && ((eStopState & 0x2) != 0))
            {
                // Returning here skips base.OnFinish, so nothing is applied. For example, a
                // successful read of 0x3 has bit 0x2 set and blocks, while 0x1 lets finishing go
                // on. A failed read also lets finishing go on.
                System.Windows.Forms.MessageBox.Show(this, My.Resources.Resources.CannotFinishWhileRunning, My.Resources.Resources.IsRunning,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
                return;
            }

            base.OnFinish();
        }

        #region Properties and Methods
        /// <summary>
        /// Returns the Wizard Description string as defined in the Resources
        /// </summary>
        public string WizardDescription
        {
            // Reads the string from the resources on every access.
            get
            {
                return My.Resources.Resources.WizardDescription;
            }
        }

        /// <summary>
        /// Returns the Wizard ToolTips string as defined in the Resources
        /// </summary>
        public string WizardToolTips
        {
            get
            {
                return My.Resources.Resources.WizardToolTips;
            }
        }
        #endregion
    }
}
