/*
 * Provides a wizard page whose two drop-down lists and two text boxes are each bound to one
 * numbered drive parameter (242, 45, 234 and 499), all with port 0. Label texts and layout come
 * from the page's resources. When the page loads at run time, each of those four labels gets a
 * tooltip naming its control's parameter number and the cached parameter name.
 */
namespace PFDCStartupWizard.PFDC_Starting_Page
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class PFDC_Starting_Page : RADrvWizardControls.WizardPage
	{
		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.Label Label1;
		protected System.Windows.Forms.Label RegulationEnableLabel;
		private RADrvWizardControls.ParameterComboBox RegulationEnableComboBox;
		protected System.Windows.Forms.Label MotorSpeedUnitsLabel;
		protected System.Windows.Forms.Label MotorSpeedLabel;
		private RADrvWizardControls.ParameterTextBox MotorSpeedTextBox;
		private RADrvWizardControls.ParameterTextBox FluxTextBox;
		protected System.Windows.Forms.Label FluxLabel;
		protected System.Windows.Forms.Label FluxUnitsLabel;
		protected System.Windows.Forms.Label EconomyEnableLabel;
		private RADrvWizardControls.ParameterComboBox EconomyEnableComboBox;

		public PFDC_Starting_Page()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// In the designer there is no running wizard to cast or query, so the page stops here.
			if(this.DesignMode)
				return;

			int i;
			// For ParameterNumber 242 the tooltip reads "[P242 - " plus the strName of cached
			// parameter 242 (first argument 0) plus "]". The same pattern repeats for 45, 234 and
			// 499.
			i = RegulationEnableComboBox.ParameterNumber;
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(RegulationEnableLabel, "[P" + i.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			i = MotorSpeedTextBox.ParameterNumber;
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MotorSpeedLabel, "[P" + i.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			i = FluxTextBox.ParameterNumber;
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(FluxLabel, "[P" + i.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			i = EconomyEnableComboBox.ParameterNumber;
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(EconomyEnableLabel, "[P" + i.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only disposed when called from Dispose(), not from a finalizer, and
			// only if the designer created it.
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_Starting_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.RegulationEnableLabel = new System.Windows.Forms.Label();
			this.RegulationEnableComboBox = new RADrvWizardControls.ParameterComboBox();
			this.MotorSpeedUnitsLabel = new System.Windows.Forms.Label();
			this.MotorSpeedLabel = new System.Windows.Forms.Label();
			this.MotorSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FluxTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FluxLabel = new System.Windows.Forms.Label();
			this.FluxUnitsLabel = new System.Windows.Forms.Label();
			this.EconomyEnableLabel = new System.Windows.Forms.Label();
			this.EconomyEnableComboBox = new RADrvWizardControls.ParameterComboBox();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// RegulationEnableLabel
			// 
			this.RegulationEnableLabel.AccessibleDescription = null;
			this.RegulationEnableLabel.AccessibleName = null;
			resources.ApplyResources(this.RegulationEnableLabel, "RegulationEnableLabel");
			this.RegulationEnableLabel.Font = null;
			this.RegulationEnableLabel.Name = "RegulationEnableLabel";
			// 
			// RegulationEnableComboBox
			// 
			this.RegulationEnableComboBox.AccessibleDescription = null;
			this.RegulationEnableComboBox.AccessibleName = null;
			this.RegulationEnableComboBox.AllowReserved = false;
			resources.ApplyResources(this.RegulationEnableComboBox, "RegulationEnableComboBox");
			this.RegulationEnableComboBox.BackgroundImage = null;
			this.RegulationEnableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RegulationEnableComboBox.Font = null;
			this.RegulationEnableComboBox.FormattingEnabled = true;
			this.RegulationEnableComboBox.HideReserved = true;
			this.RegulationEnableComboBox.KeepFocusWhenInvalid = false;
			this.RegulationEnableComboBox.Name = "RegulationEnableComboBox";
			this.RegulationEnableComboBox.ParameterNumber = 242;
			this.RegulationEnableComboBox.PortNumber = 0;
			this.RegulationEnableComboBox.SelectedEnum = -1;
			// 
			// MotorSpeedUnitsLabel
			// 
			this.MotorSpeedUnitsLabel.AccessibleDescription = null;
			this.MotorSpeedUnitsLabel.AccessibleName = null;
			resources.ApplyResources(this.MotorSpeedUnitsLabel, "MotorSpeedUnitsLabel");
			this.MotorSpeedUnitsLabel.Font = null;
			this.MotorSpeedUnitsLabel.Name = "MotorSpeedUnitsLabel";
			// 
			// MotorSpeedLabel
			// 
			this.MotorSpeedLabel.AccessibleDescription = null;
			this.MotorSpeedLabel.AccessibleName = null;
			resources.ApplyResources(this.MotorSpeedLabel, "MotorSpeedLabel");
			this.MotorSpeedLabel.Font = null;
			this.MotorSpeedLabel.Name = "MotorSpeedLabel";
			// 
			// MotorSpeedTextBox
			// 
			this.MotorSpeedTextBox.AccessibleDescription = null;
			this.MotorSpeedTextBox.AccessibleName = null;
			resources.ApplyResources(this.MotorSpeedTextBox, "MotorSpeedTextBox");
			this.MotorSpeedTextBox.BackgroundImage = null;
			this.MotorSpeedTextBox.Font = null;
			this.MotorSpeedTextBox.KeepFocusWhenInvalid = false;
			this.MotorSpeedTextBox.Name = "MotorSpeedTextBox";
			this.MotorSpeedTextBox.OverrideParameterBounds = false;
			this.MotorSpeedTextBox.ParameterNumber = 45;
			this.MotorSpeedTextBox.PortNumber = 0;
			this.MotorSpeedTextBox.UserEngMaxValue = "0";
			this.MotorSpeedTextBox.UserEngMinValue = "0";
			this.MotorSpeedTextBox.UserInternalMaxValue = 0;
			this.MotorSpeedTextBox.UserInternalMinValue = 0;
			// 
			// FluxTextBox
			// 
			this.FluxTextBox.AccessibleDescription = null;
			this.FluxTextBox.AccessibleName = null;
			resources.ApplyResources(this.FluxTextBox, "FluxTextBox");
			this.FluxTextBox.BackgroundImage = null;
			this.FluxTextBox.Font = null;
			this.FluxTextBox.KeepFocusWhenInvalid = false;
			this.FluxTextBox.Name = "FluxTextBox";
			this.FluxTextBox.OverrideParameterBounds = false;
			this.FluxTextBox.ParameterNumber = 234;
			this.FluxTextBox.PortNumber = 0;
			this.FluxTextBox.UserEngMaxValue = "0";
			this.FluxTextBox.UserEngMinValue = "0";
			this.FluxTextBox.UserInternalMaxValue = 0;
			this.FluxTextBox.UserInternalMinValue = 0;
			// 
			// FluxLabel
			// 
			this.FluxLabel.AccessibleDescription = null;
			this.FluxLabel.AccessibleName = null;
			resources.ApplyResources(this.FluxLabel, "FluxLabel");
			this.FluxLabel.Font = null;
			this.FluxLabel.Name = "FluxLabel";
			// 
			// FluxUnitsLabel
			// 
			this.FluxUnitsLabel.AccessibleDescription = null;
			this.FluxUnitsLabel.AccessibleName = null;
			resources.ApplyResources(this.FluxUnitsLabel, "FluxUnitsLabel");
			this.FluxUnitsLabel.Font = null;
			this.FluxUnitsLabel.Name = "FluxUnitsLabel";
			// 
			// EconomyEnableLabel
			// 
			this.EconomyEnableLabel.AccessibleDescription = null;
			this.EconomyEnableLabel.AccessibleName = null;
			resources.ApplyResources(this.EconomyEnableLabel, "EconomyEnableLabel");
			this.EconomyEnableLabel.Font = null;
			this.EconomyEnableLabel.Name = "EconomyEnableLabel";
			// 
			// EconomyEnableComboBox
			// 
			this.EconomyEnableComboBox.AccessibleDescription = null;
			this.EconomyEnableComboBox.AccessibleName = null;
			this.EconomyEnableComboBox.AllowReserved = false;
			resources.ApplyResources(this.EconomyEnableComboBox, "EconomyEnableComboBox");
			this.EconomyEnableComboBox.BackgroundImage = null;
			this.EconomyEnableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EconomyEnableComboBox.Font = null;
			this.EconomyEnableComboBox.FormattingEnabled = true;
			this.EconomyEnableComboBox.HideReserved = true;
			this.EconomyEnableComboBox.KeepFocusWhenInvalid = false;
			this.EconomyEnableComboBox.Name = "EconomyEnableComboBox";
			this.EconomyEnableComboBox.ParameterNumber = 499;
			this.EconomyEnableComboBox.PortNumber = 0;
			this.EconomyEnableComboBox.SelectedEnum = -1;
			// 
			// $this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.FluxTextBox);
			this.Controls.Add(this.MotorSpeedTextBox);
			this.Controls.Add(this.FluxUnitsLabel);
			this.Controls.Add(this.MotorSpeedUnitsLabel);
			this.Controls.Add(this.EconomyEnableComboBox);
			this.Controls.Add(this.RegulationEnableComboBox);
			this.Controls.Add(this.FluxLabel);
			this.Controls.Add(this.EconomyEnableLabel);
			this.Controls.Add(this.MotorSpeedLabel);
			this.Controls.Add(this.RegulationEnableLabel);
			this.Controls.Add(this.Label1);
			this.Font = null;
			this.Name = "PFDC_Starting_Page";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
