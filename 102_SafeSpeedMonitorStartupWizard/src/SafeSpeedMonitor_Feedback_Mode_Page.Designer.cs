using ZenmeTro;
namespace SafeSpeedMonitorStartupWizard {
    partial class SafeSpeedMonitor_Feedback_Mode_Page {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Feedback_Mode_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.FeedbackVoltageMonParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackVoltageMonComboBox = new System.Windows.Forms.ComboBox();
            this.FeedbackPolarityParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackPolarityParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FeedbackResolutionParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackResolutionParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.FeedbackUnitsParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackUnitsParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FeedbackTypeParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackTypeParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.OverSpeed1ParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.OverSpeed1ParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.FeedbackModeGroupBox = new System.Windows.Forms.GroupBox();
            this.FeedbackModeRadioButton_3 = new System.Windows.Forms.RadioButton();
            this.FeedbackModeRadioButton_2 = new System.Windows.Forms.RadioButton();
            this.FeedbackModeRadioButton_1 = new System.Windows.Forms.RadioButton();
            this.FeedbackResolution2ParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.FeedbackUnits2ParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FeedbackPolarity2ParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.FeedbackResolution2ParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackUnits2ParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackPolarity2ParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FeedbackVoltageMon2ParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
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
            this.FeedbackVoltageMonParameterDescUnits.ParameterID = new ParameterID(0, 32, ParameterType.RealParameter);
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
            this.FeedbackPolarityParameterComboBox.ParameterID = new ParameterID(0, 30, ParameterType.RealParameter);
            this.FeedbackPolarityParameterComboBox.ParameterNumber = 30;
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
            this.FeedbackResolutionParameterTextBox.ParameterID = new ParameterID(0, 31, ParameterType.RealParameter);
            this.FeedbackResolutionParameterTextBox.ParameterNumber = 31;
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
            this.FeedbackUnitsParameterComboBox.ParameterID = new ParameterID(0, 29, ParameterType.RealParameter);
            this.FeedbackUnitsParameterComboBox.ParameterNumber = 29;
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
            this.FeedbackTypeParameterComboBox.ParameterID = new ParameterID(0, 28, ParameterType.RealParameter);
            this.FeedbackTypeParameterComboBox.ParameterNumber = 28;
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
            this.OverSpeed1ParameterComboBox.ParameterID = new ParameterID(0, 24, ParameterType.RealParameter);
            this.OverSpeed1ParameterComboBox.ParameterNumber = 24;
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
            this.FeedbackResolution2ParameterTextBox.ParameterID = new ParameterID(0, 36, ParameterType.RealParameter);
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
            this.FeedbackUnits2ParameterComboBox.ParameterID = new ParameterID(0, 34, ParameterType.RealParameter);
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
            this.FeedbackPolarity2ParameterComboBox.ParameterID = new ParameterID(0, 35, ParameterType.RealParameter);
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
            this.FeedbackVoltageMon2ParameterDescUnits.ParameterID = new ParameterID(0, 37, ParameterType.RealParameter);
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
            // SafeSpeedMonitor_Feedback_Mode_Page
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
            this.Name = "SafeSpeedMonitor_Feedback_Mode_Page";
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

        #endregion

