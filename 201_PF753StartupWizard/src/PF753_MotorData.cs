/*
 * Wizard page for entering motor nameplate data, where each text box or combo box is bound to a
 * drive parameter on port 0. On load it gives every field label a tooltip naming the parameter
 * number and name, and fills the unit labels from the cached parameter info. It then reads the
 * current power-units setting and subscribes to changes in that setting and in parameter 35. When
 * the power units change, the power value already typed is converted between the two units. The
 * field nPreviousPowerUnits holds the last units seen, so a value is converted only on a real
 * change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF753_StartupWizard
{
	public class PF753_MotorData : WizardPage
	{
		/// <summary>
		/// Number of kilowatts in one horsepower (1 hp ≈ 0.7457 kW). UpdateMotorNPPowerUnits
		/// multiplies or divides by this same value, written there as a literal.
		/// </summary>
		private const double HP_TO_KW_CONVERSION_FACTOR = 0.7456998715822702;
		protected TreeWizardForm myparent;
		private CachedParameter cpMotorControlMode;
		private IContainer components;
		private ParameterComboBox powerUnitsCB;
		private Label motorNPHertzLabel;
		private Label motorNPFLALabel;
		private Label motorNPVoltsLabel;
		private Label motorOLFactorLabel;
		private Label motorNPPowerLabel;
		private Label motorNPRPMLabel;
		private Label powerUnitsLabel;
		protected Label titleLabel;
		private Label motorPolesLabel;
		private ParameterTextBox motorNPFLATB;
		private ParameterTextBox motorNPVoltsTB;
		private ParameterTextBox motorNPHertzTB;
		private ParameterTextBox motorNPRPMTB;
		private ParameterTextBox motorOLFactorTB;
		private ParameterTextBox motorNPPowerTB;
		private Label motorNPPowerUnitsLabel;
		private Label motorNPFLAUnitsLabel;
		private Label motorNPVoltsUnitsLabel;
		private Label motorNPHertzUnitsLabel;
		private Label motorNPRPMUnitsLabel;
		private ParameterTextBox motorPolesTB;
		private Label motorPolesUnitsLabel;
		/// <summary>
		/// Stays -1 until OnLoad reads the drive's current power-units value. Afterwards it always
		/// holds the units that the power text box is expressed in.
		/// </summary>
		private int nPreviousPowerUnits = -1;

		public PF753_MotorData()
		{
			InitializeComponent();
		}

		public PF753_MotorData(TreeWizardForm mywizard)
		{
			InitializeComponent();
			// The parent wizard is stored only outside the designer.
			if (!DesignMode)
			{
				myparent = mywizard;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!DesignMode)
			{
				// Each tooltip has the form "[P<number> - <name>]", for example "[P29 - ...]",
				// built from the cached parameter info.
				ParameterID parameterID = powerUnitsCB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(powerUnitsLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				// The starting units are read before the SelectedIndexChanged handler is attached.
				// The first real change is then compared against the drive's actual setting, not
				// against -1.
				nPreviousPowerUnits = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.nValue;
				parameterID = motorNPPowerTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorNPPowerLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorNPPowerUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				parameterID = motorNPFLATB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorNPFLALabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorNPFLAUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				parameterID = motorNPVoltsTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorNPVoltsLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorNPVoltsUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				parameterID = motorNPHertzTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorNPHertzLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorNPHertzUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				parameterID = motorNPRPMTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorNPRPMLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorNPRPMUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				// The overload factor field gets a tooltip but no unit label.
				parameterID = motorOLFactorTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorOLFactorLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				parameterID = motorPolesTB.ParameterID;
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(motorPolesLabel, "[P" + parameterID.Number + " - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strName + "]");
				motorPolesUnitsLabel.Text = ((RADrvAPIForm)base.Wizard).GetCachedParameter(parameterID).pi.strUnit;
				// Parameter 35 on port 0 is cached and watched, so each change to it reruns
				// UpdateTorqueEnableDelay.
				cpMotorControlMode = ((RADrvAPIForm)base.Wizard).GetCachedParameter(new ParameterID(0, 35, false, false));
				cpMotorControlMode.ParameterValue_IDChangeEvent += motorControlMode_ParameterValue_IDChangeEvent;
				((ComboBox)powerUnitsCB).SelectedIndexChanged += powerUnitsCB_SelectedIndexChanged;
				UpdateTorqueEnableDelay();
			}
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
			if (cpMotorControlMode.pi.nValue != 8 && double.TryParse(((RADrvAPIForm)base.Wizard).GetCachedParameter(motorNPPowerTB.ParameterID).Value, out var _))
			{
			}
		}

		private void UpdateMotorNPPowerUnits()
		{
			CachedParameter cachedParameter = ((RADrvAPIForm)base.Wizard).GetCachedParameter(powerUnitsCB.ParameterID);
			// The unit label shows the text of the selected option, trimmed.
			motorNPPowerUnitsLabel.Text = cachedParameter.Value.Trim();
			// Conversion needs both a change of units and power text that parses as a number.
			// Unparseable text is left as it is.
			if (cachedParameter.pi.nValue != nPreviousPowerUnits && double.TryParse(((Control)motorNPPowerTB).Text, out var result))
			{
				// With units value 1 the number is multiplied, for example 10 becomes 7.457. Any
				// other value divides, so 7.457 becomes 10.
				if (cachedParameter.pi.nValue == 1)
				{
					result *= 0.7456998715822702;
				}
				else
				{
					result /= 0.7456998715822702;
				}
				((Control)motorNPPowerTB).Text = result.ToString();
				((Control)motorNPPowerTB).Focus();
				((Control)powerUnitsCB).Focus();
			}
			// The baseline is updated even when nothing was converted. Choosing the same units
			// again therefore does not reconvert.
			nPreviousPowerUnits = cachedParameter.pi.nValue;
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container, if one was created, before the base
			// dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Every parameter control is bound to port 0 and one parameter number,
		/// with OverrideParameterBounds false and zero user bounds.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_MotorData));
			powerUnitsCB = new RADrvWizardControls.ParameterComboBox();
			motorNPHertzLabel = new System.Windows.Forms.Label();
			motorNPFLALabel = new System.Windows.Forms.Label();
			motorNPVoltsLabel = new System.Windows.Forms.Label();
			motorOLFactorLabel = new System.Windows.Forms.Label();
			motorNPPowerLabel = new System.Windows.Forms.Label();
			motorNPRPMLabel = new System.Windows.Forms.Label();
			powerUnitsLabel = new System.Windows.Forms.Label();
			titleLabel = new System.Windows.Forms.Label();
			motorPolesLabel = new System.Windows.Forms.Label();
			motorNPFLATB = new RADrvWizardControls.ParameterTextBox();
			motorNPVoltsTB = new RADrvWizardControls.ParameterTextBox();
			motorNPHertzTB = new RADrvWizardControls.ParameterTextBox();
			motorNPRPMTB = new RADrvWizardControls.ParameterTextBox();
			motorOLFactorTB = new RADrvWizardControls.ParameterTextBox();
			motorNPPowerTB = new RADrvWizardControls.ParameterTextBox();
			motorNPPowerUnitsLabel = new System.Windows.Forms.Label();
			motorNPFLAUnitsLabel = new System.Windows.Forms.Label();
			motorNPVoltsUnitsLabel = new System.Windows.Forms.Label();
			motorNPHertzUnitsLabel = new System.Windows.Forms.Label();
			motorNPRPMUnitsLabel = new System.Windows.Forms.Label();
			motorPolesTB = new RADrvWizardControls.ParameterTextBox();
			motorPolesUnitsLabel = new System.Windows.Forms.Label();
			base.SuspendLayout();
			((System.Windows.Forms.Control)powerUnitsCB).AccessibleDescription = null;
			((System.Windows.Forms.Control)powerUnitsCB).AccessibleName = null;
			powerUnitsCB.AllowReserved = false;
			resources.ApplyResources(powerUnitsCB, "powerUnitsCB");
			((System.Windows.Forms.Control)powerUnitsCB).BackgroundImage = null;
			((System.Windows.Forms.ComboBox)powerUnitsCB).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			((System.Windows.Forms.Control)powerUnitsCB).Font = null;
			((System.Windows.Forms.ListControl)powerUnitsCB).FormattingEnabled = true;
			powerUnitsCB.HideReserved = true;
			powerUnitsCB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)powerUnitsCB).Name = "powerUnitsCB";
			powerUnitsCB.ParameterID = new ZenmeTro.ParameterID(0, 29, ZenmeTro.ParameterType.RealParameter);
			powerUnitsCB.ParameterNumber = 29;
			powerUnitsCB.PortNumber = 0;
			powerUnitsCB.SelectedEnum = -1;
			motorNPHertzLabel.AccessibleDescription = null;
			motorNPHertzLabel.AccessibleName = null;
			resources.ApplyResources(motorNPHertzLabel, "motorNPHertzLabel");
			motorNPHertzLabel.Font = null;
			motorNPHertzLabel.Name = "motorNPHertzLabel";
			motorNPFLALabel.AccessibleDescription = null;
			motorNPFLALabel.AccessibleName = null;
			resources.ApplyResources(motorNPFLALabel, "motorNPFLALabel");
			motorNPFLALabel.Font = null;
			motorNPFLALabel.Name = "motorNPFLALabel";
			motorNPVoltsLabel.AccessibleDescription = null;
			motorNPVoltsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPVoltsLabel, "motorNPVoltsLabel");
			motorNPVoltsLabel.Font = null;
			motorNPVoltsLabel.Name = "motorNPVoltsLabel";
			motorOLFactorLabel.AccessibleDescription = null;
			motorOLFactorLabel.AccessibleName = null;
			resources.ApplyResources(motorOLFactorLabel, "motorOLFactorLabel");
			motorOLFactorLabel.Font = null;
			motorOLFactorLabel.Name = "motorOLFactorLabel";
			motorNPPowerLabel.AccessibleDescription = null;
			motorNPPowerLabel.AccessibleName = null;
			resources.ApplyResources(motorNPPowerLabel, "motorNPPowerLabel");
			motorNPPowerLabel.Font = null;
			motorNPPowerLabel.Name = "motorNPPowerLabel";
			motorNPRPMLabel.AccessibleDescription = null;
			motorNPRPMLabel.AccessibleName = null;
			resources.ApplyResources(motorNPRPMLabel, "motorNPRPMLabel");
			motorNPRPMLabel.Font = null;
			motorNPRPMLabel.Name = "motorNPRPMLabel";
			powerUnitsLabel.AccessibleDescription = null;
			powerUnitsLabel.AccessibleName = null;
			resources.ApplyResources(powerUnitsLabel, "powerUnitsLabel");
			powerUnitsLabel.Font = null;
			powerUnitsLabel.Name = "powerUnitsLabel";
			titleLabel.AccessibleDescription = null;
			titleLabel.AccessibleName = null;
			resources.ApplyResources(titleLabel, "titleLabel");
			titleLabel.Name = "titleLabel";
			motorPolesLabel.AccessibleDescription = null;
			motorPolesLabel.AccessibleName = null;
			resources.ApplyResources(motorPolesLabel, "motorPolesLabel");
			motorPolesLabel.Font = null;
			motorPolesLabel.Name = "motorPolesLabel";
			((System.Windows.Forms.Control)motorNPFLATB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorNPFLATB).AccessibleName = null;
			resources.ApplyResources(motorNPFLATB, "motorNPFLATB");
			((System.Windows.Forms.Control)motorNPFLATB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorNPFLATB).Font = null;
			motorNPFLATB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorNPFLATB).Name = "motorNPFLATB";
			motorNPFLATB.OverrideParameterBounds = false;
			motorNPFLATB.ParameterID = new ZenmeTro.ParameterID(0, 26, ZenmeTro.ParameterType.RealParameter);
			motorNPFLATB.ParameterNumber = 26;
			motorNPFLATB.PortNumber = 0;
			motorNPFLATB.UserEngMaxValue = "0";
			motorNPFLATB.UserEngMinValue = "0";
			motorNPFLATB.UserInternalMaxValue = 0;
			motorNPFLATB.UserInternalMinValue = 0;
			((System.Windows.Forms.Control)motorNPVoltsTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorNPVoltsTB).AccessibleName = null;
			resources.ApplyResources(motorNPVoltsTB, "motorNPVoltsTB");
			((System.Windows.Forms.Control)motorNPVoltsTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorNPVoltsTB).Font = null;
			motorNPVoltsTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorNPVoltsTB).Name = "motorNPVoltsTB";
			motorNPVoltsTB.OverrideParameterBounds = false;
			motorNPVoltsTB.ParameterID = new ZenmeTro.ParameterID(0, 25, ZenmeTro.ParameterType.RealParameter);
			motorNPVoltsTB.ParameterNumber = 25;
			motorNPVoltsTB.PortNumber = 0;
			motorNPVoltsTB.UserEngMaxValue = "0";
			motorNPVoltsTB.UserEngMinValue = "0";
			motorNPVoltsTB.UserInternalMaxValue = 0;
			motorNPVoltsTB.UserInternalMinValue = 0;
			((System.Windows.Forms.Control)motorNPHertzTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorNPHertzTB).AccessibleName = null;
			resources.ApplyResources(motorNPHertzTB, "motorNPHertzTB");
			((System.Windows.Forms.Control)motorNPHertzTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorNPHertzTB).Font = null;
			motorNPHertzTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorNPHertzTB).Name = "motorNPHertzTB";
			motorNPHertzTB.OverrideParameterBounds = false;
			motorNPHertzTB.ParameterID = new ZenmeTro.ParameterID(0, 27, ZenmeTro.ParameterType.RealParameter);
			motorNPHertzTB.ParameterNumber = 27;
			motorNPHertzTB.PortNumber = 0;
			motorNPHertzTB.UserEngMaxValue = "0";
			motorNPHertzTB.UserEngMinValue = "0";
			motorNPHertzTB.UserInternalMaxValue = 0;
			motorNPHertzTB.UserInternalMinValue = 0;
			((System.Windows.Forms.Control)motorNPRPMTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorNPRPMTB).AccessibleName = null;
			resources.ApplyResources(motorNPRPMTB, "motorNPRPMTB");
			((System.Windows.Forms.Control)motorNPRPMTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorNPRPMTB).Font = null;
			motorNPRPMTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorNPRPMTB).Name = "motorNPRPMTB";
			motorNPRPMTB.OverrideParameterBounds = false;
			motorNPRPMTB.ParameterID = new ZenmeTro.ParameterID(0, 28, ZenmeTro.ParameterType.RealParameter);
			motorNPRPMTB.ParameterNumber = 28;
			motorNPRPMTB.PortNumber = 0;
			motorNPRPMTB.UserEngMaxValue = "0";
			motorNPRPMTB.UserEngMinValue = "0";
			motorNPRPMTB.UserInternalMaxValue = 0;
			motorNPRPMTB.UserInternalMinValue = 0;
			((System.Windows.Forms.Control)motorOLFactorTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorOLFactorTB).AccessibleName = null;
			resources.ApplyResources(motorOLFactorTB, "motorOLFactorTB");
			((System.Windows.Forms.Control)motorOLFactorTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorOLFactorTB).Font = null;
			motorOLFactorTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorOLFactorTB).Name = "motorOLFactorTB";
			motorOLFactorTB.OverrideParameterBounds = false;
			motorOLFactorTB.ParameterID = new ZenmeTro.ParameterID(0, 413, ZenmeTro.ParameterType.RealParameter);
			motorOLFactorTB.ParameterNumber = 413;
			motorOLFactorTB.PortNumber = 0;
			motorOLFactorTB.UserEngMaxValue = "0";
			motorOLFactorTB.UserEngMinValue = "0";
			motorOLFactorTB.UserInternalMaxValue = 0;
			motorOLFactorTB.UserInternalMinValue = 0;
			((System.Windows.Forms.Control)motorNPPowerTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorNPPowerTB).AccessibleName = null;
			resources.ApplyResources(motorNPPowerTB, "motorNPPowerTB");
			((System.Windows.Forms.Control)motorNPPowerTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorNPPowerTB).Font = null;
			motorNPPowerTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorNPPowerTB).Name = "motorNPPowerTB";
			motorNPPowerTB.OverrideParameterBounds = false;
			motorNPPowerTB.ParameterID = new ZenmeTro.ParameterID(0, 30, ZenmeTro.ParameterType.RealParameter);
			motorNPPowerTB.ParameterNumber = 30;
			motorNPPowerTB.PortNumber = 0;
			motorNPPowerTB.UserEngMaxValue = "0";
			motorNPPowerTB.UserEngMinValue = "0";
			motorNPPowerTB.UserInternalMaxValue = 0;
			motorNPPowerTB.UserInternalMinValue = 0;
			motorNPPowerUnitsLabel.AccessibleDescription = null;
			motorNPPowerUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPPowerUnitsLabel, "motorNPPowerUnitsLabel");
			motorNPPowerUnitsLabel.Font = null;
			motorNPPowerUnitsLabel.Name = "motorNPPowerUnitsLabel";
			motorNPFLAUnitsLabel.AccessibleDescription = null;
			motorNPFLAUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPFLAUnitsLabel, "motorNPFLAUnitsLabel");
			motorNPFLAUnitsLabel.Font = null;
			motorNPFLAUnitsLabel.Name = "motorNPFLAUnitsLabel";
			motorNPVoltsUnitsLabel.AccessibleDescription = null;
			motorNPVoltsUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPVoltsUnitsLabel, "motorNPVoltsUnitsLabel");
			motorNPVoltsUnitsLabel.Font = null;
			motorNPVoltsUnitsLabel.Name = "motorNPVoltsUnitsLabel";
			motorNPHertzUnitsLabel.AccessibleDescription = null;
			motorNPHertzUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPHertzUnitsLabel, "motorNPHertzUnitsLabel");
			motorNPHertzUnitsLabel.Font = null;
			motorNPHertzUnitsLabel.Name = "motorNPHertzUnitsLabel";
			motorNPRPMUnitsLabel.AccessibleDescription = null;
			motorNPRPMUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorNPRPMUnitsLabel, "motorNPRPMUnitsLabel");
			motorNPRPMUnitsLabel.Font = null;
			motorNPRPMUnitsLabel.Name = "motorNPRPMUnitsLabel";
			((System.Windows.Forms.Control)motorPolesTB).AccessibleDescription = null;
			((System.Windows.Forms.Control)motorPolesTB).AccessibleName = null;
			resources.ApplyResources(motorPolesTB, "motorPolesTB");
			((System.Windows.Forms.Control)motorPolesTB).BackgroundImage = null;
			((System.Windows.Forms.Control)motorPolesTB).Font = null;
			motorPolesTB.KeepFocusWhenInvalid = false;
			((System.Windows.Forms.Control)motorPolesTB).Name = "motorPolesTB";
			motorPolesTB.OverrideParameterBounds = false;
			motorPolesTB.ParameterID = new ZenmeTro.ParameterID(0, 31, ZenmeTro.ParameterType.RealParameter);
			motorPolesTB.ParameterNumber = 31;
			motorPolesTB.PortNumber = 0;
			motorPolesTB.UserEngMaxValue = "0";
			motorPolesTB.UserEngMinValue = "0";
			motorPolesTB.UserInternalMaxValue = 0;
			motorPolesTB.UserInternalMinValue = 0;
			motorPolesUnitsLabel.AccessibleDescription = null;
			motorPolesUnitsLabel.AccessibleName = null;
			resources.ApplyResources(motorPolesUnitsLabel, "motorPolesUnitsLabel");
			motorPolesUnitsLabel.Font = null;
			motorPolesUnitsLabel.Name = "motorPolesUnitsLabel";
			base.AccessibleDescription = null;
			base.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackgroundImage = null;
			base.Controls.Add((System.Windows.Forms.Control)motorPolesUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorPolesTB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPRPMUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPHertzUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPVoltsUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPFLAUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPPowerUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPPowerTB);
			base.Controls.Add((System.Windows.Forms.Control)motorOLFactorTB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPRPMTB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPHertzTB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPVoltsTB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPFLATB);
			base.Controls.Add((System.Windows.Forms.Control)motorPolesLabel);
			base.Controls.Add((System.Windows.Forms.Control)powerUnitsCB);
			base.Controls.Add((System.Windows.Forms.Control)motorNPHertzLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPFLALabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPVoltsLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorOLFactorLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPPowerLabel);
			base.Controls.Add((System.Windows.Forms.Control)motorNPRPMLabel);
			base.Controls.Add((System.Windows.Forms.Control)powerUnitsLabel);
			base.Controls.Add((System.Windows.Forms.Control)titleLabel);
			Font = null;
			base.Name = "PF753_MotorData";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
