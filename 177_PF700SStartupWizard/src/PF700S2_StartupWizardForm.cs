/*
 * Builds the startup wizard's tree-navigation form. Its attributes declare the client version,
 * protocol, client levels and wizard type it supports, and the DeviceAccess constructor fills it
 * with pages. The description and tooltip text come from the same resource class named in the
 * WizardDescTip attribute.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Text;

using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
	/// <summary>
	/// Summary description for PF700S2_StartupWizardForm.
	/// </summary>
    [SupportedClientVersion("5.02,-1,-1,2.00")]
    [SupportedProtocols(ProtocolFlags.DPI)]
	[SupportedClientLevels(ClientLevelFlags.All)]
	[WizardType(WizardTypes.Startup)]
	[WizardDescTip("PF700S_StartupWizard.Properties.PF700S_StartupWizard", typeof(PF700S2_StartupWizardForm))]
	public class PF700S2_StartupWizardForm : RADrvWizardControls.TreeWizardForm
	{		
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Constructor for designer use: it builds the controls but adds no pages and passes no
	    /// DeviceAccess to the base.
	    /// </summary>
	    public PF700S2_StartupWizardForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Passes the device access object to the base, then adds fourteen pages in the order
		/// listed.
		/// </summary>
		public PF700S2_StartupWizardForm( DeviceAccess da ):base(da)
		{
			// The design time InitializeComponent() call must be done before the
			// wizard is fully constructed
			InitializeComponent();

            AddPage(new PF700S2_WelcomePage());
			AddPage(new PF700S2_ResetDefaultsPage());
			AddPage(new PF700S2_Emulation());
			AddPage(new PF700S2_MotorControlModePage());
            AddPage(new PF700S2_MotorDataPage());
			AddPage(new PF700S2_DynamicBrakingPage());
			AddPage(new PF700S2_RampRatesPage());
			AddPage(new PF700S2_DigitalInPage());
            AddPage(new PF700S2_DigitalOutPage());
			AddPage(new PF700S2_AnalogInPage());
            AddPage(new PF700S2_AnalogIn2Page());
            AddPage(new PF700S2_AnalogIn3Page());
			AddPage(new PF700S2_AnalogOutPage());
            AddPage(new PF700S2_AnalogOut2Page());

			CancelToClose();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Input/Output Parameter Summary Form

        /// <summary>
        /// Read-only text fetched from resources on each access.
        /// </summary>
        public string WizardDescription
        {
            get
            {
                return PF700S_StartupWizard.Properties.PF700S_StartupWizard.WizardDescription;
            }
        }

        public string WizardToolTips
        {
            get
            {
                return PF700S_StartupWizard.Properties.PF700S_StartupWizard.WizardToolTips;
            }
        }

		#endregion

		// This method must contain all the component definitions
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_StartupWizardForm));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            WizardsplitContainer.Panel1.SuspendLayout();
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
            resources.ApplyResources(this.hlpButton, "hlpButton");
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
            resources.ApplyResources(this.pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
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
            // WizardsplitContainer
            // 
            resources.ApplyResources(this.WizardsplitContainer, "WizardsplitContainer");
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // PF700S2_StartupWizardForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PF700S2_StartupWizardForm";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            WizardsplitContainer.Panel1.ResumeLayout(false);
            this.WizardsplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

		}
    }
}
