/*
 * Builds a tree-navigated startup wizard form for a drive, reached through the DeviceAccess object
 * passed to the constructor. The constructor adds the configuration pages in a fixed order, since
 * pages appear in the order they are added. The direction test and auto-tune pages are included
 * only in some modes. OnFinish reads a drive parameter and refuses to finish while bit 0 of that
 * value is set.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using ZenmeTro;

namespace PF525StartupWizard
{
    [DesignerGenerated()]
    [SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [SupportedClientVersion("5.02,-1,-1,3.00")]
    [WizardType(WizardTypes.Startup)]
    [CompatibleDevices(BrandCodes.MileDex, SupportedConnections.OfflineAndOnline, AccessModes.ReadWrite, "9:0.0, 11:0.0")]
    [WizardDescTip("PF525StartupWizard.Resources", typeof(PF525StartupWizard))]
    public class PF525StartupWizard : RADrvWizardControls.TreeWizardForm
    {
        private System.ComponentModel.IContainer components;

        #region "Local Class Methods"
        public PF525StartupWizard(ZenmeTro.DeviceAccess da) : base(da)
        {

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call
            this.Text = My.Resources.Resources.WizardDescription;

            // Add Any Pages
            // dev note - pages will appear in the same order that pages are added here.

            AddPage(new PF525_Welcome_Page(this));

            AddPage(new PF525_ResetParameters_Page(this));

            AddPage(new PF525_Language_Page(this));

            AddPage(new PF525_MotorControl_Page(this));

            AddPage(new PF525_MotorData_Page(this));
            
            AddPage(new PF525_Feedback_Page(this));

            AddPage(new PF525_StopBrakeModes_Page(this));

            bool multi;
            // The multi-drive flag is read before the conditional pages are added, because it
            // decides whether they appear at all.
            da.IsMultiDriveMode(out multi);

            // Single-drive mode always gets the direction test and auto-tune pages. Multi-drive
            // mode gets them only when the client app is none of Rss, RssLite or EcProxyPlugin.
            if (multi == false)
            {
                AddPage(new PF525_DirectionTest_Page(this));
                AddPage(new PF525_AutoTune_Page(this));
                }
            else if (base.DeviceAccessObj.ClientAppType != eClientApp.Rss &
                base.DeviceAccessObj.ClientAppType != eClientApp.RssLite &
                base.DeviceAccessObj.ClientAppType != eClientApp.EcProxyPlugin)
            {
                AddPage(new PF525_DirectionTest_Page(this));
                 AddPage(new PF525_AutoTune_Page(this));
           }

            AddPage(new PF525_RampRates_Page(this));

            AddPage(new PF525_SpeedControl_Page(this));

            AddPage(new PF525_EtherNetIP_Page(this));

            AddPage(new PF525_DigitalIn_Page(this));

            AddPage(new PF525_RelayOut_Page(this));

            AddPage(new PF525_OptoOut_Page(this));

            AddPage(new PF525_AnalogOut_Page(this));

            // PendingChangesPage is added last, so it follows every configuration page in the
            // tree.
            AddPage(new RADrvWizardControls.PendingChangesPage());


            // add tooltip to the Reject Button
            base.WizardToolTip.SetToolTip(this.cancelBtn, My.Resources.Resources.CloseWithoutApplyTooltip);
        }
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is only created by designer code, so it can be null here.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                // The finally block makes the base form dispose even if disposing components
                // throws.
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525StartupWizard));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.WizardInfoProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.WizardErrorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.WizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            this.WizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            resources.ApplyResources(this.nextButton, "nextButton");
            this.WizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            resources.ApplyResources(this.finishButton, "finishButton");
            this.WizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.backButton, "backButton");
            this.WizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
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
            this.wizNavTreeViewImageList.Images.SetKeyName(10, "");

            this.WizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           
            this.Name = "PF525StartupWizard";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.WizardInfoProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.WizardErrorProvider).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        //Compiler will complain about class being declared Shared and using a non-shared member if you don't use the 'new' keyword here.
        new public string WizardDescription
        {
            get { return My.Resources.Resources.WizardDescription; }
        }
        new public string WizardToolTips
        {
            get { return My.Resources.Resources.WizardToolTips; }
        }

        protected override void OnFinish()
        {
            int res = 0;
            // The value is checked only when the read returns 0. Any other return code falls
            // through to base.OnFinish.
            if (base.DeviceAccessObj.GetParameterValue(base.PortNumber, (short) 6, out res) == 0)
            {
                // For example, a value of 5 (binary 101) gives 5 & 1 = 1 and blocks finishing,
                // while a value of 4 gives 0 and lets it proceed.
                if ((res & 1) != 0)
                {
                    MessageBox.Show(this, My.Resources.Resources.CannotFinishWhileRunning, My.Resources.Resources.IsRunning, MessageBoxButtons.OK, MessageBoxIcon.Question);
                    // Returning here skips base.OnFinish, so none of the base class's finish
                    // handling runs.
                    return;
                }
            }
            base.OnFinish();
        }
    }
}
