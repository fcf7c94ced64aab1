/*
 * Builds a startup wizard window on the TreeWizardForm base: the constructor lays out the
 * inherited controls, then registers a fixed run of setup pages one after another. Two pages are
 * linked to other objects: the reset-parameters page is given a reference to this form, and the
 * digital-input page receives the same ramp-rates page instance that is added as a page. On
 * finish, the form reads parameter 210 from the device and only hands off to the base finish logic
 * when that value does not block it.
 */
using Microsoft.VisualBasic;
using ZenmeTro;
using RADrvWizardControls;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF700HStartupWizard
{
	[SupportedProtocols(ZenmeTro.ProtocolFlags.DPI)]
	[SupportedClientLevels(ZenmeTro.ClientLevelFlags.All)]
	[SupportedClientVersion("5.02,-1,-1,2.00")]
	[WizardType(WizardTypes.Startup)]
	[WizardDescTip("PF700HStartupWizard.Resources", typeof(PF700HStartupWizard))]
	public class PF700HStartupWizard : TreeWizardForm
	{
		private IContainer components;

		public string WizardDescription
		{
			get
			{
				return My.Resources.Resources.WizardDescription;
			}
		}

		public string WizardToolTips
		{
			get
			{
				return My.Resources.Resources.WizardToolTips;
			}
		}

		public PF700HStartupWizard(DeviceAccess da) : base(da)
		{
			this.InitializeComponent();
			base.AddPage(new PF700H_Welcome_Page());
			PF700H_ResetParameters_Page pF700H_ResetParameters_Page = new PF700H_ResetParameters_Page();
			TreeWizardForm wizardForm = this;
			// SetParent takes its argument by ref, and `this` cannot be passed by ref, so the form
			// reference is first copied into a local.
			pF700H_ResetParameters_Page.SetParent(ref wizardForm);
			base.AddPage(pF700H_ResetParameters_Page);
			base.AddPage(new PF700H_MotorControl_Page());
			base.AddPage(new PF700H_MotorData_Page());
			base.AddPage(new PF700VC_StopBrakeModes_Page());
			base.AddPage(new PF700H_DirectionTest_Page());
			base.AddPage(new PF700H_AutoTune_Page());
			// This one instance is both added as a page and handed to the digital-input page, so
			// both work on the same object.
			PF700H_RampRates_Page pF700HRampRatesPage = new PF700H_RampRates_Page();
			base.AddPage(pF700HRampRatesPage);
			base.AddPage(new PF700H_SpeedTorqueControl_Page());
			base.AddPage(new PF700H_DigitalIn_Page(pF700HRampRatesPage));
			base.AddPage(new PF700H_DigitalOut_Page());
			base.AddPage(new PF700H_AnalogOut_Page());
			base.AddPage(new PendingChangesPage());
			// This runs after InitializeComponent, so it replaces the cancel-button tooltip that
			// the resource file set there.
			this.WizardToolTip.SetToolTip(this.cancelBtn, My.Resources.Resources.CloseWithoutApplyTooltip);
			this.Text = My.Resources.Resources.PF700HStartupWizard;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PF700HStartupWizard));
			this.treePagePanel.SuspendLayout();
			this.wizNavTreeViewPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((ISupportInitialize)this.WizardInfoProvider).BeginInit();
			((ISupportInitialize)this.WizardErrorProvider).BeginInit();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.cancelBtn, "cancelBtn");
			this.WizardToolTip.SetToolTip(this.cancelBtn, componentResourceManager.GetString("cancelBtn.ToolTip"));
			this.WizardToolTip.SetToolTip(this.hlpButton, componentResourceManager.GetString("hlpButton.ToolTip"));
			componentResourceManager.ApplyResources(this.nextButton, "nextButton");
			this.WizardToolTip.SetToolTip(this.nextButton, componentResourceManager.GetString("nextButton.ToolTip"));
			componentResourceManager.ApplyResources(this.finishButton, "finishButton");
			this.WizardToolTip.SetToolTip(this.finishButton, componentResourceManager.GetString("finishButton.ToolTip"));
			componentResourceManager.ApplyResources(this.treePagePanel, "treePagePanel");
			componentResourceManager.ApplyResources(this.pagePanel, "pagePanel");
			componentResourceManager.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
			this.wizNavTreeView.LineColor = Color.Black;
			componentResourceManager.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
			this.WizardToolTip.SetToolTip(this.wizNavTreeView, componentResourceManager.GetString("wizNavTreeView.ToolTip"));
			componentResourceManager.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
			componentResourceManager.ApplyResources(this.buttonPanel, "buttonPanel");
			componentResourceManager.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
			componentResourceManager.ApplyResources(this.backButton, "backButton");
			this.WizardToolTip.SetToolTip(this.backButton, componentResourceManager.GetString("backButton.ToolTip"));
			this.wizNavTreeViewImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("wizNavTreeViewImageList.ImageStream") ?? this.wizNavTreeViewImageList.ImageStream;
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
			componentResourceManager.ApplyResources(this, "$this");
			base.Name = "PF700HStartupWizard";
			this.treePagePanel.ResumeLayout(false);
			this.wizNavTreeViewPanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((ISupportInitialize)this.WizardInfoProvider).EndInit();
			((ISupportInitialize)this.WizardErrorProvider).EndInit();
			base.ResumeLayout(false);
		}

		protected override void OnFinish()
		{
			int parameterValue = 0;
			// Finish is blocked only when the read succeeds and bit 2 of parameter 210 is set; if
			// the read fails, finishing goes ahead. The non-short-circuit & always evaluates both
			// sides, and parameterValue stays 0 after a failed read.
			if (base.DeviceAccessObj.GetParameterValue(base.PortNumber, 210, out parameterValue) == 0 & (parameterValue & 2) != 0)
			{
				// Returning here keeps the wizard open. base.OnFinish runs only when the check
				// does not block it.
				MessageBox.Show(this, My.Resources.Resources.CannotFinishWhileRunning, My.Resources.Resources.IsRunning, MessageBoxButtons.OK, MessageBoxIcon.Question);
				return;
			}
			base.OnFinish();
		}
	}
}