        internal virtual System.Windows.Forms.Label Label4 { get; set; }
        internal virtual System.Windows.Forms.Label Label5 { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackVoltageMonParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackPolarityParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterComboBox FeedbackPolarityParameterComboBox { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackResolutionParameterDescUnits { get; set; }
        private RADrvWizardControls.ParameterTextBox _FeedbackResolutionParameterTextBox;
        internal virtual RADrvWizardControls.ParameterTextBox FeedbackResolutionParameterTextBox {
            get {
                return _FeedbackResolutionParameterTextBox;
            }
            set {
                if (_FeedbackResolutionParameterTextBox != null) {
                    _FeedbackResolutionParameterTextBox.LostFocus -= FeedbackResolutionParameterTextBox_TextChanged;
                }
                _FeedbackResolutionParameterTextBox = value;
                if (_FeedbackResolutionParameterTextBox != null) {
                    _FeedbackResolutionParameterTextBox.LostFocus += FeedbackResolutionParameterTextBox_TextChanged;
                }
            }
        }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackUnitsParameterDescUnits { get; set; }
        private RADrvWizardControls.ParameterComboBox _FeedbackUnitsParameterComboBox;
        internal virtual RADrvWizardControls.ParameterComboBox FeedbackUnitsParameterComboBox {
            get {
                return _FeedbackUnitsParameterComboBox;
            }
            set {
                if (_FeedbackUnitsParameterComboBox != null) {
                    _FeedbackUnitsParameterComboBox.SelectedIndexChanged -= FeedbackUnitsParameterComboBox_SelectedIndexChanged;
                }
                _FeedbackUnitsParameterComboBox = value;
                if (_FeedbackUnitsParameterComboBox != null) {
                    _FeedbackUnitsParameterComboBox.SelectedIndexChanged += FeedbackUnitsParameterComboBox_SelectedIndexChanged;
                }
            }
        }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackTypeParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterComboBox FeedbackTypeParameterComboBox { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits OverSpeed1ParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterComboBox OverSpeed1ParameterComboBox { get; set; }
        internal virtual System.Windows.Forms.GroupBox FeedbackModeGroupBox { get; set; }
        private System.Windows.Forms.RadioButton _FeedbackModeRadioButton_3;
        internal virtual System.Windows.Forms.RadioButton FeedbackModeRadioButton_3 {
            get {
                return _FeedbackModeRadioButton_3;
            }
            set {
                if (_FeedbackModeRadioButton_3 != null) {
                    _FeedbackModeRadioButton_3.CheckedChanged -= FeedbackModeRadioButton_3_CheckedChanged;
                }
                _FeedbackModeRadioButton_3 = value;
                if (_FeedbackModeRadioButton_3 != null) {
                    _FeedbackModeRadioButton_3.CheckedChanged += FeedbackModeRadioButton_3_CheckedChanged;
                }
            }
        }
        private System.Windows.Forms.RadioButton _FeedbackModeRadioButton_2;
        internal virtual System.Windows.Forms.RadioButton FeedbackModeRadioButton_2 {
            get {
                return _FeedbackModeRadioButton_2;
            }
            set {
                if (_FeedbackModeRadioButton_2 != null) {
                    _FeedbackModeRadioButton_2.CheckedChanged -= FeedbackModeRadioButton_2_CheckedChanged;
                }
                _FeedbackModeRadioButton_2 = value;
                if (_FeedbackModeRadioButton_2 != null) {
                    _FeedbackModeRadioButton_2.CheckedChanged += FeedbackModeRadioButton_2_CheckedChanged;
                }
            }
        }
        private System.Windows.Forms.RadioButton _FeedbackModeRadioButton_1;
        internal virtual System.Windows.Forms.RadioButton FeedbackModeRadioButton_1 {
            get {
                return _FeedbackModeRadioButton_1;
            }
            set {
                if (_FeedbackModeRadioButton_1 != null) {
                    _FeedbackModeRadioButton_1.CheckedChanged -= FeedbackModeRadioButton_1_CheckedChanged;
                }
                _FeedbackModeRadioButton_1 = value;
                if (_FeedbackModeRadioButton_1 != null) {
                    _FeedbackModeRadioButton_1.CheckedChanged += FeedbackModeRadioButton_1_CheckedChanged;
                }
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox FeedbackResolution2ParameterTextBox { get; set; }
        private RADrvWizardControls.ParameterComboBox _FeedbackUnits2ParameterComboBox;
        internal virtual RADrvWizardControls.ParameterComboBox FeedbackUnits2ParameterComboBox {
            get {
                return _FeedbackUnits2ParameterComboBox;
            }
            set {
                if (_FeedbackUnits2ParameterComboBox != null) {
                    _FeedbackUnits2ParameterComboBox.SelectedIndexChanged -= FeedbackUnits2ParameterComboBox_SelectedIndexChanged;
                }
                _FeedbackUnits2ParameterComboBox = value;
                if (_FeedbackUnits2ParameterComboBox != null) {
                    _FeedbackUnits2ParameterComboBox.SelectedIndexChanged += FeedbackUnits2ParameterComboBox_SelectedIndexChanged;
                }
            }
        }
        internal virtual RADrvWizardControls.ParameterComboBox FeedbackPolarity2ParameterComboBox { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackResolution2ParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackUnits2ParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackPolarity2ParameterDescUnits { get; set; }
        internal virtual RADrvWizardControls.ParameterDescUnits FeedbackVoltageMon2ParameterDescUnits { get; set; }
        internal virtual System.Windows.Forms.Panel Encoder2Panel { get; set; }
        private System.Windows.Forms.CheckBox _EnableEncoder2;
        internal virtual System.Windows.Forms.CheckBox EnableEncoder2 {
            get {
                return _EnableEncoder2;
            }
            set {
                if (_EnableEncoder2 != null) {
                    _EnableEncoder2.CheckedChanged -= EnableEncoder2_CheckedChanged;
                }
                _EnableEncoder2 = value;
                if (_EnableEncoder2 != null) {
                    _EnableEncoder2.CheckedChanged += EnableEncoder2_CheckedChanged;
                }
            }
        }
        internal virtual System.Windows.Forms.Label Label1 { get; set; }
        private System.Windows.Forms.ComboBox _FeedbackVoltageMonComboBox;
        internal virtual System.Windows.Forms.ComboBox FeedbackVoltageMonComboBox {
            get {
                return _FeedbackVoltageMonComboBox;
            }
            set {
                if (_FeedbackVoltageMonComboBox != null) {
                    _FeedbackVoltageMonComboBox.SelectedIndexChanged -= FeedbackVoltageMonComboBox_SelectedIndexChanged;
                }
                _FeedbackVoltageMonComboBox = value;
                if (_FeedbackVoltageMonComboBox != null) {
                    _FeedbackVoltageMonComboBox.SelectedIndexChanged += FeedbackVoltageMonComboBox_SelectedIndexChanged;
                }
            }
        }
        private System.Windows.Forms.ComboBox _FeedbackVoltageMon2ComboBox;
        internal virtual System.Windows.Forms.ComboBox FeedbackVoltageMon2ComboBox {
            get {
                return _FeedbackVoltageMon2ComboBox;
            }
            set {
                if (_FeedbackVoltageMon2ComboBox != null) {
                    _FeedbackVoltageMon2ComboBox.SelectedIndexChanged -= FeedbackVoltageMon2ComboBox_SelectedIndexChanged;
                }
                _FeedbackVoltageMon2ComboBox = value;
                if (_FeedbackVoltageMon2ComboBox != null) {
                    _FeedbackVoltageMon2ComboBox.SelectedIndexChanged += FeedbackVoltageMon2ComboBox_SelectedIndexChanged;
                }
            }
        }
    }
}
