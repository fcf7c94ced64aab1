/*
 * Builds a startup wizard form on TreeWizardForm for a device reached through DeviceAccess. The
 * constructor adds pages in a fixed sequence and reads the device's family code and product
 * revision. It uses those values to add an inertia auto-tune page conditionally and to choose the
 * window title. The ramp-rates page instance is shared with the digital-input page. OnFinish reads
 * parameter 210 and refuses to finish while that value has the 2 bit set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;

namespace PF70ECStartupWizard
{
	  // Drives Supported Protocols
	  // Drives Supported Client Levels
	  // Drives Supported Client Version
	  // Drives Wizard Type
	  // Drives Mode Description
	[SupportedProtocols(ProtocolFlags.DPI)]
	[SupportedClientLevels(ClientLevelFlags.All)]
	[SupportedClientVersion("5.02,-1,-1,2.00")]
	[WizardType(WizardTypes.Startup)]
	[WizardDescTip("PF70ECStartupWizard.Resources",typeof (PF70ECStartupWizard))]
	public class PF70ECStartupWizard : TreeWizardForm
    {
		private IContainer components;

		public PF70ECStartupWizard(DeviceAccess da)
			: base(da)
		{
			//This call is required by the Win Form Designer.
			InitializeComponent();

			AddPage(new PF70_PF70EC_Welcome_Page());
			PF70_PF70EC_ResetParameters_Page ResetParametersPage = new PF70_PF70EC_ResetParameters_Page();
			TreeWizardForm parentForm = this;
			// SetParent takes its argument by ref, and `this` cannot be passed by ref in a class,
			// so a local copy is passed.
			ResetParametersPage.SetParent(ref parentForm);
			AddPage(ResetParametersPage);
			AddPage(new PF70_PF70EC_MotorControl_Page());
			AddPage(new PF70_PF70EC_MotorData_Page());
			AddPage(new PF70_PF70EC_StopBrakeModes_Page());
			AddPage(new PF70_PF70EC_DirectionTest_Page());
			AddPage(new PF70_PF70EC_AutoTune_Page());

			int intFamilyCode;
			DeviceAccessObj.GetFamilyCode(PortNumber, out intFamilyCode);
			int revMajor, revMinor;
			string revNote = "0";
			DeviceAccessObj.GetProductRev(PortNumber, out revMajor, out revMinor, out revNote);

			// Non-short-circuit & evaluates both operands. For example, family 50 with revMajor 2
			// adds the page, while revMajor 1 or family 48 skips it.
			if ((intFamilyCode == 50 & revMajor > 1))
			{
				AddPage(new PF70_PF70EC_InertiaAutoTune_Page());
			}

			var RampRatesPage = new PF70_PF70EC_RampRates_Page();
			AddPage(RampRatesPage);
			AddPage(new PF70_PF70EC_SpeedTorqueControl_Page());
			// The digital-input page gets the same ramp-rates instance added above, so that page
			// must be created first.
			AddPage(new PF70_PF70EC_DigitalIn_Page(RampRatesPage));
			AddPage(new PF70_PF70EC_DigitalOut_Page());
			AddPage(new PF70_PF70EC_AnalogOut_Page());
			AddPage(new PendingChangesPage());

			// For any family code other than 48 or 50, Text keeps the value applied from resources
			// in InitializeComponent.
			if (intFamilyCode == 48)
			{
				Text = My.Resources.Resources.PF70StartupWizard;
			}
			else if (intFamilyCode == 50)
			{
				Text = My.Resources.Resources.PF70ECStartupWizard;
			}
			// Runs after InitializeComponent, so this tooltip replaces the resource one set there
			// for cancelBtn.
			WizardToolTip.SetToolTip(cancelBtn, My.Resources.Resources.CloseWithoutApplyTooltip);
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

		//NOTE: The following procedure is required by the Win Form Designer
		//It can be modified using the Win Form Designer.  
		//Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF70ECStartupWizard));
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
            this.WizardErrorProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error"));
            this.WizardInfoProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error1"));
            this.cancelBtn.Font = null;
            this.WizardInfoProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("cancelBtn.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("cancelBtn.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.cancelBtn, Conversions.ToInteger(resources.GetObject("cancelBtn.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.cancelBtn, Conversions.ToInteger(resources.GetObject("cancelBtn.IconPadding1")));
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
            this.WizardInfoProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("hlpButton.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("hlpButton.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.hlpButton, Conversions.ToInteger(resources.GetObject("hlpButton.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.hlpButton, Conversions.ToInteger(resources.GetObject("hlpButton.IconPadding1")));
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
            this.WizardInfoProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("nextButton.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("nextButton.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.nextButton, Conversions.ToInteger(resources.GetObject("nextButton.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.nextButton, Conversions.ToInteger(resources.GetObject("nextButton.IconPadding1")));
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
            this.WizardInfoProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("finishButton.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("finishButton.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.finishButton, Conversions.ToInteger(resources.GetObject("finishButton.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.finishButton, Conversions.ToInteger(resources.GetObject("finishButton.IconPadding1")));
            this.WizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            this.treePagePanel.AccessibleDescription = null;
            this.treePagePanel.AccessibleName = null;
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            this.treePagePanel.BackgroundImage = null;
            this.WizardInfoProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error"));
            this.WizardErrorProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error1"));
            this.treePagePanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("treePagePanel.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("treePagePanel.IconAlignment1")))));
            this.WizardInfoProvider.SetIconPadding(this.treePagePanel, Conversions.ToInteger(resources.GetObject("treePagePanel.IconPadding")));
            this.WizardErrorProvider.SetIconPadding(this.treePagePanel, Conversions.ToInteger(resources.GetObject("treePagePanel.IconPadding1")));
            this.WizardToolTip.SetToolTip(this.treePagePanel, resources.GetString("treePagePanel.ToolTip"));
            // 
            // pagePanel
            // 
            this.pagePanel.AccessibleDescription = null;
            this.pagePanel.AccessibleName = null;
            resources.ApplyResources(this.pagePanel, "pagePanel");
            this.pagePanel.BackgroundImage = null;
            this.WizardInfoProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error"));
            this.WizardErrorProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error1"));
            this.pagePanel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("pagePanel.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("pagePanel.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.pagePanel, Conversions.ToInteger(resources.GetObject("pagePanel.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.pagePanel, Conversions.ToInteger(resources.GetObject("pagePanel.IconPadding1")));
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
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconAlignment1")))));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewPanel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconPadding")));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeViewPanel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconPadding1")));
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
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeView, Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeView, Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconPadding1")));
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
            this.wizNavTreeViewLabel.Font = null;
            this.WizardErrorProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconAlignment1")))));
            this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewLabel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconPadding")));
            this.WizardErrorProvider.SetIconPadding(this.wizNavTreeViewLabel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconPadding1")));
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
            this.WizardErrorProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanel.IconAlignment")))));
            this.WizardInfoProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanel.IconAlignment1")))));
            this.WizardInfoProvider.SetIconPadding(this.buttonPanel, Conversions.ToInteger(resources.GetObject("buttonPanel.IconPadding")));
            this.WizardErrorProvider.SetIconPadding(this.buttonPanel, Conversions.ToInteger(resources.GetObject("buttonPanel.IconPadding1")));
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
            this.WizardInfoProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment1")))));
            this.WizardInfoProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding")));
            this.WizardErrorProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding1")));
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
            this.WizardInfoProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("backButton.IconAlignment")))));
            this.WizardErrorProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("backButton.IconAlignment1")))));
            this.WizardErrorProvider.SetIconPadding(this.backButton, Conversions.ToInteger(resources.GetObject("backButton.IconPadding")));
            this.WizardInfoProvider.SetIconPadding(this.backButton, Conversions.ToInteger(resources.GetObject("backButton.IconPadding1")));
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
            // PF70ECStartupWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "PF70ECStartupWizard";
            this.WizardToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.treePagePanel.ResumeLayout(false);
            this.wizNavTreeViewPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
		public string WizardDescription
		{
			get { return My.Resources.Resources.WizardDescription; }
		}

		public string WizardToolTips
		{
			get { return My.Resources.Resources.WizardToolTips; }
		}

		protected override void OnFinish()
		{
			int motorControlMode;
			// Finishing proceeds if the read returns nonzero or the 2 bit is clear. For example, a
			// return of 0 with value 3 shows the message instead.
			if ((DeviceAccessObj.GetParameterValue(PortNumber, 210, out motorControlMode) == 0) & ((motorControlMode & 2) != 0))
			{
				MessageBox.Show(this, My.Resources.Resources.CannotFinishWhileRunning, My.Resources.Resources.IsRunning, MessageBoxButtons.OK, MessageBoxIcon.Question);
			}
			else
			{
				base.OnFinish();
			}
		}
	}
}
