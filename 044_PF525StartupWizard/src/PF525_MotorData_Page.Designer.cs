#pragma warning disable 1591

using ZenmeTro;
using RADrvWizardControls;

namespace PF525StartupWizard{
    public partial class PF525_MotorData_Page {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_MotorData_Page));
			this.txtMotorOLCurrent = new RADrvWizardControls.ParameterTextBox();
			this.txtMotorNPVolts = new RADrvWizardControls.ParameterTextBox();
			this.txtMotorNPHertz = new RADrvWizardControls.ParameterTextBox();
			this.lblMotorOLCurrent = new System.Windows.Forms.Label();
			this.lblMotorNPVolts = new System.Windows.Forms.Label();
			this.lblMotorNPHertz = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.lblMotorNPFLA = new System.Windows.Forms.Label();
			this.txtMotorNPFLA = new RADrvWizardControls.ParameterTextBox();
			this.pduMotorOLCurrent = new RADrvWizardControls.ParameterDescUnits();
			this.pduMotorNPVolts = new RADrvWizardControls.ParameterDescUnits();
			this.pduMotorNPHertz = new RADrvWizardControls.ParameterDescUnits();
			this.pduMotorNPFLA = new RADrvWizardControls.ParameterDescUnits();
			this.pduMotorNPPoles = new RADrvWizardControls.ParameterDescUnits();
			this.txtMotorNPPoles = new RADrvWizardControls.ParameterTextBox();
			this.lblMotorNPPoles = new System.Windows.Forms.Label();
			this.ParameterDescUnits6 = new RADrvWizardControls.ParameterDescUnits();
			this.ParameterTextBox2 = new RADrvWizardControls.ParameterTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.ParameterDescUnits7 = new RADrvWizardControls.ParameterDescUnits();
			this.ParameterTextBox3 = new RADrvWizardControls.ParameterTextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.pduMotorNPRPM = new RADrvWizardControls.ParameterDescUnits();
			this.txtMotorNPRPM = new RADrvWizardControls.ParameterTextBox();
			this.lblMotorNPRPM = new System.Windows.Forms.Label();
			this.pduMotorNPPower = new RADrvWizardControls.ParameterDescUnits();
			this.txtMotorNPPower = new RADrvWizardControls.ParameterTextBox();
			this.lblMotorNPPower = new System.Windows.Forms.Label();
			this.pduMotorOLCurrent.SuspendLayout();
			this.pduMotorNPVolts.SuspendLayout();
			this.pduMotorNPHertz.SuspendLayout();
			this.pduMotorNPFLA.SuspendLayout();
			this.pduMotorNPPoles.SuspendLayout();
			this.ParameterDescUnits6.SuspendLayout();
			this.ParameterDescUnits7.SuspendLayout();
			this.pduMotorNPRPM.SuspendLayout();
			this.pduMotorNPPower.SuspendLayout();
			this.SuspendLayout();
			//
			// txtMotorOLCurrent
			//
			resources.ApplyResources(this.txtMotorOLCurrent, "txtMotorOLCurrent");
			this.txtMotorOLCurrent.KeepFocusWhenInvalid = false;
			this.txtMotorOLCurrent.Name = "txtMotorOLCurrent";
			this.txtMotorOLCurrent.OverrideParameterBounds = false;
			this.txtMotorOLCurrent.ParameterID = new ParameterID(0, 33, (ParameterType)1);
			this.txtMotorOLCurrent.ParameterNumber = 33;
			this.txtMotorOLCurrent.PortNumber = 0;
			this.txtMotorOLCurrent.UserEngMaxValue = "0";
			this.txtMotorOLCurrent.UserEngMinValue = "0";
			this.txtMotorOLCurrent.UserInternalMaxValue = 0;
			this.txtMotorOLCurrent.UserInternalMinValue = 0;
			//
			// txtMotorNPVolts
			//
			resources.ApplyResources(this.txtMotorNPVolts, "txtMotorNPVolts");
			this.txtMotorNPVolts.KeepFocusWhenInvalid = false;
			this.txtMotorNPVolts.Name = "txtMotorNPVolts";
			this.txtMotorNPVolts.OverrideParameterBounds = false;
			this.txtMotorNPVolts.ParameterID = new ParameterID(0, 31, (ParameterType)1);
			this.txtMotorNPVolts.ParameterNumber = 31;
			this.txtMotorNPVolts.PortNumber = 0;
			this.txtMotorNPVolts.UserEngMaxValue = "0";
			this.txtMotorNPVolts.UserEngMinValue = "0";
			this.txtMotorNPVolts.UserInternalMaxValue = 0;
			this.txtMotorNPVolts.UserInternalMinValue = 0;
			//
			// txtMotorNPHertz
			//
			resources.ApplyResources(this.txtMotorNPHertz, "txtMotorNPHertz");
			this.txtMotorNPHertz.KeepFocusWhenInvalid = false;
			this.txtMotorNPHertz.Name = "txtMotorNPHertz";
			this.txtMotorNPHertz.OverrideParameterBounds = false;
			this.txtMotorNPHertz.ParameterID = new ParameterID(0, 32, (ParameterType)1);
			this.txtMotorNPHertz.ParameterNumber = 32;
			this.txtMotorNPHertz.PortNumber = 0;
			this.txtMotorNPHertz.UserEngMaxValue = "0";
			this.txtMotorNPHertz.UserEngMinValue = "0";
			this.txtMotorNPHertz.UserInternalMaxValue = 0;
			this.txtMotorNPHertz.UserInternalMinValue = 0;
			//
			// lblMotorOLCurrent
			//
			resources.ApplyResources(this.lblMotorOLCurrent, "lblMotorOLCurrent");
			this.lblMotorOLCurrent.Name = "lblMotorOLCurrent";
			//
			// lblMotorNPVolts
			//
			resources.ApplyResources(this.lblMotorNPVolts, "lblMotorNPVolts");
			this.lblMotorNPVolts.Name = "lblMotorNPVolts";
			//
			// lblMotorNPHertz
			//
			resources.ApplyResources(this.lblMotorNPHertz, "lblMotorNPHertz");
			this.lblMotorNPHertz.Name = "lblMotorNPHertz";
			//
			// titleLabel
			//
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			// lblMotorNPFLA
			//
			resources.ApplyResources(this.lblMotorNPFLA, "lblMotorNPFLA");
			this.lblMotorNPFLA.Name = "lblMotorNPFLA";
			//
			// txtMotorNPFLA
			//
			resources.ApplyResources(this.txtMotorNPFLA, "txtMotorNPFLA");
			this.txtMotorNPFLA.KeepFocusWhenInvalid = false;
			this.txtMotorNPFLA.Name = "txtMotorNPFLA";
			this.txtMotorNPFLA.OverrideParameterBounds = false;
			this.txtMotorNPFLA.ParameterID = new ParameterID(0, 34, (ParameterType)1);
			this.txtMotorNPFLA.ParameterNumber = 34;
			this.txtMotorNPFLA.PortNumber = 0;
			this.txtMotorNPFLA.UserEngMaxValue = "0";
			this.txtMotorNPFLA.UserEngMinValue = "0";
			this.txtMotorNPFLA.UserInternalMaxValue = 0;
			this.txtMotorNPFLA.UserInternalMinValue = 0;
			//
			// pduMotorOLCurrent
			//
			resources.ApplyResources(this.pduMotorOLCurrent, "pduMotorOLCurrent");
			this.pduMotorOLCurrent.Controls.Add(this.txtMotorOLCurrent);
			this.pduMotorOLCurrent.Name = "pduMotorOLCurrent";
			//
			// pduMotorNPVolts
			//
			resources.ApplyResources(this.pduMotorNPVolts, "pduMotorNPVolts");
			this.pduMotorNPVolts.Controls.Add(this.txtMotorNPVolts);
			this.pduMotorNPVolts.Name = "pduMotorNPVolts";
			//
			// pduMotorNPHertz
			//
			resources.ApplyResources(this.pduMotorNPHertz, "pduMotorNPHertz");
			this.pduMotorNPHertz.Controls.Add(this.txtMotorNPHertz);
			this.pduMotorNPHertz.Name = "pduMotorNPHertz";
			//
			// pduMotorNPFLA
			//
			resources.ApplyResources(this.pduMotorNPFLA, "pduMotorNPFLA");
			this.pduMotorNPFLA.Controls.Add(this.txtMotorNPFLA);
			this.pduMotorNPFLA.Name = "pduMotorNPFLA";
			//
			// pduMotorNPPoles
			//
			resources.ApplyResources(this.pduMotorNPPoles, "pduMotorNPPoles");
			this.pduMotorNPPoles.Controls.Add(this.txtMotorNPPoles);
			this.pduMotorNPPoles.Name = "pduMotorNPPoles";
			//
			// txtMotorNPPoles
			//
			resources.ApplyResources(this.txtMotorNPPoles, "txtMotorNPPoles");
			this.txtMotorNPPoles.KeepFocusWhenInvalid = false;
			this.txtMotorNPPoles.Name = "txtMotorNPPoles";
			this.txtMotorNPPoles.OverrideParameterBounds = false;
			this.txtMotorNPPoles.ParameterID = new ParameterID(0, 35, (ParameterType)1);
			this.txtMotorNPPoles.ParameterNumber = 35;
			this.txtMotorNPPoles.PortNumber = 0;
			this.txtMotorNPPoles.UserEngMaxValue = "0";
			this.txtMotorNPPoles.UserEngMinValue = "0";
			this.txtMotorNPPoles.UserInternalMaxValue = 0;
			this.txtMotorNPPoles.UserInternalMinValue = 0;
			//
			// lblMotorNPPoles
			//
			resources.ApplyResources(this.lblMotorNPPoles, "lblMotorNPPoles");
			this.lblMotorNPPoles.Name = "lblMotorNPPoles";
			//
			// ParameterDescUnits6
			//
			resources.ApplyResources(this.ParameterDescUnits6, "ParameterDescUnits6");
			this.ParameterDescUnits6.Controls.Add(this.ParameterTextBox2);
			this.ParameterDescUnits6.Name = "ParameterDescUnits6";
			//
			// ParameterTextBox2
			//
			resources.ApplyResources(this.ParameterTextBox2, "ParameterTextBox2");
			this.ParameterTextBox2.KeepFocusWhenInvalid = false;
			this.ParameterTextBox2.Name = "ParameterTextBox2";
			this.ParameterTextBox2.OverrideParameterBounds = false;
			this.ParameterTextBox2.ParameterID = new ParameterID(0, 126, (ParameterType)1);
			this.ParameterTextBox2.ParameterNumber = 126;
			this.ParameterTextBox2.PortNumber = 0;
			this.ParameterTextBox2.UserEngMaxValue = "0";
			this.ParameterTextBox2.UserEngMinValue = "0";
			this.ParameterTextBox2.UserInternalMaxValue = 0;
			this.ParameterTextBox2.UserInternalMinValue = 0;
			//
			// Label2
			//
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			//
			// ParameterDescUnits7
			//
			resources.ApplyResources(this.ParameterDescUnits7, "ParameterDescUnits7");
			this.ParameterDescUnits7.Controls.Add(this.ParameterTextBox3);
			this.ParameterDescUnits7.Name = "ParameterDescUnits7";
			//
			// ParameterTextBox3
			//
			resources.ApplyResources(this.ParameterTextBox3, "ParameterTextBox3");
			this.ParameterTextBox3.KeepFocusWhenInvalid = false;
			this.ParameterTextBox3.Name = "ParameterTextBox3";
			this.ParameterTextBox3.OverrideParameterBounds = false;
			this.ParameterTextBox3.ParameterID = new ParameterID(0, 126, (ParameterType)1);
			this.ParameterTextBox3.ParameterNumber = 126;
			this.ParameterTextBox3.PortNumber = 0;
			this.ParameterTextBox3.UserEngMaxValue = "0";
			this.ParameterTextBox3.UserEngMinValue = "0";
			this.ParameterTextBox3.UserInternalMaxValue = 0;
			this.ParameterTextBox3.UserInternalMinValue = 0;
			//
			// Label3
			//
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			//
			// pduMotorNPRPM
			//
			resources.ApplyResources(this.pduMotorNPRPM, "pduMotorNPRPM");
			this.pduMotorNPRPM.Controls.Add(this.txtMotorNPRPM);
			this.pduMotorNPRPM.Name = "pduMotorNPRPM";
			//
			// txtMotorNPRPM
			//
			resources.ApplyResources(this.txtMotorNPRPM, "txtMotorNPRPM");
			this.txtMotorNPRPM.KeepFocusWhenInvalid = false;
			this.txtMotorNPRPM.Name = "txtMotorNPRPM";
			this.txtMotorNPRPM.OverrideParameterBounds = false;
			this.txtMotorNPRPM.ParameterID = new ParameterID(0, 36, (ParameterType)1);
			this.txtMotorNPRPM.ParameterNumber = 36;
			this.txtMotorNPRPM.PortNumber = 0;
			this.txtMotorNPRPM.UserEngMaxValue = "0";
			this.txtMotorNPRPM.UserEngMinValue = "0";
			this.txtMotorNPRPM.UserInternalMaxValue = 0;
			this.txtMotorNPRPM.UserInternalMinValue = 0;
			//
			// lblMotorNPRPM
			//
			resources.ApplyResources(this.lblMotorNPRPM, "lblMotorNPRPM");
			this.lblMotorNPRPM.Name = "lblMotorNPRPM";
			//
			// pduMotorNPPower
			//
			resources.ApplyResources(this.pduMotorNPPower, "pduMotorNPPower");
			this.pduMotorNPPower.Controls.Add(this.txtMotorNPPower);
			this.pduMotorNPPower.Name = "pduMotorNPPower";
			//
			// txtMotorNPPower
			//
			resources.ApplyResources(this.txtMotorNPPower, "txtMotorNPPower");
			this.txtMotorNPPower.KeepFocusWhenInvalid = false;
			this.txtMotorNPPower.Name = "txtMotorNPPower";
			this.txtMotorNPPower.OverrideParameterBounds = false;
			this.txtMotorNPPower.ParameterID = new ParameterID(0, 37, (ParameterType)1);
			this.txtMotorNPPower.ParameterNumber = 37;
			this.txtMotorNPPower.PortNumber = 0;
			this.txtMotorNPPower.UserEngMaxValue = "0";
			this.txtMotorNPPower.UserEngMinValue = "0";
			this.txtMotorNPPower.UserInternalMaxValue = 0;
			this.txtMotorNPPower.UserInternalMinValue = 0;
			//
			// lblMotorNPPower
			//
			resources.ApplyResources(this.lblMotorNPPower, "lblMotorNPPower");
			this.lblMotorNPPower.Name = "lblMotorNPPower";
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pduMotorNPPower);
			this.Controls.Add(this.lblMotorNPPower);
			this.Controls.Add(this.pduMotorNPRPM);
			this.Controls.Add(this.lblMotorNPRPM);
			this.Controls.Add(this.pduMotorNPPoles);
			this.Controls.Add(this.lblMotorNPPoles);
			this.Controls.Add(this.pduMotorNPFLA);
			this.Controls.Add(this.pduMotorNPHertz);
			this.Controls.Add(this.pduMotorNPVolts);
			this.Controls.Add(this.pduMotorOLCurrent);
			this.Controls.Add(this.lblMotorNPFLA);
			this.Controls.Add(this.lblMotorNPHertz);
			this.Controls.Add(this.lblMotorNPVolts);
			this.Controls.Add(this.lblMotorOLCurrent);
			this.Controls.Add(this.titleLabel);
			this.Name = "PF525_MotorData_Page";
			this.pduMotorOLCurrent.ResumeLayout(false);
			this.pduMotorOLCurrent.PerformLayout();
			this.pduMotorNPVolts.ResumeLayout(false);
			this.pduMotorNPVolts.PerformLayout();
			this.pduMotorNPHertz.ResumeLayout(false);
			this.pduMotorNPHertz.PerformLayout();
			this.pduMotorNPFLA.ResumeLayout(false);
			this.pduMotorNPFLA.PerformLayout();
			this.pduMotorNPPoles.ResumeLayout(false);
			this.pduMotorNPPoles.PerformLayout();
			this.ParameterDescUnits6.ResumeLayout(false);
			this.ParameterDescUnits6.PerformLayout();
			this.ParameterDescUnits7.ResumeLayout(false);
			this.ParameterDescUnits7.PerformLayout();
			this.pduMotorNPRPM.ResumeLayout(false);
			this.pduMotorNPRPM.PerformLayout();
			this.pduMotorNPPower.ResumeLayout(false);
			this.pduMotorNPPower.PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
#pragma warning restore 1591
