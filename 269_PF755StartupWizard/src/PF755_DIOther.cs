/*
 * A wizard page that shows seven drive parameters, each as a description-and-units panel wrapping
 * a popup holder that collapses onto an indirect-parameter editor. Both constructors build the
 * controls, then copy each editor's ParameterID onto its panel so both point at the same
 * parameter. When the page is shown, cached real parameter 308 decides whether the single jog
 * input or the forward and reverse jog pair is editable, and the disabled inputs are written to
 * the cache as "0". Leaving the page re-enables all three jog panels, so the next show starts from
 * the same state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace PF755_StartupWizard
{
	/// <summary>
	/// Wizard page for the remaining digital input assignments.
	/// </summary>

	public class PF755_DIOther : RADrvWizardControls.WizardPage
	{

		/// <summary>
		/// Holds the owning wizard only when it is built through the wizard constructor outside
		/// design mode; with the parameterless constructor it stays null.
		/// </summary>
		protected RADrvWizardControls.TreeWizardForm myparent;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private RADrvWizardControls.PopupParameterHolder Jog1ParamHolder;
		private RADrvWizardControls.PopupParameterHolder ClearFaultParamHolder;
		private RADrvWizardControls.ParameterDescUnits Jog1DescUnits;
		private RADrvWizardControls.ParameterDescUnits PrechargeDescUnits;
		private RADrvWizardControls.PopupParameterHolder PrechargeParamHolder;
		private RADrvWizardControls.ParameterDescUnits AuxFaultDescUnits;
		private RADrvWizardControls.PopupParameterHolder AuxFaultParamHolder;
		private RADrvWizardControls.PopupParameterHolder EnableParamHolder;
		private RADrvWizardControls.ParameterDescUnits ClearFaultDescUnits;
		private RADrvWizardControls.ParameterDescUnits EnableDescUnits;
		protected System.Windows.Forms.Label TitleLabel;
		private RADrvWizardControls.ParameterDescUnits Jog1ReverseDescUnits;
		private RADrvWizardControls.PopupParameterHolder Jog1ReverseParamHolder;
		private RADrvWizardControls.ParameterDescUnits Jog1ForwardDescUnits;
		private RADrvWizardControls.PopupParameterHolder Jog1ForwardParamHolder;
		private RADrvWizardControls.ParameterIndirectControl Jog1ForwardParamIndir;
		private RADrvWizardControls.ParameterIndirectControl AuxFaultParamIndir;
		private RADrvWizardControls.ParameterIndirectControl ClearFaultParamIndir;
		private RADrvWizardControls.ParameterIndirectControl PrechargeParamIndir;
		private RADrvWizardControls.ParameterIndirectControl Jog1ParamIndir;
		private RADrvWizardControls.ParameterIndirectControl EnableParamIndir;
		private RADrvWizardControls.ParameterIndirectControl Jog1ReversePaqramIndir;
		private IContainer components = null;

		#region generated code

		/// <summary>
		/// Parameterless constructor, which leaves myparent null. InitializeComponent already gives
		/// each panel and editor matching IDs, and the copies below make each panel take whatever
		/// ID its editor ends up with.
		/// </summary>
		public PF755_DIOther()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Initialize control ParameterIDs
			this.EnableDescUnits.ParameterID = this.EnableParamIndir.ParameterID;
			this.ClearFaultDescUnits.ParameterID = this.ClearFaultParamIndir.ParameterID;
			this.AuxFaultDescUnits.ParameterID = this.AuxFaultParamIndir.ParameterID;
			this.PrechargeDescUnits.ParameterID = this.PrechargeParamIndir.ParameterID;
			this.Jog1DescUnits.ParameterID = this.Jog1ParamIndir.ParameterID;
			this.Jog1ForwardDescUnits.ParameterID = this.Jog1ForwardParamIndir.ParameterID;
			this.Jog1ReverseDescUnits.ParameterID = this.Jog1ReversePaqramIndir.ParameterID;
		}
		/// <summary>
		/// Same setup as the parameterless constructor, plus storing the wizard reference.
		/// </summary>
		public PF755_DIOther(RADrvWizardControls.TreeWizardForm mywizard)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//populate wizard information
			if (!this.DesignMode)
			{
				// Skipped in design mode, so the designer never holds a wizard reference.
				this.myparent = mywizard;
			}
			//Initialize control ParameterIDs
			this.EnableDescUnits.ParameterID = this.EnableParamIndir.ParameterID;
			this.ClearFaultDescUnits.ParameterID = this.ClearFaultParamIndir.ParameterID;
			this.AuxFaultDescUnits.ParameterID = this.AuxFaultParamIndir.ParameterID;
			this.PrechargeDescUnits.ParameterID = this.PrechargeParamIndir.ParameterID;
			this.Jog1DescUnits.ParameterID = this.Jog1ParamIndir.ParameterID;
			this.Jog1ForwardDescUnits.ParameterID = this.Jog1ForwardParamIndir.ParameterID;
			this.Jog1ReverseDescUnits.ParameterID = this.Jog1ReversePaqramIndir.ParameterID;
		}
		/// <summary>
		/// Only forwards to the base handler; the jog setup happens in OnPageShow.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}
		public override void OnPageShow()
		{
			base.OnPageShow ();
			// The base OnPageShow runs first, then Wizard is cast to RADrvAPIForm to read the
			// cached value. Only exactly 1 takes this branch; any other value, such as 0 or 2,
			// takes the else branch.
			if (((RADrvWizardControls.RADrvAPIForm) Wizard).GetCachedParameter(new ParameterID(0, 308, ParameterType.RealParameter)).InternalValue == 1)
			{  // Jog buttons enabled
				// Only the forward and reverse pair stays editable, and the single jog input's
				// cached value, parameter 166, is set to "0".
				this.Jog1DescUnits.Enabled = false;
				((RADrvWizardControls.RADrvAPIForm) Wizard).SetCachedParameter(new ParameterID(0, 166, ParameterType.RealParameter), "0");
				this.Jog1ForwardDescUnits.Enabled = true;
				this.Jog1ReverseDescUnits.Enabled = true;
			}
			else
			{  // jogging disabled
				// This is the opposite case: the single jog input is editable, while forward (167)
				// and reverse (168) are disabled and each is cached as "0".
				this.Jog1DescUnits.Enabled = true;
				this.Jog1ForwardDescUnits.Enabled = false;
				((RADrvWizardControls.RADrvAPIForm) Wizard).SetCachedParameter(new ParameterID(0, 167, ParameterType.RealParameter), "0");
				this.Jog1ReverseDescUnits.Enabled = false;
				((RADrvWizardControls.RADrvAPIForm) Wizard).SetCachedParameter(new ParameterID(0, 168, ParameterType.RealParameter), "0");
			}
		}
		/// <summary>
		/// Undoes any disabling done by OnPageShow before the base handler runs.
		/// </summary>
		public override void OnPageUnshow()
		{
			// Reset these as we may have suppressed them
			this.Jog1DescUnits.Enabled = true;
			this.Jog1ForwardDescUnits.Enabled = true;
			this.Jog1ReverseDescUnits.Enabled = true;
			base.OnPageUnshow ();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer component container is disposed only on an explicit Dispose call, not
			// from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_DIOther));
			this.Jog1ParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Jog1ParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.ClearFaultParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.ClearFaultParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.Jog1DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.PrechargeDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.PrechargeParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.PrechargeParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.AuxFaultDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.AuxFaultParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.AuxFaultParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.EnableParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.EnableParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.ClearFaultDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.EnableDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.Jog1ReverseDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Jog1ReverseParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Jog1ReversePaqramIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.Jog1ForwardDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Jog1ForwardParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Jog1ForwardParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.Jog1DescUnits.SuspendLayout();
			this.PrechargeDescUnits.SuspendLayout();
			this.AuxFaultDescUnits.SuspendLayout();
			this.ClearFaultDescUnits.SuspendLayout();
			this.EnableDescUnits.SuspendLayout();
			this.Jog1ReverseDescUnits.SuspendLayout();
			this.Jog1ForwardDescUnits.SuspendLayout();
			this.SuspendLayout();
			// 
			// Jog1ParamHolder
			// 
			this.Jog1ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Jog1ParamHolder.CollapsibleControl = this.Jog1ParamIndir;
			resources.ApplyResources(this.Jog1ParamHolder, "Jog1ParamHolder");
			this.Jog1ParamHolder.Name = "Jog1ParamHolder";
			// 
			// Jog1ParamIndir
			// 
			this.Jog1ParamIndir.HideReserved = true;
			this.Jog1ParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Jog1ParamIndir, "Jog1ParamIndir");
			this.Jog1ParamIndir.Name = "Jog1ParamIndir";
			this.Jog1ParamIndir.ParameterID = new ParameterID(0, 166, ParameterType.RealParameter);
			this.Jog1ParamIndir.TabStop = false;
			// 
			// ClearFaultParamHolder
			// 
			this.ClearFaultParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.ClearFaultParamHolder.CollapsibleControl = this.ClearFaultParamIndir;
			resources.ApplyResources(this.ClearFaultParamHolder, "ClearFaultParamHolder");
			this.ClearFaultParamHolder.Name = "ClearFaultParamHolder";
			// 
			// ClearFaultParamIndir
			// 
			this.ClearFaultParamIndir.HideReserved = true;
			this.ClearFaultParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ClearFaultParamIndir, "ClearFaultParamIndir");
			this.ClearFaultParamIndir.Name = "ClearFaultParamIndir";
			this.ClearFaultParamIndir.ParameterID = new ParameterID(0, 156, ParameterType.RealParameter);
			this.ClearFaultParamIndir.TabStop = false;
			// 
			// Jog1DescUnits
			// 
			this.Jog1DescUnits.Controls.Add(this.Jog1ParamHolder);
			resources.ApplyResources(this.Jog1DescUnits, "Jog1DescUnits");
			this.Jog1DescUnits.Name = "Jog1DescUnits";
			this.Jog1DescUnits.ParameterID = new ParameterID(0, 166, ParameterType.RealParameter);
			// 
			// PrechargeDescUnits
			// 
			this.PrechargeDescUnits.Controls.Add(this.PrechargeParamHolder);
			resources.ApplyResources(this.PrechargeDescUnits, "PrechargeDescUnits");
			this.PrechargeDescUnits.Name = "PrechargeDescUnits";
			this.PrechargeDescUnits.ParameterID = new ParameterID(0, 189, ParameterType.RealParameter);
			// 
			// PrechargeParamHolder
			// 
			this.PrechargeParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.PrechargeParamHolder.CollapsibleControl = this.PrechargeParamIndir;
			resources.ApplyResources(this.PrechargeParamHolder, "PrechargeParamHolder");
			this.PrechargeParamHolder.Name = "PrechargeParamHolder";
			// 
			// PrechargeParamIndir
			// 
			this.PrechargeParamIndir.HideReserved = true;
			this.PrechargeParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.PrechargeParamIndir, "PrechargeParamIndir");
			this.PrechargeParamIndir.Name = "PrechargeParamIndir";
			this.PrechargeParamIndir.ParameterID = new ParameterID(0, 189, ParameterType.RealParameter);
			this.PrechargeParamIndir.TabStop = false;
			// 
			// AuxFaultDescUnits
			// 
			this.AuxFaultDescUnits.Controls.Add(this.AuxFaultParamHolder);
			resources.ApplyResources(this.AuxFaultDescUnits, "AuxFaultDescUnits");
			this.AuxFaultDescUnits.Name = "AuxFaultDescUnits";
			this.AuxFaultDescUnits.ParameterID = new ParameterID(0, 157, ParameterType.RealParameter);
			// 
			// AuxFaultParamHolder
			// 
			this.AuxFaultParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.AuxFaultParamHolder.CollapsibleControl = this.AuxFaultParamIndir;
			resources.ApplyResources(this.AuxFaultParamHolder, "AuxFaultParamHolder");
			this.AuxFaultParamHolder.Name = "AuxFaultParamHolder";
			// 
			// AuxFaultParamIndir
			// 
			this.AuxFaultParamIndir.HideReserved = true;
			this.AuxFaultParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.AuxFaultParamIndir, "AuxFaultParamIndir");
			this.AuxFaultParamIndir.Name = "AuxFaultParamIndir";
			this.AuxFaultParamIndir.ParameterID = new ParameterID(0, 157, ParameterType.RealParameter);
			this.AuxFaultParamIndir.TabStop = false;
			// 
			// EnableParamHolder
			// 
			this.EnableParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.EnableParamHolder.CollapsibleControl = this.EnableParamIndir;
			resources.ApplyResources(this.EnableParamHolder, "EnableParamHolder");
			this.EnableParamHolder.Name = "EnableParamHolder";
			// 
			// EnableParamIndir
			// 
			this.EnableParamIndir.HideReserved = true;
			this.EnableParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EnableParamIndir, "EnableParamIndir");
			this.EnableParamIndir.Name = "EnableParamIndir";
			this.EnableParamIndir.ParameterID = new ParameterID(0, 155, ParameterType.RealParameter);
			this.EnableParamIndir.TabStop = false;
			// 
			// ClearFaultDescUnits
			// 
			this.ClearFaultDescUnits.Controls.Add(this.ClearFaultParamHolder);
			resources.ApplyResources(this.ClearFaultDescUnits, "ClearFaultDescUnits");
			this.ClearFaultDescUnits.Name = "ClearFaultDescUnits";
			this.ClearFaultDescUnits.ParameterID = new ParameterID(0, 156, ParameterType.RealParameter);
			// 
			// EnableDescUnits
			// 
			this.EnableDescUnits.Controls.Add(this.EnableParamHolder);
			resources.ApplyResources(this.EnableDescUnits, "EnableDescUnits");
			this.EnableDescUnits.Name = "EnableDescUnits";
			this.EnableDescUnits.ParameterID = new ParameterID(0, 155, ParameterType.RealParameter);
			// 
			// TitleLabel
			// 
			resources.ApplyResources(this.TitleLabel, "TitleLabel");
			this.TitleLabel.Name = "TitleLabel";
			// 
			// Jog1ReverseDescUnits
			// 
			this.Jog1ReverseDescUnits.Controls.Add(this.Jog1ReverseParamHolder);
			resources.ApplyResources(this.Jog1ReverseDescUnits, "Jog1ReverseDescUnits");
			this.Jog1ReverseDescUnits.Name = "Jog1ReverseDescUnits";
			this.Jog1ReverseDescUnits.ParameterID = new ParameterID(0, 168, ParameterType.RealParameter);
			// 
			// Jog1ReverseParamHolder
			// 
			this.Jog1ReverseParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Jog1ReverseParamHolder.CollapsibleControl = this.Jog1ReversePaqramIndir;
			resources.ApplyResources(this.Jog1ReverseParamHolder, "Jog1ReverseParamHolder");
			this.Jog1ReverseParamHolder.Name = "Jog1ReverseParamHolder";
			// 
			// Jog1ReversePaqramIndir
			// 
			this.Jog1ReversePaqramIndir.HideReserved = true;
			this.Jog1ReversePaqramIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Jog1ReversePaqramIndir, "Jog1ReversePaqramIndir");
			this.Jog1ReversePaqramIndir.Name = "Jog1ReversePaqramIndir";
			this.Jog1ReversePaqramIndir.ParameterID = new ParameterID(0, 168, ParameterType.RealParameter);
			this.Jog1ReversePaqramIndir.TabStop = false;
			// 
			// Jog1ForwardDescUnits
			// 
			this.Jog1ForwardDescUnits.Controls.Add(this.Jog1ForwardParamHolder);
			resources.ApplyResources(this.Jog1ForwardDescUnits, "Jog1ForwardDescUnits");
			this.Jog1ForwardDescUnits.Name = "Jog1ForwardDescUnits";
			this.Jog1ForwardDescUnits.ParameterID = new ParameterID(0, 167, ParameterType.RealParameter);
			// 
			// Jog1ForwardParamHolder
			// 
			this.Jog1ForwardParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Jog1ForwardParamHolder.CollapsibleControl = this.Jog1ForwardParamIndir;
			resources.ApplyResources(this.Jog1ForwardParamHolder, "Jog1ForwardParamHolder");
			this.Jog1ForwardParamHolder.Name = "Jog1ForwardParamHolder";
			// 
			// Jog1ForwardParamIndir
			// 
			this.Jog1ForwardParamIndir.HideReserved = true;
			this.Jog1ForwardParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Jog1ForwardParamIndir, "Jog1ForwardParamIndir");
			this.Jog1ForwardParamIndir.Name = "Jog1ForwardParamIndir";
			this.Jog1ForwardParamIndir.ParameterID = new ParameterID(0, 167, ParameterType.RealParameter);
			this.Jog1ForwardParamIndir.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Jog1ReverseDescUnits);
			this.Controls.Add(this.Jog1ForwardDescUnits);
			this.Controls.Add(this.TitleLabel);
			this.Controls.Add(this.Jog1DescUnits);
			this.Controls.Add(this.PrechargeDescUnits);
			this.Controls.Add(this.AuxFaultDescUnits);
			this.Controls.Add(this.ClearFaultDescUnits);
			this.Controls.Add(this.EnableDescUnits);
			this.Name = "PF755_DIOther";
			this.Jog1DescUnits.ResumeLayout(false);
			this.PrechargeDescUnits.ResumeLayout(false);
			this.AuxFaultDescUnits.ResumeLayout(false);
			this.ClearFaultDescUnits.ResumeLayout(false);
			this.EnableDescUnits.ResumeLayout(false);
			this.Jog1ReverseDescUnits.ResumeLayout(false);
			this.Jog1ForwardDescUnits.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
