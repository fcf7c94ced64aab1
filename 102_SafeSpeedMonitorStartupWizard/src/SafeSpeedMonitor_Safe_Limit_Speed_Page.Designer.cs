using ZenmeTro;
namespace SafeSpeedMonitorStartupWizard {
    public partial class SafeSpeedMonitor_Safe_Limit_Speed_Page {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Safe_Limit_Speed_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.PageTabs = new System.Windows.Forms.TabControl();
            this.DisabledTabControl = new System.Windows.Forms.TabPage();
            this.Label2 = new System.Windows.Forms.Label();
            this.EnabledTabControl = new System.Windows.Forms.TabPage();
            this.PulseGroupBox = new System.Windows.Forms.GroupBox();
            this.PulseTestOff = new System.Windows.Forms.RadioButton();
            this.PulseTestOn = new System.Windows.Forms.RadioButton();
            this.safelimitspeedCustomGraph = new RADrvWizardControls.CustomGraph();
            this.SpeedHysteresisParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SpeedHysteresisParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.LimitSpeedInputParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.LimitSpeedInputParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.SafeSpeedLimitParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SafeSpeedLimitParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.LimitSpeedMonDelayParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.LimitSpeedMonDelayParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.PageTabs.SuspendLayout();
            this.DisabledTabControl.SuspendLayout();
            this.EnabledTabControl.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
            this.SpeedHysteresisParameterDescUnits.SuspendLayout();
            this.LimitSpeedInputParameterDescUnits.SuspendLayout();
            this.SafeSpeedLimitParameterDescUnits.SuspendLayout();
            this.LimitSpeedMonDelayParameterDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // PageTabs
            // 
            this.PageTabs.AccessibleDescription = null;
            this.PageTabs.AccessibleName = null;
            resources.ApplyResources(this.PageTabs, "PageTabs");
            this.PageTabs.BackgroundImage = null;
            this.PageTabs.Controls.Add(this.DisabledTabControl);
            this.PageTabs.Controls.Add(this.EnabledTabControl);
            this.PageTabs.Font = null;
            this.PageTabs.Name = "PageTabs";
            this.PageTabs.SelectedIndex = 0;
            this.PageTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // DisabledTabControl
            // 
            this.DisabledTabControl.AccessibleDescription = null;
            this.DisabledTabControl.AccessibleName = null;
            resources.ApplyResources(this.DisabledTabControl, "DisabledTabControl");
            this.DisabledTabControl.BackgroundImage = null;
            this.DisabledTabControl.Controls.Add(this.Label2);
            this.DisabledTabControl.Font = null;
            this.DisabledTabControl.Name = "DisabledTabControl";
            this.DisabledTabControl.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // EnabledTabControl
            // 
            this.EnabledTabControl.AccessibleDescription = null;
            this.EnabledTabControl.AccessibleName = null;
            resources.ApplyResources(this.EnabledTabControl, "EnabledTabControl");
            this.EnabledTabControl.BackgroundImage = null;
            this.EnabledTabControl.Controls.Add(this.PulseGroupBox);
            this.EnabledTabControl.Controls.Add(this.safelimitspeedCustomGraph);
            this.EnabledTabControl.Controls.Add(this.SpeedHysteresisParameterDescUnits);
            this.EnabledTabControl.Controls.Add(this.LimitSpeedInputParameterDescUnits);
            this.EnabledTabControl.Controls.Add(this.SafeSpeedLimitParameterDescUnits);
            this.EnabledTabControl.Controls.Add(this.LimitSpeedMonDelayParameterDescUnits);
            this.EnabledTabControl.Font = null;
            this.EnabledTabControl.Name = "EnabledTabControl";
            this.EnabledTabControl.UseVisualStyleBackColor = true;
            // 
            // PulseGroupBox
            // 
            this.PulseGroupBox.AccessibleDescription = null;
            this.PulseGroupBox.AccessibleName = null;
            resources.ApplyResources(this.PulseGroupBox, "PulseGroupBox");
            this.PulseGroupBox.BackgroundImage = null;
            this.PulseGroupBox.Controls.Add(this.PulseTestOff);
            this.PulseGroupBox.Controls.Add(this.PulseTestOn);
            this.PulseGroupBox.Font = null;
            this.PulseGroupBox.Name = "PulseGroupBox";
            this.PulseGroupBox.TabStop = false;
            // 
            // PulseTestOff
            // 
            this.PulseTestOff.AccessibleDescription = null;
            this.PulseTestOff.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOff, "PulseTestOff");
            this.PulseTestOff.BackgroundImage = null;
            this.PulseTestOff.Font = null;
            this.PulseTestOff.Name = "PulseTestOff";
            this.PulseTestOff.TabStop = true;
            this.PulseTestOff.UseVisualStyleBackColor = true;
            this.PulseTestOff.CheckedChanged += new System.EventHandler(this.PulseTestOff_CheckedChanged);
            // 
            // PulseTestOn
            // 
            this.PulseTestOn.AccessibleDescription = null;
            this.PulseTestOn.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOn, "PulseTestOn");
            this.PulseTestOn.BackgroundImage = null;
            this.PulseTestOn.Font = null;
            this.PulseTestOn.Name = "PulseTestOn";
            this.PulseTestOn.TabStop = true;
            this.PulseTestOn.UseVisualStyleBackColor = true;
            this.PulseTestOn.CheckedChanged += new System.EventHandler(this.PulseTestOn_CheckedChanged);
            // 
            // safelimitspeedCustomGraph
            // 
            this.safelimitspeedCustomGraph.AccessibleDescription = null;
            this.safelimitspeedCustomGraph.AccessibleName = null;
            resources.ApplyResources(this.safelimitspeedCustomGraph, "safelimitspeedCustomGraph");
            this.safelimitspeedCustomGraph.BackgroundImage = null;
            this.safelimitspeedCustomGraph.Font = null;
            this.safelimitspeedCustomGraph.Name = "safelimitspeedCustomGraph";
            this.safelimitspeedCustomGraph.ShowAxisNumbers = true;
            this.safelimitspeedCustomGraph.ShowGraph = true;
            this.safelimitspeedCustomGraph.XAxisColor = System.Drawing.Color.Black;
            this.safelimitspeedCustomGraph.XAxisRangeToZero = 0;
            this.safelimitspeedCustomGraph.XAxisRangeZeroTo = 40;
            this.safelimitspeedCustomGraph.YAxisColor = System.Drawing.Color.Black;
            this.safelimitspeedCustomGraph.YAxisRangeToZero = 0;
            this.safelimitspeedCustomGraph.YAxisRangeZeroTo = 20;
            // 
            // SpeedHysteresisParameterDescUnits
            // 
            this.SpeedHysteresisParameterDescUnits.AccessibleDescription = null;
            this.SpeedHysteresisParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.SpeedHysteresisParameterDescUnits, "SpeedHysteresisParameterDescUnits");
            this.SpeedHysteresisParameterDescUnits.BackgroundImage = null;
            this.SpeedHysteresisParameterDescUnits.Controls.Add(this.SpeedHysteresisParameterTextBox);
            this.SpeedHysteresisParameterDescUnits.Font = null;
            this.SpeedHysteresisParameterDescUnits.Name = "SpeedHysteresisParameterDescUnits";
            this.SpeedHysteresisParameterDescUnits.Units = null;
            // 
            // SpeedHysteresisParameterTextBox
            // 
            this.SpeedHysteresisParameterTextBox.AccessibleDescription = null;
            this.SpeedHysteresisParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.SpeedHysteresisParameterTextBox, "SpeedHysteresisParameterTextBox");
            this.SpeedHysteresisParameterTextBox.BackgroundImage = null;
            this.SpeedHysteresisParameterTextBox.Font = null;
            this.SpeedHysteresisParameterTextBox.KeepFocusWhenInvalid = false;
            this.SpeedHysteresisParameterTextBox.Name = "SpeedHysteresisParameterTextBox";
            this.SpeedHysteresisParameterTextBox.OverrideParameterBounds = false;
            this.SpeedHysteresisParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 56, ZenmeTro.ParameterType.RealParameter);
            this.SpeedHysteresisParameterTextBox.ParameterNumber = 56;
            this.SpeedHysteresisParameterTextBox.PortNumber = 0;
            this.SpeedHysteresisParameterTextBox.UserEngMaxValue = "0";
            this.SpeedHysteresisParameterTextBox.UserEngMinValue = "0";
            this.SpeedHysteresisParameterTextBox.UserInternalMaxValue = System.Convert.ToInt64(0);
            this.SpeedHysteresisParameterTextBox.UserInternalMinValue = System.Convert.ToInt64(0);
            this.SpeedHysteresisParameterTextBox.Validated += new System.EventHandler(this.SpeedHysteresisParameterTextBox_TextChanged);
            // 
            // LimitSpeedInputParameterDescUnits
            // 
            this.LimitSpeedInputParameterDescUnits.AccessibleDescription = null;
            this.LimitSpeedInputParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.LimitSpeedInputParameterDescUnits, "LimitSpeedInputParameterDescUnits");
            this.LimitSpeedInputParameterDescUnits.BackgroundImage = null;
            this.LimitSpeedInputParameterDescUnits.Controls.Add(this.LimitSpeedInputParameterComboBox);
            this.LimitSpeedInputParameterDescUnits.Font = null;
            this.LimitSpeedInputParameterDescUnits.Name = "LimitSpeedInputParameterDescUnits";
            this.LimitSpeedInputParameterDescUnits.Units = null;
            // 
            // LimitSpeedInputParameterComboBox
            // 
            this.LimitSpeedInputParameterComboBox.AccessibleDescription = null;
            this.LimitSpeedInputParameterComboBox.AccessibleName = null;
            this.LimitSpeedInputParameterComboBox.AllowReserved = false;
            resources.ApplyResources(this.LimitSpeedInputParameterComboBox, "LimitSpeedInputParameterComboBox");
            this.LimitSpeedInputParameterComboBox.BackgroundImage = null;
            this.LimitSpeedInputParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LimitSpeedInputParameterComboBox.Font = null;
            this.LimitSpeedInputParameterComboBox.FormattingEnabled = true;
            this.LimitSpeedInputParameterComboBox.HideReserved = true;
            this.LimitSpeedInputParameterComboBox.KeepFocusWhenInvalid = false;
            this.LimitSpeedInputParameterComboBox.Name = "LimitSpeedInputParameterComboBox";
            this.LimitSpeedInputParameterComboBox.ParameterID = new ZenmeTro.ParameterID(0, 52, ZenmeTro.ParameterType.RealParameter);
            this.LimitSpeedInputParameterComboBox.ParameterNumber = 52;
            this.LimitSpeedInputParameterComboBox.PortNumber = 0;
            this.LimitSpeedInputParameterComboBox.SelectedEnum = -1;
            // 
            // SafeSpeedLimitParameterDescUnits
            // 
            this.SafeSpeedLimitParameterDescUnits.AccessibleDescription = null;
            this.SafeSpeedLimitParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.SafeSpeedLimitParameterDescUnits, "SafeSpeedLimitParameterDescUnits");
            this.SafeSpeedLimitParameterDescUnits.BackgroundImage = null;
            this.SafeSpeedLimitParameterDescUnits.Controls.Add(this.SafeSpeedLimitParameterTextBox);
            this.SafeSpeedLimitParameterDescUnits.Font = null;
            this.SafeSpeedLimitParameterDescUnits.Name = "SafeSpeedLimitParameterDescUnits";
            this.SafeSpeedLimitParameterDescUnits.Units = null;
            // 
            // SafeSpeedLimitParameterTextBox
            // 
            this.SafeSpeedLimitParameterTextBox.AccessibleDescription = null;
            this.SafeSpeedLimitParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.SafeSpeedLimitParameterTextBox, "SafeSpeedLimitParameterTextBox");
            this.SafeSpeedLimitParameterTextBox.BackgroundImage = null;
            this.SafeSpeedLimitParameterTextBox.Font = null;
            this.SafeSpeedLimitParameterTextBox.KeepFocusWhenInvalid = false;
            this.SafeSpeedLimitParameterTextBox.Name = "SafeSpeedLimitParameterTextBox";
            this.SafeSpeedLimitParameterTextBox.OverrideParameterBounds = false;
            this.SafeSpeedLimitParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 55, ZenmeTro.ParameterType.RealParameter);
            this.SafeSpeedLimitParameterTextBox.ParameterNumber = 55;
            this.SafeSpeedLimitParameterTextBox.PortNumber = 0;
            this.SafeSpeedLimitParameterTextBox.UserEngMaxValue = "0";
            this.SafeSpeedLimitParameterTextBox.UserEngMinValue = "0";
            this.SafeSpeedLimitParameterTextBox.UserInternalMaxValue = System.Convert.ToInt64(0);
            this.SafeSpeedLimitParameterTextBox.UserInternalMinValue = System.Convert.ToInt64(0);
            this.SafeSpeedLimitParameterTextBox.Validated += new System.EventHandler(this.SafeSpeedLimitParameterTextBox_TextChanged);
            // 
            // LimitSpeedMonDelayParameterDescUnits
            // 
            this.LimitSpeedMonDelayParameterDescUnits.AccessibleDescription = null;
            this.LimitSpeedMonDelayParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.LimitSpeedMonDelayParameterDescUnits, "LimitSpeedMonDelayParameterDescUnits");
            this.LimitSpeedMonDelayParameterDescUnits.BackgroundImage = null;
            this.LimitSpeedMonDelayParameterDescUnits.Controls.Add(this.LimitSpeedMonDelayParameterTextBox);
            this.LimitSpeedMonDelayParameterDescUnits.Font = null;
            this.LimitSpeedMonDelayParameterDescUnits.Name = "LimitSpeedMonDelayParameterDescUnits";
            this.LimitSpeedMonDelayParameterDescUnits.Units = null;
            // 
            // LimitSpeedMonDelayParameterTextBox
            // 
            this.LimitSpeedMonDelayParameterTextBox.AccessibleDescription = null;
            this.LimitSpeedMonDelayParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.LimitSpeedMonDelayParameterTextBox, "LimitSpeedMonDelayParameterTextBox");
            this.LimitSpeedMonDelayParameterTextBox.BackgroundImage = null;
            this.LimitSpeedMonDelayParameterTextBox.Font = null;
            this.LimitSpeedMonDelayParameterTextBox.KeepFocusWhenInvalid = false;
            this.LimitSpeedMonDelayParameterTextBox.Name = "LimitSpeedMonDelayParameterTextBox";
            this.LimitSpeedMonDelayParameterTextBox.OverrideParameterBounds = false;
            this.LimitSpeedMonDelayParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 53, ZenmeTro.ParameterType.RealParameter);
            this.LimitSpeedMonDelayParameterTextBox.ParameterNumber = 53;
            this.LimitSpeedMonDelayParameterTextBox.PortNumber = 0;
            this.LimitSpeedMonDelayParameterTextBox.UserEngMaxValue = "0";
            this.LimitSpeedMonDelayParameterTextBox.UserEngMinValue = "0";
            this.LimitSpeedMonDelayParameterTextBox.UserInternalMaxValue = System.Convert.ToInt64(0);
            this.LimitSpeedMonDelayParameterTextBox.UserInternalMinValue = System.Convert.ToInt64(0);
            this.LimitSpeedMonDelayParameterTextBox.Validated += new System.EventHandler(this.LimitSpeedMonDelayParameterTextBox_TextChanged);
            // 
            // SafeSpeedMonitor_Safe_Limit_Speed_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.PageTabs);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "SafeSpeedMonitor_Safe_Limit_Speed_Page";
            this.PageTabs.ResumeLayout(false);
            this.DisabledTabControl.ResumeLayout(false);
            this.DisabledTabControl.PerformLayout();
            this.EnabledTabControl.ResumeLayout(false);
            this.PulseGroupBox.ResumeLayout(false);
            this.PulseGroupBox.PerformLayout();
            this.SpeedHysteresisParameterDescUnits.ResumeLayout(false);
            this.SpeedHysteresisParameterDescUnits.PerformLayout();
            this.LimitSpeedInputParameterDescUnits.ResumeLayout(false);
            this.SafeSpeedLimitParameterDescUnits.ResumeLayout(false);
            this.SafeSpeedLimitParameterDescUnits.PerformLayout();
            this.LimitSpeedMonDelayParameterDescUnits.ResumeLayout(false);
            this.LimitSpeedMonDelayParameterDescUnits.PerformLayout();
            this.ResumeLayout(false);

        }

        internal RADrvWizardControls.CustomGraph safelimitspeedCustomGraph;
        internal System.Windows.Forms.GroupBox PulseGroupBox;
        internal System.Windows.Forms.RadioButton PulseTestOff;
        internal System.Windows.Forms.RadioButton PulseTestOn;
        internal System.Windows.Forms.TabControl PageTabs;
        internal System.Windows.Forms.TabPage DisabledTabControl;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.TabPage EnabledTabControl;
        internal RADrvWizardControls.ParameterDescUnits SpeedHysteresisParameterDescUnits;
        internal RADrvWizardControls.ParameterTextBox SpeedHysteresisParameterTextBox;
        internal RADrvWizardControls.ParameterDescUnits LimitSpeedInputParameterDescUnits;
        internal RADrvWizardControls.ParameterComboBox LimitSpeedInputParameterComboBox;
        internal RADrvWizardControls.ParameterDescUnits SafeSpeedLimitParameterDescUnits;
        internal RADrvWizardControls.ParameterTextBox SafeSpeedLimitParameterTextBox;
        internal RADrvWizardControls.ParameterDescUnits LimitSpeedMonDelayParameterDescUnits;
        internal RADrvWizardControls.ParameterTextBox LimitSpeedMonDelayParameterTextBox;
        internal System.Windows.Forms.Label Label1;
    }
}
