/*
 * Sets up a tree-navigated wizard form for a device. The constructor hides the finish button when
 * the device reports it is online, then registers a fixed sequence of pages, ending with the
 * pending-changes page. InitializeComponent loads layout, tooltips, and error- and info-provider
 * icon settings for the inherited controls from the form's resource manager. The description and
 * tooltip properties return strings from the generated resources class.
 */
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using SafeSpeedMonitorStartupWizard.My.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SafeSpeedMonitorStartupWizard
{
	[SupportedProtocols((ProtocolFlags) 3), SupportedClientLevels((ClientLevelFlags) 3), SupportedClientVersion("6.00,5.01,2.01,2.00"), WizardType((WizardTypes) 1), WizardDescTip("SafeSpeedMonitorStartupWizard.Resources", typeof(SafeSpeedMonitorStartupWizard))]
	public class SafeSpeedMonitorStartupWizard : RADrvWizardControls.TreeWizardForm
	{
		private System.ComponentModel.IContainer components;

		public string WizardDescription
		{
			get
			{
				return global::SafeSpeedMonitorStartupWizard.My.Resources.Resources.WizardDescription;
			}
		}

		public string WizardToolTips
		{
			get
			{
				return global::SafeSpeedMonitorStartupWizard.My.Resources.Resources.WizardToolTips;
			}
		}

		public SafeSpeedMonitorStartupWizard(DeviceAccess da) : base(da)
		{
			bool isonline;


			// This runs first so the settings that ApplyResources loads are already in place
			// before the online check changes the finish button's visibility.
			this.InitializeComponent();

			// isonline is read only after this call assigns it through the out parameter.
			da.IsDeviceOnline(out isonline);
			if (isonline)
 			{
				this.finishButton.Visible = false;
			}

			// Every page receives this form as its owner, and pages are added in the order listed.
			this.AddPage(new SafeSpeedMonitor_Welcome_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Safety_Mode_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Reset_Settings_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Feedback_Mode_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Feedback_Discrepancy_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Safe_Stop_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Safe_Limit_Speed_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Speed_Acceleration_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Safe_Direction_Monitoring_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Lock_Monitoring_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Enabling_Switch_Input_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Door_Monitor_Page((RADrvWizardControls.TreeWizardForm )this));
			this.AddPage(new SafeSpeedMonitor_Pending_Changes_Page((RADrvWizardControls.TreeWizardForm )this));
		}

		/// <summary>
		/// The designer container is released only on an explicit dispose, and only if it was
		/// created, before the base class cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitorStartupWizard));
			this.treePagePanel.SuspendLayout();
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
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.cancelBtn, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("cancelBtn.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.cancelBtn, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("cancelBtn.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.cancelBtn, Conversions.ToInteger(resources.GetObject("cancelBtn.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.cancelBtn, Conversions.ToInteger(resources.GetObject("cancelBtn.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
			// 
			// hlpButton
			// 
			this.hlpButton.AccessibleDescription = null;
			this.hlpButton.AccessibleName = null;
			resources.ApplyResources(this.hlpButton, "hlpButton");
			this.hlpButton.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error"));
			this.WizardErrorProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error1"));
			this.hlpButton.Font = null;
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.hlpButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("hlpButton.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.hlpButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("hlpButton.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.hlpButton, Conversions.ToInteger(resources.GetObject("hlpButton.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.hlpButton, Conversions.ToInteger(resources.GetObject("hlpButton.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
			// 
			// nextButton
			// 
			this.nextButton.AccessibleDescription = null;
			this.nextButton.AccessibleName = null;
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.nextButton, resources.GetString("nextButton.Error"));
			this.WizardErrorProvider.SetError(this.nextButton, resources.GetString("nextButton.Error1"));
			this.nextButton.Font = null;
			this.WizardInfoProvider.SetIconAlignment(this.nextButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("nextButton.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.nextButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("nextButton.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.nextButton, Conversions.ToInteger(resources.GetObject("nextButton.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.nextButton, Conversions.ToInteger(resources.GetObject("nextButton.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
			// 
			// finishButton
			// 
			this.finishButton.AccessibleDescription = null;
			this.finishButton.AccessibleName = null;
			resources.ApplyResources(this.finishButton, "finishButton");
			this.finishButton.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.finishButton, resources.GetString("finishButton.Error"));
			this.WizardErrorProvider.SetError(this.finishButton, resources.GetString("finishButton.Error1"));
			this.finishButton.Font = null;
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.finishButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("finishButton.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.finishButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("finishButton.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.finishButton, Conversions.ToInteger(resources.GetObject("finishButton.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.finishButton, Conversions.ToInteger(resources.GetObject("finishButton.IconPadding1")));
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
			this.WizardInfoProvider.SetIconAlignment(this.treePagePanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("treePagePanel.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.treePagePanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("treePagePanel.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.treePagePanel, Conversions.ToInteger(resources.GetObject("treePagePanel.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.treePagePanel, Conversions.ToInteger(resources.GetObject("treePagePanel.IconPadding1")));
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
			this.WizardInfoProvider.SetIconAlignment(this.pagePanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("pagePanel.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.pagePanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("pagePanel.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.pagePanel, Conversions.ToInteger(resources.GetObject("pagePanel.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.pagePanel, Conversions.ToInteger(resources.GetObject("pagePanel.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.pagePanel, resources.GetString("pagePanel.ToolTip"));
			// 
			// wizNavTreeViewPanel
			// 
			this.wizNavTreeViewPanel.AccessibleDescription = null;
			this.wizNavTreeViewPanel.AccessibleName = null;
			resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
			this.wizNavTreeViewPanel.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error"));
			this.WizardErrorProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error1"));
			this.wizNavTreeViewPanel.Font = null;
			this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewPanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.wizNavTreeViewPanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewPanel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.wizNavTreeViewPanel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewPanel.IconPadding1")));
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
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.wizNavTreeView, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeView, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconAlignment1"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.wizNavTreeView, Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconPadding")));
			this.WizardInfoProvider.SetIconPadding(this.wizNavTreeView, Conversions.ToInteger(resources.GetObject("wizNavTreeView.IconPadding1")));
			this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
			this.WizardToolTip.SetToolTip(this.wizNavTreeView, resources.GetString("wizNavTreeView.ToolTip"));
			// 
			// wizNavTreeViewLabel
			// 
			this.wizNavTreeViewLabel.AccessibleDescription = null;
			this.wizNavTreeViewLabel.AccessibleName = null;
			resources.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
			this.WizardInfoProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error"));
			this.WizardErrorProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error1"));
			this.wizNavTreeViewLabel.Font = null;
			this.WizardInfoProvider.SetIconAlignment(this.wizNavTreeViewLabel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.wizNavTreeViewLabel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.wizNavTreeViewLabel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.wizNavTreeViewLabel, Conversions.ToInteger(resources.GetObject("wizNavTreeViewLabel.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.ToolTip"));
			// 
			// buttonPanel
			// 
			this.buttonPanel.AccessibleDescription = null;
			this.buttonPanel.AccessibleName = null;
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
			this.buttonPanel.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error"));
			this.WizardErrorProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error1"));
			this.buttonPanel.Font = null;
			this.WizardInfoProvider.SetIconAlignment(this.buttonPanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanel.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.buttonPanel, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanel.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.buttonPanel, Conversions.ToInteger(resources.GetObject("buttonPanel.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.buttonPanel, Conversions.ToInteger(resources.GetObject("buttonPanel.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.buttonPanel, resources.GetString("buttonPanel.ToolTip"));
			// 
			// buttonPanelTopBorderGroupBox
			// 
			this.buttonPanelTopBorderGroupBox.AccessibleDescription = null;
			this.buttonPanelTopBorderGroupBox.AccessibleName = null;
			resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
			this.buttonPanelTopBorderGroupBox.BackgroundImage = null;
			this.WizardErrorProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error"));
			this.WizardInfoProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error1"));
			this.buttonPanelTopBorderGroupBox.Font = null;
			this.WizardInfoProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment"))));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.buttonPanelTopBorderGroupBox, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.buttonPanelTopBorderGroupBox, Conversions.ToInteger(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.ToolTip"));
			// 
			// backButton
			// 
			this.backButton.AccessibleDescription = null;
			this.backButton.AccessibleName = null;
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.backButton, resources.GetString("backButton.Error"));
			this.WizardErrorProvider.SetError(this.backButton, resources.GetString("backButton.Error1"));
			this.backButton.Font = null;
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.backButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("backButton.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.backButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("backButton.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.backButton, Conversions.ToInteger(resources.GetObject("backButton.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.backButton, Conversions.ToInteger(resources.GetObject("backButton.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
			// 
			// wizNavTreeViewImageList
			// 
			this.wizNavTreeViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("wizNavTreeViewImageList.ImageStream") ?? this.wizNavTreeViewImageList.ImageStream;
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
			// applyButton
			// 
			this.applyButton.AccessibleDescription = null;
			this.applyButton.AccessibleName = null;
			resources.ApplyResources(this.applyButton, "applyButton");
			this.applyButton.BackgroundImage = null;
			this.WizardInfoProvider.SetError(this.applyButton, resources.GetString("applyButton.Error"));
			this.WizardErrorProvider.SetError(this.applyButton, resources.GetString("applyButton.Error1"));
			this.applyButton.Font = null;
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconAlignment(this.applyButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("applyButton.IconAlignment"))));
			this.WizardInfoProvider.SetIconAlignment(this.applyButton, (System.Windows.Forms.ErrorIconAlignment)(Conversions.ToInteger(resources.GetObject("applyButton.IconAlignment1"))));
			this.WizardInfoProvider.SetIconPadding(this.applyButton, Conversions.ToInteger(resources.GetObject("applyButton.IconPadding")));
			((System.Windows.Forms.ErrorProvider)this.WizardErrorProvider).SetIconPadding(this.applyButton, Conversions.ToInteger(resources.GetObject("applyButton.IconPadding1")));
			this.WizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
			// 
			// wizardInfoProvider
			// 

			resources.ApplyResources(this.WizardInfoProvider, "wizardInfoProvider");
			// 
			// wizardErrorProvider
			// 

			resources.ApplyResources(this.WizardErrorProvider, "wizardErrorProvider");
			// 
			// SafeSpeedMonitorStartupWizard
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Font = null;
			this.Name = "SafeSpeedMonitorStartupWizard";
			this.WizardToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.WarnIfStepsNotCompleted = false;
			this.treePagePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.WizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.WizardErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Finishing adds no behaviour of its own here and only delegates to the base wizard.
		/// </summary>
		protected override void OnFinish()
		{
			base.OnFinish();
		}
	}

	public class Description
	{
		public Description()
		{
		}
	}
}
