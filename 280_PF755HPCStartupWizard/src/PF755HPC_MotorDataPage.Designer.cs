using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    partial class PF755HPC_MotorDataPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LabelHeader;
        private RADrvWizardControls.ParameterTextBox TextBoxAmps;
        private RADrvWizardControls.ParameterTextBox TextBoxHertz;
        private RADrvWizardControls.ParameterTextBox TextBoxRPM;
        private RADrvWizardControls.ParameterTextBox TextBoxPower;
        private RADrvWizardControls.ParameterTextBox TextBoxOverload;
        private RADrvWizardControls.ParameterTextBox TextBoxPoles;
        private System.Windows.Forms.Label LabelPoles;
        private System.Windows.Forms.Button ButtonCalculate;
        private RADrvWizardControls.ParameterDescUnits DescUnitsVolts;
        private RADrvWizardControls.ParameterTextBox TextBoxVolts;
        private RADrvWizardControls.ParameterDescUnits DescUnitsAmps;
        private RADrvWizardControls.ParameterDescUnits DescUnitsHertz;
        private RADrvWizardControls.ParameterDescUnits DescUnitsRPM;
        private RADrvWizardControls.ParameterDescUnits DescUnitsPower;
        private RADrvWizardControls.ParameterDescUnits DescUnitsOF;
        private RADrvWizardControls.ParameterDescUnits PowerDescUnits;
        private RADrvWizardControls.ParameterComboBox PowerComboBox;
        private System.Windows.Forms.Label PolesLabel;
    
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_MotorDataPage));
            this.LabelHeader = new System.Windows.Forms.Label();
            this.TextBoxAmps = new RADrvWizardControls.ParameterTextBox();
            this.TextBoxHertz = new RADrvWizardControls.ParameterTextBox();
            this.TextBoxRPM = new RADrvWizardControls.ParameterTextBox();
            this.TextBoxPower = new RADrvWizardControls.ParameterTextBox();
            this.TextBoxOverload = new RADrvWizardControls.ParameterTextBox();
            this.TextBoxPoles = new RADrvWizardControls.ParameterTextBox();
            this.LabelPoles = new System.Windows.Forms.Label();
            this.ButtonCalculate = new System.Windows.Forms.Button();
            this.DescUnitsVolts = new RADrvWizardControls.ParameterDescUnits();
            this.TextBoxVolts = new RADrvWizardControls.ParameterTextBox();
            this.DescUnitsAmps = new RADrvWizardControls.ParameterDescUnits();
            this.DescUnitsHertz = new RADrvWizardControls.ParameterDescUnits();
            this.DescUnitsRPM = new RADrvWizardControls.ParameterDescUnits();
            this.DescUnitsPower = new RADrvWizardControls.ParameterDescUnits();
            this.DescUnitsOF = new RADrvWizardControls.ParameterDescUnits();
            this.PowerDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.PowerComboBox = new RADrvWizardControls.ParameterComboBox();
            this.PolesLabel = new System.Windows.Forms.Label();
            this.DescUnitsVolts.SuspendLayout();
            this.DescUnitsAmps.SuspendLayout();
            this.DescUnitsHertz.SuspendLayout();
            this.DescUnitsRPM.SuspendLayout();
            this.DescUnitsPower.SuspendLayout();
            this.DescUnitsOF.SuspendLayout();
            this.PowerDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // TextBoxAmps
            // 
            this.TextBoxAmps.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxAmps, "TextBoxAmps");
            this.TextBoxAmps.Name = "TextBoxAmps";
            this.TextBoxAmps.OverrideParameterBounds = false;
            this.TextBoxAmps.ParameterID = new ParameterID(10, 401, ParameterType.RealParameter);
            this.TextBoxAmps.ParameterNumber = 401;
            this.TextBoxAmps.PortNumber = 10;
            this.TextBoxAmps.UserEngMaxValue = "0";
            this.TextBoxAmps.UserEngMinValue = "0";
            this.TextBoxAmps.UserInternalMaxValue = 0;
            this.TextBoxAmps.UserInternalMinValue = 0;
            // 
            // TextBoxHertz
            // 
            this.TextBoxHertz.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxHertz, "TextBoxHertz");
            this.TextBoxHertz.Name = "TextBoxHertz";
            this.TextBoxHertz.OverrideParameterBounds = false;
            this.TextBoxHertz.ParameterID = new ParameterID(10, 402, ParameterType.RealParameter);
            this.TextBoxHertz.ParameterNumber = 402;
            this.TextBoxHertz.PortNumber = 10;
            this.TextBoxHertz.UserEngMaxValue = "0";
            this.TextBoxHertz.UserEngMinValue = "0";
            this.TextBoxHertz.UserInternalMaxValue = 0;
            this.TextBoxHertz.UserInternalMinValue = 0;
            // 
            // TextBoxRPM
            // 
            this.TextBoxRPM.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxRPM, "TextBoxRPM");
            this.TextBoxRPM.Name = "TextBoxRPM";
            this.TextBoxRPM.OverrideParameterBounds = false;
            this.TextBoxRPM.ParameterID = new ParameterID(10, 403, ParameterType.RealParameter);
            this.TextBoxRPM.ParameterNumber = 403;
            this.TextBoxRPM.PortNumber = 10;
            this.TextBoxRPM.UserEngMaxValue = "0";
            this.TextBoxRPM.UserEngMinValue = "0";
            this.TextBoxRPM.UserInternalMaxValue = 0;
            this.TextBoxRPM.UserInternalMinValue = 0;
            // 
            // TextBoxPower
            // 
            this.TextBoxPower.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxPower, "TextBoxPower");
            this.TextBoxPower.Name = "TextBoxPower";
            this.TextBoxPower.OverrideParameterBounds = false;
            this.TextBoxPower.ParameterID = new ParameterID(10, 406, ParameterType.RealParameter);
            this.TextBoxPower.ParameterNumber = 406;
            this.TextBoxPower.PortNumber = 10;
            this.TextBoxPower.UserEngMaxValue = "0";
            this.TextBoxPower.UserEngMinValue = "0";
            this.TextBoxPower.UserInternalMaxValue = 0;
            this.TextBoxPower.UserInternalMinValue = 0;
            // 
            // TextBoxOverload
            // 
            this.TextBoxOverload.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxOverload, "TextBoxOverload");
            this.TextBoxOverload.Name = "TextBoxOverload";
            this.TextBoxOverload.OverrideParameterBounds = false;
            this.TextBoxOverload.ParameterID = new ParameterID(10, 203, ParameterType.RealParameter);
            this.TextBoxOverload.ParameterNumber = 203;
            this.TextBoxOverload.PortNumber = 10;
            this.TextBoxOverload.UserEngMaxValue = "0";
            this.TextBoxOverload.UserEngMinValue = "0";
            this.TextBoxOverload.UserInternalMaxValue = 0;
            this.TextBoxOverload.UserInternalMinValue = 0;
            // 
            // TextBoxPoles
            // 
            resources.ApplyResources(this.TextBoxPoles, "TextBoxPoles");
            this.TextBoxPoles.KeepFocusWhenInvalid = false;
            this.TextBoxPoles.Name = "TextBoxPoles";
            this.TextBoxPoles.OverrideParameterBounds = false;
            this.TextBoxPoles.ParameterID = new ParameterID(10, 407, ParameterType.RealParameter);
            this.TextBoxPoles.ParameterNumber = 407;
            this.TextBoxPoles.PortNumber = 10;
            this.TextBoxPoles.UserEngMaxValue = "0";
            this.TextBoxPoles.UserEngMinValue = "0";
            this.TextBoxPoles.UserInternalMaxValue = 0;
            this.TextBoxPoles.UserInternalMinValue = 0;
            this.TextBoxPoles.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxPoles_Validating);
            // 
            // LabelPoles
            // 
            resources.ApplyResources(this.LabelPoles, "LabelPoles");
            this.LabelPoles.Name = "LabelPoles";
            // 
            // ButtonCalculate
            // 
            resources.ApplyResources(this.ButtonCalculate, "ButtonCalculate");
            this.ButtonCalculate.Name = "ButtonCalculate";
            this.ButtonCalculate.UseVisualStyleBackColor = true;
            this.ButtonCalculate.Click += new System.EventHandler(this.ButtonCalculate_Click);
            // 
            // DescUnitsVolts
            // 
            this.DescUnitsVolts.Controls.Add(this.TextBoxVolts);
            resources.ApplyResources(this.DescUnitsVolts, "DescUnitsVolts");
            this.DescUnitsVolts.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescUnitsVolts.Name = "DescUnitsVolts";
            this.DescUnitsVolts.ParameterID = new ParameterID(10, 400, ParameterType.RealParameter);
            this.DescUnitsVolts.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // TextBoxVolts
            // 
            this.TextBoxVolts.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TextBoxVolts, "TextBoxVolts");
            this.TextBoxVolts.Name = "TextBoxVolts";
            this.TextBoxVolts.OverrideParameterBounds = false;
            this.TextBoxVolts.ParameterID = new ParameterID(10, 400, ParameterType.RealParameter);
            this.TextBoxVolts.ParameterNumber = 400;
            this.TextBoxVolts.PortNumber = 10;
            this.TextBoxVolts.UserEngMaxValue = "0";
            this.TextBoxVolts.UserEngMinValue = "0";
            this.TextBoxVolts.UserInternalMaxValue = 0;
            this.TextBoxVolts.UserInternalMinValue = 0;
            // 
            // DescUnitsAmps
            // 
            this.DescUnitsAmps.Controls.Add(this.TextBoxAmps);
            resources.ApplyResources(this.DescUnitsAmps, "DescUnitsAmps");
            this.DescUnitsAmps.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescUnitsAmps.Name = "DescUnitsAmps";
            this.DescUnitsAmps.ParameterID = new ParameterID(10, 401, ParameterType.RealParameter);
            this.DescUnitsAmps.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // DescUnitsHertz
            // 
            this.DescUnitsHertz.Controls.Add(this.TextBoxHertz);
            resources.ApplyResources(this.DescUnitsHertz, "DescUnitsHertz");
            this.DescUnitsHertz.Name = "DescUnitsHertz";
            this.DescUnitsHertz.ParameterID = new ParameterID(10, 402, ParameterType.RealParameter);
            this.DescUnitsHertz.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // DescUnitsRPM
            // 
            this.DescUnitsRPM.Controls.Add(this.TextBoxRPM);
            resources.ApplyResources(this.DescUnitsRPM, "DescUnitsRPM");
            this.DescUnitsRPM.Name = "DescUnitsRPM";
            this.DescUnitsRPM.ParameterID = new ParameterID(10, 403, ParameterType.RealParameter);
            this.DescUnitsRPM.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // DescUnitsPower
            // 
            this.DescUnitsPower.Controls.Add(this.TextBoxPower);
            resources.ApplyResources(this.DescUnitsPower, "DescUnitsPower");
            this.DescUnitsPower.Name = "DescUnitsPower";
            this.DescUnitsPower.ParameterID = new ParameterID(10, 406, ParameterType.RealParameter);
            this.DescUnitsPower.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // DescUnitsOF
            // 
            this.DescUnitsOF.Controls.Add(this.TextBoxOverload);
            resources.ApplyResources(this.DescUnitsOF, "DescUnitsOF");
            this.DescUnitsOF.Name = "DescUnitsOF";
            this.DescUnitsOF.ParameterID = new ParameterID(10, 203, ParameterType.RealParameter);
            this.DescUnitsOF.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // PowerDescUnits
            // 
            this.PowerDescUnits.Controls.Add(this.PowerComboBox);
            resources.ApplyResources(this.PowerDescUnits, "PowerDescUnits");
            this.PowerDescUnits.Name = "PowerDescUnits";
            this.PowerDescUnits.ParameterID = new ParameterID(10, 405, ParameterType.RealParameter);
            this.PowerDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // PowerComboBox
            // 
            this.PowerComboBox.AllowReserved = false;
            this.PowerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerComboBox.FormattingEnabled = true;
            this.PowerComboBox.HideReserved = true;
            this.PowerComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.PowerComboBox, "PowerComboBox");
            this.PowerComboBox.Name = "PowerComboBox";
            this.PowerComboBox.ParameterID = new ParameterID(10, 405, ParameterType.RealParameter);
            this.PowerComboBox.ParameterNumber = 405;
            this.PowerComboBox.PortNumber = 10;
            this.PowerComboBox.SelectedEnum = -1;
            this.PowerComboBox.SelectedIndexChanged += new System.EventHandler(this.PowerComboBox_SelectedIndexChanged);
            // 
            // PolesLabel
            // 
            resources.ApplyResources(this.PolesLabel, "PolesLabel");
            this.PolesLabel.Name = "PolesLabel";
            // 
            // PF755HPC_MotorDataPage
            // 
            this.Controls.Add(this.PowerDescUnits);
            this.Controls.Add(this.DescUnitsOF);
            this.Controls.Add(this.DescUnitsPower);
            this.Controls.Add(this.DescUnitsRPM);
            this.Controls.Add(this.DescUnitsHertz);
            this.Controls.Add(this.DescUnitsAmps);
            this.Controls.Add(this.DescUnitsVolts);
            this.Controls.Add(this.ButtonCalculate);
            this.Controls.Add(this.LabelPoles);
            this.Controls.Add(this.TextBoxPoles);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.PolesLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "PF755HPC_MotorDataPage";
            this.DescUnitsVolts.ResumeLayout(false);
            this.DescUnitsVolts.PerformLayout();
            this.DescUnitsAmps.ResumeLayout(false);
            this.DescUnitsAmps.PerformLayout();
            this.DescUnitsHertz.ResumeLayout(false);
            this.DescUnitsHertz.PerformLayout();
            this.DescUnitsRPM.ResumeLayout(false);
            this.DescUnitsRPM.PerformLayout();
            this.DescUnitsPower.ResumeLayout(false);
            this.DescUnitsPower.PerformLayout();
            this.DescUnitsOF.ResumeLayout(false);
            this.DescUnitsOF.PerformLayout();
            this.PowerDescUnits.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
