/*
 * Builds a wizard page where a three-item combo box picks which of three tab pages is shown: one
 * with four parameter editors, one with three, and one empty. Each editor is a
 * description-and-units container around a popup holder that collapses to an indirect control
 * bound to a port 0 parameter. On load, both selectors reset to their first entry. Outside the
 * designer, the tab strip is shrunk so the combo box is the only way to switch pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
	public class PF755HPC_StartStopPage : WizardPageHPC
	{
		private IContainer components;

		private Label HeaderLabel;

		private ParameterDescUnits RunDescUnits;

		private PopupParameterHolder RunParameterHolder;

		private ParameterDescUnits RunRevDescUnits;

		private PopupParameterHolder RunRevParameterHolder;

		private ParameterDescUnits StopDescUnits;

		private PopupParameterHolder StopParameterHolder;

		private ParameterDescUnits StartDescUnits;

		private PopupParameterHolder StartParameterHolder;

		private ParameterDescUnits RunFWDescUnits;

		private PopupParameterHolder RunFWParameterHolder;

		private ParameterIndirectControl RunIndirectControl;

		private ParameterIndirectControl RunFWIndirectControl;

		private ParameterIndirectControl RunRevIndirectControl;

		private ParameterIndirectControl FwRevIndirectControl;

		private ParameterIndirectControl StopIndirectControl;

		private ParameterIndirectControl StartIndirectControl;

		private ComboBox ControlSelectComboBox;

		private Label ControlSelectLabel;

		private ParameterDescUnits FwRevDescUnits;

		private PopupParameterHolder FwRevParamHolder;

		private HPCWizardTabControl StartStopTabControl;

		private TabPage TwoWirePage;

		private TabPage ThreeWirePage;

		private ParameterDescUnits FwdRevDescUnits2;

		private PopupParameterHolder FwdReverseParamHolder2;

		private TabPage NetworkedPage;

		private ParameterIndirectControl FwdRevIndirectControl2;

		public PF755HPC_StartStopPage()
		{
			InitializeComponent();
		}

		public PF755HPC_StartStopPage(TreeWizardFormHPC t)
			: base(t)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ControlSelectComboBox.SelectedIndex = 0;
			StartStopTabControl.SelectedIndex = 0;
			if (!base.DesignMode)
			{
				// With the fixed size mode set in InitializeComponent, a tab size of 0 wide by 1
				// pixel high hides the tab headers at run time while the designer still shows
				// them.
				StartStopTabControl.ItemSize = new Size(0, 1);
			}
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
		}

		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
		}

		public override string HelpInfo()
		{
			return Properties.Resources.StartStopRTF;
		}

		/// <summary>
		/// Maps combo index to tab index one to one: 0 and 1 pass through, and 2 or any other
		/// value, including -1 with no selection, shows the empty third page.
		/// </summary>
		private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ControlSelectComboBox.SelectedIndex == 0)
			{
				StartStopTabControl.SelectedIndex = 0;
			}
			else if (ControlSelectComboBox.SelectedIndex == 1)
			{
				StartStopTabControl.SelectedIndex = 1;
			}
			else
			{
				StartStopTabControl.SelectedIndex = 2;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_StartStopPage));
			this.ControlSelectLabel = new System.Windows.Forms.Label();
			this.ControlSelectComboBox = new System.Windows.Forms.ComboBox();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.StopIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.RunFWIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.RunRevIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.FwRevIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.StartIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.FwdRevIndirectControl2 = new RADrvWizardControls.ParameterIndirectControl();
			this.RunDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.RunParameterHolder = new RADrvWizardControls.PopupParameterHolder();
			this.RunIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
			this.RunRevDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.RunRevParameterHolder = new RADrvWizardControls.PopupParameterHolder();
			this.StopDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.StopParameterHolder = new RADrvWizardControls.PopupParameterHolder();
			this.StartDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.StartParameterHolder = new RADrvWizardControls.PopupParameterHolder();
			this.RunFWDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.RunFWParameterHolder = new RADrvWizardControls.PopupParameterHolder();
			this.FwRevDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FwRevParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.StartStopTabControl = new HPCWizardTabControl();
			this.TwoWirePage = new System.Windows.Forms.TabPage();
			this.ThreeWirePage = new System.Windows.Forms.TabPage();
			this.FwdRevDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.FwdReverseParamHolder2 = new RADrvWizardControls.PopupParameterHolder();
			this.NetworkedPage = new System.Windows.Forms.TabPage();
			this.RunDescUnits.SuspendLayout();
			this.RunRevDescUnits.SuspendLayout();
			this.StopDescUnits.SuspendLayout();
			this.StartDescUnits.SuspendLayout();
			this.RunFWDescUnits.SuspendLayout();
			this.FwRevDescUnits.SuspendLayout();
			this.StartStopTabControl.SuspendLayout();
			this.TwoWirePage.SuspendLayout();
			this.ThreeWirePage.SuspendLayout();
			this.FwdRevDescUnits2.SuspendLayout();
			this.SuspendLayout();
			// 
			// ControlSelectLabel
			// 
			resources.ApplyResources(this.ControlSelectLabel, "ControlSelectLabel");
			this.ControlSelectLabel.Name = "ControlSelectLabel";
			// 
			// ControlSelectComboBox
			// 
			this.ControlSelectComboBox.BackColor = System.Drawing.SystemColors.Window;
			this.ControlSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ControlSelectComboBox, "ControlSelectComboBox");
			this.ControlSelectComboBox.FormattingEnabled = true;
			this.ControlSelectComboBox.Items.AddRange(new object[] {
            resources.GetString("ControlSelectComboBox.Items"),
            resources.GetString("ControlSelectComboBox.Items1"),
            resources.GetString("ControlSelectComboBox.Items2")});
			this.ControlSelectComboBox.Name = "ControlSelectComboBox";
			this.ControlSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
			// 
			// HeaderLabel
			// 
			resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
			this.HeaderLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			this.HeaderLabel.Name = "HeaderLabel";
			// 
			// StopIndirectControl
			// 
			this.StopIndirectControl.HideReserved = true;
			this.StopIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.StopIndirectControl, "StopIndirectControl");
			this.StopIndirectControl.Name = "StopIndirectControl";
			this.StopIndirectControl.ParameterID = new ParameterID(0, 108, ParameterType.RealParameter);
			// 
			// RunFWIndirectControl
			// 
			this.RunFWIndirectControl.HideReserved = true;
			this.RunFWIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.RunFWIndirectControl, "RunFWIndirectControl");
			this.RunFWIndirectControl.Name = "RunFWIndirectControl";
			this.RunFWIndirectControl.ParameterID = new ParameterID(0, 124, ParameterType.RealParameter);
			// 
			// RunRevIndirectControl
			// 
			this.RunRevIndirectControl.HideReserved = true;
			this.RunRevIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.RunRevIndirectControl, "RunRevIndirectControl");
			this.RunRevIndirectControl.Name = "RunRevIndirectControl";
			this.RunRevIndirectControl.ParameterID = new ParameterID(0, 127, ParameterType.RealParameter);
			// 
			// FwRevIndirectControl
			// 
			this.FwRevIndirectControl.HideReserved = true;
			this.FwRevIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FwRevIndirectControl, "FwRevIndirectControl");
			this.FwRevIndirectControl.Name = "FwRevIndirectControl";
			this.FwRevIndirectControl.ParameterID = new ParameterID(0, 130, ParameterType.RealParameter);
			// 
			// StartIndirectControl
			// 
			this.StartIndirectControl.HideReserved = true;
			this.StartIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.StartIndirectControl, "StartIndirectControl");
			this.StartIndirectControl.Name = "StartIndirectControl";
			this.StartIndirectControl.ParameterID = new ParameterID(0, 117, ParameterType.RealParameter);
			// 
			// FwdRevIndirectControl2
			// 
			this.FwdRevIndirectControl2.HideReserved = true;
			this.FwdRevIndirectControl2.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FwdRevIndirectControl2, "FwdRevIndirectControl2");
			this.FwdRevIndirectControl2.Name = "FwdRevIndirectControl2";
			this.FwdRevIndirectControl2.ParameterID = new ParameterID(0, 130, ParameterType.RealParameter);
			// 
			// RunDescUnits
			// 
			resources.ApplyResources(this.RunDescUnits, "RunDescUnits");
			this.RunDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.RunDescUnits.Controls.Add(this.RunParameterHolder);
			this.RunDescUnits.Name = "RunDescUnits";
			this.RunDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.RunDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// RunParameterHolder
			// 
			this.RunParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.RunParameterHolder.CollapsibleControl = this.RunIndirectControl;
			resources.ApplyResources(this.RunParameterHolder, "RunParameterHolder");
			this.RunParameterHolder.Name = "RunParameterHolder";
			// 
			// RunIndirectControl
			// 
			this.RunIndirectControl.HideReserved = true;
			this.RunIndirectControl.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.RunIndirectControl, "RunIndirectControl");
			this.RunIndirectControl.Name = "RunIndirectControl";
			this.RunIndirectControl.ParameterID = new ParameterID(0, 120, ParameterType.RealParameter);
			// 
			// RunRevDescUnits
			// 
			resources.ApplyResources(this.RunRevDescUnits, "RunRevDescUnits");
			this.RunRevDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.RunRevDescUnits.Controls.Add(this.RunRevParameterHolder);
			this.RunRevDescUnits.Name = "RunRevDescUnits";
			this.RunRevDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.RunRevDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// RunRevParameterHolder
			// 
			this.RunRevParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.RunRevParameterHolder.CollapsibleControl = this.RunRevIndirectControl;
			resources.ApplyResources(this.RunRevParameterHolder, "RunRevParameterHolder");
			this.RunRevParameterHolder.Name = "RunRevParameterHolder";
			// 
			// StopDescUnits
			// 
			resources.ApplyResources(this.StopDescUnits, "StopDescUnits");
			this.StopDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.StopDescUnits.Controls.Add(this.StopParameterHolder);
			this.StopDescUnits.Name = "StopDescUnits";
			this.StopDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.StopDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// StopParameterHolder
			// 
			this.StopParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.StopParameterHolder.CollapsibleControl = this.StopIndirectControl;
			resources.ApplyResources(this.StopParameterHolder, "StopParameterHolder");
			this.StopParameterHolder.Name = "StopParameterHolder";
			// 
			// StartDescUnits
			// 
			resources.ApplyResources(this.StartDescUnits, "StartDescUnits");
			this.StartDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.StartDescUnits.Controls.Add(this.StartParameterHolder);
			this.StartDescUnits.Name = "StartDescUnits";
			this.StartDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.StartDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// StartParameterHolder
			// 
			this.StartParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.StartParameterHolder.CollapsibleControl = this.StartIndirectControl;
			resources.ApplyResources(this.StartParameterHolder, "StartParameterHolder");
			this.StartParameterHolder.Name = "StartParameterHolder";
			// 
			// RunFWDescUnits
			// 
			resources.ApplyResources(this.RunFWDescUnits, "RunFWDescUnits");
			this.RunFWDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.RunFWDescUnits.Controls.Add(this.RunFWParameterHolder);
			this.RunFWDescUnits.Name = "RunFWDescUnits";
			this.RunFWDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.RunFWDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// RunFWParameterHolder
			// 
			this.RunFWParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.RunFWParameterHolder.CollapsibleControl = this.RunFWIndirectControl;
			resources.ApplyResources(this.RunFWParameterHolder, "RunFWParameterHolder");
			this.RunFWParameterHolder.Name = "RunFWParameterHolder";
			// 
			// FwRevDescUnits
			// 
			resources.ApplyResources(this.FwRevDescUnits, "FwRevDescUnits");
			this.FwRevDescUnits.BackColor = System.Drawing.SystemColors.Window;
			this.FwRevDescUnits.Controls.Add(this.FwRevParamHolder);
			this.FwRevDescUnits.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FwRevDescUnits.Name = "FwRevDescUnits";
			this.FwRevDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.FwRevDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FwRevParamHolder
			// 
			this.FwRevParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.FwRevParamHolder.CollapsibleControl = this.FwdRevIndirectControl2;
			resources.ApplyResources(this.FwRevParamHolder, "FwRevParamHolder");
			this.FwRevParamHolder.Name = "FwRevParamHolder";
			// 
			// StartStopTabControl
			// 
			resources.ApplyResources(this.StartStopTabControl, "StartStopTabControl");
			this.StartStopTabControl.Controls.Add(this.TwoWirePage);
			this.StartStopTabControl.Controls.Add(this.ThreeWirePage);
			this.StartStopTabControl.Controls.Add(this.NetworkedPage);
			this.StartStopTabControl.Multiline = true;
			this.StartStopTabControl.Name = "StartStopTabControl";
			this.StartStopTabControl.SelectedIndex = 0;
			this.StartStopTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			// 
			// TwoWirePage
			// 
			this.TwoWirePage.BackColor = System.Drawing.SystemColors.Window;
			this.TwoWirePage.Controls.Add(this.RunDescUnits);
			this.TwoWirePage.Controls.Add(this.RunFWDescUnits);
			this.TwoWirePage.Controls.Add(this.FwRevDescUnits);
			this.TwoWirePage.Controls.Add(this.RunRevDescUnits);
			resources.ApplyResources(this.TwoWirePage, "TwoWirePage");
			this.TwoWirePage.Name = "TwoWirePage";
			// 
			// ThreeWirePage
			// 
			this.ThreeWirePage.BackColor = System.Drawing.SystemColors.Window;
			this.ThreeWirePage.Controls.Add(this.FwdRevDescUnits2);
			this.ThreeWirePage.Controls.Add(this.StartDescUnits);
			this.ThreeWirePage.Controls.Add(this.StopDescUnits);
			resources.ApplyResources(this.ThreeWirePage, "ThreeWirePage");
			this.ThreeWirePage.Name = "ThreeWirePage";
			// 
			// FwdRevDescUnits2
			// 
			resources.ApplyResources(this.FwdRevDescUnits2, "FwdRevDescUnits2");
			this.FwdRevDescUnits2.BackColor = System.Drawing.SystemColors.Window;
			this.FwdRevDescUnits2.Controls.Add(this.FwdReverseParamHolder2);
			this.FwdRevDescUnits2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FwdRevDescUnits2.Name = "FwdRevDescUnits2";
			this.FwdRevDescUnits2.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.FwdRevDescUnits2.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FwdReverseParamHolder2
			// 
			this.FwdReverseParamHolder2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.FwdReverseParamHolder2.CollapsibleControl = this.FwRevIndirectControl;
			resources.ApplyResources(this.FwdReverseParamHolder2, "FwdReverseParamHolder2");
			this.FwdReverseParamHolder2.Name = "FwdReverseParamHolder2";
			// 
			// NetworkedPage
			// 
			this.NetworkedPage.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.NetworkedPage, "NetworkedPage");
			this.NetworkedPage.Name = "NetworkedPage";
			// 
			// PF755HPC_StartStopPage
			// 
			this.Controls.Add(this.ControlSelectLabel);
			this.Controls.Add(this.ControlSelectComboBox);
			this.Controls.Add(this.HeaderLabel);
			this.Controls.Add(this.StartStopTabControl);
			this.Name = "PF755HPC_StartStopPage";
			resources.ApplyResources(this, "$this");
			this.RunDescUnits.ResumeLayout(false);
			this.RunRevDescUnits.ResumeLayout(false);
			this.StopDescUnits.ResumeLayout(false);
			this.StartDescUnits.ResumeLayout(false);
			this.RunFWDescUnits.ResumeLayout(false);
			this.FwRevDescUnits.ResumeLayout(false);
			this.StartStopTabControl.ResumeLayout(false);
			this.TwoWirePage.ResumeLayout(false);
			this.ThreeWirePage.ResumeLayout(false);
			this.FwdRevDescUnits2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
