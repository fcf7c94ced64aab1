using System;
using System.Resources;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace MSR57SafetyStartupWizard
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class MSR57_Feedback_Mode_Page : global::RADrvWizardControls.WizardPage
	{
		
		private const int Param_FeedbackMode = 27;
		
		private const int Param_1_OverSpeedResponse = 24;
		
		private const int Param_1_FeedbackType = 28;
		
		private const int Param_1_FeedbackUnits = 29;
		
		private const int Param_1_FeedbackResolution = 31;
		
		private const int Param_1_FeedbackPolarity = 30;
		
		//UserControl overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::MSR57SafetyStartupWizard.MSR57_Feedback_Mode_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.FeedbackVoltageMonParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackVoltageMonComboBox = new System.Windows.Forms.ComboBox();
			this.FeedbackPolarityParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackPolarityParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.FeedbackResolutionParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackResolutionParameterTextBox = new global::RADrvWizardControls.ParameterTextBox();
			this.FeedbackUnitsParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackUnitsParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.FeedbackTypeParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackTypeParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.OverSpeed1ParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.OverSpeed1ParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.FeedbackModeGroupBox = new System.Windows.Forms.GroupBox();
			this.FeedbackModeRadioButton_3 = new System.Windows.Forms.RadioButton();
			this.FeedbackModeRadioButton_2 = new System.Windows.Forms.RadioButton();
			this.FeedbackModeRadioButton_1 = new System.Windows.Forms.RadioButton();
			this.ParameterComboBox1 = new global::RADrvWizardControls.ParameterComboBox();
			this.ParameterComboBox2 = new global::RADrvWizardControls.ParameterComboBox();
			this.ParameterTextBox1 = new global::RADrvWizardControls.ParameterTextBox();
			this.ParameterComboBox3 = new global::RADrvWizardControls.ParameterComboBox();
			this.FeedbackResolution2ParameterTextBox = new global::RADrvWizardControls.ParameterTextBox();
			this.FeedbackUnits2ParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.FeedbackPolarity2ParameterComboBox = new global::RADrvWizardControls.ParameterComboBox();
			this.FeedbackResolution2ParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackUnits2ParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackPolarity2ParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackVoltageMon2ParameterDescUnits = new global::RADrvWizardControls.ParameterDescUnits();
			this.FeedbackVoltageMon2ComboBox = new System.Windows.Forms.ComboBox();
			this.Encoder2Panel = new System.Windows.Forms.Panel();
			this.EnableEncoder2 = new System.Windows.Forms.CheckBox();
			this.FeedbackVoltageMonParameterDescUnits.SuspendLayout();
			this.FeedbackPolarityParameterDescUnits.SuspendLayout();
			this.FeedbackResolutionParameterDescUnits.SuspendLayout();
			this.FeedbackUnitsParameterDescUnits.SuspendLayout();
			this.FeedbackTypeParameterDescUnits.SuspendLayout();
			this.OverSpeed1ParameterDescUnits.SuspendLayout();
			this.FeedbackModeGroupBox.SuspendLayout();
			this.FeedbackResolution2ParameterDescUnits.SuspendLayout();
			this.FeedbackUnits2ParameterDescUnits.SuspendLayout();
			this.FeedbackPolarity2ParameterDescUnits.SuspendLayout();
			this.FeedbackVoltageMon2ParameterDescUnits.SuspendLayout();
			this.Encoder2Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// FeedbackVoltageMonParameterDescUnits
			// 
			this.FeedbackVoltageMonParameterDescUnits.AccessibleDescription = null;
			this.FeedbackVoltageMonParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackVoltageMonParameterDescUnits, "FeedbackVoltageMonParameterDescUnits");
			this.FeedbackVoltageMonParameterDescUnits.BackgroundImage = null;
			this.FeedbackVoltageMonParameterDescUnits.Controls.Add(this.FeedbackVoltageMonComboBox);
			this.FeedbackVoltageMonParameterDescUnits.Font = null;
			this.FeedbackVoltageMonParameterDescUnits.Name = "FeedbackVoltageMonParameterDescUnits";
			this.FeedbackVoltageMonParameterDescUnits.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackVoltageMonitoring, global::ZenmeTro.ParameterType.RealParameter);
			// 
			// FeedbackVoltageMonComboBox
			// 
			this.FeedbackVoltageMonComboBox.AccessibleDescription = null;
			this.FeedbackVoltageMonComboBox.AccessibleName = null;
			resources.ApplyResources(this.FeedbackVoltageMonComboBox, "FeedbackVoltageMonComboBox");
			this.FeedbackVoltageMonComboBox.BackgroundImage = null;
			this.FeedbackVoltageMonComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackVoltageMonComboBox.Font = null;
			this.FeedbackVoltageMonComboBox.FormattingEnabled = true;
			this.FeedbackVoltageMonComboBox.Items.AddRange(new object[] {
			resources.GetString("FeedbackVoltageMonComboBox.Items"),
			resources.GetString("FeedbackVoltageMonComboBox.Items1"),
			resources.GetString("FeedbackVoltageMonComboBox.Items2"),
			resources.GetString("FeedbackVoltageMonComboBox.Items3"),
			resources.GetString("FeedbackVoltageMonComboBox.Items4")});
			this.FeedbackVoltageMonComboBox.Name = "FeedbackVoltageMonComboBox";
			// 
			// FeedbackPolarityParameterDescUnits
			// 
			this.FeedbackPolarityParameterDescUnits.AccessibleDescription = null;
			this.FeedbackPolarityParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackPolarityParameterDescUnits, "FeedbackPolarityParameterDescUnits");
			this.FeedbackPolarityParameterDescUnits.BackgroundImage = null;
			this.FeedbackPolarityParameterDescUnits.Controls.Add(this.FeedbackPolarityParameterComboBox);
			this.FeedbackPolarityParameterDescUnits.Font = null;
			this.FeedbackPolarityParameterDescUnits.Name = "FeedbackPolarityParameterDescUnits";
			this.FeedbackPolarityParameterDescUnits.Units = null;
			// 
			// FeedbackPolarityParameterComboBox
			// 
			this.FeedbackPolarityParameterComboBox.AccessibleDescription = null;
			this.FeedbackPolarityParameterComboBox.AccessibleName = null;
			this.FeedbackPolarityParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.FeedbackPolarityParameterComboBox, "FeedbackPolarityParameterComboBox");
			this.FeedbackPolarityParameterComboBox.BackgroundImage = null;
			this.FeedbackPolarityParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackPolarityParameterComboBox.Font = null;
			this.FeedbackPolarityParameterComboBox.FormattingEnabled = true;
			this.FeedbackPolarityParameterComboBox.HideReserved = true;
			this.FeedbackPolarityParameterComboBox.KeepFocusWhenInvalid = false;
			this.FeedbackPolarityParameterComboBox.Name = "FeedbackPolarityParameterComboBox";
			this.FeedbackPolarityParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackPolarity, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackPolarityParameterComboBox.ParameterNumber = Param_1_FeedbackPolarity;
			this.FeedbackPolarityParameterComboBox.PortNumber = 0;
			this.FeedbackPolarityParameterComboBox.SelectedEnum = -1;
			// 
			// FeedbackResolutionParameterDescUnits
			// 
			this.FeedbackResolutionParameterDescUnits.AccessibleDescription = null;
			this.FeedbackResolutionParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackResolutionParameterDescUnits, "FeedbackResolutionParameterDescUnits");
			this.FeedbackResolutionParameterDescUnits.BackgroundImage = null;
			this.FeedbackResolutionParameterDescUnits.Controls.Add(this.FeedbackResolutionParameterTextBox);
			this.FeedbackResolutionParameterDescUnits.Font = null;
			this.FeedbackResolutionParameterDescUnits.Name = "FeedbackResolutionParameterDescUnits";
			this.FeedbackResolutionParameterDescUnits.Units = null;
			// 
			// FeedbackResolutionParameterTextBox
			// 
			this.FeedbackResolutionParameterTextBox.AccessibleDescription = null;
			this.FeedbackResolutionParameterTextBox.AccessibleName = null;
			resources.ApplyResources(this.FeedbackResolutionParameterTextBox, "FeedbackResolutionParameterTextBox");
			this.FeedbackResolutionParameterTextBox.BackgroundImage = null;
			this.FeedbackResolutionParameterTextBox.Font = null;
			this.FeedbackResolutionParameterTextBox.KeepFocusWhenInvalid = false;
			this.FeedbackResolutionParameterTextBox.Name = "FeedbackResolutionParameterTextBox";
			this.FeedbackResolutionParameterTextBox.OverrideParameterBounds = false;
			this.FeedbackResolutionParameterTextBox.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackResolution, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackResolutionParameterTextBox.ParameterNumber = Param_1_FeedbackResolution;
			this.FeedbackResolutionParameterTextBox.PortNumber = 0;
			this.FeedbackResolutionParameterTextBox.UserEngMaxValue = "0";
			this.FeedbackResolutionParameterTextBox.UserEngMinValue = "0";
			this.FeedbackResolutionParameterTextBox.UserInternalMaxValue = 0;
			this.FeedbackResolutionParameterTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackUnitsParameterDescUnits
			// 
			this.FeedbackUnitsParameterDescUnits.AccessibleDescription = null;
			this.FeedbackUnitsParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackUnitsParameterDescUnits, "FeedbackUnitsParameterDescUnits");
			this.FeedbackUnitsParameterDescUnits.BackgroundImage = null;
			this.FeedbackUnitsParameterDescUnits.Controls.Add(this.FeedbackUnitsParameterComboBox);
			this.FeedbackUnitsParameterDescUnits.Font = null;
			this.FeedbackUnitsParameterDescUnits.Name = "FeedbackUnitsParameterDescUnits";
			this.FeedbackUnitsParameterDescUnits.Units = null;
			// 
			// FeedbackUnitsParameterComboBox
			// 
			this.FeedbackUnitsParameterComboBox.AccessibleDescription = null;
			this.FeedbackUnitsParameterComboBox.AccessibleName = null;
			this.FeedbackUnitsParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.FeedbackUnitsParameterComboBox, "FeedbackUnitsParameterComboBox");
			this.FeedbackUnitsParameterComboBox.BackgroundImage = null;
			this.FeedbackUnitsParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackUnitsParameterComboBox.Font = null;
			this.FeedbackUnitsParameterComboBox.FormattingEnabled = true;
			this.FeedbackUnitsParameterComboBox.HideReserved = true;
			this.FeedbackUnitsParameterComboBox.KeepFocusWhenInvalid = false;
			this.FeedbackUnitsParameterComboBox.Name = "FeedbackUnitsParameterComboBox";
			this.FeedbackUnitsParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackUnits, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackUnitsParameterComboBox.ParameterNumber = Param_1_FeedbackUnits;
			this.FeedbackUnitsParameterComboBox.PortNumber = 0;
			this.FeedbackUnitsParameterComboBox.SelectedEnum = -1;
			// 
			// FeedbackTypeParameterDescUnits
			// 
			this.FeedbackTypeParameterDescUnits.AccessibleDescription = null;
			this.FeedbackTypeParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackTypeParameterDescUnits, "FeedbackTypeParameterDescUnits");
			this.FeedbackTypeParameterDescUnits.BackgroundImage = null;
			this.FeedbackTypeParameterDescUnits.Controls.Add(this.FeedbackTypeParameterComboBox);
			this.FeedbackTypeParameterDescUnits.Font = null;
			this.FeedbackTypeParameterDescUnits.Name = "FeedbackTypeParameterDescUnits";
			this.FeedbackTypeParameterDescUnits.Units = null;
			// 
			// FeedbackTypeParameterComboBox
			// 
			this.FeedbackTypeParameterComboBox.AccessibleDescription = null;
			this.FeedbackTypeParameterComboBox.AccessibleName = null;
			this.FeedbackTypeParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.FeedbackTypeParameterComboBox, "FeedbackTypeParameterComboBox");
			this.FeedbackTypeParameterComboBox.BackgroundImage = null;
			this.FeedbackTypeParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackTypeParameterComboBox.Font = null;
			this.FeedbackTypeParameterComboBox.FormattingEnabled = true;
			this.FeedbackTypeParameterComboBox.HideReserved = true;
			this.FeedbackTypeParameterComboBox.KeepFocusWhenInvalid = false;
			this.FeedbackTypeParameterComboBox.Name = "FeedbackTypeParameterComboBox";
			this.FeedbackTypeParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackType, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackTypeParameterComboBox.ParameterNumber = Param_1_FeedbackType;
			this.FeedbackTypeParameterComboBox.PortNumber = 0;
			this.FeedbackTypeParameterComboBox.SelectedEnum = -1;
			// 
			// OverSpeed1ParameterDescUnits
			// 
			this.OverSpeed1ParameterDescUnits.AccessibleDescription = null;
			this.OverSpeed1ParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.OverSpeed1ParameterDescUnits, "OverSpeed1ParameterDescUnits");
			this.OverSpeed1ParameterDescUnits.BackgroundImage = null;
			this.OverSpeed1ParameterDescUnits.Controls.Add(this.OverSpeed1ParameterComboBox);
			this.OverSpeed1ParameterDescUnits.Font = null;
			this.OverSpeed1ParameterDescUnits.Name = "OverSpeed1ParameterDescUnits";
			this.OverSpeed1ParameterDescUnits.Units = null;
			// 
			// OverSpeed1ParameterComboBox
			// 
			this.OverSpeed1ParameterComboBox.AccessibleDescription = null;
			this.OverSpeed1ParameterComboBox.AccessibleName = null;
			this.OverSpeed1ParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.OverSpeed1ParameterComboBox, "OverSpeed1ParameterComboBox");
			this.OverSpeed1ParameterComboBox.BackgroundImage = null;
			this.OverSpeed1ParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OverSpeed1ParameterComboBox.Font = null;
			this.OverSpeed1ParameterComboBox.FormattingEnabled = true;
			this.OverSpeed1ParameterComboBox.HideReserved = true;
			this.OverSpeed1ParameterComboBox.KeepFocusWhenInvalid = false;
			this.OverSpeed1ParameterComboBox.Name = "OverSpeed1ParameterComboBox";
			this.OverSpeed1ParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_OverSpeedResponse, global::ZenmeTro.ParameterType.RealParameter);
			this.OverSpeed1ParameterComboBox.ParameterNumber = Param_1_OverSpeedResponse;
			this.OverSpeed1ParameterComboBox.PortNumber = 0;
			this.OverSpeed1ParameterComboBox.SelectedEnum = -1;
			// 
			// Label4
			// 
			this.Label4.AccessibleDescription = null;
			this.Label4.AccessibleName = null;
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Name = "Label4";
			// 
			// Label5
			// 
			this.Label5.AccessibleDescription = null;
			this.Label5.AccessibleName = null;
			resources.ApplyResources(this.Label5, "Label5");
			this.Label5.Name = "Label5";
			// 
			// FeedbackModeGroupBox
			// 
			this.FeedbackModeGroupBox.AccessibleDescription = null;
			this.FeedbackModeGroupBox.AccessibleName = null;
			resources.ApplyResources(this.FeedbackModeGroupBox, "FeedbackModeGroupBox");
			this.FeedbackModeGroupBox.BackgroundImage = null;
			this.FeedbackModeGroupBox.Controls.Add(this.FeedbackModeRadioButton_3);
			this.FeedbackModeGroupBox.Controls.Add(this.FeedbackModeRadioButton_2);
			this.FeedbackModeGroupBox.Controls.Add(this.FeedbackModeRadioButton_1);
			this.FeedbackModeGroupBox.Font = null;
			this.FeedbackModeGroupBox.Name = "FeedbackModeGroupBox";
			this.FeedbackModeGroupBox.TabStop = false;
			// 
			// FeedbackModeRadioButton_3
			// 
			this.FeedbackModeRadioButton_3.AccessibleDescription = null;
			this.FeedbackModeRadioButton_3.AccessibleName = null;
			resources.ApplyResources(this.FeedbackModeRadioButton_3, "FeedbackModeRadioButton_3");
			this.FeedbackModeRadioButton_3.BackgroundImage = null;
			this.FeedbackModeRadioButton_3.Font = null;
			this.FeedbackModeRadioButton_3.Name = "FeedbackModeRadioButton_3";
			this.FeedbackModeRadioButton_3.TabStop = true;
			this.FeedbackModeRadioButton_3.UseVisualStyleBackColor = true;
			// 
			// FeedbackModeRadioButton_2
			// 
			this.FeedbackModeRadioButton_2.AccessibleDescription = null;
			this.FeedbackModeRadioButton_2.AccessibleName = null;
			resources.ApplyResources(this.FeedbackModeRadioButton_2, "FeedbackModeRadioButton_2");
			this.FeedbackModeRadioButton_2.BackgroundImage = null;
			this.FeedbackModeRadioButton_2.Font = null;
			this.FeedbackModeRadioButton_2.Name = "FeedbackModeRadioButton_2";
			this.FeedbackModeRadioButton_2.TabStop = true;
			this.FeedbackModeRadioButton_2.UseVisualStyleBackColor = true;
			// 
			// FeedbackModeRadioButton_1
			// 
			this.FeedbackModeRadioButton_1.AccessibleDescription = null;
			this.FeedbackModeRadioButton_1.AccessibleName = null;
			resources.ApplyResources(this.FeedbackModeRadioButton_1, "FeedbackModeRadioButton_1");
			this.FeedbackModeRadioButton_1.BackgroundImage = null;
			this.FeedbackModeRadioButton_1.Font = null;
			this.FeedbackModeRadioButton_1.Name = "FeedbackModeRadioButton_1";
			this.FeedbackModeRadioButton_1.TabStop = true;
			this.FeedbackModeRadioButton_1.UseVisualStyleBackColor = true;
			// 
			// ParameterComboBox1
			// 
			this.ParameterComboBox1.AccessibleDescription = null;
			this.ParameterComboBox1.AccessibleName = null;
			this.ParameterComboBox1.AllowReserved = false;
			resources.ApplyResources(this.ParameterComboBox1, "ParameterComboBox1");
			this.ParameterComboBox1.BackgroundImage = null;
			this.ParameterComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParameterComboBox1.Font = null;
			this.ParameterComboBox1.FormattingEnabled = true;
			this.ParameterComboBox1.HideReserved = true;
			this.ParameterComboBox1.KeepFocusWhenInvalid = false;
			this.ParameterComboBox1.Name = "ParameterComboBox1";
			this.ParameterComboBox1.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackVoltageMonitoring, global::ZenmeTro.ParameterType.RealParameter);
			this.ParameterComboBox1.ParameterNumber = Param_1_FeedbackVoltageMonitoring;
			this.ParameterComboBox1.PortNumber = 0;
			this.ParameterComboBox1.SelectedEnum = -1;
			// 
			// ParameterComboBox2
			// 
			this.ParameterComboBox2.AccessibleDescription = null;
			this.ParameterComboBox2.AccessibleName = null;
			this.ParameterComboBox2.AllowReserved = false;
			resources.ApplyResources(this.ParameterComboBox2, "ParameterComboBox2");
			this.ParameterComboBox2.BackgroundImage = null;
			this.ParameterComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParameterComboBox2.Font = null;
			this.ParameterComboBox2.FormattingEnabled = true;
			this.ParameterComboBox2.HideReserved = true;
			this.ParameterComboBox2.KeepFocusWhenInvalid = false;
			this.ParameterComboBox2.Name = "ParameterComboBox2";
			this.ParameterComboBox2.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackPolarity, global::ZenmeTro.ParameterType.RealParameter);
			this.ParameterComboBox2.ParameterNumber = Param_1_FeedbackPolarity;
			this.ParameterComboBox2.PortNumber = 0;
			this.ParameterComboBox2.SelectedEnum = -1;
			// 
			// ParameterTextBox1
			// 
			this.ParameterTextBox1.AccessibleDescription = null;
			this.ParameterTextBox1.AccessibleName = null;
			resources.ApplyResources(this.ParameterTextBox1, "ParameterTextBox1");
			this.ParameterTextBox1.BackgroundImage = null;
			this.ParameterTextBox1.Font = null;
			this.ParameterTextBox1.KeepFocusWhenInvalid = false;
			this.ParameterTextBox1.Name = "ParameterTextBox1";
			this.ParameterTextBox1.OverrideParameterBounds = false;
			this.ParameterTextBox1.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackResolution, global::ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox1.ParameterNumber = Param_1_FeedbackResolution;
			this.ParameterTextBox1.PortNumber = 0;
			this.ParameterTextBox1.UserEngMaxValue = "0";
			this.ParameterTextBox1.UserEngMinValue = "0";
			this.ParameterTextBox1.UserInternalMaxValue = 0;
			this.ParameterTextBox1.UserInternalMinValue = 0;
			// 
			// ParameterComboBox3
			// 
			this.ParameterComboBox3.AccessibleDescription = null;
			this.ParameterComboBox3.AccessibleName = null;
			this.ParameterComboBox3.AllowReserved = false;
			resources.ApplyResources(this.ParameterComboBox3, "ParameterComboBox3");
			this.ParameterComboBox3.BackgroundImage = null;
			this.ParameterComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParameterComboBox3.Font = null;
			this.ParameterComboBox3.FormattingEnabled = true;
			this.ParameterComboBox3.HideReserved = true;
			this.ParameterComboBox3.KeepFocusWhenInvalid = false;
			this.ParameterComboBox3.Name = "ParameterComboBox3";
			this.ParameterComboBox3.ParameterID = new global::ZenmeTro.ParameterID(0, Param_1_FeedbackUnits, global::ZenmeTro.ParameterType.RealParameter);
			this.ParameterComboBox3.ParameterNumber = Param_1_FeedbackUnits;
			this.ParameterComboBox3.PortNumber = 0;
			this.ParameterComboBox3.SelectedEnum = -1;
			// 
			// FeedbackResolution2ParameterTextBox
			// 
			this.FeedbackResolution2ParameterTextBox.AccessibleDescription = null;
			this.FeedbackResolution2ParameterTextBox.AccessibleName = null;
			resources.ApplyResources(this.FeedbackResolution2ParameterTextBox, "FeedbackResolution2ParameterTextBox");
			this.FeedbackResolution2ParameterTextBox.BackgroundImage = null;
			this.FeedbackResolution2ParameterTextBox.Font = null;
			this.FeedbackResolution2ParameterTextBox.KeepFocusWhenInvalid = false;
			this.FeedbackResolution2ParameterTextBox.Name = "FeedbackResolution2ParameterTextBox";
			this.FeedbackResolution2ParameterTextBox.OverrideParameterBounds = false;
			this.FeedbackResolution2ParameterTextBox.ParameterID = new global::ZenmeTro.ParameterID(0, 36, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackResolution2ParameterTextBox.ParameterNumber = 36;
			this.FeedbackResolution2ParameterTextBox.PortNumber = 0;
			this.FeedbackResolution2ParameterTextBox.UserEngMaxValue = "0";
			this.FeedbackResolution2ParameterTextBox.UserEngMinValue = "0";
			this.FeedbackResolution2ParameterTextBox.UserInternalMaxValue = 0;
			this.FeedbackResolution2ParameterTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackUnits2ParameterComboBox
			// 
			this.FeedbackUnits2ParameterComboBox.AccessibleDescription = null;
			this.FeedbackUnits2ParameterComboBox.AccessibleName = null;
			this.FeedbackUnits2ParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.FeedbackUnits2ParameterComboBox, "FeedbackUnits2ParameterComboBox");
			this.FeedbackUnits2ParameterComboBox.BackgroundImage = null;
			this.FeedbackUnits2ParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackUnits2ParameterComboBox.Font = null;
			this.FeedbackUnits2ParameterComboBox.FormattingEnabled = true;
			this.FeedbackUnits2ParameterComboBox.HideReserved = true;
			this.FeedbackUnits2ParameterComboBox.KeepFocusWhenInvalid = false;
			this.FeedbackUnits2ParameterComboBox.Name = "FeedbackUnits2ParameterComboBox";
			this.FeedbackUnits2ParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, 34, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackUnits2ParameterComboBox.ParameterNumber = 34;
			this.FeedbackUnits2ParameterComboBox.PortNumber = 0;
			this.FeedbackUnits2ParameterComboBox.SelectedEnum = -1;
			// 
			// FeedbackPolarity2ParameterComboBox
			// 
			this.FeedbackPolarity2ParameterComboBox.AccessibleDescription = null;
			this.FeedbackPolarity2ParameterComboBox.AccessibleName = null;
			this.FeedbackPolarity2ParameterComboBox.AllowReserved = false;
			resources.ApplyResources(this.FeedbackPolarity2ParameterComboBox, "FeedbackPolarity2ParameterComboBox");
			this.FeedbackPolarity2ParameterComboBox.BackgroundImage = null;
			this.FeedbackPolarity2ParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackPolarity2ParameterComboBox.Font = null;
			this.FeedbackPolarity2ParameterComboBox.FormattingEnabled = true;
			this.FeedbackPolarity2ParameterComboBox.HideReserved = true;
			this.FeedbackPolarity2ParameterComboBox.KeepFocusWhenInvalid = false;
			this.FeedbackPolarity2ParameterComboBox.Name = "FeedbackPolarity2ParameterComboBox";
			this.FeedbackPolarity2ParameterComboBox.ParameterID = new global::ZenmeTro.ParameterID(0, 35, global::ZenmeTro.ParameterType.RealParameter);
			this.FeedbackPolarity2ParameterComboBox.ParameterNumber = 35;
			this.FeedbackPolarity2ParameterComboBox.PortNumber = 0;
			this.FeedbackPolarity2ParameterComboBox.SelectedEnum = -1;
			// 
			// FeedbackResolution2ParameterDescUnits
			// 
			this.FeedbackResolution2ParameterDescUnits.AccessibleDescription = null;
			this.FeedbackResolution2ParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackResolution2ParameterDescUnits, "FeedbackResolution2ParameterDescUnits");
			this.FeedbackResolution2ParameterDescUnits.BackgroundImage = null;
			this.FeedbackResolution2ParameterDescUnits.Controls.Add(this.FeedbackResolution2ParameterTextBox);
			this.FeedbackResolution2ParameterDescUnits.Font = null;
			this.FeedbackResolution2ParameterDescUnits.Name = "FeedbackResolution2ParameterDescUnits";
			this.FeedbackResolution2ParameterDescUnits.Units = null;
			// 
			// FeedbackUnits2ParameterDescUnits
			// 
			this.FeedbackUnits2ParameterDescUnits.AccessibleDescription = null;
			this.FeedbackUnits2ParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackUnits2ParameterDescUnits, "FeedbackUnits2ParameterDescUnits");
			this.FeedbackUnits2ParameterDescUnits.BackgroundImage = null;
			this.FeedbackUnits2ParameterDescUnits.Controls.Add(this.FeedbackUnits2ParameterComboBox);
			this.FeedbackUnits2ParameterDescUnits.Font = null;
			this.FeedbackUnits2ParameterDescUnits.Name = "FeedbackUnits2ParameterDescUnits";
			this.FeedbackUnits2ParameterDescUnits.Units = null;
			// 
			// FeedbackPolarity2ParameterDescUnits
			// 
			this.FeedbackPolarity2ParameterDescUnits.AccessibleDescription = null;
			this.FeedbackPolarity2ParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackPolarity2ParameterDescUnits, "FeedbackPolarity2ParameterDescUnits");
			this.FeedbackPolarity2ParameterDescUnits.BackgroundImage = null;
			this.FeedbackPolarity2ParameterDescUnits.Controls.Add(this.FeedbackPolarity2ParameterComboBox);
			this.FeedbackPolarity2ParameterDescUnits.Font = null;
			this.FeedbackPolarity2ParameterDescUnits.Name = "FeedbackPolarity2ParameterDescUnits";
			this.FeedbackPolarity2ParameterDescUnits.Units = null;
			// 
			// FeedbackVoltageMon2ParameterDescUnits
			// 
			this.FeedbackVoltageMon2ParameterDescUnits.AccessibleDescription = null;
			this.FeedbackVoltageMon2ParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.FeedbackVoltageMon2ParameterDescUnits, "FeedbackVoltageMon2ParameterDescUnits");
			this.FeedbackVoltageMon2ParameterDescUnits.BackgroundImage = null;
			this.FeedbackVoltageMon2ParameterDescUnits.Controls.Add(this.FeedbackVoltageMon2ComboBox);
			this.FeedbackVoltageMon2ParameterDescUnits.Font = null;
			this.FeedbackVoltageMon2ParameterDescUnits.Name = "FeedbackVoltageMon2ParameterDescUnits";
			this.FeedbackVoltageMon2ParameterDescUnits.ParameterID = new global::ZenmeTro.ParameterID(0, Param_2_FeedbackVoltageMonitoring, global::ZenmeTro.ParameterType.RealParameter);
			// 
			// FeedbackVoltageMon2ComboBox
			// 
			this.FeedbackVoltageMon2ComboBox.AccessibleDescription = null;
			this.FeedbackVoltageMon2ComboBox.AccessibleName = null;
			resources.ApplyResources(this.FeedbackVoltageMon2ComboBox, "FeedbackVoltageMon2ComboBox");
			this.FeedbackVoltageMon2ComboBox.BackgroundImage = null;
			this.FeedbackVoltageMon2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackVoltageMon2ComboBox.Font = null;
			this.FeedbackVoltageMon2ComboBox.FormattingEnabled = true;
			this.FeedbackVoltageMon2ComboBox.Items.AddRange(new object[] {
			resources.GetString("FeedbackVoltageMon2ComboBox.Items"),
			resources.GetString("FeedbackVoltageMon2ComboBox.Items1"),
			resources.GetString("FeedbackVoltageMon2ComboBox.Items2"),
			resources.GetString("FeedbackVoltageMon2ComboBox.Items3"),
			resources.GetString("FeedbackVoltageMon2ComboBox.Items4")});
			this.FeedbackVoltageMon2ComboBox.Name = "FeedbackVoltageMon2ComboBox";
			// 
			// Encoder2Panel
			// 
			this.Encoder2Panel.AccessibleDescription = null;
			this.Encoder2Panel.AccessibleName = null;
			resources.ApplyResources(this.Encoder2Panel, "Encoder2Panel");
			this.Encoder2Panel.BackgroundImage = null;
			this.Encoder2Panel.Controls.Add(this.FeedbackModeGroupBox);
			this.Encoder2Panel.Controls.Add(this.FeedbackVoltageMon2ParameterDescUnits);
			this.Encoder2Panel.Controls.Add(this.FeedbackResolution2ParameterDescUnits);
			this.Encoder2Panel.Controls.Add(this.FeedbackUnits2ParameterDescUnits);
			this.Encoder2Panel.Controls.Add(this.FeedbackPolarity2ParameterDescUnits);
			this.Encoder2Panel.Font = null;
			this.Encoder2Panel.Name = "Encoder2Panel";
			// 
			// EnableEncoder2
			// 
			this.EnableEncoder2.AccessibleDescription = null;
			this.EnableEncoder2.AccessibleName = null;
			resources.ApplyResources(this.EnableEncoder2, "EnableEncoder2");
			this.EnableEncoder2.BackgroundImage = null;
			this.EnableEncoder2.Font = null;
			this.EnableEncoder2.Name = "EnableEncoder2";
			this.EnableEncoder2.UseVisualStyleBackColor = true;
			// 
			// MSR57_Feedback_Mode_Page
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.EnableEncoder2);
			this.Controls.Add(this.Encoder2Panel);
			this.Controls.Add(this.FeedbackVoltageMonParameterDescUnits);
			this.Controls.Add(this.FeedbackPolarityParameterDescUnits);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.FeedbackResolutionParameterDescUnits);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.FeedbackUnitsParameterDescUnits);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.FeedbackTypeParameterDescUnits);
			this.Controls.Add(this.OverSpeed1ParameterDescUnits);
			this.Font = null;
			this.Name = "MSR57_Feedback_Mode_Page";
			this.FeedbackVoltageMonParameterDescUnits.ResumeLayout(false);
			this.FeedbackPolarityParameterDescUnits.ResumeLayout(false);
			this.FeedbackResolutionParameterDescUnits.ResumeLayout(false);
			this.FeedbackResolutionParameterDescUnits.PerformLayout();
			this.FeedbackUnitsParameterDescUnits.ResumeLayout(false);
			this.FeedbackTypeParameterDescUnits.ResumeLayout(false);
			this.OverSpeed1ParameterDescUnits.ResumeLayout(false);
			this.FeedbackModeGroupBox.ResumeLayout(false);
			this.FeedbackModeGroupBox.PerformLayout();
			this.FeedbackResolution2ParameterDescUnits.ResumeLayout(false);
			this.FeedbackResolution2ParameterDescUnits.PerformLayout();
			this.FeedbackUnits2ParameterDescUnits.ResumeLayout(false);
			this.FeedbackPolarity2ParameterDescUnits.ResumeLayout(false);
			this.FeedbackVoltageMon2ParameterDescUnits.ResumeLayout(false);
			this.Encoder2Panel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		internal virtual global::System.Windows.Forms.Label Label4
		{
			[DebuggerNonUserCode()]
			get
			{
				return __Label4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__Label4 = value;
			}
		}
		[AccessedThroughProperty("Label4")]
		private global::System.Windows.Forms.Label __Label4;
		
		internal virtual global::System.Windows.Forms.Label Label5
		{
			[DebuggerNonUserCode()]
			get
			{
				return __Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__Label5 = value;
			}
		}
		[AccessedThroughProperty("Label5")]
		private global::System.Windows.Forms.Label __Label5;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackVoltageMonParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackVoltageMonParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackVoltageMonParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackVoltageMonParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackVoltageMonParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackPolarityParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackPolarityParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackPolarityParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackPolarityParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackPolarityParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox FeedbackPolarityParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackPolarityParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackPolarityParameterComboBox = value;
			}
		}
		[AccessedThroughProperty("FeedbackPolarityParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __FeedbackPolarityParameterComboBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackResolutionParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackResolutionParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackResolutionParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackResolutionParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackResolutionParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterTextBox FeedbackResolutionParameterTextBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackResolutionParameterTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackResolutionParameterTextBox_TextChanged);
				if (__FeedbackResolutionParameterTextBox != null)
				{
					__FeedbackResolutionParameterTextBox.LostFocus -= value_Event;
				}
				__FeedbackResolutionParameterTextBox = value;
				if (__FeedbackResolutionParameterTextBox != null)
				{
					__FeedbackResolutionParameterTextBox.LostFocus += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackResolutionParameterTextBox")]
		private global::RADrvWizardControls.ParameterTextBox __FeedbackResolutionParameterTextBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackUnitsParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackUnitsParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackUnitsParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackUnitsParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackUnitsParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox FeedbackUnitsParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackUnitsParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackUnitsParameterComboBox_SelectedIndexChanged);
				if (__FeedbackUnitsParameterComboBox != null)
				{
					__FeedbackUnitsParameterComboBox.SelectedIndexChanged -= value_Event;
				}
				__FeedbackUnitsParameterComboBox = value;
				if (__FeedbackUnitsParameterComboBox != null)
				{
					__FeedbackUnitsParameterComboBox.SelectedIndexChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackUnitsParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __FeedbackUnitsParameterComboBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackTypeParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackTypeParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackTypeParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackTypeParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackTypeParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox FeedbackTypeParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackTypeParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackTypeParameterComboBox = value;
			}
		}
		[AccessedThroughProperty("FeedbackTypeParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __FeedbackTypeParameterComboBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits OverSpeed1ParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __OverSpeed1ParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__OverSpeed1ParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("OverSpeed1ParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __OverSpeed1ParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox OverSpeed1ParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __OverSpeed1ParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__OverSpeed1ParameterComboBox = value;
			}
		}
		[AccessedThroughProperty("OverSpeed1ParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __OverSpeed1ParameterComboBox;
		
		internal virtual global::System.Windows.Forms.GroupBox FeedbackModeGroupBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackModeGroupBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackModeGroupBox = value;
			}
		}
		[AccessedThroughProperty("FeedbackModeGroupBox")]
		private global::System.Windows.Forms.GroupBox __FeedbackModeGroupBox;
		
		internal virtual global::System.Windows.Forms.RadioButton FeedbackModeRadioButton_3
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackModeRadioButton_3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackModeRadioButton_3_CheckedChanged);
				if (__FeedbackModeRadioButton_3 != null)
				{
					__FeedbackModeRadioButton_3.CheckedChanged -= value_Event;
				}
				__FeedbackModeRadioButton_3 = value;
				if (__FeedbackModeRadioButton_3 != null)
				{
					__FeedbackModeRadioButton_3.CheckedChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackModeRadioButton_3")]
		private global::System.Windows.Forms.RadioButton __FeedbackModeRadioButton_3;
		
		internal virtual global::System.Windows.Forms.RadioButton FeedbackModeRadioButton_2
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackModeRadioButton_2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackModeRadioButton_2_CheckedChanged);
				if (__FeedbackModeRadioButton_2 != null)
				{
					__FeedbackModeRadioButton_2.CheckedChanged -= value_Event;
				}
				__FeedbackModeRadioButton_2 = value;
				if (__FeedbackModeRadioButton_2 != null)
				{
					__FeedbackModeRadioButton_2.CheckedChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackModeRadioButton_2")]
		private global::System.Windows.Forms.RadioButton __FeedbackModeRadioButton_2;
		
		internal virtual global::System.Windows.Forms.RadioButton FeedbackModeRadioButton_1
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackModeRadioButton_1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackModeRadioButton_1_CheckedChanged);
				if (__FeedbackModeRadioButton_1 != null)
				{
					__FeedbackModeRadioButton_1.CheckedChanged -= value_Event;
				}
				__FeedbackModeRadioButton_1 = value;
				if (__FeedbackModeRadioButton_1 != null)
				{
					__FeedbackModeRadioButton_1.CheckedChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackModeRadioButton_1")]
		private global::System.Windows.Forms.RadioButton __FeedbackModeRadioButton_1;
		
		internal virtual global::System.Windows.Forms.Label Label1
		{
			[DebuggerNonUserCode()]
			get
			{
				return __Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__Label1 = value;
			}
		}
		[AccessedThroughProperty("Label1")]
		private global::System.Windows.Forms.Label __Label1;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox ParameterComboBox1
		{
			[DebuggerNonUserCode()]
			get
			{
				return __ParameterComboBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__ParameterComboBox1 = value;
			}
		}
		[AccessedThroughProperty("ParameterComboBox1")]
		private global::RADrvWizardControls.ParameterComboBox __ParameterComboBox1;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox ParameterComboBox2
		{
			[DebuggerNonUserCode()]
			get
			{
				return __ParameterComboBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__ParameterComboBox2 = value;
			}
		}
		[AccessedThroughProperty("ParameterComboBox2")]
		private global::RADrvWizardControls.ParameterComboBox __ParameterComboBox2;
		
		internal virtual global::RADrvWizardControls.ParameterTextBox ParameterTextBox1
		{
			[DebuggerNonUserCode()]
			get
			{
				return __ParameterTextBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__ParameterTextBox1 = value;
			}
		}
		[AccessedThroughProperty("ParameterTextBox1")]
		private global::RADrvWizardControls.ParameterTextBox __ParameterTextBox1;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox ParameterComboBox3
		{
			[DebuggerNonUserCode()]
			get
			{
				return __ParameterComboBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__ParameterComboBox3 = value;
			}
		}
		[AccessedThroughProperty("ParameterComboBox3")]
		private global::RADrvWizardControls.ParameterComboBox __ParameterComboBox3;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackVoltageMon2ParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackVoltageMon2ParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackVoltageMon2ParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackVoltageMon2ParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackVoltageMon2ParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackPolarity2ParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackPolarity2ParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackPolarity2ParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackPolarity2ParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackPolarity2ParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox FeedbackPolarity2ParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackPolarity2ParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackPolarity2ParameterComboBox = value;
			}
		}
		[AccessedThroughProperty("FeedbackPolarity2ParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __FeedbackPolarity2ParameterComboBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackUnits2ParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackUnits2ParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackUnits2ParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackUnits2ParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackUnits2ParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterComboBox FeedbackUnits2ParameterComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackUnits2ParameterComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackUnits2ParameterComboBox_SelectedIndexChanged);
				if (__FeedbackUnits2ParameterComboBox != null)
				{
					__FeedbackUnits2ParameterComboBox.SelectedIndexChanged -= value_Event;
				}
				__FeedbackUnits2ParameterComboBox = value;
				if (__FeedbackUnits2ParameterComboBox != null)
				{
					__FeedbackUnits2ParameterComboBox.SelectedIndexChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackUnits2ParameterComboBox")]
		private global::RADrvWizardControls.ParameterComboBox __FeedbackUnits2ParameterComboBox;
		
		internal virtual global::RADrvWizardControls.ParameterDescUnits FeedbackResolution2ParameterDescUnits
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackResolution2ParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackResolution2ParameterDescUnits = value;
			}
		}
		[AccessedThroughProperty("FeedbackResolution2ParameterDescUnits")]
		private global::RADrvWizardControls.ParameterDescUnits __FeedbackResolution2ParameterDescUnits;
		
		internal virtual global::RADrvWizardControls.ParameterTextBox FeedbackResolution2ParameterTextBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackResolution2ParameterTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__FeedbackResolution2ParameterTextBox = value;
			}
		}
		[AccessedThroughProperty("FeedbackResolution2ParameterTextBox")]
		private global::RADrvWizardControls.ParameterTextBox __FeedbackResolution2ParameterTextBox;
		
		internal virtual global::System.Windows.Forms.Panel Encoder2Panel
		{
			[DebuggerNonUserCode()]
			get
			{
				return __Encoder2Panel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				__Encoder2Panel = value;
			}
		}
		[AccessedThroughProperty("Encoder2Panel")]
		private global::System.Windows.Forms.Panel __Encoder2Panel;
		
		internal virtual global::System.Windows.Forms.CheckBox EnableEncoder2
		{
			[DebuggerNonUserCode()]
			get
			{
				return __EnableEncoder2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(EnableEncoder2_CheckedChanged);
				if (__EnableEncoder2 != null)
				{
					__EnableEncoder2.CheckedChanged -= value_Event;
				}
				__EnableEncoder2 = value;
				if (__EnableEncoder2 != null)
				{
					__EnableEncoder2.CheckedChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("EnableEncoder2")]
		private global::System.Windows.Forms.CheckBox __EnableEncoder2;
		
		internal virtual global::System.Windows.Forms.ComboBox FeedbackVoltageMonComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackVoltageMonComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackVoltageMonComboBox_SelectedIndexChanged);
				if (__FeedbackVoltageMonComboBox != null)
				{
					__FeedbackVoltageMonComboBox.SelectedIndexChanged -= value_Event;
				}
				__FeedbackVoltageMonComboBox = value;
				if (__FeedbackVoltageMonComboBox != null)
				{
					__FeedbackVoltageMonComboBox.SelectedIndexChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackVoltageMonComboBox")]
		private global::System.Windows.Forms.ComboBox __FeedbackVoltageMonComboBox;
		
        private const int Param_1_FeedbackVoltageMonitoring = 32;

        private const int Param_2_FeedbackVoltageMonitoring = 37;

        internal virtual global::System.Windows.Forms.ComboBox FeedbackVoltageMon2ComboBox
		{
			[DebuggerNonUserCode()]
			get
			{
				return __FeedbackVoltageMon2ComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Event = new EventHandler(FeedbackVoltageMon2ComboBox_SelectedIndexChanged);
				if (__FeedbackVoltageMon2ComboBox != null)
				{
					__FeedbackVoltageMon2ComboBox.SelectedIndexChanged -= value_Event;
				}
				__FeedbackVoltageMon2ComboBox = value;
				if (__FeedbackVoltageMon2ComboBox != null)
				{
					__FeedbackVoltageMon2ComboBox.SelectedIndexChanged += value_Event;
				}
			}
		}
		[AccessedThroughProperty("FeedbackVoltageMon2ComboBox")]
		private global::System.Windows.Forms.ComboBox __FeedbackVoltageMon2ComboBox;
	}
}
