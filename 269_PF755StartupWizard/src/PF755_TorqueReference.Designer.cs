using ZenmeTro;

namespace PF755_StartupWizard
{
    partial class PF755_TorqueReference
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_TorqueReference));
            this.P_2_Torque = new System.Windows.Forms.Panel();
            this.P_2TorqueRefDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P_2TorqueRefParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P_2TorqueRefParamIndir = new RADrvWizardControls.ParameterIndirectControl();
            this.titleLabel = new System.Windows.Forms.Label();
            this.P6_AnalogIOPanel = new System.Windows.Forms.Panel();
            this.P6AnalogInSqrtDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInSqrtCheck = new RADrvWizardControls.ParameterCheckBox();
            this.P6AnalogIOLabel = new System.Windows.Forms.Label();
            this.P6ActualValueLabelDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6ActualValueTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInLossActionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLossActionCB = new RADrvWizardControls.ParameterComboBox();
            this.P6RefInputGraph = new RADrvWizardControls.CustomGraph();
            this.P6AnalogInLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P6SpeedRefALowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefALowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogTypeValLabel = new System.Windows.Forms.Label();
            this.P6AnalogTypeLabel = new System.Windows.Forms.Label();
            this.P6SpeedRefAHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefAHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P1_TorqueRefASetpointPanel = new System.Windows.Forms.Panel();
            this.P1TorqueRefASetpointDU = new RADrvWizardControls.ParameterDescUnits();
            this.P1TorqueRefASetpointTB = new RADrvWizardControls.ParameterTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.P2_PortPanel = new System.Windows.Forms.Panel();
            this.P2RefPortValLabel = new System.Windows.Forms.Label();
            this.P2RefPortLabel = new System.Windows.Forms.Label();
            this.P2PortImage = new System.Windows.Forms.PictureBox();
            this.P_2_Torque.SuspendLayout();
            this.P_2TorqueRefDescUnits.SuspendLayout();
            this.P6_AnalogIOPanel.SuspendLayout();
            this.P6AnalogInSqrtDescUnits.SuspendLayout();
            this.P6ActualValueLabelDescUnits.SuspendLayout();
            this.P6AnalogInLossActionDescUnits.SuspendLayout();
            this.P6AnalogInLowDescUnits.SuspendLayout();
            this.P6AnalogInHiDescUnits.SuspendLayout();
            this.P6SpeedRefALowDescUnits.SuspendLayout();
            this.P6SpeedRefAHiDescUnits.SuspendLayout();
            this.P1_TorqueRefASetpointPanel.SuspendLayout();
            this.P1TorqueRefASetpointDU.SuspendLayout();
            this.P2_PortPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).BeginInit();
            this.SuspendLayout();
            // 
            // P_2_Torque
            // 
            this.P_2_Torque.Controls.Add(this.P_2TorqueRefDescUnits);
            resources.ApplyResources(this.P_2_Torque, "P_2_Torque");
            this.P_2_Torque.Name = "P_2_Torque";
            // 
            // P_2TorqueRefDescUnits
            // 
            this.P_2TorqueRefDescUnits.Controls.Add(this.P_2TorqueRefParamHolder);
            resources.ApplyResources(this.P_2TorqueRefDescUnits, "P_2TorqueRefDescUnits");
            this.P_2TorqueRefDescUnits.Name = "P_2TorqueRefDescUnits";
            this.P_2TorqueRefDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            // 
            // P_2TorqueRefParamHolder
            // 
            this.P_2TorqueRefParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P_2TorqueRefParamHolder.CollapsibleControl = this.P_2TorqueRefParamIndir;
            resources.ApplyResources(this.P_2TorqueRefParamHolder, "P_2TorqueRefParamHolder");
            this.P_2TorqueRefParamHolder.Name = "P_2TorqueRefParamHolder";
            // 
            // P_2TorqueRefParamIndir
            // 
            this.P_2TorqueRefParamIndir.HideReserved = true;
            this.P_2TorqueRefParamIndir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P_2TorqueRefParamIndir, "P_2TorqueRefParamIndir");
            this.P_2TorqueRefParamIndir.Name = "P_2TorqueRefParamIndir";
            this.P_2TorqueRefParamIndir.ParameterID = new ParameterID(0, 675, ParameterType.RealParameter);
            this.P_2TorqueRefParamIndir.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.P_2TorqueRefParamIndir_ParameterLinkChangeEvent);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // P6_AnalogIOPanel
            // 
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInSqrtDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogIOLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6ActualValueLabelDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLossActionDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6RefInputGraph);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInHiDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefALowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeValLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefAHiDescUnits);
            resources.ApplyResources(this.P6_AnalogIOPanel, "P6_AnalogIOPanel");
            this.P6_AnalogIOPanel.Name = "P6_AnalogIOPanel";
            // 
            // P6AnalogInSqrtDescUnits
            // 
            this.P6AnalogInSqrtDescUnits.Controls.Add(this.P6AnalogInSqrtCheck);
            resources.ApplyResources(this.P6AnalogInSqrtDescUnits, "P6AnalogInSqrtDescUnits");
            this.P6AnalogInSqrtDescUnits.Name = "P6AnalogInSqrtDescUnits";
            this.P6AnalogInSqrtDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInSqrtDescUnits.Tag = "";
            // 
            // P6AnalogInSqrtCheck
            // 
            resources.ApplyResources(this.P6AnalogInSqrtCheck, "P6AnalogInSqrtCheck");
            this.P6AnalogInSqrtCheck.KeepFocusWhenInvalid = false;
            this.P6AnalogInSqrtCheck.Name = "P6AnalogInSqrtCheck";
            this.P6AnalogInSqrtCheck.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInSqrtCheck.UseVisualStyleBackColor = true;
            this.P6AnalogInSqrtCheck.CheckedChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogIOLabel
            // 
            resources.ApplyResources(this.P6AnalogIOLabel, "P6AnalogIOLabel");
            this.P6AnalogIOLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.P6AnalogIOLabel.Name = "P6AnalogIOLabel";
            // 
            // P6ActualValueLabelDescUnits
            // 
            this.P6ActualValueLabelDescUnits.Controls.Add(this.P6ActualValueTB);
            resources.ApplyResources(this.P6ActualValueLabelDescUnits, "P6ActualValueLabelDescUnits");
            this.P6ActualValueLabelDescUnits.Name = "P6ActualValueLabelDescUnits";
            this.P6ActualValueLabelDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6ActualValueLabelDescUnits.Tag = "";
            // 
            // P6ActualValueTB
            // 
            this.P6ActualValueTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6ActualValueTB, "P6ActualValueTB");
            this.P6ActualValueTB.Name = "P6ActualValueTB";
            this.P6ActualValueTB.OverrideParameterBounds = false;
            this.P6ActualValueTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6ActualValueTB.PortNumber = 0;
            this.P6ActualValueTB.ReadOnly = true;
            this.P6ActualValueTB.TabStop = false;
            this.P6ActualValueTB.UserEngMaxValue = "0";
            this.P6ActualValueTB.UserEngMinValue = "0";
            this.P6ActualValueTB.UserInternalMaxValue = 0;
            this.P6ActualValueTB.UserInternalMinValue = 0;
            // 
            // P6AnalogInLossActionDescUnits
            // 
            this.P6AnalogInLossActionDescUnits.Controls.Add(this.P6AnalogInLossActionCB);
            resources.ApplyResources(this.P6AnalogInLossActionDescUnits, "P6AnalogInLossActionDescUnits");
            this.P6AnalogInLossActionDescUnits.Name = "P6AnalogInLossActionDescUnits";
            this.P6AnalogInLossActionDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLossActionDescUnits.Tag = "";
            // 
            // P6AnalogInLossActionCB
            // 
            this.P6AnalogInLossActionCB.AllowReserved = false;
            this.P6AnalogInLossActionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.P6AnalogInLossActionCB.FormattingEnabled = true;
            this.P6AnalogInLossActionCB.HideReserved = true;
            this.P6AnalogInLossActionCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInLossActionCB, "P6AnalogInLossActionCB");
            this.P6AnalogInLossActionCB.Name = "P6AnalogInLossActionCB";
            this.P6AnalogInLossActionCB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLossActionCB.PortNumber = 0;
            this.P6AnalogInLossActionCB.SelectedEnum = -1;
            // 
            // P6RefInputGraph
            // 
            this.P6RefInputGraph.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.P6RefInputGraph, "P6RefInputGraph");
            this.P6RefInputGraph.Name = "P6RefInputGraph";
            this.P6RefInputGraph.ShowAxisNumbers = true;
            this.P6RefInputGraph.ShowGraph = true;
            this.P6RefInputGraph.XAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.XAxisRangeToZero = -20D;
            this.P6RefInputGraph.XAxisRangeZeroTo = 20D;
            this.P6RefInputGraph.YAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.YAxisRangeToZero = -60D;
            this.P6RefInputGraph.YAxisRangeZeroTo = 60D;
            // 
            // P6AnalogInLowDescUnits
            // 
            this.P6AnalogInLowDescUnits.Controls.Add(this.P6AnalogInLowTB);
            resources.ApplyResources(this.P6AnalogInLowDescUnits, "P6AnalogInLowDescUnits");
            this.P6AnalogInLowDescUnits.Name = "P6AnalogInLowDescUnits";
            this.P6AnalogInLowDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLowDescUnits.Tag = "";
            // 
            // P6AnalogInLowTB
            // 
            this.P6AnalogInLowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInLowTB, "P6AnalogInLowTB");
            this.P6AnalogInLowTB.Name = "P6AnalogInLowTB";
            this.P6AnalogInLowTB.OverrideParameterBounds = false;
            this.P6AnalogInLowTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLowTB.PortNumber = 0;
            this.P6AnalogInLowTB.UserEngMaxValue = "0";
            this.P6AnalogInLowTB.UserEngMinValue = "0";
            this.P6AnalogInLowTB.UserInternalMaxValue = 0;
            this.P6AnalogInLowTB.UserInternalMinValue = 0;
            this.P6AnalogInLowTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogInHiDescUnits
            // 
            this.P6AnalogInHiDescUnits.Controls.Add(this.P6AnalogInHiTB);
            resources.ApplyResources(this.P6AnalogInHiDescUnits, "P6AnalogInHiDescUnits");
            this.P6AnalogInHiDescUnits.Name = "P6AnalogInHiDescUnits";
            this.P6AnalogInHiDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInHiDescUnits.Tag = "";
            // 
            // P6AnalogInHiTB
            // 
            this.P6AnalogInHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInHiTB, "P6AnalogInHiTB");
            this.P6AnalogInHiTB.Name = "P6AnalogInHiTB";
            this.P6AnalogInHiTB.OverrideParameterBounds = false;
            this.P6AnalogInHiTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInHiTB.PortNumber = 0;
            this.P6AnalogInHiTB.UserEngMaxValue = "0";
            this.P6AnalogInHiTB.UserEngMinValue = "0";
            this.P6AnalogInHiTB.UserInternalMaxValue = 0;
            this.P6AnalogInHiTB.UserInternalMinValue = 0;
            this.P6AnalogInHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6SpeedRefALowDescUnits
            // 
            this.P6SpeedRefALowDescUnits.Controls.Add(this.P6SpeedRefALowTB);
            resources.ApplyResources(this.P6SpeedRefALowDescUnits, "P6SpeedRefALowDescUnits");
            this.P6SpeedRefALowDescUnits.Name = "P6SpeedRefALowDescUnits";
            this.P6SpeedRefALowDescUnits.ParameterID = new ParameterID(0, 678, ParameterType.RealParameter);
            this.P6SpeedRefALowDescUnits.Tag = "";
            // 
            // P6SpeedRefALowTB
            // 
            this.P6SpeedRefALowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefALowTB, "P6SpeedRefALowTB");
            this.P6SpeedRefALowTB.Name = "P6SpeedRefALowTB";
            this.P6SpeedRefALowTB.OverrideParameterBounds = false;
            this.P6SpeedRefALowTB.ParameterID = new ParameterID(0, 678, ParameterType.RealParameter);
            this.P6SpeedRefALowTB.ParameterNumber = 678;
            this.P6SpeedRefALowTB.PortNumber = 0;
            this.P6SpeedRefALowTB.UserEngMaxValue = "0";
            this.P6SpeedRefALowTB.UserEngMinValue = "0";
            this.P6SpeedRefALowTB.UserInternalMaxValue = 0;
            this.P6SpeedRefALowTB.UserInternalMinValue = 0;
            this.P6SpeedRefALowTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogTypeValLabel
            // 
            resources.ApplyResources(this.P6AnalogTypeValLabel, "P6AnalogTypeValLabel");
            this.P6AnalogTypeValLabel.Name = "P6AnalogTypeValLabel";
            // 
            // P6AnalogTypeLabel
            // 
            this.P6AnalogTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P6AnalogTypeLabel, "P6AnalogTypeLabel");
            this.P6AnalogTypeLabel.Name = "P6AnalogTypeLabel";
            // 
            // P6SpeedRefAHiDescUnits
            // 
            this.P6SpeedRefAHiDescUnits.Controls.Add(this.P6SpeedRefAHiTB);
            resources.ApplyResources(this.P6SpeedRefAHiDescUnits, "P6SpeedRefAHiDescUnits");
            this.P6SpeedRefAHiDescUnits.Name = "P6SpeedRefAHiDescUnits";
            this.P6SpeedRefAHiDescUnits.ParameterID = new ParameterID(0, 677, ParameterType.RealParameter);
            this.P6SpeedRefAHiDescUnits.Tag = "";
            // 
            // P6SpeedRefAHiTB
            // 
            this.P6SpeedRefAHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefAHiTB, "P6SpeedRefAHiTB");
            this.P6SpeedRefAHiTB.Name = "P6SpeedRefAHiTB";
            this.P6SpeedRefAHiTB.OverrideParameterBounds = false;
            this.P6SpeedRefAHiTB.ParameterID = new ParameterID(0, 677, ParameterType.RealParameter);
            this.P6SpeedRefAHiTB.ParameterNumber = 677;
            this.P6SpeedRefAHiTB.PortNumber = 0;
            this.P6SpeedRefAHiTB.UserEngMaxValue = "0";
            this.P6SpeedRefAHiTB.UserEngMinValue = "0";
            this.P6SpeedRefAHiTB.UserInternalMaxValue = 0;
            this.P6SpeedRefAHiTB.UserInternalMinValue = 0;
            this.P6SpeedRefAHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P1_TorqueRefASetpointPanel
            // 
            this.P1_TorqueRefASetpointPanel.Controls.Add(this.P1TorqueRefASetpointDU);
            resources.ApplyResources(this.P1_TorqueRefASetpointPanel, "P1_TorqueRefASetpointPanel");
            this.P1_TorqueRefASetpointPanel.Name = "P1_TorqueRefASetpointPanel";
            // 
            // P1TorqueRefASetpointDU
            // 
            this.P1TorqueRefASetpointDU.Controls.Add(this.P1TorqueRefASetpointTB);
            resources.ApplyResources(this.P1TorqueRefASetpointDU, "P1TorqueRefASetpointDU");
            this.P1TorqueRefASetpointDU.Name = "P1TorqueRefASetpointDU";
            this.P1TorqueRefASetpointDU.ParameterID = new ParameterID(0, 676, ParameterType.RealParameter);
            this.P1TorqueRefASetpointDU.Tag = "";
            // 
            // P1TorqueRefASetpointTB
            // 
            this.P1TorqueRefASetpointTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1TorqueRefASetpointTB, "P1TorqueRefASetpointTB");
            this.P1TorqueRefASetpointTB.Name = "P1TorqueRefASetpointTB";
            this.P1TorqueRefASetpointTB.OverrideParameterBounds = false;
            this.P1TorqueRefASetpointTB.ParameterID = new ParameterID(0, 676, ParameterType.RealParameter);
            this.P1TorqueRefASetpointTB.ParameterNumber = 676;
            this.P1TorqueRefASetpointTB.PortNumber = 0;
            this.P1TorqueRefASetpointTB.UserEngMaxValue = "0";
            this.P1TorqueRefASetpointTB.UserEngMinValue = "0";
            this.P1TorqueRefASetpointTB.UserInternalMaxValue = 0;
            this.P1TorqueRefASetpointTB.UserInternalMinValue = 0;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // P2_PortPanel
            // 
            this.P2_PortPanel.Controls.Add(this.P2RefPortValLabel);
            this.P2_PortPanel.Controls.Add(this.P2RefPortLabel);
            this.P2_PortPanel.Controls.Add(this.P2PortImage);
            resources.ApplyResources(this.P2_PortPanel, "P2_PortPanel");
            this.P2_PortPanel.Name = "P2_PortPanel";
            // 
            // P2RefPortValLabel
            // 
            resources.ApplyResources(this.P2RefPortValLabel, "P2RefPortValLabel");
            this.P2RefPortValLabel.Name = "P2RefPortValLabel";
            // 
            // P2RefPortLabel
            // 
            resources.ApplyResources(this.P2RefPortLabel, "P2RefPortLabel");
            this.P2RefPortLabel.Name = "P2RefPortLabel";
            // 
            // P2PortImage
            // 
            resources.ApplyResources(this.P2PortImage, "P2PortImage");
            this.P2PortImage.Name = "P2PortImage";
            this.P2PortImage.TabStop = false;
            // 
            // PF755_TorqueReference
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P6_AnalogIOPanel);
            this.Controls.Add(this.P1_TorqueRefASetpointPanel);
            this.Controls.Add(this.P2_PortPanel);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.P_2_Torque);
            this.Name = "PF755_TorqueReference";
            this.P_2_Torque.ResumeLayout(false);
            this.P_2TorqueRefDescUnits.ResumeLayout(false);
            this.P6_AnalogIOPanel.ResumeLayout(false);
            this.P6_AnalogIOPanel.PerformLayout();
            this.P6AnalogInSqrtDescUnits.ResumeLayout(false);
            this.P6AnalogInSqrtDescUnits.PerformLayout();
            this.P6ActualValueLabelDescUnits.ResumeLayout(false);
            this.P6ActualValueLabelDescUnits.PerformLayout();
            this.P6AnalogInLossActionDescUnits.ResumeLayout(false);
            this.P6AnalogInLowDescUnits.ResumeLayout(false);
            this.P6AnalogInLowDescUnits.PerformLayout();
            this.P6AnalogInHiDescUnits.ResumeLayout(false);
            this.P6AnalogInHiDescUnits.PerformLayout();
            this.P6SpeedRefALowDescUnits.ResumeLayout(false);
            this.P6SpeedRefALowDescUnits.PerformLayout();
            this.P6SpeedRefAHiDescUnits.ResumeLayout(false);
            this.P6SpeedRefAHiDescUnits.PerformLayout();
            this.P1_TorqueRefASetpointPanel.ResumeLayout(false);
            this.P1TorqueRefASetpointDU.ResumeLayout(false);
            this.P1TorqueRefASetpointDU.PerformLayout();
            this.P2_PortPanel.ResumeLayout(false);
            this.P2_PortPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel P_2_Torque;
        private RADrvWizardControls.PopupParameterHolder P_2TorqueRefParamHolder;
        protected System.Windows.Forms.Label titleLabel;
        private RADrvWizardControls.ParameterIndirectControl P_2TorqueRefParamIndir;
        private System.Windows.Forms.Panel P6_AnalogIOPanel;
        private RADrvWizardControls.ParameterDescUnits P6ActualValueLabelDescUnits;
        private RADrvWizardControls.ParameterTextBox P6ActualValueTB;
        private RADrvWizardControls.ParameterDescUnits P6AnalogInLossActionDescUnits;
        private RADrvWizardControls.ParameterComboBox P6AnalogInLossActionCB;
        private RADrvWizardControls.CustomGraph P6RefInputGraph;
        private RADrvWizardControls.ParameterDescUnits P6AnalogInLowDescUnits;
        private RADrvWizardControls.ParameterTextBox P6AnalogInLowTB;
        private RADrvWizardControls.ParameterDescUnits P6AnalogInHiDescUnits;
        private RADrvWizardControls.ParameterTextBox P6AnalogInHiTB;
        private RADrvWizardControls.ParameterDescUnits P6SpeedRefALowDescUnits;
        private RADrvWizardControls.ParameterTextBox P6SpeedRefALowTB;
        private System.Windows.Forms.Label P6AnalogTypeValLabel;
        protected System.Windows.Forms.Label P6AnalogTypeLabel;
        private RADrvWizardControls.ParameterDescUnits P6SpeedRefAHiDescUnits;
        private RADrvWizardControls.ParameterTextBox P6SpeedRefAHiTB;
        private System.Windows.Forms.Panel P1_TorqueRefASetpointPanel;
        private RADrvWizardControls.ParameterDescUnits P1TorqueRefASetpointDU;
        private RADrvWizardControls.ParameterTextBox P1TorqueRefASetpointTB;
        protected System.Windows.Forms.Label P6AnalogIOLabel;
        protected System.Windows.Forms.GroupBox groupBox4;
        private RADrvWizardControls.ParameterDescUnits P_2TorqueRefDescUnits;
        private System.Windows.Forms.Panel P2_PortPanel;
        private System.Windows.Forms.Label P2RefPortValLabel;
        private System.Windows.Forms.Label P2RefPortLabel;
        private System.Windows.Forms.PictureBox P2PortImage;
        private RADrvWizardControls.ParameterDescUnits P6AnalogInSqrtDescUnits;
        private RADrvWizardControls.ParameterCheckBox P6AnalogInSqrtCheck;
    }
}
