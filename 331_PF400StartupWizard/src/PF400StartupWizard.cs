/*
 * Builds the PF400 startup wizard form, marked by its attributes as a startup wizard for single-
 * and multi-drive DSI protocols. After designer setup the constructor reads the drive port into
 * m_Port and then adds the configuration pages in sequence, ending with a pending-changes page.
 * Each page constructor that takes this form reads m_Port, so the port must be fetched before the
 * first AddPage. OnFinish keeps the wizard open while bit 0 of parameter 6 reads as set.
 */
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System.Windows.Forms;

namespace PF400StartupWizard
{
    [ZenmeTro.SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [ZenmeTro.SupportedClientLevels(ClientLevelFlags.All)]
    [ZenmeTro.SupportedClientVersion("5.02,-1,-1,1.00")]
    [ZenmeTro.WizardType(WizardTypes.Startup)]
    [ZenmeTro.WizardDescTip("PF400StartupWizard.Resources", typeof(PF400StartupWizard))]
    public class PF400StartupWizard : TreeWizardForm
    {
        public PF400StartupWizard(DeviceAccess da) : base(da)
        {
            InitializeComponent();
            // Must run before any AddPage call, because the page constructors copy m_Port from
            // this form.
            da.GetPortValue(out this.m_Port);
            AddPage(new PF400_Welcome_Page(this));
            AddPage(new PF400_ResetParameters_Page(this));
            AddPage(new PF400_MotorData_Page(this));
            AddPage(new PF400_StopBrakeModes_Page(this));
            // IsMultiDriveMode overwrites this through its out parameter, so the false here only
            // gives it a definite value.
            bool onoff = false;
            da.IsMultiDriveMode(out onoff);
            // The direction test page is left out only in multi-drive mode when the client app is
            // Rss, RssLite or EcProxyPlugin.
            if (!onoff)
            {
                AddPage(new PF400_DirectionTest_Page(this));
            }
            else
            {
                if ((this.DeviceAccessObj.ClientAppType != eClientApp.Rss) && (this.DeviceAccessObj.ClientAppType != eClientApp.RssLite) && (this.DeviceAccessObj.ClientAppType != eClientApp.EcProxyPlugin))
                {
                    AddPage(new PF400_DirectionTest_Page(this));
                }
            }
            AddPage(new PF400_RampRates_Page(this));
            AddPage(new PF400_SpeedControl_Page(this));
            AddPage(new PF400_DigitalIn_Page(this));
            AddPage(new PF400_RelayOut_Page(this));
            AddPage(new PF400_OptoOut_Page(this));
            AddPage(new PF400_AnalogOut_Page(this));
            // The pending-changes page is the only one built without a reference to this form.
            AddPage(new PendingChangesPage());
            WizardToolTip.SetToolTip(cancelBtn, global::PF400StartupWizard.My.Resources.Resources.CloseWithoutApplyTooltip);
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Public so that pages can read the port from their parent; it is set once in the
        /// constructor.
        /// </summary>
        public int m_Port;

        public string WizardDescription
        {
            get
            {
                return global::PF400StartupWizard.My.Resources.Resources.WizardDescription;
            }
        }

        public string WizardToolTips
        {
            get
            {
                return global::PF400StartupWizard.My.Resources.Resources.WizardToolTips;
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400StartupWizard));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.WizardInfoProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.WizardErrorProvider).BeginInit();
            this.SuspendLayout();
            //
            //treePagePanel
            //
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            //
            //pagePanel
            //
            resources.ApplyResources(this.pagePanel, "pagePanel");
            //
            //wizNavTreeViewPanel
            //
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            //
            //wizNavTreeView
            //
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            this.WizardToolTip.SetToolTip(this.wizNavTreeView, resources.GetString("wizNavTreeView.ToolTip"));
            //
            //buttonPanel
            //
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            //
            //buttonPanelTopBorderGroupBox
            //
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            //
            //backButton
            //
            this.WizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            //
            //cancelBtn
            //
            this.WizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            //
            //hlpButton
            //
            this.WizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            //
            //nextButton
            //
            this.WizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            //
            //finishButton
            //
            this.WizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            //
            //wizNavTreeViewImageList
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
            //PF400StartupWizard
            //
            resources.ApplyResources(this, "$this");
            this.Name = "PF400StartupWizard";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.WizardInfoProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.WizardErrorProvider).EndInit();
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Blocks finishing only when the read succeeds (ferr == 0) and bit 0 is set; a failed read
        /// lets base.OnFinish run.
        /// </summary>
        protected override void OnFinish()
        {
            int checkValue = 0;
            int ferr = this.DeviceAccessObj.GetParameterValue(PortNumber, 6, out checkValue);
            // check to see if the drive is running and don't allow them to leave the wizard while running still
            if (ferr == 0 && (checkValue & 1) != 0)
            {
                MessageBox.Show(this, global::PF400StartupWizard.My.Resources.Resources.CannotFinishWhileRunning, global::PF400StartupWizard.My.Resources.Resources.IsRunning, MessageBoxButtons.OK, MessageBoxIcon.Question);
                // Returning without calling base.OnFinish leaves the wizard open so the user can
                // stop the drive and try again.
                return;
            }
            base.OnFinish();
        }
    }
}
