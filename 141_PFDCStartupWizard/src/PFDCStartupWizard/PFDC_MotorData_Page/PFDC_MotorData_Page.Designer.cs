using PFDCStartupWizard;
using RADrvWizardControls;
using ZenmeTro;

namespace PFDCStartupWizard.PFDC_MotorData_Page
{
    public partial class PFDC_MotorData_Page : PFDC_WizardPage
    {
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        internal System.Windows.Forms.Label Label1;
        private RADrvWizardControls.ParameterTextBox MotorFieldTextBox;
        protected System.Windows.Forms.Label MotorFieldUnitsLabel;
        protected System.Windows.Forms.Label MotorFieldLabel;

        private RADrvWizardControls.ParameterComboBox FluxModeComboBox;
        protected System.Windows.Forms.Label FluxModeLabel;
        protected System.Windows.Forms.Label ArmatureLabel;
        protected System.Windows.Forms.Label ArmatureUnitsLabel;
        private RADrvWizardControls.ParameterTextBox ArmatureTextBox;
        protected System.Windows.Forms.Label SpeedLabel;
        protected System.Windows.Forms.Label SpeedUnitsLabel;
        private RADrvWizardControls.ParameterTextBox SpeedTextBox;
        protected System.Windows.Forms.Label MotorVoltsLabel;
        protected System.Windows.Forms.Label MotorVoltsUnitsLabel;
        private RADrvWizardControls.ParameterTextBox MotorVoltsTextBox;
        protected System.Windows.Forms.Label MotorSpeedLabel;

        protected System.Windows.Forms.Label EconomyEnableLabel;
        protected System.Windows.Forms.Label WeakenSpeedLabel;
        private RADrvWizardControls.ParameterComboBox EconomyEnableComboBox;
        protected System.Windows.Forms.Label MotorSpeedUnitsLabel;
        protected System.Windows.Forms.Label FluxUnitsLabel;
        private RADrvWizardControls.ParameterTextBox MotorSpeedTextBox;
        private RADrvWizardControls.ParameterTextBox WeakenSpeedTextBox;
        internal System.Windows.Forms.Label label2;

        protected System.Windows.Forms.Label RatedFldCurLabel;
        protected System.Windows.Forms.Label RatedFldCurUnitsLabel;
        private RADrvWizardControls.ParameterTextBox RatedFldCurComboBox;

