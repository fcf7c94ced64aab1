/*
 * Builds a startup wizard form on top of TreeWizardForm, driven by the DeviceAccess object passed
 * to the constructor. The constructor reads the port and the multi-drive mode from that object and
 * adds pages in a fixed sequence, mixing PF523 pages with PF525 ones and ending with a
 * pending-changes page. Finishing is refused while a status bit read from the device is set;
 * otherwise control passes to the base finish handling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using ZenmeTro;
using RADrvWizardControls;
using PF525StartupWizard;

namespace PF523StartupWizard
{
    [SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [SupportedClientVersion("5.02,-1,-1,3.00")]
    [WizardType(WizardTypes.Startup)]
    [WizardDescTip("PF523StartupWizard.Resources", typeof(PF523Startup))]
    public class PF523Startup : TreeWizardForm
    {
        private System.ComponentModel.IContainer components;

        public string WizardDescription

	    {
		    get {return My.Resources.Resources.WizardDescription;}
	    }


        public string WizardToolTips
        {
            get { return My.Resources.Resources.WizardToolTips; }
        }

        public int m_Port;



		public PF523Startup(DeviceAccess da) : base(da)
		{
			//This call is required by the designer.

            InitializeComponent();

            this.Text = My.Resources.Resources.WizardDescription;
            da.GetPortValue(out m_Port);

            //Add any initialization after the InitializeComponent( ) call
            AddPage(new PF523_Welcome_Page(this));
            AddPage(new PF525_ResetParameters_Page(this));
            AddPage(new PF525_Language_Page(this));
            AddPage(new PF525_MotorControl_Page(this));
            AddPage(new PF525_MotorData_Page(this));
            AddPage(new PF525_StopBrakeModes_Page(this));
            bool fMultiDriveMode;
            da.IsMultiDriveMode(out fMultiDriveMode);


            // In single-drive mode the direction test and auto-tune pages are always added; in
            // multi-drive mode they are added only for client types other than the three listed.
            if (!fMultiDriveMode)
            {
                AddPage(new PF525_DirectionTest_Page(this));
                AddPage(new PF525_AutoTune_Page(this));
            }
            else
            {
                if (!(DeviceAccessObj.ClientAppType == eClientApp.e_CCW) && !(DeviceAccessObj.ClientAppType == eClientApp.e_Studio5000) && !(DeviceAccessObj.ClientAppType == eClientApp.e_RSLogix5000))
                {
                    AddPage(new PF525_DirectionTest_Page(this));
                    AddPage(new PF525_AutoTune_Page(this));
                }
            }
            AddPage(new PF525_RampRates_Page(this));
            AddPage(new PF525_SpeedControl_Page(this));
            AddPage(new PF523_DigitalIn_Page(this));
            AddPage(new PF523_RelayOut_Page(this));
            AddPage(new PendingChangesPage());
            // This runs after InitializeComponent, so this tooltip replaces the cancel tooltip set
            // there from resources.
            WizardToolTip.SetToolTip(cancelBtn, My.Resources.Resources.CloseWithoutApplyTooltip);   

        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // The finally block lets base.Dispose run even when disposing the components throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF523Startup));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((ISupportInitialize)(this.WizardInfoProvider)).BeginInit();
            ((ISupportInitialize)(this.WizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.WizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            this.WizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.WizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
            this.WizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.LineColor = Color.Black;
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.WizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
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
            // 
            // applyButton
            // 
            this.WizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // PF523Startup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "PF523Startup";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((ISupportInitialize)(this.WizardInfoProvider)).EndInit();
            ((ISupportInitialize)(this.WizardErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }


        protected override void OnFinish()
        {
            int nValue = 0;

            // Finishing is blocked only when the read returns 0 and bit 0 of parameter 6 is set: a
            // value of 3 blocks it, 2 does not, and a failed read lets the finish proceed.
            if ( ( 0 == DeviceAccessObj.GetParameterValue(PortNumber, 6, out nValue) ) &&  ( ( nValue & 1 ) != 0 ) )
            {
                MessageBox.Show(this, My.Resources.Resources.CannotFinishWhileRunning, My.Resources.Resources.IsRunning, MessageBoxButtons.OK, MessageBoxIcon.Question);
                // Returning here skips base.OnFinish entirely.
                return;
            }
            base.OnFinish();
        }
    }
}
