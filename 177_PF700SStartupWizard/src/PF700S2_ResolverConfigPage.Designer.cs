using RADrvWizardControls;
using PF700S_StartupWizard.My;
using System.Runtime.CompilerServices;
using System;
namespace PF700S_StartupWizard; 

public partial class PF700S2_ResolverConfigPage : WizardPage {

	//Form overrides dispose to clean up the component list.
	[global::System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose (bool disposing)
	{
		if(disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	public PF700S2_ResolverConfigPage()
	{
		InitializeComponent();
	}

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent ()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_ResolverConfigPage));
		this.PageDescriptionLabel = new System.Windows.Forms.Label();
		this.resolverResolutionComboBox = new System.Windows.Forms.ComboBox();
		this.resolverResolutionLabel = new System.Windows.Forms.Label();
		this.resolverSamplingModeParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
		this.resolverSamplingModeLabel = new System.Windows.Forms.Label();
		this.resolverEnergizedLabel = new System.Windows.Forms.Label();
		this.resolverEnergizedParameterCheckBox = new RADrvWizardControls.ParameterCheckBox();
		this.resolverFIRFilterComboBox = new System.Windows.Forms.ComboBox();
		this.resolverFIRFilterLabel = new System.Windows.Forms.Label();
		this.resolverSpeedRatioLabel = new System.Windows.Forms.Label();
		this.resolverSpeedRatioParameterComboBox = new RADrvWizardControls.ParameterComboBox();
		this.resolverCarrierLabel = new System.Windows.Forms.Label();
		this.parameterTextBox1 = new RADrvWizardControls.ParameterTextBox();
		this.resolverCarrierUnitsLabel = new System.Windows.Forms.Label();
		this.resolverInputVoltageUnitsLabel = new System.Windows.Forms.Label();
		this.resolverInputVoltageParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.resolverInputVoltageLabel = new System.Windows.Forms.Label();
		this.resolverTransformerRatioParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.resolverTransformerRatioLabel = new System.Windows.Forms.Label();
		this.resolverCableBalanceParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.resolverCableBalanceLabel = new System.Windows.Forms.Label();
		this.resolverTypeSelectParameterComboBox = new RADrvWizardControls.ParameterComboBox();
		this.resolverTypeSelectLabel = new System.Windows.Forms.Label();
		this.advancedGroupBox = new System.Windows.Forms.GroupBox();
		this.displayGroupBox = new System.Windows.Forms.GroupBox();
		this.advancedButton = new System.Windows.Forms.Button();
		this.advancedGroupBox.SuspendLayout();
		this.displayGroupBox.SuspendLayout();
		this.SuspendLayout();
		//
		//PageDescriptionLabel
		//
		resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
		this.PageDescriptionLabel.Name = "PageDescriptionLabel";
		//
		//resolverResolutionComboBox
		//
		this.resolverResolutionComboBox.Items.AddRange(new object[] {
			resources.GetString("resolverResolutionComboBox.Items"),
			resources.GetString("resolverResolutionComboBox.Items1"),
			resources.GetString("resolverResolutionComboBox.Items2"),
			resources.GetString("resolverResolutionComboBox.Items3")
		});
		resources.ApplyResources(this.resolverResolutionComboBox, "resolverResolutionComboBox");
		this.resolverResolutionComboBox.Name = "resolverResolutionComboBox";
		//
		//resolverResolutionLabel
		//
		resources.ApplyResources(this.resolverResolutionLabel, "resolverResolutionLabel");
		this.resolverResolutionLabel.Name = "resolverResolutionLabel";
		//
		//resolverSamplingModeParameterRadioButton
		//
		this.resolverSamplingModeParameterRadioButton.BitNumber = 9;
		resources.ApplyResources(this.resolverSamplingModeParameterRadioButton, "resolverSamplingModeParameterRadioButton");
		this.resolverSamplingModeParameterRadioButton.KeepFocusWhenInvalid = false;
		this.resolverSamplingModeParameterRadioButton.Name = "resolverSamplingModeParameterRadioButton";
		this.resolverSamplingModeParameterRadioButton.ParameterNumber = 268;
		//
		//resolverSamplingModeLabel
		//
		resources.ApplyResources(this.resolverSamplingModeLabel, "resolverSamplingModeLabel");
		this.resolverSamplingModeLabel.Name = "resolverSamplingModeLabel";
		//
		//resolverEnergizedLabel
		//
		resources.ApplyResources(this.resolverEnergizedLabel, "resolverEnergizedLabel");
		this.resolverEnergizedLabel.Name = "resolverEnergizedLabel";
		//
		//resolverEnergizedParameterCheckBox
		//
		this.resolverEnergizedParameterCheckBox.BitNumber = 4;
		this.resolverEnergizedParameterCheckBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverEnergizedParameterCheckBox, "resolverEnergizedParameterCheckBox");
		this.resolverEnergizedParameterCheckBox.Name = "resolverEnergizedParameterCheckBox";
		this.resolverEnergizedParameterCheckBox.ParameterNumber = 268;
		//
		//resolverFIRFilterComboBox
		//
		this.resolverFIRFilterComboBox.Items.AddRange(new object[] {
			resources.GetString("resolverFIRFilterComboBox.Items"),
			resources.GetString("resolverFIRFilterComboBox.Items1"),
			resources.GetString("resolverFIRFilterComboBox.Items2"),
			resources.GetString("resolverFIRFilterComboBox.Items3"),
			resources.GetString("resolverFIRFilterComboBox.Items4"),
			resources.GetString("resolverFIRFilterComboBox.Items5"),
			resources.GetString("resolverFIRFilterComboBox.Items6"),
			resources.GetString("resolverFIRFilterComboBox.Items7")
		});
		resources.ApplyResources(this.resolverFIRFilterComboBox, "resolverFIRFilterComboBox");
		this.resolverFIRFilterComboBox.Name = "resolverFIRFilterComboBox";
		//
		//resolverFIRFilterLabel
		//
		resources.ApplyResources(this.resolverFIRFilterLabel, "resolverFIRFilterLabel");
		this.resolverFIRFilterLabel.Name = "resolverFIRFilterLabel";
		//
		//resolverSpeedRatioLabel
		//
		resources.ApplyResources(this.resolverSpeedRatioLabel, "resolverSpeedRatioLabel");
		this.resolverSpeedRatioLabel.Name = "resolverSpeedRatioLabel";
		//
		//resolverSpeedRatioParameterComboBox
		//
		this.resolverSpeedRatioParameterComboBox.AllowReserved = false;
		this.resolverSpeedRatioParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.resolverSpeedRatioParameterComboBox.HideReserved = true;
		this.resolverSpeedRatioParameterComboBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverSpeedRatioParameterComboBox, "resolverSpeedRatioParameterComboBox");
		this.resolverSpeedRatioParameterComboBox.Name = "resolverSpeedRatioParameterComboBox";
		this.resolverSpeedRatioParameterComboBox.ParameterNumber = 272;
		this.resolverSpeedRatioParameterComboBox.PortNumber = 0;
		this.resolverSpeedRatioParameterComboBox.SelectedEnum = -1;
		//
		//resolverCarrierLabel
		//
		resources.ApplyResources(this.resolverCarrierLabel, "resolverCarrierLabel");
		this.resolverCarrierLabel.Name = "resolverCarrierLabel";
		//
		//parameterTextBox1
		//
		this.parameterTextBox1.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.parameterTextBox1, "parameterTextBox1");
		this.parameterTextBox1.Name = "parameterTextBox1";
		this.parameterTextBox1.OverrideParameterBounds = false;
		this.parameterTextBox1.ParameterNumber = 273;
		this.parameterTextBox1.PortNumber = 0;
		this.parameterTextBox1.ReadOnly = true;
		this.parameterTextBox1.TabStop = false;
		this.parameterTextBox1.UserEngMaxValue = "0";
		this.parameterTextBox1.UserEngMinValue = "0";
		this.parameterTextBox1.UserInternalMaxValue = 0;
		this.parameterTextBox1.UserInternalMinValue = 0;
		//
		//resolverCarrierUnitsLabel
		//
		resources.ApplyResources(this.resolverCarrierUnitsLabel, "resolverCarrierUnitsLabel");
		this.resolverCarrierUnitsLabel.Name = "resolverCarrierUnitsLabel";
		//
		//resolverInputVoltageUnitsLabel
		//
		resources.ApplyResources(this.resolverInputVoltageUnitsLabel, "resolverInputVoltageUnitsLabel");
		this.resolverInputVoltageUnitsLabel.Name = "resolverInputVoltageUnitsLabel";
		//
		//resolverInputVoltageParameterTextBox
		//
		this.resolverInputVoltageParameterTextBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverInputVoltageParameterTextBox, "resolverInputVoltageParameterTextBox");
		this.resolverInputVoltageParameterTextBox.Name = "resolverInputVoltageParameterTextBox";
		this.resolverInputVoltageParameterTextBox.OverrideParameterBounds = false;
		this.resolverInputVoltageParameterTextBox.ParameterNumber = 274;
		this.resolverInputVoltageParameterTextBox.PortNumber = 0;
		this.resolverInputVoltageParameterTextBox.ReadOnly = true;
		this.resolverInputVoltageParameterTextBox.TabStop = false;
		this.resolverInputVoltageParameterTextBox.UserEngMaxValue = "0";
		this.resolverInputVoltageParameterTextBox.UserEngMinValue = "0";
		this.resolverInputVoltageParameterTextBox.UserInternalMaxValue = 0;
		this.resolverInputVoltageParameterTextBox.UserInternalMinValue = 0;
		//
		//resolverInputVoltageLabel
		//
		resources.ApplyResources(this.resolverInputVoltageLabel, "resolverInputVoltageLabel");
		this.resolverInputVoltageLabel.Name = "resolverInputVoltageLabel";
		//
		//resolverTransformerRatioParameterTextBox
		//
		this.resolverTransformerRatioParameterTextBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverTransformerRatioParameterTextBox, "resolverTransformerRatioParameterTextBox");
		this.resolverTransformerRatioParameterTextBox.Name = "resolverTransformerRatioParameterTextBox";
		this.resolverTransformerRatioParameterTextBox.OverrideParameterBounds = false;
		this.resolverTransformerRatioParameterTextBox.ParameterNumber = 275;
		this.resolverTransformerRatioParameterTextBox.PortNumber = 0;
		this.resolverTransformerRatioParameterTextBox.ReadOnly = true;
		this.resolverTransformerRatioParameterTextBox.TabStop = false;
		this.resolverTransformerRatioParameterTextBox.UserEngMaxValue = "0";
		this.resolverTransformerRatioParameterTextBox.UserEngMinValue = "0";
		this.resolverTransformerRatioParameterTextBox.UserInternalMaxValue = 0;
		this.resolverTransformerRatioParameterTextBox.UserInternalMinValue = 0;
		//
		//resolverTransformerRatioLabel
		//
		resources.ApplyResources(this.resolverTransformerRatioLabel, "resolverTransformerRatioLabel");
		this.resolverTransformerRatioLabel.Name = "resolverTransformerRatioLabel";
		//
		//resolverCableBalanceParameterTextBox
		//
		this.resolverCableBalanceParameterTextBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverCableBalanceParameterTextBox, "resolverCableBalanceParameterTextBox");
		this.resolverCableBalanceParameterTextBox.Name = "resolverCableBalanceParameterTextBox";
		this.resolverCableBalanceParameterTextBox.OverrideParameterBounds = false;
		this.resolverCableBalanceParameterTextBox.ParameterNumber = 276;
		this.resolverCableBalanceParameterTextBox.PortNumber = 0;
		this.resolverCableBalanceParameterTextBox.ReadOnly = true;
		this.resolverCableBalanceParameterTextBox.TabStop = false;
		this.resolverCableBalanceParameterTextBox.UserEngMaxValue = "0";
		this.resolverCableBalanceParameterTextBox.UserEngMinValue = "0";
		this.resolverCableBalanceParameterTextBox.UserInternalMaxValue = 0;
		this.resolverCableBalanceParameterTextBox.UserInternalMinValue = 0;
		//
		//resolverCableBalanceLabel
		//
		resources.ApplyResources(this.resolverCableBalanceLabel, "resolverCableBalanceLabel");
		this.resolverCableBalanceLabel.Name = "resolverCableBalanceLabel";
		//
		//resolverTypeSelectParameterComboBox
		//
		this.resolverTypeSelectParameterComboBox.AllowReserved = false;
		this.resolverTypeSelectParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.resolverTypeSelectParameterComboBox.HideReserved = true;
		this.resolverTypeSelectParameterComboBox.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.resolverTypeSelectParameterComboBox, "resolverTypeSelectParameterComboBox");
		this.resolverTypeSelectParameterComboBox.Name = "resolverTypeSelectParameterComboBox";
		this.resolverTypeSelectParameterComboBox.ParameterNumber = 277;
		this.resolverTypeSelectParameterComboBox.PortNumber = 0;
		this.resolverTypeSelectParameterComboBox.SelectedEnum = -1;
		//
		//resolverTypeSelectLabel
		//
		resources.ApplyResources(this.resolverTypeSelectLabel, "resolverTypeSelectLabel");
		this.resolverTypeSelectLabel.Name = "resolverTypeSelectLabel";
		//
		//advancedGroupBox
		//
		this.advancedGroupBox.Controls.Add(this.resolverFIRFilterComboBox);
		this.advancedGroupBox.Controls.Add(this.resolverFIRFilterLabel);
		this.advancedGroupBox.Controls.Add(this.resolverResolutionComboBox);
		this.advancedGroupBox.Controls.Add(this.resolverResolutionLabel);
		this.advancedGroupBox.Controls.Add(this.resolverSamplingModeParameterRadioButton);
		this.advancedGroupBox.Controls.Add(this.resolverSamplingModeLabel);
		resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
		this.advancedGroupBox.Name = "advancedGroupBox";
		this.advancedGroupBox.TabStop = false;
		//
		//displayGroupBox
		//
		this.displayGroupBox.Controls.Add(this.resolverCableBalanceLabel);
		this.displayGroupBox.Controls.Add(this.resolverTransformerRatioParameterTextBox);
		this.displayGroupBox.Controls.Add(this.resolverTransformerRatioLabel);
		this.displayGroupBox.Controls.Add(this.resolverCarrierLabel);
		this.displayGroupBox.Controls.Add(this.parameterTextBox1);
		this.displayGroupBox.Controls.Add(this.resolverCableBalanceParameterTextBox);
		this.displayGroupBox.Controls.Add(this.resolverInputVoltageUnitsLabel);
		this.displayGroupBox.Controls.Add(this.resolverInputVoltageParameterTextBox);
		this.displayGroupBox.Controls.Add(this.resolverCarrierUnitsLabel);
		this.displayGroupBox.Controls.Add(this.resolverInputVoltageLabel);
		resources.ApplyResources(this.displayGroupBox, "displayGroupBox");
		this.displayGroupBox.Name = "displayGroupBox";
		this.displayGroupBox.TabStop = false;
		//
		//advancedButton
		//
		resources.ApplyResources(this.advancedButton, "advancedButton");
		this.advancedButton.Name = "advancedButton";
		this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
		//
		//PF700S2_ResolverConfigPage
		//
		this.Controls.Add(this.advancedButton);
		this.Controls.Add(this.displayGroupBox);
		this.Controls.Add(this.advancedGroupBox);
		this.Controls.Add(this.resolverTypeSelectParameterComboBox);
		this.Controls.Add(this.resolverTypeSelectLabel);
		this.Controls.Add(this.resolverSpeedRatioParameterComboBox);
		this.Controls.Add(this.resolverSpeedRatioLabel);
		this.Controls.Add(this.resolverEnergizedParameterCheckBox);
		this.Controls.Add(this.resolverEnergizedLabel);
		this.Controls.Add(this.PageDescriptionLabel);
		this.Name = "PF700S2_ResolverConfigPage";
		resources.ApplyResources(this, "$this");
		this.advancedGroupBox.ResumeLayout(false);
		this.displayGroupBox.ResumeLayout(false);
		this.displayGroupBox.PerformLayout();
		this.ResumeLayout(false);

	}
	private System.Windows.Forms.Label PageDescriptionLabel;
	private System.Windows.Forms.Label resolverEnergizedLabel;
	private RADrvWizardControls.ParameterCheckBox resolverEnergizedParameterCheckBox;
	private System.Windows.Forms.ComboBox resolverResolutionComboBox;
	private System.Windows.Forms.Label resolverResolutionLabel;
	private RADrvWizardControls.ParameterRadioButton resolverSamplingModeParameterRadioButton;
	private System.Windows.Forms.Label resolverSamplingModeLabel;
	private System.Windows.Forms.ComboBox resolverFIRFilterComboBox;
	private System.Windows.Forms.Label resolverFIRFilterLabel;
	private System.Windows.Forms.Label resolverSpeedRatioLabel;
	private RADrvWizardControls.ParameterComboBox resolverSpeedRatioParameterComboBox;
	private System.Windows.Forms.Label resolverCarrierLabel;
	private RADrvWizardControls.ParameterTextBox parameterTextBox1;
	private System.Windows.Forms.Label resolverCarrierUnitsLabel;
	private System.Windows.Forms.Label resolverInputVoltageUnitsLabel;
	private RADrvWizardControls.ParameterTextBox resolverInputVoltageParameterTextBox;
	private System.Windows.Forms.Label resolverInputVoltageLabel;
	private RADrvWizardControls.ParameterTextBox resolverTransformerRatioParameterTextBox;
	private System.Windows.Forms.Label resolverTransformerRatioLabel;
	private RADrvWizardControls.ParameterTextBox resolverCableBalanceParameterTextBox;
	private System.Windows.Forms.Label resolverCableBalanceLabel;
	private RADrvWizardControls.ParameterComboBox resolverTypeSelectParameterComboBox;
	private System.Windows.Forms.Label resolverTypeSelectLabel;
	private System.Windows.Forms.GroupBox advancedGroupBox;
	private System.Windows.Forms.GroupBox displayGroupBox;
	private System.Windows.Forms.Button advancedButton;
}
