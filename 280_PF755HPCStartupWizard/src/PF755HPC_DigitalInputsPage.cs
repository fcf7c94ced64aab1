/*
 * Builds a setup-wizard page with five rows, each editing one drive parameter (port 0 numbers 124,
 * 190, 115, 114 and 103). In each row, a description panel holds a popup holder that collapses an
 * indirect editor. SetDUParamIDs runs after InitializeComponent and copies each editor's parameter
 * ID onto its panel. Each time the page is shown, it reads cached parameter 930 on port 10. If
 * that value is 1, the jog row's aux option is turned off and parameter 124 is cached as "0";
 * leaving the page turns the option back on.
 */
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace PF755HPC_StartupWizard
{
	public class PF755HPC_DigitalInputsPage : WizardPageHPC
	{
		private IContainer components;

		private ParameterDescUnits Jog1DescUnits;

		private PopupParameterHolder Jog1ParamHolder;

		private ParameterDescUnits PrechargeDescUnits;

		private PopupParameterHolder PrechargeParamHolder;

		private ParameterDescUnits AuxFaultDescUnits;

		private PopupParameterHolder AuxFaultParamHolder;

		private ParameterDescUnits ClearFaultDescUnits;

		private PopupParameterHolder ClearFaultParamHolder;

		private ParameterDescUnits EnableDescUnits;

		private PopupParameterHolder EnableParamHolder;

		private ParameterIndirectControl Jog1ParamIndir;

		private ParameterIndirectControl AuxFaultParamIndir;

		private ParameterIndirectControl ClearFaultParamIndir;

		private ParameterIndirectControl EnableParamIndir;

		private ParameterIndirectControl PrechargeParamIndir;

		private Label LabelHeader;

		public PF755HPC_DigitalInputsPage()
		{
			this.InitializeComponent();
			// Must come after InitializeComponent, because the editors it reads from are created
			// there.
			this.SetDUParamIDs();
		}

		public PF755HPC_DigitalInputsPage(TreeWizardFormHPC t) : base(t)
		{
			this.InitializeComponent();
			this.SetDUParamIDs();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			// Only an exact value of 1 takes this branch; any other value leaves the jog row's aux
			// option enabled.
			if (((RADrvAPIForm)base.Wizard).GetCachedParameter(new ParameterID(10, 930, ParameterType.RealParameter)).InternalValue == 1)
			{
				this.Jog1DescUnits.AuxEnabled = false;
				// 将JOG使能功能设置为0
				((RADrvAPIForm)(base.Wizard)).SetCachedParameter(new ParameterID(0, 124, ParameterType.RealParameter), "0");
			}
			else
			{
				this.Jog1DescUnits.AuxEnabled = true;
			}
		}

		public override void OnPageUnshow()
		{
			// Resets the option on leaving, so the next OnPageShow decides it again from a fresh
			// read of parameter 930.
			this.Jog1DescUnits.AuxEnabled = true;
			base.OnPageUnshow();
		}

		private void SetDUParamIDs()
		{
			// Makes each panel follow its editor's ID, so a row's parameter only has to be changed
			// on the editor.
			this.EnableDescUnits.ParameterID = this.EnableParamIndir.ParameterID;
			this.ClearFaultDescUnits.ParameterID = this.ClearFaultParamIndir.ParameterID;
			this.AuxFaultDescUnits.ParameterID = this.AuxFaultParamIndir.ParameterID;
			this.PrechargeDescUnits.ParameterID = this.PrechargeParamIndir.ParameterID;
			this.Jog1DescUnits.ParameterID = this.Jog1ParamIndir.ParameterID;
		}

		public override string HelpInfo()
		{
			return PF755HPC_StartupWizard.Properties.Resources.DigitalInputsRTF;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended until every row is built and added, then resumes once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PF755HPC_DigitalInputsPage));
			this.Jog1DescUnits = new ParameterDescUnits();
			this.Jog1ParamHolder = new PopupParameterHolder();
			this.Jog1ParamIndir = new ParameterIndirectControl();
			this.PrechargeDescUnits = new ParameterDescUnits();
			this.PrechargeParamHolder = new PopupParameterHolder();
			this.PrechargeParamIndir = new ParameterIndirectControl();
			this.AuxFaultDescUnits = new ParameterDescUnits();
			this.AuxFaultParamHolder = new PopupParameterHolder();
			this.AuxFaultParamIndir = new ParameterIndirectControl();
			this.ClearFaultDescUnits = new ParameterDescUnits();
			this.ClearFaultParamHolder = new PopupParameterHolder();
			this.ClearFaultParamIndir = new ParameterIndirectControl();
			this.EnableDescUnits = new ParameterDescUnits();
			this.EnableParamHolder = new PopupParameterHolder();
			this.EnableParamIndir = new ParameterIndirectControl();
			this.LabelHeader = new Label();
			this.Jog1DescUnits.SuspendLayout();
			this.PrechargeDescUnits.SuspendLayout();
			this.AuxFaultDescUnits.SuspendLayout();
			this.ClearFaultDescUnits.SuspendLayout();
			this.EnableDescUnits.SuspendLayout();
			base.SuspendLayout();
			this.Jog1DescUnits.Controls.Add(this.Jog1ParamHolder);
			componentResourceManager.ApplyResources(this.Jog1DescUnits, "Jog1DescUnits");
			this.Jog1DescUnits.DescriptionFont = new Font("Segoe UI", 10f);
			this.Jog1DescUnits.Name = "Jog1DescUnits";
			this.Jog1DescUnits.ParameterID = new ParameterID(0, 124, ParameterType.RealParameter);
			this.Jog1ParamHolder.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.Jog1ParamHolder.CollapsibleControl = this.Jog1ParamIndir;
			componentResourceManager.ApplyResources(this.Jog1ParamHolder, "Jog1ParamHolder");
			this.Jog1ParamHolder.Name = "Jog1ParamHolder";
			this.Jog1ParamIndir.HideReserved = true;
			this.Jog1ParamIndir.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(this.Jog1ParamIndir, "Jog1ParamIndir");
			this.Jog1ParamIndir.Name = "Jog1ParamIndir";
			this.Jog1ParamIndir.ParameterID = new ParameterID(0, 124, ParameterType.RealParameter);
			this.PrechargeDescUnits.Controls.Add(this.PrechargeParamHolder);
			componentResourceManager.ApplyResources(this.PrechargeDescUnits, "PrechargeDescUnits");
			this.PrechargeDescUnits.DescriptionFont = new Font("Segoe UI", 10f);
			this.PrechargeDescUnits.Name = "PrechargeDescUnits";
			this.PrechargeDescUnits.ParameterID = new ParameterID(0, 190, ParameterType.RealParameter);
			this.PrechargeParamHolder.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.PrechargeParamHolder.CollapsibleControl = this.PrechargeParamIndir;
			componentResourceManager.ApplyResources(this.PrechargeParamHolder, "PrechargeParamHolder");
			this.PrechargeParamHolder.Name = "PrechargeParamHolder";
			this.PrechargeParamIndir.HideReserved = true;
			this.PrechargeParamIndir.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(this.PrechargeParamIndir, "PrechargeParamIndir");
			this.PrechargeParamIndir.Name = "PrechargeParamIndir";
			this.PrechargeParamIndir.ParameterID = new ParameterID(0, 190, ParameterType.RealParameter);
			this.AuxFaultDescUnits.Controls.Add(this.AuxFaultParamHolder);
			componentResourceManager.ApplyResources(this.AuxFaultDescUnits, "AuxFaultDescUnits");
			this.AuxFaultDescUnits.DescriptionFont = new Font("Segoe UI", 10f);
			this.AuxFaultDescUnits.Name = "AuxFaultDescUnits";
			this.AuxFaultDescUnits.ParameterID = new ParameterID(0, 115, ParameterType.RealParameter);
			this.AuxFaultParamHolder.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.AuxFaultParamHolder.CollapsibleControl = this.AuxFaultParamIndir;
			componentResourceManager.ApplyResources(this.AuxFaultParamHolder, "AuxFaultParamHolder");
			this.AuxFaultParamHolder.Name = "AuxFaultParamHolder";
			this.AuxFaultParamIndir.HideReserved = true;
			this.AuxFaultParamIndir.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(this.AuxFaultParamIndir, "AuxFaultParamIndir");
			this.AuxFaultParamIndir.Name = "AuxFaultParamIndir";
			this.AuxFaultParamIndir.ParameterID = new ParameterID(0, 115, ParameterType.RealParameter);
			this.ClearFaultDescUnits.Controls.Add(this.ClearFaultParamHolder);
			componentResourceManager.ApplyResources(this.ClearFaultDescUnits, "ClearFaultDescUnits");
			this.ClearFaultDescUnits.DescriptionFont = new Font("Segoe UI", 10f);
			this.ClearFaultDescUnits.Name = "ClearFaultDescUnits";
			this.ClearFaultDescUnits.ParameterID = new ParameterID(0, 114, ParameterType.RealParameter);
			this.ClearFaultParamHolder.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.ClearFaultParamHolder.CollapsibleControl = this.ClearFaultParamIndir;
			componentResourceManager.ApplyResources(this.ClearFaultParamHolder, "ClearFaultParamHolder");
			this.ClearFaultParamHolder.Name = "ClearFaultParamHolder";
			this.ClearFaultParamIndir.HideReserved = true;
			this.ClearFaultParamIndir.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(this.ClearFaultParamIndir, "ClearFaultParamIndir");
			this.ClearFaultParamIndir.Name = "ClearFaultParamIndir";
			this.ClearFaultParamIndir.ParameterID = new ParameterID(0, 114, ParameterType.RealParameter);
			this.EnableDescUnits.Controls.Add(this.EnableParamHolder);
			componentResourceManager.ApplyResources(this.EnableDescUnits, "EnableDescUnits");
			this.EnableDescUnits.DescriptionFont = new Font("Segoe UI", 10f);
			this.EnableDescUnits.Name = "EnableDescUnits";
			this.EnableDescUnits.ParameterID = new ParameterID(0, 103, ParameterType.RealParameter);
			this.EnableParamHolder.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.EnableParamHolder.CollapsibleControl = this.EnableParamIndir;
			componentResourceManager.ApplyResources(this.EnableParamHolder, "EnableParamHolder");
			this.EnableParamHolder.ForeColor = Color.Black;
			this.EnableParamHolder.Name = "EnableParamHolder";
			this.EnableParamIndir.HideReserved = true;
			this.EnableParamIndir.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(this.EnableParamIndir, "EnableParamIndir");
			this.EnableParamIndir.Name = "EnableParamIndir";
			this.EnableParamIndir.ParameterID = new ParameterID(0, 103, ParameterType.RealParameter);
			componentResourceManager.ApplyResources(this.LabelHeader, "LabelHeader");
			this.LabelHeader.ForeColor = Color.FromArgb(0, 51, 153);
			this.LabelHeader.Name = "LabelHeader";
			base.Controls.Add(this.LabelHeader);
			base.Controls.Add(this.Jog1DescUnits);
			base.Controls.Add(this.PrechargeDescUnits);
			base.Controls.Add(this.AuxFaultDescUnits);
			base.Controls.Add(this.ClearFaultDescUnits);
			base.Controls.Add(this.EnableDescUnits);
			componentResourceManager.ApplyResources(this, "$this");
			base.Name = "PF755HPC_DigitalInputsPage";
			this.Jog1DescUnits.ResumeLayout(false);
			this.PrechargeDescUnits.ResumeLayout(false);
			this.AuxFaultDescUnits.ResumeLayout(false);
			this.ClearFaultDescUnits.ResumeLayout(false);
			this.EnableDescUnits.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
