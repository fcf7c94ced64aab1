/*
 * Motor nameplate page of the startup wizard. Its text boxes and combo box are each bound to a
 * drive parameter by ParameterID. OnLoad fills tooltips and unit labels from the wizard's cached
 * parameters, records the starting power-unit value and subscribes to unit and control-mode
 * changes. When the power unit changes, UpdateMotorNPPowerUnits rescales the displayed power by
 * the hp/kW factor. ApplyChanges writes a rescaled power value when the unit differs from the
 * device's original and the device is online. GetPendingChanges relabels the power entry in the
 * change summary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RADrvWizardControls;
using ZenmeTro;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Wizard page whose parameter values are read and written through the Wizard cache inherited
    /// from WizardPage.
    /// </summary>
    public class PF755_MotorData : WizardPage
    {
        /// <summary>
        /// Last power-unit enum value seen. It stays -1 until OnLoad reads the real value, so every
        /// unit change is compared with the previous one.
        /// </summary>
        private int nPreviousPowerUnits = -1;

        /// <summary>
        /// Assigned only by the wizard-taking constructor, and only when the page is not sited in a
        /// designer.
        /// </summary>
        protected TreeWizardForm myparent;

        /// <summary>
        /// Kilowatts per mechanical horsepower. Multiplying 10 by it gives 7.457, and dividing
        /// 7.457 by it gives 10.
        /// </summary>
        private const double HP_TO_KW_CONVERSION_FACTOR = 0.7456998715822702;

        /// <summary>
        /// Assigned in OnLoad. UpdateTorqueEnableDelay dereferences it, so that method must not run
        /// before OnLoad.
        /// </summary>
        private CachedParameter cpMotorControlMode;

        private System.ComponentModel.IContainer components;

        public PF755_MotorData()
        {
            InitializeComponent();
        }
        public PF755_MotorData(TreeWizardForm mywizard)
        {
            InitializeComponent();
            if (!(Site != null && (Site.DesignMode == true)))
            {
                myparent = mywizard;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer no Wizard cache is available, so none of the parameter lookups below
            // are attempted.
            if ((Site != null && (Site.DesignMode == true)))
            {
                return;
            }

            // set tool tips
            ParameterID PID = powerUnitsCB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(powerUnitsLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            // Seeds the previous-unit value before the SelectedIndexChanged handler is attached,
            // so the first real change is detected against the loaded value.
            nPreviousPowerUnits = Wizard.GetCachedParameter(PID).pi.nValue;

            PID = motorNPPowerTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorNPPowerLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorNPPowerUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            PID = motorNPFLATB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorNPFLALabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorNPFLAUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            PID = motorNPVoltsTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorNPVoltsLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorNPVoltsUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            PID = motorNPHertzTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorNPHertzLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorNPHertzUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            PID = motorNPRPMTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorNPRPMLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorNPRPMUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            PID = motorOLFactorTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorOLFactorLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");

            PID = motorPolesTB.ParameterID;
            Wizard.WizardToolTip.SetToolTip(motorPolesLabel, "[P" + PID.Number.ToString() + " - " + Wizard.GetCachedParameter(PID).pi.strName + "]");
            motorPolesUnitsLabel.Text = Wizard.GetCachedParameter(PID).pi.strUnit;

            // Watches cached parameter 35 on port 0 so that UpdateTorqueEnableDelay reruns
            // whenever its value changes.
            cpMotorControlMode = Wizard.GetCachedParameter(new ParameterID(0, 35, false, false));
            cpMotorControlMode.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(motorControlMode_ParameterValue_IDChangeEvent);

            powerUnitsCB.SelectedIndexChanged += new EventHandler(powerUnitsCB_SelectedIndexChanged);

            UpdateTorqueEnableDelay();
        }

        private void TEMPSETOverrideParameterBounds(ParameterTextBox tb, string min, string max)
        {
            tb.OverrideParameterBounds = true;
            tb.UserEngMinValue = min;
            tb.UserEngMaxValue = max;
        }

        private void motorControlMode_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            UpdateTorqueEnableDelay();
        }

        private void powerUnitsCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateMotorNPPowerUnits();
        }

        private void UpdateTorqueEnableDelay()
        { 
            double dfValue;
            if ((cpMotorControlMode.pi.nValue != 8) && (double.TryParse(Wizard.GetCachedParameter(motorNPPowerTB.ParameterID).Value, out dfValue)))
            {
            }
        }

        private void UpdateMotorNPPowerUnits()
        {
            CachedParameter cp = Wizard.GetCachedParameter(powerUnitsCB.ParameterID);
            // The unit label shows the combo parameter's current text, trimmed.
            motorNPPowerUnitsLabel.Text = cp.Value.Trim();

            double dfValue;
            if ((cp.pi.nValue != nPreviousPowerUnits) && double.TryParse(motorNPPowerTB.Text, out dfValue))
            {
                // Value 1 multiplies by the factor and any other value divides. For example, 10
                // becomes 7.457 when the value is 1, and 7.457 returns to 10 otherwise.
                if (cp.pi.nValue == 1)
                {
                    // we just changed power units to HP
                    dfValue = dfValue * HP_TO_KW_CONVERSION_FACTOR;
                }
                else
                {
                    // we just changed power units to kW
                    dfValue = dfValue / HP_TO_KW_CONVERSION_FACTOR;
                }

                motorNPPowerTB.Text = dfValue.ToString();
                // unusual, but we need to change focus to force an update of the proper unit
                motorNPPowerTB.Focus();
                powerUnitsCB.Focus();
            }

            // Updated on every call, so a repeated selection of the same unit triggers no second
            // conversion.
            nPreviousPowerUnits = cp.pi.nValue;
        }

        /// <summary>
        /// Adjusts the base class's list of change strings when the power-unit value is 1.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList alParameters = base.GetPendingChanges();

            CachedParameter profile = Wizard.GetCachedParameter(powerUnitsCB.ParameterID);
            if (profile.pi.nValue == 1)
            {
                foreach (string tmp in alParameters)
                {
                    if (tmp.Contains("[Motor NP Power]"))
                    {
                        // Drops the entry's last five characters and appends the kW suffix. The
                        // entry always contains the 16-character marker, so it is long enough for
                        // Remove.
                        string myvalue = tmp.Remove(tmp.Length - 5) + "kW .";
                        alParameters.Remove(tmp);
                        alParameters.Add(myvalue);
                        // Leaving the loop right after modifying the ArrayList prevents its
                        // enumerator from throwing on the next step.
                        break;
                    }
                }
            }
            return alParameters;
        }

        public override WriteResult ApplyChanges()
        {
            CachedParameter cpPowerUnits = Wizard.GetCachedParameter(powerUnitsCB.ParameterID);

            bool bOnline;
            // Rescaling happens only when IsDeviceOnline returns 0 and reports the device online.
            // Otherwise the base apply runs on the values as they stand.
            if ((base.DeviceAccessObj.IsDeviceOnline(out bOnline) == 0) && (bOnline == true))
            {

                double dfValue;

                // A unit change relative to the value originally read triggers rescaling of the
                // typed power before it is stored in the cache.
                if (cpPowerUnits.OriginalEngineeringValue != cpPowerUnits.Value)
                {
                    if (double.TryParse(motorNPPowerTB.Text, out dfValue))
                    {
                        // This is the inverse of the conversion used when the unit is switched:
                        // value 1 divides by the factor, and any other value multiplies.
                        if (cpPowerUnits.pi.nValue == 1)
                        {
                            // HP
                            dfValue = dfValue / HP_TO_KW_CONVERSION_FACTOR;
                        }
                        else
                        {
                            // KW
                            dfValue = dfValue * HP_TO_KW_CONVERSION_FACTOR;
                        }

                        Wizard.SetCachedParameter(motorNPPowerTB.ParameterID, dfValue.ToString());
                    }
                }
            }


            // Runs in every case, after any power rewrite, so the rescaled cache value is the one
            // applied.
            return base.ApplyChanges();
        }

        /// <summary>
        /// Flags an odd pole count on the text box. For example, "5" gives 5 % 2 = 1 and sets the
        /// error, while "4" clears it.
        /// </summary>
        private void motorPolesTB_TextChanged(object sender, EventArgs e)
        {

            int Val = 0;
            if (motorPolesTB.Text == "")
            {
                Val = 0;
            }
            else
            {
                // On unparsable text TryParse leaves Val at 0, which counts as even and clears the
                // error, just like empty text.
                int.TryParse(motorPolesTB.Text, out Val);
            }

            if (Val % 2 == 1)
            {
                motorPolesTB.AuxiliaryError = "Pole Values need to be an even number";
            }
            else
            {
                motorPolesTB.AuxiliaryError = null;
            }
        }

        /// <summary>
        /// Releases designer-created components before the base control is disposed.
        /// </summary>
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
        /// Designer layout. It binds each box to a port-0 parameter number and wires only the pole
        /// box's TextChanged here; the combo box's handler is added in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_MotorData));
            this.powerUnitsCB = new RADrvWizardControls.ParameterComboBox();
            this.motorNPHertzLabel = new System.Windows.Forms.Label();
            this.motorNPFLALabel = new System.Windows.Forms.Label();
            this.motorNPVoltsLabel = new System.Windows.Forms.Label();
            this.motorOLFactorLabel = new System.Windows.Forms.Label();
            this.motorNPPowerLabel = new System.Windows.Forms.Label();
            this.motorNPRPMLabel = new System.Windows.Forms.Label();
            this.powerUnitsLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.motorPolesLabel = new System.Windows.Forms.Label();
            this.motorNPFLATB = new RADrvWizardControls.ParameterTextBox();
            this.motorNPVoltsTB = new RADrvWizardControls.ParameterTextBox();
            this.motorNPHertzTB = new RADrvWizardControls.ParameterTextBox();
            this.motorNPRPMTB = new RADrvWizardControls.ParameterTextBox();
            this.motorOLFactorTB = new RADrvWizardControls.ParameterTextBox();
            this.motorNPPowerTB = new RADrvWizardControls.ParameterTextBox();
            this.motorNPPowerUnitsLabel = new System.Windows.Forms.Label();
            this.motorNPFLAUnitsLabel = new System.Windows.Forms.Label();
            this.motorNPVoltsUnitsLabel = new System.Windows.Forms.Label();
            this.motorNPHertzUnitsLabel = new System.Windows.Forms.Label();
            this.motorNPRPMUnitsLabel = new System.Windows.Forms.Label();
            this.motorPolesTB = new RADrvWizardControls.ParameterTextBox();
            this.motorPolesUnitsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // powerUnitsCB
            // 
            this.powerUnitsCB.AllowReserved = false;
            this.powerUnitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.powerUnitsCB.FormattingEnabled = true;
            this.powerUnitsCB.HideReserved = true;
            this.powerUnitsCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.powerUnitsCB, "powerUnitsCB");
            this.powerUnitsCB.Name = "powerUnitsCB";
            this.powerUnitsCB.ParameterID = new ZenmeTro.ParameterID(0, 29, ZenmeTro.ParameterType.RealParameter);
            this.powerUnitsCB.ParameterNumber = 29;
            this.powerUnitsCB.PortNumber = 0;
            this.powerUnitsCB.SelectedEnum = -1;
            // 
            // motorNPHertzLabel
            // 
            resources.ApplyResources(this.motorNPHertzLabel, "motorNPHertzLabel");
            this.motorNPHertzLabel.Name = "motorNPHertzLabel";
            // 
            // motorNPFLALabel
            // 
            resources.ApplyResources(this.motorNPFLALabel, "motorNPFLALabel");
            this.motorNPFLALabel.Name = "motorNPFLALabel";
            // 
            // motorNPVoltsLabel
            // 
            resources.ApplyResources(this.motorNPVoltsLabel, "motorNPVoltsLabel");
            this.motorNPVoltsLabel.Name = "motorNPVoltsLabel";
            // 
            // motorOLFactorLabel
            // 
            resources.ApplyResources(this.motorOLFactorLabel, "motorOLFactorLabel");
            this.motorOLFactorLabel.Name = "motorOLFactorLabel";
            // 
            // motorNPPowerLabel
            // 
            resources.ApplyResources(this.motorNPPowerLabel, "motorNPPowerLabel");
            this.motorNPPowerLabel.Name = "motorNPPowerLabel";
            // 
            // motorNPRPMLabel
            // 
            resources.ApplyResources(this.motorNPRPMLabel, "motorNPRPMLabel");
            this.motorNPRPMLabel.Name = "motorNPRPMLabel";
            // 
            // powerUnitsLabel
            // 
            resources.ApplyResources(this.powerUnitsLabel, "powerUnitsLabel");
            this.powerUnitsLabel.Name = "powerUnitsLabel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // motorPolesLabel
            // 
            resources.ApplyResources(this.motorPolesLabel, "motorPolesLabel");
            this.motorPolesLabel.Name = "motorPolesLabel";
            // 
            // motorNPFLATB
            // 
            this.motorNPFLATB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorNPFLATB, "motorNPFLATB");
            this.motorNPFLATB.Name = "motorNPFLATB";
            this.motorNPFLATB.OverrideParameterBounds = false;
            this.motorNPFLATB.ParameterID = new ZenmeTro.ParameterID(0, 26, ZenmeTro.ParameterType.RealParameter);
            this.motorNPFLATB.ParameterNumber = 26;
            this.motorNPFLATB.PortNumber = 0;
            this.motorNPFLATB.UserEngMaxValue = "0";
            this.motorNPFLATB.UserEngMinValue = "0";
            this.motorNPFLATB.UserInternalMaxValue = 0;
            this.motorNPFLATB.UserInternalMinValue = 0;
            // 
            // motorNPVoltsTB
            // 
            this.motorNPVoltsTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorNPVoltsTB, "motorNPVoltsTB");
            this.motorNPVoltsTB.Name = "motorNPVoltsTB";
            this.motorNPVoltsTB.OverrideParameterBounds = false;
            this.motorNPVoltsTB.ParameterID = new ZenmeTro.ParameterID(0, 25, ZenmeTro.ParameterType.RealParameter);
            this.motorNPVoltsTB.ParameterNumber = 25;
            this.motorNPVoltsTB.PortNumber = 0;
            this.motorNPVoltsTB.UserEngMaxValue = "0";
            this.motorNPVoltsTB.UserEngMinValue = "0";
            this.motorNPVoltsTB.UserInternalMaxValue = 0;
            this.motorNPVoltsTB.UserInternalMinValue = 0;
            // 
            // motorNPHertzTB
            // 
            this.motorNPHertzTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorNPHertzTB, "motorNPHertzTB");
            this.motorNPHertzTB.Name = "motorNPHertzTB";
            this.motorNPHertzTB.OverrideParameterBounds = false;
            this.motorNPHertzTB.ParameterID = new ZenmeTro.ParameterID(0, 27, ZenmeTro.ParameterType.RealParameter);
            this.motorNPHertzTB.ParameterNumber = 27;
            this.motorNPHertzTB.PortNumber = 0;
            this.motorNPHertzTB.UserEngMaxValue = "0";
            this.motorNPHertzTB.UserEngMinValue = "0";
            this.motorNPHertzTB.UserInternalMaxValue = 0;
            this.motorNPHertzTB.UserInternalMinValue = 0;
            // 
            // motorNPRPMTB
            // 
            this.motorNPRPMTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorNPRPMTB, "motorNPRPMTB");
            this.motorNPRPMTB.Name = "motorNPRPMTB";
            this.motorNPRPMTB.OverrideParameterBounds = false;
            this.motorNPRPMTB.ParameterID = new ZenmeTro.ParameterID(0, 28, ZenmeTro.ParameterType.RealParameter);
            this.motorNPRPMTB.ParameterNumber = 28;
            this.motorNPRPMTB.PortNumber = 0;
            this.motorNPRPMTB.UserEngMaxValue = "0";
            this.motorNPRPMTB.UserEngMinValue = "0";
            this.motorNPRPMTB.UserInternalMaxValue = 0;
            this.motorNPRPMTB.UserInternalMinValue = 0;
            // 
            // motorOLFactorTB
            // 
            this.motorOLFactorTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorOLFactorTB, "motorOLFactorTB");
            this.motorOLFactorTB.Name = "motorOLFactorTB";
            this.motorOLFactorTB.OverrideParameterBounds = false;
            this.motorOLFactorTB.ParameterID = new ZenmeTro.ParameterID(0, 413, ZenmeTro.ParameterType.RealParameter);
            this.motorOLFactorTB.ParameterNumber = 413;
            this.motorOLFactorTB.PortNumber = 0;
            this.motorOLFactorTB.UserEngMaxValue = "0";
            this.motorOLFactorTB.UserEngMinValue = "0";
            this.motorOLFactorTB.UserInternalMaxValue = 0;
            this.motorOLFactorTB.UserInternalMinValue = 0;
            // 
            // motorNPPowerTB
            // 
            this.motorNPPowerTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorNPPowerTB, "motorNPPowerTB");
            this.motorNPPowerTB.Name = "motorNPPowerTB";
            this.motorNPPowerTB.OverrideParameterBounds = false;
            this.motorNPPowerTB.ParameterID = new ZenmeTro.ParameterID(0, 30, ZenmeTro.ParameterType.RealParameter);
            this.motorNPPowerTB.ParameterNumber = 30;
            this.motorNPPowerTB.PortNumber = 0;
            this.motorNPPowerTB.UserEngMaxValue = "0";
            this.motorNPPowerTB.UserEngMinValue = "0";
            this.motorNPPowerTB.UserInternalMaxValue = 0;
            this.motorNPPowerTB.UserInternalMinValue = 0;
            // 
            // motorNPPowerUnitsLabel
            // 
            resources.ApplyResources(this.motorNPPowerUnitsLabel, "motorNPPowerUnitsLabel");
            this.motorNPPowerUnitsLabel.Name = "motorNPPowerUnitsLabel";
            // 
            // motorNPFLAUnitsLabel
            // 
            resources.ApplyResources(this.motorNPFLAUnitsLabel, "motorNPFLAUnitsLabel");
            this.motorNPFLAUnitsLabel.Name = "motorNPFLAUnitsLabel";
            // 
            // motorNPVoltsUnitsLabel
            // 
            resources.ApplyResources(this.motorNPVoltsUnitsLabel, "motorNPVoltsUnitsLabel");
            this.motorNPVoltsUnitsLabel.Name = "motorNPVoltsUnitsLabel";
            // 
            // motorNPHertzUnitsLabel
            // 
            resources.ApplyResources(this.motorNPHertzUnitsLabel, "motorNPHertzUnitsLabel");
            this.motorNPHertzUnitsLabel.Name = "motorNPHertzUnitsLabel";
            // 
            // motorNPRPMUnitsLabel
            // 
            resources.ApplyResources(this.motorNPRPMUnitsLabel, "motorNPRPMUnitsLabel");
            this.motorNPRPMUnitsLabel.Name = "motorNPRPMUnitsLabel";
            // 
            // motorPolesTB
            // 
            this.motorPolesTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorPolesTB, "motorPolesTB");
            this.motorPolesTB.Name = "motorPolesTB";
            this.motorPolesTB.OverrideParameterBounds = false;
            this.motorPolesTB.ParameterID = new ZenmeTro.ParameterID(0, 31, ZenmeTro.ParameterType.RealParameter);
            this.motorPolesTB.ParameterNumber = 31;
            this.motorPolesTB.PortNumber = 0;
            this.motorPolesTB.UserEngMaxValue = "0";
            this.motorPolesTB.UserEngMinValue = "0";
            this.motorPolesTB.UserInternalMaxValue = 0;
            this.motorPolesTB.UserInternalMinValue = 0;
            this.motorPolesTB.TextChanged += new System.EventHandler(this.motorPolesTB_TextChanged);
            // 
            // motorPolesUnitsLabel
            // 
            resources.ApplyResources(this.motorPolesUnitsLabel, "motorPolesUnitsLabel");
            this.motorPolesUnitsLabel.Name = "motorPolesUnitsLabel";
            // 
            // PF755_MotorData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.motorPolesUnitsLabel);
            this.Controls.Add(this.motorPolesTB);
            this.Controls.Add(this.motorNPRPMUnitsLabel);
            this.Controls.Add(this.motorNPHertzUnitsLabel);
            this.Controls.Add(this.motorNPVoltsUnitsLabel);
            this.Controls.Add(this.motorNPFLAUnitsLabel);
            this.Controls.Add(this.motorNPPowerUnitsLabel);
            this.Controls.Add(this.motorNPPowerTB);
            this.Controls.Add(this.motorOLFactorTB);
            this.Controls.Add(this.motorNPRPMTB);
            this.Controls.Add(this.motorNPHertzTB);
            this.Controls.Add(this.motorNPVoltsTB);
            this.Controls.Add(this.motorNPFLATB);
            this.Controls.Add(this.motorPolesLabel);
            this.Controls.Add(this.powerUnitsCB);
            this.Controls.Add(this.motorNPHertzLabel);
            this.Controls.Add(this.motorNPFLALabel);
            this.Controls.Add(this.motorNPVoltsLabel);
            this.Controls.Add(this.motorOLFactorLabel);
            this.Controls.Add(this.motorNPPowerLabel);
            this.Controls.Add(this.motorNPRPMLabel);
            this.Controls.Add(this.powerUnitsLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF755_MotorData";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Controls built in InitializeComponent. OnLoad relies on their ParameterID values to look
        /// up names and units.
        /// </summary>
        private RADrvWizardControls.ParameterComboBox powerUnitsCB;
        private System.Windows.Forms.Label motorNPHertzLabel;
        private System.Windows.Forms.Label motorNPFLALabel;
        private System.Windows.Forms.Label motorNPVoltsLabel;
        private System.Windows.Forms.Label motorOLFactorLabel;
        private System.Windows.Forms.Label motorNPPowerLabel;
        private System.Windows.Forms.Label motorNPRPMLabel;
        private System.Windows.Forms.Label powerUnitsLabel;
        protected System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label motorPolesLabel;
        private RADrvWizardControls.ParameterTextBox motorNPFLATB;
        public RADrvWizardControls.ParameterTextBox motorNPVoltsTB;
        private RADrvWizardControls.ParameterTextBox motorNPHertzTB;
        private RADrvWizardControls.ParameterTextBox motorNPRPMTB;
        private RADrvWizardControls.ParameterTextBox motorOLFactorTB;
        private RADrvWizardControls.ParameterTextBox motorNPPowerTB;
        private System.Windows.Forms.Label motorNPPowerUnitsLabel;
        private System.Windows.Forms.Label motorNPFLAUnitsLabel;
        private System.Windows.Forms.Label motorNPVoltsUnitsLabel;
        private System.Windows.Forms.Label motorNPHertzUnitsLabel;
        private System.Windows.Forms.Label motorNPRPMUnitsLabel;
        private RADrvWizardControls.ParameterTextBox motorPolesTB;
        private System.Windows.Forms.Label motorPolesUnitsLabel;
    }
}