        protected System.Windows.Forms.Label FieldRegEnLabel;
        private RADrvWizardControls.ParameterComboBox FieldRegEnComboBox;
        protected System.Windows.Forms.Label FldEconDelayLabel;
        protected System.Windows.Forms.Label FldEconDelayUnitsLabel;
        private RADrvWizardControls.ParameterTextBox FldEconDelayTextBox;
        protected System.Windows.Forms.Label MinFldCurrPctLabel;
        protected System.Windows.Forms.Label MinFldCurrPctUnitsLabel;
        private RADrvWizardControls.ParameterTextBox MinFldCurrPctTextBox;

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_MotorData_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.MotorFieldTextBox = new RADrvWizardControls.ParameterTextBox();
            this.MotorFieldUnitsLabel = new System.Windows.Forms.Label();
            this.MotorFieldLabel = new System.Windows.Forms.Label();
            this.FluxModeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FluxModeLabel = new System.Windows.Forms.Label();
            this.ArmatureLabel = new System.Windows.Forms.Label();
            this.ArmatureUnitsLabel = new System.Windows.Forms.Label();
            this.ArmatureTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SpeedLabel = new System.Windows.Forms.Label();
            this.SpeedUnitsLabel = new System.Windows.Forms.Label();
            this.SpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.MotorVoltsLabel = new System.Windows.Forms.Label();
            this.MotorVoltsUnitsLabel = new System.Windows.Forms.Label();
            this.MotorVoltsTextBox = new RADrvWizardControls.ParameterTextBox();
            this.MotorSpeedLabel = new System.Windows.Forms.Label();
            this.EconomyEnableLabel = new System.Windows.Forms.Label();
            this.WeakenSpeedLabel = new System.Windows.Forms.Label();
            this.EconomyEnableComboBox = new RADrvWizardControls.ParameterComboBox();
            this.MotorSpeedUnitsLabel = new System.Windows.Forms.Label();
            this.FluxUnitsLabel = new System.Windows.Forms.Label();
            this.MotorSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.WeakenSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.RatedFldCurLabel = new System.Windows.Forms.Label();
            this.RatedFldCurUnitsLabel = new System.Windows.Forms.Label();
            this.RatedFldCurComboBox = new RADrvWizardControls.ParameterTextBox();
            this.FieldRegEnLabel = new System.Windows.Forms.Label();
            this.FieldRegEnComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FldEconDelayLabel = new System.Windows.Forms.Label();
            this.FldEconDelayUnitsLabel = new System.Windows.Forms.Label();
            this.FldEconDelayTextBox = new RADrvWizardControls.ParameterTextBox();
            this.MinFldCurrPctLabel = new System.Windows.Forms.Label();
            this.MinFldCurrPctUnitsLabel = new System.Windows.Forms.Label();
            this.MinFldCurrPctTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SuspendLayout();
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // MotorFieldTextBox
            // 
            this.MotorFieldTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MotorFieldTextBox, "MotorFieldTextBox");
            this.MotorFieldTextBox.Name = "MotorFieldTextBox";
            this.MotorFieldTextBox.OverrideParameterBounds = false;
            this.MotorFieldTextBox.ParameterID = new ZenmeTro.ParameterID(0, 280, ZenmeTro.ParameterType.RealParameter);
            this.MotorFieldTextBox.ParameterNumber = 280;
            this.MotorFieldTextBox.PortNumber = 0;
            this.MotorFieldTextBox.UserEngMaxValue = "0";
            this.MotorFieldTextBox.UserEngMinValue = "0";
            this.MotorFieldTextBox.UserInternalMaxValue = 0;
            this.MotorFieldTextBox.UserInternalMinValue = 0;
            // 
            // MotorFieldUnitsLabel
            // 
            resources.ApplyResources(this.MotorFieldUnitsLabel, "MotorFieldUnitsLabel");
            this.MotorFieldUnitsLabel.Name = "MotorFieldUnitsLabel";
            // 
            // MotorFieldLabel
            // 
            resources.ApplyResources(this.MotorFieldLabel, "MotorFieldLabel");
            this.MotorFieldLabel.Name = "MotorFieldLabel";
            // 
            // FluxModeComboBox
            // 
            this.FluxModeComboBox.AllowReserved = false;
            this.FluxModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FluxModeComboBox.FormattingEnabled = true;
            this.FluxModeComboBox.HideReserved = true;
            this.FluxModeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.FluxModeComboBox, "FluxModeComboBox");
            this.FluxModeComboBox.Name = "FluxModeComboBox";
            this.FluxModeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 469, ZenmeTro.ParameterType.RealParameter);
            this.FluxModeComboBox.ParameterNumber = 469;
            this.FluxModeComboBox.PortNumber = 0;
            this.FluxModeComboBox.SelectedEnum = -1;
            this.FluxModeComboBox.SelectedIndexChanged += new System.EventHandler(this.SelChange_FldWeaken);
            // 
            // FluxModeLabel
            // 
            resources.ApplyResources(this.FluxModeLabel, "FluxModeLabel");
            this.FluxModeLabel.Name = "FluxModeLabel";
            // 
            // ArmatureLabel
            // 
            resources.ApplyResources(this.ArmatureLabel, "ArmatureLabel");
            this.ArmatureLabel.Name = "ArmatureLabel";
            // 
            // ArmatureUnitsLabel
            // 
            resources.ApplyResources(this.ArmatureUnitsLabel, "ArmatureUnitsLabel");
            this.ArmatureUnitsLabel.Name = "ArmatureUnitsLabel";
            // 
            // ArmatureTextBox
            // 
            this.ArmatureTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.ArmatureTextBox, "ArmatureTextBox");
            this.ArmatureTextBox.Name = "ArmatureTextBox";
            this.ArmatureTextBox.OverrideParameterBounds = false;
            this.ArmatureTextBox.ParameterID = new ZenmeTro.ParameterID(0, 179, ZenmeTro.ParameterType.RealParameter);
            this.ArmatureTextBox.ParameterNumber = 179;
            this.ArmatureTextBox.PortNumber = 0;
            this.ArmatureTextBox.UserEngMaxValue = "0";
            this.ArmatureTextBox.UserEngMinValue = "0";
            this.ArmatureTextBox.UserInternalMaxValue = 0;
            this.ArmatureTextBox.UserInternalMinValue = 0;
            // 
            // SpeedLabel
            // 
            resources.ApplyResources(this.SpeedLabel, "SpeedLabel");
            this.SpeedLabel.Name = "SpeedLabel";
            // 
            // SpeedUnitsLabel
            // 
            resources.ApplyResources(this.SpeedUnitsLabel, "SpeedUnitsLabel");
            this.SpeedUnitsLabel.Name = "SpeedUnitsLabel";
            // 
            // SpeedTextBox
            // 
            this.SpeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedTextBox, "SpeedTextBox");
            this.SpeedTextBox.Name = "SpeedTextBox";
            this.SpeedTextBox.OverrideParameterBounds = false;
            this.SpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 162, ZenmeTro.ParameterType.RealParameter);
            this.SpeedTextBox.ParameterNumber = 162;
            this.SpeedTextBox.PortNumber = 0;
            this.SpeedTextBox.UserEngMaxValue = "0";
            this.SpeedTextBox.UserEngMinValue = "0";
            this.SpeedTextBox.UserInternalMaxValue = 0;
            this.SpeedTextBox.UserInternalMinValue = 0;
            // 
            // MotorVoltsLabel
            // 
            resources.ApplyResources(this.MotorVoltsLabel, "MotorVoltsLabel");
            this.MotorVoltsLabel.Name = "MotorVoltsLabel";
            // 
            // MotorVoltsUnitsLabel
            // 
            resources.ApplyResources(this.MotorVoltsUnitsLabel, "MotorVoltsUnitsLabel");
            this.MotorVoltsUnitsLabel.Name = "MotorVoltsUnitsLabel";
            // 
            // MotorVoltsTextBox
            // 
            this.MotorVoltsTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MotorVoltsTextBox, "MotorVoltsTextBox");
            this.MotorVoltsTextBox.Name = "MotorVoltsTextBox";
            this.MotorVoltsTextBox.OverrideParameterBounds = false;
            this.MotorVoltsTextBox.ParameterID = new ZenmeTro.ParameterID(0, 175, ZenmeTro.ParameterType.RealParameter);
            this.MotorVoltsTextBox.ParameterNumber = 175;
            this.MotorVoltsTextBox.PortNumber = 0;
            this.MotorVoltsTextBox.UserEngMaxValue = "0";
            this.MotorVoltsTextBox.UserEngMinValue = "0";
            this.MotorVoltsTextBox.UserInternalMaxValue = 0;
            this.MotorVoltsTextBox.UserInternalMinValue = 0;
            // 
            // MotorSpeedLabel
            // 
            resources.ApplyResources(this.MotorSpeedLabel, "MotorSpeedLabel");
            this.MotorSpeedLabel.Name = "MotorSpeedLabel";
            // 
            // EconomyEnableLabel
            // 
            resources.ApplyResources(this.EconomyEnableLabel, "EconomyEnableLabel");
            this.EconomyEnableLabel.Name = "EconomyEnableLabel";
            // 
            // WeakenSpeedLabel
            // 
            resources.ApplyResources(this.WeakenSpeedLabel, "WeakenSpeedLabel");
            this.WeakenSpeedLabel.Name = "WeakenSpeedLabel";
            // 
            // EconomyEnableComboBox
            // 
            this.EconomyEnableComboBox.AllowReserved = false;
            this.EconomyEnableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EconomyEnableComboBox.FormattingEnabled = true;
            this.EconomyEnableComboBox.HideReserved = true;
            this.EconomyEnableComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EconomyEnableComboBox, "EconomyEnableComboBox");
            this.EconomyEnableComboBox.Name = "EconomyEnableComboBox";
            this.EconomyEnableComboBox.ParameterID = new ZenmeTro.ParameterID(0, 499, ZenmeTro.ParameterType.RealParameter);
            this.EconomyEnableComboBox.ParameterNumber = 499;
            this.EconomyEnableComboBox.PortNumber = 0;
            this.EconomyEnableComboBox.SelectedEnum = -1;
            // 
            // MotorSpeedUnitsLabel
            // 
            resources.ApplyResources(this.MotorSpeedUnitsLabel, "MotorSpeedUnitsLabel");
            this.MotorSpeedUnitsLabel.Name = "MotorSpeedUnitsLabel";
            // 
            // FluxUnitsLabel
            // 
            resources.ApplyResources(this.FluxUnitsLabel, "FluxUnitsLabel");
            this.FluxUnitsLabel.Name = "FluxUnitsLabel";
            // 
            // MotorSpeedTextBox
            // 
            this.MotorSpeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MotorSpeedTextBox, "MotorSpeedTextBox");
            this.MotorSpeedTextBox.Name = "MotorSpeedTextBox";
            this.MotorSpeedTextBox.OverrideParameterBounds = false;
            this.MotorSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 45, ZenmeTro.ParameterType.RealParameter);
            this.MotorSpeedTextBox.ParameterNumber = 45;
            this.MotorSpeedTextBox.PortNumber = 0;
            this.MotorSpeedTextBox.UserEngMaxValue = "0";
            this.MotorSpeedTextBox.UserEngMinValue = "0";
            this.MotorSpeedTextBox.UserInternalMaxValue = 0;
            this.MotorSpeedTextBox.UserInternalMinValue = 0;
            // 
            // WeakenSpeedTextBox
            // 
            this.WeakenSpeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.WeakenSpeedTextBox, "WeakenSpeedTextBox");
            this.WeakenSpeedTextBox.Name = "WeakenSpeedTextBox";
            this.WeakenSpeedTextBox.OverrideParameterBounds = false;
            this.WeakenSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 456, ZenmeTro.ParameterType.RealParameter);
            this.WeakenSpeedTextBox.ParameterNumber = 456;
            this.WeakenSpeedTextBox.PortNumber = 0;
            this.WeakenSpeedTextBox.UserEngMaxValue = "0";
            this.WeakenSpeedTextBox.UserEngMinValue = "0";
            this.WeakenSpeedTextBox.UserInternalMaxValue = 0;
            this.WeakenSpeedTextBox.UserInternalMinValue = 0;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // RatedFldCurLabel
            // 
            resources.ApplyResources(this.RatedFldCurLabel, "RatedFldCurLabel");
            this.RatedFldCurLabel.Name = "RatedFldCurLabel";
            // 
            // RatedFldCurUnitsLabel
            // 
            resources.ApplyResources(this.RatedFldCurUnitsLabel, "RatedFldCurUnitsLabel");
            this.RatedFldCurUnitsLabel.Name = "RatedFldCurUnitsLabel";
            // 
            // RatedFldCurComboBox
            // 
            this.RatedFldCurComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RatedFldCurComboBox, "RatedFldCurComboBox");
            this.RatedFldCurComboBox.Name = "RatedFldCurComboBox";
            this.RatedFldCurComboBox.OverrideParameterBounds = false;
            this.RatedFldCurComboBox.ParameterID = new ZenmeTro.ParameterID(0, 374, ZenmeTro.ParameterType.RealParameter);
            this.RatedFldCurComboBox.ParameterNumber = 374;
            this.RatedFldCurComboBox.PortNumber = 0;
            this.RatedFldCurComboBox.UserEngMaxValue = "0";
            this.RatedFldCurComboBox.UserEngMinValue = "0";
            this.RatedFldCurComboBox.UserInternalMaxValue = 0;
            this.RatedFldCurComboBox.UserInternalMinValue = 0;
            this.RatedFldCurComboBox.TextChanged += new System.EventHandler(this.RatedFldCurComboBox_TextChanged);
            // 
            // FieldRegEnLabel
            // 
            resources.ApplyResources(this.FieldRegEnLabel, "FieldRegEnLabel");
            this.FieldRegEnLabel.Name = "FieldRegEnLabel";
            // 
            // FieldRegEnComboBox
            // 
            this.FieldRegEnComboBox.AllowReserved = false;
            this.FieldRegEnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FieldRegEnComboBox.FormattingEnabled = true;
            this.FieldRegEnComboBox.HideReserved = true;
            this.FieldRegEnComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.FieldRegEnComboBox, "FieldRegEnComboBox");
            this.FieldRegEnComboBox.Name = "FieldRegEnComboBox";
            this.FieldRegEnComboBox.ParameterID = new ZenmeTro.ParameterID(0, 497, ZenmeTro.ParameterType.RealParameter);
            this.FieldRegEnComboBox.ParameterNumber = 497;
            this.FieldRegEnComboBox.PortNumber = 0;
            this.FieldRegEnComboBox.SelectedEnum = -1;
            this.FieldRegEnComboBox.SelectedIndexChanged += new System.EventHandler(this.SelChange_FldWeaken);
            // 
            // FldEconDelayLabel
            // 
            resources.ApplyResources(this.FldEconDelayLabel, "FldEconDelayLabel");
            this.FldEconDelayLabel.Name = "FldEconDelayLabel";
            // 
            // FldEconDelayUnitsLabel
            // 
            resources.ApplyResources(this.FldEconDelayUnitsLabel, "FldEconDelayUnitsLabel");
            this.FldEconDelayUnitsLabel.Name = "FldEconDelayUnitsLabel";
            // 
            // FldEconDelayTextBox
            // 
            this.FldEconDelayTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.FldEconDelayTextBox, "FldEconDelayTextBox");
            this.FldEconDelayTextBox.Name = "FldEconDelayTextBox";
            this.FldEconDelayTextBox.OverrideParameterBounds = false;
            this.FldEconDelayTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1407, ZenmeTro.ParameterType.RealParameter);
            this.FldEconDelayTextBox.ParameterNumber = 1407;
            this.FldEconDelayTextBox.PortNumber = 0;
            this.FldEconDelayTextBox.UserEngMaxValue = "0";
            this.FldEconDelayTextBox.UserEngMinValue = "0";
            this.FldEconDelayTextBox.UserInternalMaxValue = 0;
            this.FldEconDelayTextBox.UserInternalMinValue = 0;
            // 
            // MinFldCurrPctLabel
            // 
            resources.ApplyResources(this.MinFldCurrPctLabel, "MinFldCurrPctLabel");
            this.MinFldCurrPctLabel.Name = "MinFldCurrPctLabel";
            // 
            // MinFldCurrPctUnitsLabel
            // 
            resources.ApplyResources(this.MinFldCurrPctUnitsLabel, "MinFldCurrPctUnitsLabel");
            this.MinFldCurrPctUnitsLabel.Name = "MinFldCurrPctUnitsLabel";
            // 
            // MinFldCurrPctTextBox
            // 
            this.MinFldCurrPctTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MinFldCurrPctTextBox, "MinFldCurrPctTextBox");
            this.MinFldCurrPctTextBox.Name = "MinFldCurrPctTextBox";
            this.MinFldCurrPctTextBox.OverrideParameterBounds = false;
            this.MinFldCurrPctTextBox.ParameterID = new ZenmeTro.ParameterID(0, 468, ZenmeTro.ParameterType.RealParameter);
            this.MinFldCurrPctTextBox.ParameterNumber = 468;
            this.MinFldCurrPctTextBox.PortNumber = 0;
            this.MinFldCurrPctTextBox.UserEngMaxValue = "0";
            this.MinFldCurrPctTextBox.UserEngMinValue = "0";
            this.MinFldCurrPctTextBox.UserInternalMaxValue = 0;
            this.MinFldCurrPctTextBox.UserInternalMinValue = 0;
            // 
            // PFDC_MotorData_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WeakenSpeedTextBox);
            this.Controls.Add(this.FieldRegEnComboBox);
            this.Controls.Add(this.WeakenSpeedLabel);
            this.Controls.Add(this.FluxUnitsLabel);
            this.Controls.Add(this.FieldRegEnLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FluxModeComboBox);
            this.Controls.Add(this.MotorSpeedTextBox);
            this.Controls.Add(this.FluxModeLabel);
            this.Controls.Add(this.MotorSpeedUnitsLabel);
            this.Controls.Add(this.EconomyEnableComboBox);
            this.Controls.Add(this.MinFldCurrPctTextBox);
            this.Controls.Add(this.MinFldCurrPctUnitsLabel);
            this.Controls.Add(this.FldEconDelayTextBox);
            this.Controls.Add(this.FldEconDelayUnitsLabel);
            this.Controls.Add(this.MotorVoltsTextBox);
            this.Controls.Add(this.MotorVoltsUnitsLabel);
            this.Controls.Add(this.SpeedTextBox);
            this.Controls.Add(this.EconomyEnableLabel);
            this.Controls.Add(this.SpeedUnitsLabel);
            this.Controls.Add(this.MinFldCurrPctLabel);
            this.Controls.Add(this.MotorSpeedLabel);
            this.Controls.Add(this.FldEconDelayLabel);
            this.Controls.Add(this.ArmatureTextBox);
            this.Controls.Add(this.MotorVoltsLabel);
            this.Controls.Add(this.ArmatureUnitsLabel);
            this.Controls.Add(this.SpeedLabel);
            this.Controls.Add(this.RatedFldCurComboBox);
            this.Controls.Add(this.MotorFieldTextBox);
            this.Controls.Add(this.ArmatureLabel);
            this.Controls.Add(this.RatedFldCurUnitsLabel);
            this.Controls.Add(this.MotorFieldUnitsLabel);
            this.Controls.Add(this.RatedFldCurLabel);
            this.Controls.Add(this.MotorFieldLabel);
            this.Controls.Add(this.Label1);
            this.Name = "PFDC_MotorData_Page";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }

}
