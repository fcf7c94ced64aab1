/*
 * Runs a wizard page that sets up the drive's speed reference: the link target of the reference
 * select parameter decides which one of five bottom panels is shown (preset speeds, port, Ref A
 * setpoint, auxiliary velocity feedback or analog input). SetupPage reads that link, checks the
 * target port's family and configuration codes, and binds the panel's controls to parameters on
 * that port. For an analog input it also starts live polling of the input's reading through an
 * acquisition-update object. Pole count and the RPM/Hz setting feed ModifyMinMax, which re-bounds
 * and clamps the speed boxes, while SetupNewGraph plots input against speed as a straight or
 * square-root curve that LineEquation evaluates from shared m_line fields. A re-entrancy flag
 * keeps graph rebuilds out while SetupPage runs, and OnPageShow and OnPageUnshow start and stop
 * the polling.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using ZenmeTro;
using RADrvWizardControls;
using PF755HPC_StartupWizard.Properties;

namespace PF755HPC_StartupWizard
{
	/// <summary>
	/// Page class holding the panel state, the line model for the graph and the polling object for
	/// the analog reading.
	/// </summary>
	public class PF755HPC_ReferencePage : WizardPageHPC
	{
		#region Class members

		#region Private Class Members
		/// <summary>
		/// Created on first use by StartActualValUpdate, with LostCommEvent as its comm-loss
		/// callback, and disposed and set to null by StopActualValUpdate, so null means no polling
		/// object exists.
		/// </summary>
		private ZenmeTro.IRAAcquisitionUpdate m_acquistionUpdate;

		/// <summary>
		/// Interval passed to StartUpdates each time AcqUpdate_ParametersUpdate restarts polling;
		/// the first start in StartActualValUpdate passes 501 instead.
		/// </summary>
		private const int m_UpdateMS = 1002;

		/// <summary>
		/// Counters that are only written to the trace output by LostCommEvent: losses overall,
		/// losses since the last good update (reset on a matched update or on a regain), and all
		/// update or loss events seen.
		/// </summary>
		private int m_commLossTotal;
		private int m_commLossSinceLastGood;
		private int m_totalUpdates;

		/// <summary>
		/// Set true once StartActualValUpdate has started polling and false by StopActualValUpdate;
		/// StartActualValUpdate returns it, so when the parameter does not exist it returns
		/// whatever the earlier state was.
		/// </summary>
		private bool m_actualValUpdateStarted;
		/// <summary>
		/// Parameter polled for the analog input's live reading; SetupPage sets it to the linked
		/// input, and it stays null until an analog input has been linked.
		/// </summary>
		private ParameterID m_actualVal;
		/// <summary>
		/// Every assignment in the shown code uses UpdateAllAtRate, so the restart branch in
		/// AcqUpdate_ParametersUpdate runs on each batch.
		/// </summary>
		private ZenmeTro.UpdatePriority m_updatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
		/// <summary>
		/// Read once in OnLoad; StartActualValUpdate branches on it, and both branches assign the
		/// same priority.
		/// </summary>
		private bool m_deviceOnline;
		
		/// <summary>
		/// Set by SetupPage from the input's bit in port parameter 45; true gives the graph a 0 to
		/// 20 X-axis range, false a -10 to 10 range.
		/// </summary>
		private bool m_parameter6IsCurrent = false;
		/// <summary>
		/// Line model shared by SetupNewGraph, which writes it, and LineEquation, which the graph
		/// calls back: m_lineSqrt selects the square-root curve, m and b define the line through
		/// (analogInHi, refAHi) and (analogInLow, refALow), and the remaining fields hold the
		/// X-axis input range, the line's value at the input minimum, its rise across the input
		/// range and the clamp range used only on the square-root path.
		/// </summary>
		private bool m_lineSqrt = false;
		private double m_line_m = Double.NaN;
		private double m_line_b = Double.NaN;
		/// <summary>
		/// Cleared at the start of every SetupNewGraph and set only after all other line fields are
		/// written, so LineEquation returns NaN for a model that is not yet complete.
		/// </summary>
		private bool m_lineParamsValid = false;
		private double m_lineInputMin;
		private double m_lineInputMax;
		private double m_lineInputRange;
		private double m_lineLinearOutputAtInputMin;
		private double m_lineLinearOutputRange;
		private double m_lineRangeMin;
		private double m_lineRangeMax;

		/// <summary>
		/// Last auxiliary feedback link handled by P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange;
		/// OnLoad resets it to null so the first value event always reconfigures the speed sub
		/// panels.
		/// </summary>
		private ParameterID m_oldAuxVelFdbkkLinked = null;

		/// <summary>
		/// Re-entrancy guard that stays true while SetupPage runs; SetupPage and SetupNewGraph both
		/// return at once when it is set, so events fired while controls are being rebound cannot
		/// rebuild the page or the graph halfway through.
		/// </summary>
		private bool m_executing_cp_ParameterValue_IDChangeEvent = false;

		/// <summary>
		/// Internal value of port 0 parameter 46 that means RPM; any other value is treated as Hz.
		/// </summary>
		private const int m_RPM_ID_VALUE = 1;
		#endregion

		#endregion /Class members

		#region Constructor/OnLoad
		/// <summary>
		/// Parameterless constructor: it builds the controls but gives the base page no wizard
		/// form.
		/// </summary>
		public PF755HPC_ReferencePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Passes the owning wizard form to the base page before the controls are built.
		/// </summary>
		public PF755HPC_ReferencePage(TreeWizardFormHPC t)
			: base(t)
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// The bound overrides are set before base.OnLoad runs; after it, the reference select and
		/// pole count handlers are attached, SetupPage runs once through a direct handler call so
		/// the right panel shows before any change event, and ModifyMinMax applies bounds for the
		/// current units and poles.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			//Need to explicitly set to true for these params due to changing max/min. This way the invalid machine will pop up.
			Param1DIPresetSpeed1TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed2TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed3TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed4TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed5TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed6TextBox.OverrideParameterBounds = true;
			Param1DIPresetSpeed7TextBox.OverrideParameterBounds = true;
			Param4SpeedRefAStptTextBox.OverrideParameterBounds = true;
			Param6SpeedRefAHiTextBox.OverrideParameterBounds = true;
			Param6SpeedRefALowTextBox.OverrideParameterBounds = true;

			base.OnLoad(e);

			// Any change of the reference select's linked parameter re-runs SetupPage through
			// Cp_ParameterValue_IDChangeEvent.
			Wizard.GetCachedParameter(Param_1SpeedRefParamIndir.ParameterID).ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(Cp_ParameterValue_IDChangeEvent);
			// The handler ignores its arguments, so an empty ParameterValue_ID is enough to force
			// the first layout.
			Cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));
			// Port 10 parameter 407 supplies the pole count that ModifyMinMax reads; a change
			// refreshes the presets, the bounds and the graph.
			Wizard.GetCachedParameter(new ParameterID(10, 407, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(Poles_Value_IDChangeEvent);
			ModifyMinMax();

			m_oldAuxVelFdbkkLinked = null;
			// Value events of the auxiliary feedback select reconfigure the encoder or universal
			// feedback sub panel whenever its link has changed.
			Wizard.GetCachedParameter(this.Param5AuxVelFdbkSelParamIndir.ParameterID).ParameterValueChangeEvent += new ParameterValueEventHandler(this.P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange);
			ParameterID id = this.Param5AuxVelFdbkSelParamIndir.ParameterID;
			// The tooltip is built from a resource format string, filled with the parameter number
			// and the cached parameter's name.
			string toolTipBase = String.Format(CultureInfo.CurrentCulture, Resources.PF755HPC_ReferencePage.ParameterToolTipString, id.Number.ToString(CultureInfo.CurrentCulture), Wizard.GetCachedParameter(id).pi.strName);
			this.Wizard.WizardToolTip.SetToolTip(this.Param5AuxVelFdbkSelLabel, toolTipBase);
			
			// Online state is sampled once here and is not refreshed when the page is shown again
			// later.
			this.DeviceAccessObj.IsDeviceOnline(out m_deviceOnline);
		}
		#endregion /Constructor/OnLoad

		#region Overridden WizardPageHPC Methods

		/// <summary>
		/// Each time the page is entered, polling of the analog reading restarts, the units label
		/// is refreshed and the reference selection is evaluated again, so the panel matches the
		/// current link.
		/// </summary>
		public override void OnPageShow()
		{
			base.OnPageShow();
			StartActualValUpdate();
			ToggleDescriptionUnits();
			SetupPage();
		}
		/// <summary>
		/// Polling is stopped and its object disposed when the page is left, so the next
		/// StartActualValUpdate creates a new one.
		/// </summary>
		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
			StopActualValUpdate();
		}

		/// <summary>
		/// Returns the RTF help text resource for this page.
		/// </summary>
		public override string HelpInfo()
		{
			return PF755HPC_StartupWizard.Properties.Resources.SpeedReferenceRTF;
		}
		#endregion /Overridden WizardPageHPC Methods

		#region UI Event Handlers
		/// <summary>
		/// Order matters here: the preset boxes are first refreshed from the device, then bounds
		/// are recomputed for the new pole count (which may clamp values), then the graph is
		/// redrawn against the new Y-axis limits.
		/// </summary>
		private void Poles_Value_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
		{
			UpdatePresetValues();
			ModifyMinMax();
			SetupNewGraph();
		}

		/// <summary>
		/// Sets the auxiliary feedback units label to RPM or Hz.
		/// </summary>
		private void ToggleDescriptionUnits()			//Hz and RPM linking to acc/dcc tools.
		{
			string displayUnit = GetDescriptionUnit();
			this.Param5AuxVelFdbkDescUnits.Units = displayUnit;
		}
		#endregion Event Handlers

		#region Private Methods

		/// <summary>
		/// Chooses the resource string from port 0 parameter 46: value 1 gives RPM, any other value
		/// gives Hz.
		/// </summary>
		private string GetDescriptionUnit()
		{

			if (Wizard.GetCachedParameter(new ParameterID(0, 46, ParameterType.RealParameter)).InternalValue == m_RPM_ID_VALUE)
			{
				return Resources.PF755HPC_ReferencePage.RPM;
			}
			else
			{
				return Resources.PF755HPC_ReferencePage.Hz;
			}
		}

		#region Min/Max Functions
		/// <summary>
		/// Used for 755Hpc
		/// </summary>
		protected void ModifyMinMax()
		{
			// rpm is internal value 1, hz is value 0
			bool isRPM = Wizard.GetCachedParameter(new ParameterID(0, 46, ParameterType.RealParameter)).InternalValue == m_RPM_ID_VALUE;
			// Builds two sets of bound strings: the presets and Ref A High/Low get MIN/MAX, which
			// is plus or minus 7200/poles in RPM or 60 in Hz, while only the Ref A setpoint gets
			// PRESETMIN/PRESETMAX, which is plus or minus 14120 RPM or 590 Hz.
			string units, MIN, MAX, PRESETMIN, PRESETMAX;

			// Pole count is read as an integer internal value; with 4 poles the RPM bounds below
			// become -1800 and 1800.
			int poles = Wizard.GetCachedParameter(new ParameterID(10, 407, ParameterType.RealParameter)).InternalValue;
			if (isRPM)
			{
				units = Resources.PF755HPC_ReferencePage.RPM;
				// Rounded to two decimals and formatted in the current culture; for example, 6
				// poles gives -1200 and 1200, and 7 poles gives -1028.57 and 1028.57.
				double tempMin = -7200.0 / poles;
				MIN = Math.Round(tempMin, 2).ToString(CultureInfo.CurrentCulture);
				MAX = Math.Round(-tempMin, 2).ToString(CultureInfo.CurrentCulture);

				// Fixed bounds are built with the culture's own decimal separator because
				// SetMinMax parses them with CurrentCulture; in a culture that uses a comma this
				// yields 14120,0.
				PRESETMIN = "-14120" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
				PRESETMAX = "14120" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
			}
			else
			{
				units = Resources.PF755HPC_ReferencePage.Hz;
				MIN = "-60" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
				MAX = "60" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
				PRESETMIN = "-590" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
				PRESETMAX = "590" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
			}

			// Each call may rewrite the box's cached value and raise an error on it before storing
			// the new bounds.
			SetMinMax(ref Param1DIPresetSpeed1TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed2TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed3TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed4TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed5TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed6TextBox, MAX, MIN);
			SetMinMax(ref Param1DIPresetSpeed7TextBox, MAX, MIN);

			SetMinMax(ref Param4SpeedRefAStptTextBox, PRESETMAX, PRESETMIN);

			SetMinMax(ref Param6SpeedRefAHiTextBox, MAX, MIN);
			SetMinMax(ref Param6SpeedRefALowTextBox, MAX, MIN);

			// Unit labels follow the same RPM or Hz choice as the bounds.
			Param1DIPresetSpeed1DescUnits.Units = units;
			Param1DIPresetSpeed2DescUnits.Units = units;
			Param1DIPresetSpeed3DescUnits.Units = units;
			Param1DIPresetSpeed4DescUnits.Units = units;
			Param1DIPresetSpeed5DescUnits.Units = units;
			Param1DIPresetSpeed6DescUnits.Units = units;
			Param1DIPresetSpeed7DescUnits.Units = units;

			Param4SpeedRefAstptDescUnits.Units = units;

			Param6SpeedRefAHiDescUnits.Units = units;
			Param6SpeedRefALowDescUnits.Units = units;
			
		}

		/// <summary>
		/// Sets the max value for the Text Box that is sent in.  If the value in the text box is larger than the new Max it will set it to the new max.
		/// </summary>
		/// <param name="textBox">The text box to modify.</param>
		/// <param name="newMax">The new max</param>
		/// <param name="newMin">The new min</param>
		public void SetMinMax(ref RADrvWizardControls.ParameterTextBox textBox, string newMax, string newMin)
		{
			// A box bound to an invalid parameter is skipped entirely and keeps its old bounds.
			if (textBox.ParameterID.IsValid)
			{
				// The current engineering value is parsed in the current culture; if it is above
				// the new max, the error shows the old and new values and the cached parameter is
				// set to the max, so 2000 with a max of 1800 becomes 1800.
				if (Convert.ToDouble(Wizard.GetCachedParameter(textBox.ParameterID).piEng.strEngValue, CultureInfo.CurrentCulture) > Convert.ToDouble(newMax, CultureInfo.CurrentCulture))
				{
					Wizard.WizardInfoProvider.SetError(textBox, string.Format(CultureInfo.CurrentCulture, global::PF755HPC_StartupWizard.Resources.PF755HPC_ReferencePage.NewMaxChange, Wizard.GetCachedParameter(textBox.ParameterID).piEng.strEngValue, newMax));
					Wizard.SetCachedParameter(textBox.ParameterID, newMax);
				}
				else if (Convert.ToDouble(Wizard.GetCachedParameter(textBox.ParameterID).piEng.strEngValue, CultureInfo.CurrentCulture) < Convert.ToDouble(newMin, CultureInfo.CurrentCulture))
				{
					// Same handling below the min: -2000 with a min of -1800 becomes -1800.
					Wizard.WizardInfoProvider.SetError(textBox, string.Format(CultureInfo.CurrentCulture, global::PF755HPC_StartupWizard.Resources.PF755HPC_ReferencePage.NewMinChange, Wizard.GetCachedParameter(textBox.ParameterID).piEng.strEngValue, newMin));
					Wizard.SetCachedParameter(textBox.ParameterID, newMin);
				}
				else
				{
					// Value within the new limits: nothing is clamped and the info provider is
					// cleared.
					Wizard.WizardInfoProvider.Clear();
				}
				// Bounds are stored as strings after the check, so they govern later edits; the
				// box's previous bounds play no part in the clamp decision.
				textBox.UserEngMaxValue = newMax;
				textBox.UserEngMinValue = newMin;
			}
		}
		#endregion /Min/Max Functions
	
		/// <summary>
		/// Reads the current engineering strings of all ten speed boxes from the device and writes
		/// them into each box's Text, ahead of the bound update in Poles_Value_IDChangeEvent.
		/// </summary>
		private void UpdatePresetValues()
		{
			string preset1Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed1TextBox.ParameterID, out preset1Val);
			string preset2Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed2TextBox.ParameterID, out preset2Val);
			string preset3Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed3TextBox.ParameterID, out preset3Val);
			string preset4Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed4TextBox.ParameterID, out preset4Val);
			string preset5Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed5TextBox.ParameterID, out preset5Val);
			string preset6Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed6TextBox.ParameterID, out preset6Val);
			string preset7Val;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param1DIPresetSpeed7TextBox.ParameterID, out preset7Val);

			string stopModeAVal;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param4SpeedRefAStptTextBox.ParameterID, out stopModeAVal);

			string analogInHighVal;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param6SpeedRefAHiTextBox.ParameterID, out analogInHighVal);
			string analogInLowVal;
			DeviceAccessObj.GetParameterEngineerValueString(this.Param6SpeedRefALowTextBox.ParameterID, out analogInLowVal);

			this.Param1DIPresetSpeed1TextBox.Text = preset1Val;
			this.Param1DIPresetSpeed2TextBox.Text = preset2Val;
			this.Param1DIPresetSpeed3TextBox.Text = preset3Val;
			this.Param1DIPresetSpeed4TextBox.Text = preset4Val;
			this.Param1DIPresetSpeed5TextBox.Text = preset5Val;
			this.Param1DIPresetSpeed6TextBox.Text = preset6Val;
			this.Param1DIPresetSpeed7TextBox.Text = preset7Val;


			this.Param4SpeedRefAStptTextBox.Text = stopModeAVal;

			this.Param6SpeedRefAHiTextBox.Text = analogInHighVal;
			this.Param6SpeedRefALowTextBox.Text = analogInLowVal;
		}

		/// <summary>
		/// Everytime the Ref A Sel changes it calls this and changes the textbox and graph
		/// </summary>
		void Cp_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
		{
			// Arguments are ignored; SetupPage reads the new link straight from the control.
			SetupPage();
		}

		/// <summary>
		/// Rebuilds the bottom area from the reference select's linked parameter: on ports 10 and
		/// 11 the panel is chosen by parameter number, and on any other port by the module's family
		/// and configuration codes.
		/// </summary>
		private void SetupPage()
		{
			if (m_executing_cp_ParameterValue_IDChangeEvent)
				return;
			// Every panel is hidden first, so paths that enable nothing (a missing parameter, case
			// 1823, unknown numbers, non-analog modules) leave the area empty.
			EnableBottomPanel(null);
			m_executing_cp_ParameterValue_IDChangeEvent = true;
			bool changedToPort = false;
			bool paramExists = false;
			ParameterID refSelPID = Param_1SpeedRefParamIndir.ParameterLinkID;

			Wizard.DeviceAccessObj.GetDoesParameterExists(refSelPID, out paramExists);
			// A link to a parameter the device does not report ends setup with all panels hidden;
			// the guard must be cleared on this early return, or every later SetupPage and
			// SetupNewGraph call would be skipped.
			if (!paramExists)
			{
				this.m_executing_cp_ParameterValue_IDChangeEvent = false;
				return;
			}
			
			int port, number, family, config, sWVersion;
			bool comm;
			string engUnits, deviceDescription;

			if (refSelPID.Port == 10 || refSelPID.Port == 11)
			{
				switch(refSelPID.Number)
				{
					// 1823 and 0 both leave every panel hidden.
					case 1823:
						break;
					case 0:
						EnableBottomPanel(null);
						break;
					// 1814 to 1820 are the parameters of the seven preset speed boxes bound in
					// InitializeComponent.
					case 1814:
					case 1815:
					case 1816:
					case 1817:
					case 1818:
					case 1819:
					case 1820:
						EnableBottomPanel(Param1_PresetSpeedPanel);
						break;
					case 211:		// Comm Port
					case 214:
					case 215:
					case 216:
					case 217:
					case 218:
					case 219:
						EnableBottomPanel(Param2_PortPanel);
						// Maps the parameter number to a port: 214 to 219 give ports 1 to 6
						// (number minus 213), and 211 gives port 13.
						port = refSelPID.Number > 211 ? (refSelPID.Number - 213) : 13;
						// A failed device info call only blanks the description; the label still
						// shows the port number.
						try
						{
							DeviceAccessObj.GetPortDeviceInfo(port, out sWVersion, out family, out config, out comm, out deviceDescription, out engUnits);
						}
						catch
						{
                            deviceDescription = string.Empty;
						}
                        if (deviceDescription == null)
                        {
                            deviceDescription = string.Empty;
                        }
						// The label reads as the port number, a dash and the trimmed description;
						// with an empty description, port 3 shows as 3 followed by a dash.
						Param2RefPortValLabel.Text = port.ToString(CultureInfo.CurrentCulture) + " - " + deviceDescription.Trim();
						break;
					
					// 1801 is the parameter of the Ref A setpoint box bound in
					// InitializeComponent.
					case 1801:
						EnableBottomPanel(Param4_SpdRefAStptPanel);
						break;
					
					// Shows the auxiliary feedback panel and sets up its encoder or universal
					// feedback sub panel from the feedback select's current link.
					case 1834:
						EnableBottomPanel(Param5_AuxVelFdbkPanel);
						HideSpeedPanels();
						SpeedPortSetup(this.Param5AuxVelFdbkSelParamIndir.ParameterLinkID);
						break;

					default:
						EnableBottomPanel(null);
						break;
				}
			}
			else
			{
				// Other ports: the link points into a module on that port, which is identified by
				// its family and configuration codes.
				port = refSelPID.Port;
				number = refSelPID.Number;
				DeviceAccessObj.GetPortDeviceInfo(port, out sWVersion, out family, out config, out comm, out deviceDescription, out engUnits);
				if (family == 0xA0 &&	//0xA0 - Plex IO module family
					(config == 1 || // Analog Input
					config == 2 || // Analog Output
					config == 3 || // Analog Mul I/O
					config == 5 || // 1756/2706 Analog Input
					config == 6 || // 1756/2706 Analog Output
					config == 7 || // 1756/2706 Analog Mul I/O
					config == 37 || // EIP Analog Input
					config == 38 || // EIP Analog Output
					config == 39 || // EIP Analog Mul I/O
					config == 41 || // Analog I/O
					config == 42 || // ATr Analog I/O
					config == 43)) // Explicit Analog I/O
				{
					EnableBottomPanel(Param6_AnalogIOPanel);
					// Controls are rebound only when the linked input has changed, which avoids
					// restarting polling and resetting the device context on every call.
					if (Param6ActualValueTextBox.ParameterID != new ParameterID(port, number, ParameterType.RealParameter))
					{
						// Related parameters are found by offset from the linked one, so a link to
						// parameter 50 binds high 51, low 52 and loss action 53, while the
						// square-root check always uses the port's parameter 46.
						Param6ActualValueLabelDescUnits.ParameterID = Param6ActualValueTextBox.ParameterID = new ParameterID(port, number, ParameterType.RealParameter);
						Param6AnalogInHiDescUnits.ParameterID = Param6AnalogInHiTextBox.ParameterID = new ParameterID(port, number + 1, ParameterType.RealParameter);
						Param6AnalogInLowDescUnits.ParameterID = Param6AnalogInLowTextBox.ParameterID = new ParameterID(port, number + 2, ParameterType.RealParameter);
						Param6AnalogInLossActionDescUnits.ParameterID = Param6AnalogInLossActionComboBox.ParameterID = new ParameterID(port, number + 3, ParameterType.RealParameter);
						Param6AnalogInSqrtDescUnits.ParameterID = Param6AnalogInSqrtCheck.ParameterID = new ParameterID(port, 46, ParameterType.RealParameter);

						// Polling moves to the new reading; StartActualValUpdate adds it to the
						// existing acquisition list.
						m_actualVal = Param6ActualValueTextBox.ParameterID;
						StartActualValUpdate();

						// DeviceContextSet is called on each rebound control after its new ID has
						// been assigned.
						Param6ActualValueLabelDescUnits.DeviceContextSet();
						Param6ActualValueTextBox.DeviceContextSet();
						Param6AnalogInHiDescUnits.DeviceContextSet();
						Param6AnalogInHiTextBox.DeviceContextSet();
						Param6AnalogInLowDescUnits.DeviceContextSet();
						Param6AnalogInLowTextBox.DeviceContextSet();
						Param6AnalogInLossActionComboBox.DeviceContextSet();
						Param6AnalogInLossActionDescUnits.DeviceContextSet();
					}

					// Finds where the input sits among the port parameters listed for the
					// reference select; that index is both the slot number shown in the label and
					// the bit tested in parameters 45 and 46.
					int slotNumber = -1;
					ParameterName_ID[] portParameterList;
					Wizard.DeviceAccessObj.GetParametersForIndirects(port, Param_1SpeedRefParamIndir.ParameterID, out portParameterList);
					for (int i = 0; i < portParameterList.Length; i++)
					{
						if (portParameterList[i].ParameterID.Number == number)
						{
							slotNumber = i;
							break;
						}
					}
					// If the linked parameter is not in the list, slotNumber stays -1: the label,
					// units and type are left as they were and SetupPage requests no graph
					// rebuild.
					if (slotNumber > -1)
					{
						Param6AnalogIOLabel.Text = string.Format(CultureInfo.CurrentCulture, Resources.PF755HPC_ReferencePage.PortXAnalogInXSetup, port.ToString(CultureInfo.CurrentCulture), slotNumber.ToString(CultureInfo.CurrentCulture));
						Param6AnalogInSqrtCheck.BitNumber = slotNumber;
						Param6AnalogInSqrtDescUnits.DeviceContextSet();
						Param6AnalogInSqrtCheck.DeviceContextSet();

						string outputUnit;
						// A set bit at slotNumber in port parameter 45 means a current input; for
						// example, slot 2 tests mask 4.
						if ((Wizard.GetCachedParameter(new ParameterID(port, 45, ParameterType.RealParameter)).InternalValue & (1 << slotNumber)) == (1 << slotNumber))
						{
							Param6AnalogTypeValLabel.Text = Resources.PF755HPC_ReferencePage.Current;
							outputUnit = Resources.PF755HPC_ReferencePage.mA;
							m_parameter6IsCurrent = true;
						}
						else
						{
							Param6AnalogTypeValLabel.Text = Resources.PF755HPC_ReferencePage.Voltage;
							outputUnit = Resources.PF755HPC_ReferencePage.Volt;
							m_parameter6IsCurrent = false;
						}
						Param6AnalogInHiDescUnits.Units = outputUnit;
						Param6AnalogInLowDescUnits.Units = outputUnit;
						Param6ActualValueLabelDescUnits.Units = outputUnit;

						// Tells the end of SetupPage to redraw the graph once the guard is
						// released.
						changedToPort = true;
					}
				}
				else
				{
					EnableBottomPanel(null);
				}
			}
			// The flag is cleared before SetupNewGraph runs, because SetupNewGraph returns at once
			// while it is set.
			m_executing_cp_ParameterValue_IDChangeEvent = false;
			if (changedToPort)
				SetupNewGraph();
		}

		/// <summary>
		/// Rebuilds the graph of speed reference against analog input; while SetupPage is running
		/// it returns without drawing.
		/// </summary>
		protected void SetupNewGraph()
		{
			if (m_executing_cp_ParameterValue_IDChangeEvent)
				return;
			// The model is marked invalid until it has been fully rebuilt, so a repaint during the
			// rebuild gets NaN.
			m_lineParamsValid = false;
			// The graph is hidden and disabled unless the analog panel is active and all five
			// related controls are bound to valid parameters.
			if (!Param6_AnalogIOPanel.Enabled
				|| !Param6AnalogInHiTextBox.ParameterID.IsValid
				|| !Param6AnalogInLowTextBox.ParameterID.IsValid
				|| !Param6SpeedRefAHiTextBox.ParameterID.IsValid
				|| !Param6SpeedRefALowTextBox.ParameterID.IsValid
				|| !Param6AnalogInSqrtCheck.ParameterID.IsValid)
			{
				Param6RefInputGraph.ClearGraph();
				Param6RefInputGraph.ShowGraph = false;
				Param6RefInputGraph.Enabled = false;
				return;
			}

			CachedParameter pAnalogInHi;
			CachedParameter pAnalogInLow;
			CachedParameter pSpeedRefAHi;
			CachedParameter pSpeedRefALow;
			CachedParameter pSqrt;
			CachedParameter pInputType;
			// Cached parameters are fetched to confirm that they exist; a failure hides the graph
			// the same way as above.
			try
			{
				pAnalogInHi = Wizard.GetCachedParameter(Param6AnalogInHiTextBox.ParameterID);
				pAnalogInLow = Wizard.GetCachedParameter(Param6AnalogInLowTextBox.ParameterID);
				pSpeedRefAHi = Wizard.GetCachedParameter(Param6SpeedRefAHiTextBox.ParameterID);
				pSpeedRefALow = Wizard.GetCachedParameter(Param6SpeedRefALowTextBox.ParameterID);
				pSqrt = Wizard.GetCachedParameter(Param6AnalogInSqrtCheck.ParameterID);
				pInputType = Wizard.GetCachedParameter(new ParameterID(Param6AnalogInSqrtCheck.ParameterID.Port, 45, ParameterType.RealParameter));
			}
			catch (Exception)
			{
				Param6RefInputGraph.ClearGraph();
				Param6RefInputGraph.ShowGraph = false;
				Param6RefInputGraph.Enabled = false;
				return;
			}

			Param6RefInputGraph.ClearGraph();
			Param6RefInputGraph.ShowGraph = true;
			Param6RefInputGraph.Enabled = true;

			double analogInHi, analogInLow, refAHi, refALow;
			double inputRangeMin, inputRangeMax;
			// The X-axis covers 0 to 20 for a current input and -10 to 10 for a voltage input.
			if (m_parameter6IsCurrent)
			{
				inputRangeMin = 0;
				inputRangeMax = 20;
			}
			else
			{
				inputRangeMin = -10;
				inputRangeMax = 10;
			}

			try
			{
				// Y-axis limits come from the Ref A High box's bounds set by ModifyMinMax, for
				// example -1800 to 1800 at 4 poles in RPM.
				Param6RefInputGraph.YAxisRangeZeroTo = Convert.ToDouble(Param6SpeedRefAHiTextBox.UserEngMaxValue, CultureInfo.CurrentCulture);
				Param6RefInputGraph.YAxisRangeToZero = Convert.ToDouble(Param6SpeedRefAHiTextBox.UserEngMinValue, CultureInfo.CurrentCulture);
				Param6RefInputGraph.XAxisRangeZeroTo = Convert.ToDouble(inputRangeMax);
				Param6RefInputGraph.XAxisRangeToZero = Convert.ToDouble(inputRangeMin);

				// If any box text fails to parse, the method ends with the graph cleared but still
				// shown.
				analogInHi = Convert.ToDouble(this.Param6AnalogInHiTextBox.Text, CultureInfo.CurrentCulture);
				analogInLow = Convert.ToDouble(this.Param6AnalogInLowTextBox.Text, CultureInfo.CurrentCulture);
				refAHi = Convert.ToDouble(this.Param6SpeedRefAHiTextBox.Text, CultureInfo.CurrentCulture);
				refALow = Convert.ToDouble(this.Param6SpeedRefALowTextBox.Text, CultureInfo.CurrentCulture);
			}
			catch
			{
				return;
			}

			Param6RefInputGraph.XAxisLabel = this.Param6AnalogInHiDescUnits.Units;
			Param6RefInputGraph.YAxisLabel = this.Param6SpeedRefALowDescUnits.Units;

			double refMin = Math.Min(refAHi, refALow);
			double refMax = Math.Max(refAHi, refALow);

			double analogMin = Math.Min(analogInHi, analogInLow);
			double analogMax = Math.Max(analogInHi, analogInLow);

			// Equal high and low inputs (within 0.0001) give no slope, so a vertical line at that
			// input from refMin to refMax is drawn instead; this also avoids the division below.
			if ((analogInHi - analogInLow > -0.0001) && (analogInHi - analogInLow < 0.0001))
			{
				Param6RefInputGraph.AddVerticalLine("AlgInSpeedRef", analogInHi, refMin, refMax, string.Empty, Pens.Black);
				return;
			}
            // Line through (analogInHi, refAHi) and (analogInLow, refALow); for example, inputs 10
            // and 0 with references 60 and 0 give m = 6 and b = 0.
            m_line_m = (refALow - refAHi) / (analogInLow - analogInHi);
            m_line_b = refAHi - (analogInHi * m_line_m);

			// Square-root mode is read from the bit at the input's slot number in the check box's
			// parameter.
			int bitMask = 1 << this.Param6AnalogInSqrtCheck.BitNumber;
			if ((pSqrt.pi.nValue & bitMask) == bitMask)
			{
				// The square-root path also stores the clamp range; with the example line and a
				// -10 to 10 input, the output at the input minimum is -60 and the output range is
				// 120.
				m_lineSqrt = true;
				m_lineInputMin = inputRangeMin;
				m_lineInputMax = inputRangeMax;
				m_lineInputRange = inputRangeMax - inputRangeMin;
				m_lineLinearOutputAtInputMin = m_line_m * m_lineInputMin + m_line_b;
				m_lineLinearOutputRange = m_line_m * (m_lineInputMax - m_lineInputMin);
				m_lineRangeMin = refMin;
				m_lineRangeMax = refMax;
				m_lineParamsValid = true;
				try
				{
					// The curve is plotted only between the lower and the higher analog input
					// settings; exceptions from the graph are swallowed, which leaves it cleared.
					Param6RefInputGraph.AddEquationLine("AlgInSpeedRef", analogMin, analogMax, new CustomGraph.EquationLineFunction(this.LineEquation), Pens.Black);
				}
                catch (Exception) { }
            }
			else
			{
				m_lineSqrt = false;
				m_lineInputMin = inputRangeMin;
				m_lineInputMax = inputRangeMax;
				m_lineInputRange = inputRangeMax - inputRangeMin;
				m_lineLinearOutputAtInputMin = m_line_m * m_lineInputMin + m_line_b;
				m_lineLinearOutputRange = m_line_m * (m_lineInputMax - m_lineInputMin);
				m_lineParamsValid = true;
				try
				{
					Param6RefInputGraph.AddEquationLine("AlgInSpeedRef", analogMin, analogMax, new CustomGraph.EquationLineFunction(this.LineEquation), Pens.Black);
				}
                catch (Exception) { }
            }
		}

		/// <summary>
		/// Callback that the graph evaluates for each x; it returns NaN while the model is invalid,
		/// so nothing is plotted.
		/// </summary>
		public double LineEquation(double x)
		{
			if (m_lineParamsValid)
			{
				if (m_lineSqrt)
				{
					// Returns NaN for a zero input range, a zero input maximum, or a negative x
					// when the input range starts at 0, since each of these would divide by zero.
					if (m_lineInputRange == 0 || m_lineInputMax == 0 || (x < 0 && m_lineInputMin == 0))
						return Double.NaN;
					double correctOut;
					// Negative x is scaled against the input minimum and positive x against the
					// maximum; with m = 6, b = 0 on -10 to 10, x = 2.5 gives sqrt(0.25) times 10
					// plus 10 = 15, times 120/20 = 90, minus 60 = 30, where the straight line
					// would give 15.
					if (x < 0)
						correctOut = ((Math.Sqrt(x / m_lineInputMin) * m_lineInputMin - m_lineInputMin)
							* m_lineLinearOutputRange / (m_lineInputRange) + m_lineLinearOutputAtInputMin);
					else
						correctOut = ((Math.Sqrt(x / m_lineInputMax) * m_lineInputMax - m_lineInputMin)
							* m_lineLinearOutputRange / (m_lineInputRange) + m_lineLinearOutputAtInputMin);
					// The result is clamped to the reference range; in the same example x = -2.5
					// gives -30, which is raised to the refMin of 0.
					if (correctOut < m_lineRangeMin)
						correctOut = m_lineRangeMin;
					if (correctOut > m_lineRangeMax)
						correctOut = m_lineRangeMax;
					return correctOut;
				}
				else
				{
					// Linear mode is the plain line, with no clamp.
					return (m_line_m * x + m_line_b);
				}
			}
			else
			{
				return Double.NaN;
			}
		}

		/// <summary>
		/// Returns true only for finite numbers.
		/// </summary>
		private bool IsDoubleValid(double i)
		{
			return !double.IsNaN(i) && !double.IsInfinity(i);
		}

		/// <summary>
		/// Enabled and Visible are always set together.
		/// </summary>
		protected void SetEnablePanel(System.Windows.Forms.Panel enablePanel, bool enabled)
		{
			enablePanel.Enabled = enabled;
			enablePanel.Visible = enabled;
		}

		/// <summary>
		/// Only the matching panel of the five is shown and enabled, and null hides all of them;
		/// the chosen panel is brought to the front of its container first.
		/// </summary>
		protected void EnableBottomPanel(System.Windows.Forms.Panel enablePanel)
		{
			if (enablePanel != null)
				enablePanel.BringToFront();
			SetEnablePanel(Param1_PresetSpeedPanel, enablePanel == Param1_PresetSpeedPanel);
			SetEnablePanel(Param2_PortPanel, enablePanel == Param2_PortPanel);
			SetEnablePanel(Param4_SpdRefAStptPanel, enablePanel == Param4_SpdRefAStptPanel);
			SetEnablePanel(Param5_AuxVelFdbkPanel, enablePanel == Param5_AuxVelFdbkPanel);
			SetEnablePanel(Param6_AnalogIOPanel, enablePanel == Param6_AnalogIOPanel);
		}
		
		/// <summary>
		/// Re-attaches Cp_ParameterValue_IDChangeEvent to the reference select's cached parameter
		/// and runs it once with the current value, internal value and link, which that handler
		/// ignores.
		/// </summary>
		private void P_1SpeedRefParamIndir_ParameterLinkIDChange(object sender, ParameterLinkEventArgs e)
		{
			CachedParameter cpLinkParam = Wizard.GetCachedParameter(Param_1SpeedRefParamIndir.ParameterID);
			cpLinkParam.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(Cp_ParameterValue_IDChangeEvent);
			Cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(Param_1SpeedRefParamIndir.ParameterID, cpLinkParam.Value, cpLinkParam.DriveInternalValue, Param_1SpeedRefParamIndir.ParameterLinkID)));
		}

		private void P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange(object sender, ParameterValueEventArgs e)
		{
			// Runs only when the link differs from the last one handled, so repeated value events
			// with the same link do not rebuild the sub panels.
			if (m_oldAuxVelFdbkkLinked != Param5AuxVelFdbkSelParamIndir.ParameterLinkID)
			{
				m_oldAuxVelFdbkkLinked = Param5AuxVelFdbkSelParamIndir.ParameterLinkID;
				HideSpeedPanels();
				SpeedPortSetup(Param5AuxVelFdbkSelParamIndir.ParameterLinkID);
			}
		}

		/// <summary>
		/// Hides and disables both the encoder and the universal feedback sub panels.
		/// </summary>
		private void HideSpeedPanels()
		{
			SpeedEncPanel.Visible = false;
			SpeedUFBPanel.Visible = false;
			SpeedEncPanel.Enabled = false;
			SpeedUFBPanel.Enabled = false;
		}

		/// <summary>
		/// Both sub panels stay hidden unless the linked port's family is 0xA0 and its config code
		/// is one of the three handled below.
		/// </summary>
		private void SpeedPortSetup(ParameterID linkedPID)		//Determines which panels need to be visible based on the linked port.
		{
			int family;
			DeviceAccessObj.GetFamilyCode(linkedPID.Port, out family);

			if (family != 0xA0)	//0xA0 is plex IO
			{
				HideSpeedPanels();
				return;
			}

			int config;
			DeviceAccessObj.GetConfigCode(linkedPID.Port, out config);

			switch (config)
			{
				case 0x20:		//Encoder w/Out Z Phase
					SpeedEncSetup(linkedPID, false);
					break;
				case 0x21:		//Universal Feedback
					SpeedUFBSetup(linkedPID);
					break;
				case 0x24:		//Dual Encoder w/Out Z Phase
					SpeedEncSetup(linkedPID, true);
					break;
				// 0x22, 0x23 and unknown codes return with both sub panels left hidden by the
				// earlier HideSpeedPanels call.
				case 0x22:
				case 0x23:
				default:
					return;		//Leave all speed panels not visible.
			}
		}

		/// <summary>
		/// Binds the encoder controls to the linked port; all five config check boxes share one
		/// parameter and differ only by the bit numbers set in InitializeComponent.
		/// </summary>
		protected void SpeedEncSetup(ParameterID paramID, bool dualEncoder)
		{
			// A dual encoder linked through parameter 4 uses parameters 1 to 3; any other dual
			// link uses 11 to 13.
			if (dualEncoder)
			{
				if (paramID.Number == 4)				//Encoder as pos feedback.
				{
					EncoderConfigCheck0.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
					EncoderConfigCheck1.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
					EncoderConfigCheck2.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
					EncoderConfigCheck4.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
					EncoderConfigCheck5.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
					EncoderPPR.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
					Feedback0LossConfigComboBox.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
				}
				else													//Encoder as vel feedback.
				{
					EncoderConfigCheck0.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
					EncoderConfigCheck1.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
					EncoderConfigCheck2.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
					EncoderConfigCheck4.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
					EncoderConfigCheck5.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
					EncoderPPR.ParameterID = new ParameterID(paramID.Port, 12, ParameterType.RealParameter);
					Feedback0LossConfigComboBox.ParameterID = new ParameterID(paramID.Port, 13, ParameterType.RealParameter);
				}
			}
			else
			{
				// A single encoder always uses parameters 1 to 3.
				EncoderConfigCheck0.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
				EncoderConfigCheck1.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
				EncoderConfigCheck2.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
				EncoderConfigCheck4.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
				EncoderConfigCheck5.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
				EncoderPPR.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
				Feedback0LossConfigComboBox.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
			}

			// The panel is shown only after every ID has been assigned.
			SpeedEncPanel.Visible = true;
			SpeedEncPanel.Enabled = true;
		}

		/// <summary>
		/// Shows the universal feedback panel, then binds its controls; which rows are visible is
		/// decided later by SetupParamEnables.
		/// </summary>
		protected void SpeedUFBSetup(ParameterID paramID)
		{
			SpeedUFBPanel.Visible = true;
			SpeedUFBPanel.Enabled = true;

			// A link through parameter 5 uses parameters 6 to 26; any other link uses the same
			// layout 30 higher, so select 6 becomes 36 and update rate 26 becomes 56.
			if (paramID.Number == 5)								//Universal Feedback as pos feedback.
			{
				FeedbackSelectComboBox.ParameterID = new ParameterID(paramID.Port, 6, ParameterType.RealParameter);
				FeedbackLossConfigComboBox.ParameterID = new ParameterID(paramID.Port, 9, ParameterType.RealParameter);
				FeedbackIncSCPPRTextBox.ParameterID = new ParameterID(paramID.Port, 15, ParameterType.RealParameter);
				FeedbackIncConfigCheck0.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
				FeedbackIncConfigCheck1.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
				FeedbackIncConfigCheck2.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
				FeedbackIncConfigCheck4.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
				FeedbackSSIConfigCheck0.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
				FeedbackSSIConfigCheck2.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
				FeedbackSSIConfigCheck3.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
				FeedbackSSIConfigCheck4.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
				FeedbackSSIResolutionTextBox.ParameterID = new ParameterID(paramID.Port, 21, ParameterType.RealParameter);
				FeedbackSSITurnsTextBox.ParameterID = new ParameterID(paramID.Port, 22, ParameterType.RealParameter);
				FeedbackLinearCPRTextBox.ParameterID = new ParameterID(paramID.Port, 25, ParameterType.RealParameter);
				FeedbackLinearUpdRateComboBox.ParameterID = new ParameterID(paramID.Port, 26, ParameterType.RealParameter);
			}
			else                                                        //Universal Feedback as vel feedback.
			{
				FeedbackSelectComboBox.ParameterID = new ParameterID(paramID.Port, 36, ParameterType.RealParameter);
				FeedbackLossConfigComboBox.ParameterID = new ParameterID(paramID.Port, 39, ParameterType.RealParameter);
				FeedbackIncSCPPRTextBox.ParameterID = new ParameterID(paramID.Port, 45, ParameterType.RealParameter);
				FeedbackIncConfigCheck0.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
				FeedbackIncConfigCheck1.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
				FeedbackIncConfigCheck2.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
				FeedbackIncConfigCheck4.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
				FeedbackSSIConfigCheck0.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
				FeedbackSSIConfigCheck2.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
				FeedbackSSIConfigCheck3.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
				FeedbackSSIConfigCheck4.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
				FeedbackSSIResolutionTextBox.ParameterID = new ParameterID(paramID.Port, 51, ParameterType.RealParameter);
				FeedbackSSITurnsTextBox.ParameterID = new ParameterID(paramID.Port, 52, ParameterType.RealParameter);
				FeedbackLinearCPRTextBox.ParameterID = new ParameterID(paramID.Port, 55, ParameterType.RealParameter);
				FeedbackLinearUpdRateComboBox.ParameterID = new ParameterID(paramID.Port, 56, ParameterType.RealParameter);
			}
		}

		/// <summary>
		/// Adds m_actualVal to polling if the device has it, creating the acquisition object on
		/// first use; it then seeds the reading box with the current engineering value and starts
		/// updates.
		/// </summary>
		public bool StartActualValUpdate()
		{
			bool exists = false;
			DeviceAccessObj.GetDoesParameterExists(m_actualVal, out exists);
			if (exists)
			{
				List<ParameterID> plist = new List<ParameterID>();
				plist.Add(m_actualVal);
				// Created once and then reused; only StopActualValUpdate disposes it.
				if (null == m_acquistionUpdate)
				{
					m_acquistionUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(this.LostCommEvent));
					m_acquistionUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(this.AcqUpdate_ParametersUpdate);
				}
				m_acquistionUpdate.Parameters.AddUpdate(plist);

				if (m_deviceOnline)
				{
					m_updatePriority = UpdatePriority.UpdateAllAtRate;
				}
				else
				{
					m_updatePriority = UpdatePriority.UpdateAllAtRate;
				}

				// The initial value is pushed into the cached parameter so the box shows a reading
				// before the first update arrives.
				string initialValue = String.Empty;
				DeviceAccessObj.GetParameterEngineerValueString(m_actualVal, out initialValue);
				this.Wizard.GetCachedParameter(Param6ActualValueTextBox.ParameterID).SetValue(initialValue);
				// The first start uses 501; AcqUpdate_ParametersUpdate later restarts at
				// m_UpdateMS.
				m_acquistionUpdate.Parameters.StartUpdates(501, m_updatePriority);
				m_actualValUpdateStarted = true;
			}
			return m_actualValUpdateStarted;
		}

		/// <summary>
		/// With no acquisition object, only the started flag is cleared.
		/// </summary>
		public void StopActualValUpdate()
		{
			if (m_acquistionUpdate != null)
			{
				List<ParameterID> outParams = new List<ParameterID>();
				m_acquistionUpdate.Parameters.GetUpdate(out outParams);
				// StopUpdates is called only when at least one parameter is registered.
				if (outParams.Count >= 1)
				{
					m_acquistionUpdate.Parameters.StopUpdates();
				}
				if( m_actualVal != null )
				{
					List<ParameterID> plist = new List<ParameterID>();
					plist.Add(m_actualVal);
					m_acquistionUpdate.Parameters.RemoveUpdate(plist);
				}
				// The handler is detached before Dispose and the field is set to null, so the next
				// StartActualValUpdate builds a new object.
				m_acquistionUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(this.AcqUpdate_ParametersUpdate);

				m_acquistionUpdate.Dispose();
				m_acquistionUpdate = null;
			}
			m_actualValUpdateStarted = false;
		}

		private void AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
		{
			// With no polled parameter, the batch only counts as a good update.
			if (m_actualVal == null)
			{
				m_totalUpdates++;
				m_commLossSinceLastGood = 0;
				return;
			}
			foreach (ParameterValue_ID pv in e.ParameterInfo)
			{
				// Matches by hash code of the parameter IDs; the first match writes the
				// engineering value into the reading box's cached parameter and refreshes it.
				if (m_actualVal.GetHashCode() == pv.ParameterID.GetHashCode())
				{
					CachedParameter cachedParameter = Wizard.GetCachedParameter(Param6ActualValueTextBox.ParameterID);
					cachedParameter.SetValue(pv.EngineeringValue);
					cachedParameter.RefreshValue();
					m_totalUpdates++;
					m_commLossSinceLastGood = 0;
					break;
				}
			}
			// Always true with the priorities assigned in this class, so after every batch polling
			// is stopped and restarted at m_UpdateMS.
			if (m_updatePriority == UpdatePriority.UpdateAllAtRate)
			{
				m_acquistionUpdate.Parameters.StopUpdates();
				m_updatePriority = UpdatePriority.UpdateAllAtRate;
				m_acquistionUpdate.Parameters.StartUpdates(m_UpdateMS, m_updatePriority);
			}
		}

		/// <summary>
		/// Hides every control in the feedback flow panel, last to first, with layout suspended so
		/// the panel reflows only once.
		/// </summary>
		private void ClearPanel()  //Clears the flowPanel of all parameters
		{
			this.feedbackFlowLayoutPanel.SuspendLayout();
			if (this.feedbackFlowLayoutPanel.Controls.Count > 0)
			{
				for (int i = (this.feedbackFlowLayoutPanel.Controls.Count - 1); i >= 0; i--)
				{
					this.feedbackFlowLayoutPanel.Controls[i].Visible = false;					
				}
			}
			this.feedbackFlowLayoutPanel.ResumeLayout();
		}

		/// <summary>
		/// Shows only the universal feedback rows that apply to the selected feedback type, read
		/// from the select combo's cached parameter.
		/// </summary>
		protected void SetupParamEnables()		//Universal Feedback
		{
			if (!FeedbackSelectComboBox.ParameterID.IsValid)	
				return;

			CachedParameter selectPID = Wizard.GetCachedParameter(FeedbackSelectComboBox.ParameterID);

			// A nonzero select enables the panel; a zero select does not disable it here.
			if (selectPID.pi.nValue != 0)	// 0 = none
			{
				SpeedUFBPanel.Enabled = true;
			}
			
			// Every row is hidden first so each case lists only the rows it needs; the loss config
			// row sits outside the flow panel and is made visible again separately.
			ClearPanel();

			FeedbackLossConfigDescUnits.Visible = true;
		
			switch (selectPID.pi.nValue)
			{
				case 4:		//1321 3GE SSI, 1321 3LE ABS/SSI
					FeedbackIncSCPPRDescUnits.Visible = true;

					FeedbackSSIConfigDescUnits0.Visible = true;
					FeedbackSSIConfigDescUnits2.Visible = true;
					FeedbackSSIConfigDescUnits3.Visible = true;
					FeedbackSSIConfigDescUnits4.Visible = true;

					FeedbackSSIResolutionDescUnits.Visible = true;
					FeedbackSSITurnsDescUnits.Visible = true;

					FeedbackLinearUpdRateDescUunits.Visible = true;
					break;

				case 11:	//Incremental Quadrature, 1321 3L/3LC ABS RAIL
					FeedbackIncSCPPRDescUnits.Visible = true;
					break;

				case 12:	//Incremental Pulse/Direction
				case 13:
					FeedbackIncSCPPRDescUnits.Visible = true;

					FeedbackIncConfigDescUnits0.Visible = true;
					FeedbackIncConfigDescUnits1.Visible = true;
					FeedbackIncConfigDescUnits2.Visible = true;
					FeedbackIncConfigDescUnits4.Visible = true;
					break;

				case 14:
				case 15:
				case 16:
				case 17:
					FeedbackLinearCPRDescUnits.Visible = true;
					FeedbackLinearUpdRateDescUunits .Visible = true;
					break;

				case 18: //Clearview, Stegmann SinCos and LXM
				case 19:
					FeedbackSSIConfigDescUnits0.Visible = true;
					FeedbackSSIConfigDescUnits2.Visible = true;
					FeedbackSSIConfigDescUnits3.Visible = true;
					FeedbackSSIConfigDescUnits4.Visible = true;
					FeedbackSSIResolutionDescUnits.Visible = true;
					FeedbackLinearUpdRateDescUunits.Visible = true;
					break;

				// 0 is the only value that hides the loss config row.
				case 0:
					FeedbackLossConfigDescUnits.Visible = false;
					break;

				// These types keep only the loss config row.
				case 1:
				case 2:
				case 3://No internal feedback hardware supported.  Just LossOfFeedback Required.
				case 5:
				case 6:
				case 7:
				case 8:
					break;		

				default:	//Used for new/future function because new hardware not specifically coded for.
					FeedbackLossConfigDescUnits.Visible = true;
					FeedbackIncSCPPRDescUnits.Visible = true;

					FeedbackIncConfigDescUnits0.Visible = true;
					FeedbackIncConfigDescUnits1.Visible = true;
					FeedbackIncConfigDescUnits2.Visible = true;
					FeedbackIncConfigDescUnits4.Visible = true;

					FeedbackSSIConfigDescUnits0.Visible = true;
					FeedbackSSIConfigDescUnits2.Visible = true;
					FeedbackSSIConfigDescUnits3.Visible = true;
					FeedbackSSIConfigDescUnits4.Visible = true;

					FeedbackSSIResolutionDescUnits.Visible = true;
					FeedbackSSITurnsDescUnits.Visible = true;

					FeedbackLinearCPRDescUnits.Visible = true;
					FeedbackLinearUpdRateDescUunits.Visible = true;
					break;

			}
		}

			
		/// <summary>
		/// Wired in InitializeComponent to the feedback select combo.
		/// </summary>
		private void FSelectCBS_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetupParamEnables();
		}

		/// <summary>
		/// Wired to the text changes of the four high and low boxes and to the square-root check
		/// box; the graph is rebuilt only when all four boxes have valid parameter IDs.
		/// </summary>
		private void P6ParamChange_TextChanged(object sender, EventArgs e)
		{
			if (this.Param6AnalogInHiTextBox.ParameterID.IsValid &&
				this.Param6AnalogInLowTextBox.ParameterID.IsValid &&
				this.Param6SpeedRefAHiTextBox.ParameterID.IsValid &&
				this.Param6SpeedRefALowTextBox.ParameterID.IsValid)
			{
				SetupNewGraph();
			}
		}

		#region DiagMsg general functions
		/// <summary>
		/// The trace message names the polled parameter when there is one, otherwise the port; a
		/// comm loss bumps all three counters, while a regain bumps only the total and resets the
		/// since-last-good count after logging.
		/// </summary>
		private void LostCommEvent(object sender, CommLostEventArgs e)
		{
			string portNumberString = string.Format(CultureInfo.CurrentCulture, Resources.PF755HPC_ReferencePage.portParamPortText, e.PortNumber.ToString(CultureInfo.CurrentCulture));
			string portPIDString = portNumberString;
			if (m_actualVal != null)
			{
				portPIDString = string.Format(CultureInfo.CurrentCulture, Resources.PF755HPC_ReferencePage.portParamPIDText, m_actualVal.ToString());
			}
			if (e.CommLossType == CommLostTypes.CommLost)
			{
				m_totalUpdates++;
				m_commLossSinceLastGood++;
				m_commLossTotal++;
				Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + portPIDString + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString(CultureInfo.CurrentCulture)
				+ ", " + m_commLossTotal.ToString(CultureInfo.CurrentCulture) + ", " + m_commLossSinceLastGood.ToString(CultureInfo.CurrentCulture));
			}
			else
			{
				m_totalUpdates++;
				Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + portPIDString + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString(CultureInfo.CurrentCulture)
				+ ", " + m_commLossTotal.ToString(CultureInfo.CurrentCulture) + ", " + m_commLossSinceLastGood.ToString(CultureInfo.CurrentCulture));
				m_commLossSinceLastGood = 0;
			}
		}

		#endregion DiagMsg general functions

		#endregion Private Methods

		#region Designer Related
		/// <summary>
		/// Designer container, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Label LabelHeader;
		private RADrvWizardControls.PopupParameterHolder Param_1SpeedRefParamHolder;
		private System.Windows.Forms.Panel Param_1_Speed;
		private System.Windows.Forms.Panel Param1_PresetSpeedPanel;
		protected System.Windows.Forms.Label Param1DISpeedSelect0Label;
		private RADrvWizardControls.PopupParameterHolder Param1DISpeedSelect0ParamHolder;
		private RADrvWizardControls.ParameterIndirectControl Param1DISpeedSelect2IndirParam;
		private RADrvWizardControls.ParameterIndirectControl Param1DISpeedSelect1IndirParam;
		private RADrvWizardControls.ParameterIndirectControl Param1DISpeedSelect0IndirParam;
		protected System.Windows.Forms.Label Param1DISpeedSelect2Label;
		private RADrvWizardControls.PopupParameterHolder Param1DISpeedSelect2ParamHolder;
		protected System.Windows.Forms.Label Param1DISpeedSelect1Label;
		private RADrvWizardControls.PopupParameterHolder Param1DISpeedSelect1ParamHolder;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed1DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed1TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed7DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed7TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed6DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed6TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed5DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed5TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed4DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed4TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed3DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed3TextBox;
		private RADrvWizardControls.ParameterDescUnits Param1DIPresetSpeed2DescUnits;
		private RADrvWizardControls.ParameterTextBox Param1DIPresetSpeed2TextBox;
		private System.Windows.Forms.Panel Param2_PortPanel;
		private System.Windows.Forms.Label Param2RefPortValLabel;
		private System.Windows.Forms.Label Param2RefPortLabel;
		private System.Windows.Forms.PictureBox Param2PortImage;
		private RADrvWizardControls.ParameterTextBox PresetSpeedTextBox1;
		private System.Windows.Forms.Panel Param4_SpdRefAStptPanel;
		private RADrvWizardControls.ParameterDescUnits Param4SpeedRefAstptDescUnits;
		private RADrvWizardControls.ParameterTextBox Param4SpeedRefAStptTextBox;
		private System.Windows.Forms.Panel Param5_AuxVelFdbkPanel;
		private RADrvWizardControls.ParameterDescUnits Param5AuxVelFdbkDescUnits;
		protected System.Windows.Forms.Label Param5AuxVelFdbkSelLabel;
		private RADrvWizardControls.PopupParameterHolder Param5AuxVelFdbkSelParamHolder;
		private RADrvWizardControls.ParameterTextBox Param5AuxVelFdbkTextBox;
		private System.Windows.Forms.Panel Param6_AnalogIOPanel;
		protected System.Windows.Forms.Label Param6AnalogIOLabel;
		private RADrvWizardControls.ParameterDescUnits Param6SpeedRefAHiDescUnits;
		private RADrvWizardControls.ParameterTextBox Param6SpeedRefAHiTextBox;
		private System.Windows.Forms.Label Param6AnalogTypeValLabel;
		protected System.Windows.Forms.Label Param6AnalogTypeLabel;
		private RADrvWizardControls.ParameterDescUnits Param6SpeedRefALowDescUnits;
		private RADrvWizardControls.ParameterTextBox Param6SpeedRefALowTextBox;
		private RADrvWizardControls.ParameterDescUnits Param6AnalogInLowDescUnits;
		private RADrvWizardControls.ParameterTextBox Param6AnalogInLowTextBox;
		private RADrvWizardControls.ParameterDescUnits Param6AnalogInHiDescUnits;
		private RADrvWizardControls.ParameterTextBox Param6AnalogInHiTextBox;
		private RADrvWizardControls.ParameterComboBox Param6AnalogInLossActionComboBox;
		/// <summary>
		/// Graph drawn by SetupNewGraph, with LineEquation as its curve callback.
		/// </summary>
		private RADrvWizardControls.CustomGraph Param6RefInputGraph;
		/// <summary>
		/// Reference select indirect, bound to port 10 parameter 1800 in InitializeComponent; its
		/// ParameterLinkID drives SetupPage.
		/// </summary>
		private RADrvWizardControls.ParameterIndirectControl Param_1SpeedRefParamIndir;
		private RADrvWizardControls.ParameterDescUnits Param6AnalogInLossActionDescUnits;
		private RADrvWizardControls.ParameterDescUnits Param6ActualValueLabelDescUnits;
		private RADrvWizardControls.ParameterTextBox Param6ActualValueTextBox;
		/// <summary>
		/// Auxiliary feedback select, bound to port 10 parameter 1832; its link drives
		/// SpeedPortSetup.
		/// </summary>
		private RADrvWizardControls.ParameterIndirectControl Param5AuxVelFdbkSelParamIndir;
		private RADrvWizardControls.ParameterDescUnits Param_1SpeedReferenceDescUnits;
		private RADrvWizardControls.ParameterDescUnits Param6AnalogInSqrtDescUnits;
		/// <summary>
		/// SetupPage sets its BitNumber to the input's slot number.
		/// </summary>
		private RADrvWizardControls.ParameterCheckBox Param6AnalogInSqrtCheck;
		private System.Windows.Forms.Panel SpeedUFBPanel;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSIResolutionDescUnits;
		private RADrvWizardControls.ParameterTextBox FeedbackSSIResolutionTextBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSIConfigDescUnits0;
		private RADrvWizardControls.ParameterCheckBox FeedbackSSIConfigCheck0;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSIConfigDescUnits2;
		private RADrvWizardControls.ParameterCheckBox FeedbackSSIConfigCheck2;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSIConfigDescUnits4;
		private RADrvWizardControls.ParameterCheckBox FeedbackSSIConfigCheck4;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSIConfigDescUnits3;
		private RADrvWizardControls.ParameterCheckBox FeedbackSSIConfigCheck3;
		private RADrvWizardControls.ParameterDescUnits FeedbackLinearCPRDescUnits;
		private RADrvWizardControls.ParameterTextBox FeedbackLinearCPRTextBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackLinearUpdRateDescUunits;
		private RADrvWizardControls.ParameterComboBox FeedbackLinearUpdRateComboBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackSSITurnsDescUnits;
		private RADrvWizardControls.ParameterTextBox FeedbackSSITurnsTextBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackIncSCPPRDescUnits;
		private RADrvWizardControls.ParameterTextBox FeedbackIncSCPPRTextBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackIncConfigDescUnits0;
		private RADrvWizardControls.ParameterCheckBox FeedbackIncConfigCheck0;
		private RADrvWizardControls.ParameterDescUnits FeedbackIncConfigDescUnits1;
		private RADrvWizardControls.ParameterCheckBox FeedbackIncConfigCheck1;
		private RADrvWizardControls.ParameterDescUnits FeedbackIncConfigDescUnits2;
		private RADrvWizardControls.ParameterCheckBox FeedbackIncConfigCheck2;
		private RADrvWizardControls.ParameterDescUnits FeedbackIncConfigDescUnits4;
		private RADrvWizardControls.ParameterCheckBox FeedbackIncConfigCheck4;
		private RADrvWizardControls.ParameterDescUnits FeedbackLossConfigDescUnits;
		private RADrvWizardControls.ParameterComboBox FeedbackLossConfigComboBox;
		private RADrvWizardControls.ParameterDescUnits FeedbackSelectDescUnits;
		private RADrvWizardControls.ParameterComboBox FeedbackSelectComboBox;
		private System.Windows.Forms.Panel SpeedEncPanel;
		private RADrvWizardControls.ParameterDescUnits EncoderConfigDescUnits0;
		private RADrvWizardControls.ParameterCheckBox EncoderConfigCheck0;
		private RADrvWizardControls.ParameterDescUnits Feedback0LossConfigDescUnits;
		private RADrvWizardControls.ParameterComboBox Feedback0LossConfigComboBox;
		private RADrvWizardControls.ParameterDescUnits EncoderConfigDescUnits2;
		private RADrvWizardControls.ParameterCheckBox EncoderConfigCheck2;
		private RADrvWizardControls.ParameterDescUnits EncoderPPRDescUnits;
		private RADrvWizardControls.ParameterTextBox EncoderPPR;
		private RADrvWizardControls.ParameterDescUnits EncoderConfigDescUnits1;
		private RADrvWizardControls.ParameterCheckBox EncoderConfigCheck1;
		private RADrvWizardControls.ParameterDescUnits EncoderConfigDescUnits5;
		private RADrvWizardControls.ParameterCheckBox EncoderConfigCheck5;
		private RADrvWizardControls.ParameterDescUnits EncoderConfigDescUnits4;
		private RADrvWizardControls.ParameterCheckBox EncoderConfigCheck4;
		/// <summary>
		/// Holds the optional universal feedback rows that ClearPanel hides and SetupParamEnables
		/// shows.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel feedbackFlowLayoutPanel;
		/// <summary>
		/// Scrollable holder of the six panels at the bottom of the page.
		/// </summary>
		private System.Windows.Forms.Panel ScrollPanelBack;

		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here; the acquisition object is released by
			// StopActualValUpdate.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer code that creates the controls, binds their default parameter IDs and hooks the
		/// text and checked change handlers that rebuild the graph.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_ReferencePage));
			this.LabelHeader = new System.Windows.Forms.Label();
			this.Param_1SpeedRefParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Param_1SpeedRefParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.Param1DISpeedSelect1IndirParam = new RADrvWizardControls.ParameterIndirectControl();
			this.Param_1_Speed = new System.Windows.Forms.Panel();
			this.Param_1SpeedReferenceDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1_PresetSpeedPanel = new System.Windows.Forms.Panel();
			this.Param1DIPresetSpeed7DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed7TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed6DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed6TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed5DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed5TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed4DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed4TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed3DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed3TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed2DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed2TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DIPresetSpeed1DescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param1DIPresetSpeed1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param1DISpeedSelect2Label = new System.Windows.Forms.Label();
			this.Param1DISpeedSelect2ParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Param1DISpeedSelect2IndirParam = new RADrvWizardControls.ParameterIndirectControl();
			this.Param1DISpeedSelect1Label = new System.Windows.Forms.Label();
			this.Param1DISpeedSelect1ParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Param1DISpeedSelect0Label = new System.Windows.Forms.Label();
			this.Param1DISpeedSelect0ParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Param1DISpeedSelect0IndirParam = new RADrvWizardControls.ParameterIndirectControl();
			this.Param2_PortPanel = new System.Windows.Forms.Panel();
			this.Param2RefPortValLabel = new System.Windows.Forms.Label();
			this.Param2PortImage = new System.Windows.Forms.PictureBox();
			this.Param2RefPortLabel = new System.Windows.Forms.Label();
			this.PresetSpeedTextBox1 = new RADrvWizardControls.ParameterTextBox();
			this.Param4_SpdRefAStptPanel = new System.Windows.Forms.Panel();
			this.Param4SpeedRefAstptDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param4SpeedRefAStptTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param5_AuxVelFdbkPanel = new System.Windows.Forms.Panel();
			this.SpeedEncPanel = new System.Windows.Forms.Panel();
			this.EncoderConfigDescUnits0 = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.Feedback0LossConfigDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Feedback0LossConfigComboBox = new RADrvWizardControls.ParameterComboBox();
			this.EncoderConfigDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.EncoderPPRDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderPPR = new RADrvWizardControls.ParameterTextBox();
			this.EncoderConfigDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
			this.EncoderConfigDescUnits5 = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderConfigCheck5 = new RADrvWizardControls.ParameterCheckBox();
			this.EncoderConfigDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
			this.EncoderConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
			this.SpeedUFBPanel = new System.Windows.Forms.Panel();
			this.feedbackFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.FeedbackIncSCPPRDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackIncSCPPRTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FeedbackLinearUpdRateDescUunits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackLinearUpdRateComboBox = new RADrvWizardControls.ParameterComboBox();
			this.FeedbackSSITurnsDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSITurnsTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FeedbackLinearCPRDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackLinearCPRTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FeedbackSSIResolutionDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSIResolutionTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FeedbackSSIConfigDescUnits0 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSIConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackIncConfigDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackIncConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackIncConfigDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackIncConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackIncConfigDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackIncConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackIncConfigDescUnits0 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackIncConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackSSIConfigDescUnits3 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSIConfigCheck3 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackSSIConfigDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSIConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackSSIConfigDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSSIConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
			this.FeedbackLossConfigDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackLossConfigComboBox = new RADrvWizardControls.ParameterComboBox();
			this.FeedbackSelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.FeedbackSelectComboBox = new RADrvWizardControls.ParameterComboBox();
			this.Param5AuxVelFdbkSelLabel = new System.Windows.Forms.Label();
			this.Param5AuxVelFdbkSelParamHolder = new RADrvWizardControls.PopupParameterHolder();
			this.Param5AuxVelFdbkSelParamIndir = new RADrvWizardControls.ParameterIndirectControl();
			this.Param5AuxVelFdbkDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param5AuxVelFdbkTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param6_AnalogIOPanel = new System.Windows.Forms.Panel();
			this.Param6AnalogInSqrtDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6AnalogInSqrtCheck = new RADrvWizardControls.ParameterCheckBox();
			this.Param6ActualValueLabelDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6ActualValueTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param6AnalogInLossActionDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6AnalogInLossActionComboBox = new RADrvWizardControls.ParameterComboBox();
			this.Param6RefInputGraph = new RADrvWizardControls.CustomGraph();
			this.Param6AnalogInLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6AnalogInLowTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param6AnalogInHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6AnalogInHiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param6SpeedRefALowDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6SpeedRefALowTextBox = new RADrvWizardControls.ParameterTextBox();
			this.Param6AnalogTypeValLabel = new System.Windows.Forms.Label();
			this.Param6AnalogTypeLabel = new System.Windows.Forms.Label();
			this.Param6AnalogIOLabel = new System.Windows.Forms.Label();
			this.Param6SpeedRefAHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.Param6SpeedRefAHiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.ScrollPanelBack = new System.Windows.Forms.Panel();
			this.Param_1SpeedReferenceDescUnits.SuspendLayout();
			this.Param1_PresetSpeedPanel.SuspendLayout();
			this.Param1DIPresetSpeed7DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed6DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed5DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed4DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed3DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed2DescUnits.SuspendLayout();
			this.Param1DIPresetSpeed1DescUnits.SuspendLayout();
			this.Param2_PortPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Param2PortImage)).BeginInit();
			this.Param4_SpdRefAStptPanel.SuspendLayout();
			this.Param4SpeedRefAstptDescUnits.SuspendLayout();
			this.Param5_AuxVelFdbkPanel.SuspendLayout();
			this.SpeedEncPanel.SuspendLayout();
			this.EncoderConfigDescUnits0.SuspendLayout();
			this.Feedback0LossConfigDescUnits.SuspendLayout();
			this.EncoderConfigDescUnits2.SuspendLayout();
			this.EncoderPPRDescUnits.SuspendLayout();
			this.EncoderConfigDescUnits1.SuspendLayout();
			this.EncoderConfigDescUnits5.SuspendLayout();
			this.EncoderConfigDescUnits4.SuspendLayout();
			this.SpeedUFBPanel.SuspendLayout();
			this.feedbackFlowLayoutPanel.SuspendLayout();
			this.FeedbackIncSCPPRDescUnits.SuspendLayout();
			this.FeedbackLinearUpdRateDescUunits.SuspendLayout();
			this.FeedbackSSITurnsDescUnits.SuspendLayout();
			this.FeedbackLinearCPRDescUnits.SuspendLayout();
			this.FeedbackSSIResolutionDescUnits.SuspendLayout();
			this.FeedbackSSIConfigDescUnits0.SuspendLayout();
			this.FeedbackIncConfigDescUnits4.SuspendLayout();
			this.FeedbackIncConfigDescUnits2.SuspendLayout();
			this.FeedbackIncConfigDescUnits1.SuspendLayout();
			this.FeedbackIncConfigDescUnits0.SuspendLayout();
			this.FeedbackSSIConfigDescUnits3.SuspendLayout();
			this.FeedbackSSIConfigDescUnits2.SuspendLayout();
			this.FeedbackSSIConfigDescUnits4.SuspendLayout();
			this.FeedbackLossConfigDescUnits.SuspendLayout();
			this.FeedbackSelectDescUnits.SuspendLayout();
			this.Param5AuxVelFdbkDescUnits.SuspendLayout();
			this.Param6_AnalogIOPanel.SuspendLayout();
			this.Param6AnalogInSqrtDescUnits.SuspendLayout();
			this.Param6ActualValueLabelDescUnits.SuspendLayout();
			this.Param6AnalogInLossActionDescUnits.SuspendLayout();
			this.Param6AnalogInLowDescUnits.SuspendLayout();
			this.Param6AnalogInHiDescUnits.SuspendLayout();
			this.Param6SpeedRefALowDescUnits.SuspendLayout();
			this.Param6SpeedRefAHiDescUnits.SuspendLayout();
			this.ScrollPanelBack.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelHeader
			// 
			resources.ApplyResources(this.LabelHeader, "LabelHeader");
			this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			this.LabelHeader.Name = "LabelHeader";
			//
			// Param_1SpeedRefParamHolder
			// 
			this.Param_1SpeedRefParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Param_1SpeedRefParamHolder.CollapsibleControl = this.Param_1SpeedRefParamIndir;
			resources.ApplyResources(this.Param_1SpeedRefParamHolder, "Param_1SpeedRefParamHolder");
			this.Param_1SpeedRefParamHolder.Name = "Param_1SpeedRefParamHolder";
			// 
			// Param_1SpeedRefParamIndir
			// 
			this.Param_1SpeedRefParamIndir.HideReserved = true;
			this.Param_1SpeedRefParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param_1SpeedRefParamIndir, "Param_1SpeedRefParamIndir");
			this.Param_1SpeedRefParamIndir.Name = "Param_1SpeedRefParamIndir";
			this.Param_1SpeedRefParamIndir.ParameterID = new ZenmeTro.ParameterID(10, 1800, ZenmeTro.ParameterType.RealParameter);
			// 
			// Param1DISpeedSelect1IndirParam
			// 
			this.Param1DISpeedSelect1IndirParam.HideReserved = true;
			this.Param1DISpeedSelect1IndirParam.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DISpeedSelect1IndirParam, "Param1DISpeedSelect1IndirParam");
			this.Param1DISpeedSelect1IndirParam.Name = "Param1DISpeedSelect1IndirParam";
			this.Param1DISpeedSelect1IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 141, ZenmeTro.ParameterType.RealParameter);
			// 
			// Param_1_Speed
			// 
			resources.ApplyResources(this.Param_1_Speed, "Param_1_Speed");
			this.Param_1_Speed.Name = "Param_1_Speed";
			// 
			// Param_1SpeedReferenceDescUnits
			// 
			this.Param_1SpeedReferenceDescUnits.Controls.Add(this.Param_1SpeedRefParamHolder);
			resources.ApplyResources(this.Param_1SpeedReferenceDescUnits, "Param_1SpeedReferenceDescUnits");
			this.Param_1SpeedReferenceDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Param_1SpeedReferenceDescUnits.Name = "Param_1SpeedReferenceDescUnits";
			this.Param_1SpeedReferenceDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param_1SpeedReferenceDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1_PresetSpeedPanel
			// 
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed7DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed6DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed5DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed4DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed3DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed2DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DIPresetSpeed1DescUnits);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect2Label);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect2ParamHolder);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect1Label);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect1ParamHolder);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect0Label);
			this.Param1_PresetSpeedPanel.Controls.Add(this.Param1DISpeedSelect0ParamHolder);
			resources.ApplyResources(this.Param1_PresetSpeedPanel, "Param1_PresetSpeedPanel");
			this.Param1_PresetSpeedPanel.Name = "Param1_PresetSpeedPanel";
			// 
			// Param1DIPresetSpeed7DescUnits
			// 
			this.Param1DIPresetSpeed7DescUnits.Controls.Add(this.Param1DIPresetSpeed7TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed7DescUnits, "Param1DIPresetSpeed7DescUnits");
			this.Param1DIPresetSpeed7DescUnits.Name = "Param1DIPresetSpeed7DescUnits";
			this.Param1DIPresetSpeed7DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1820, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed7DescUnits.Tag = "";
			this.Param1DIPresetSpeed7DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed7TextBox
			// 
			this.Param1DIPresetSpeed7TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed7TextBox, "Param1DIPresetSpeed7TextBox");
			this.Param1DIPresetSpeed7TextBox.Name = "Param1DIPresetSpeed7TextBox";
			this.Param1DIPresetSpeed7TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed7TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1820, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed7TextBox.ParameterNumber = 1820;
			this.Param1DIPresetSpeed7TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed7TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed7TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed7TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed7TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed6DescUnits
			// 
			this.Param1DIPresetSpeed6DescUnits.Controls.Add(this.Param1DIPresetSpeed6TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed6DescUnits, "Param1DIPresetSpeed6DescUnits");
			this.Param1DIPresetSpeed6DescUnits.Name = "Param1DIPresetSpeed6DescUnits";
			this.Param1DIPresetSpeed6DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1819, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed6DescUnits.Tag = "";
			this.Param1DIPresetSpeed6DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed6TextBox
			// 
			this.Param1DIPresetSpeed6TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed6TextBox, "Param1DIPresetSpeed6TextBox");
			this.Param1DIPresetSpeed6TextBox.Name = "Param1DIPresetSpeed6TextBox";
			this.Param1DIPresetSpeed6TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed6TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1819, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed6TextBox.ParameterNumber = 1819;
			this.Param1DIPresetSpeed6TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed6TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed6TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed6TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed6TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed5DescUnits
			// 
			this.Param1DIPresetSpeed5DescUnits.Controls.Add(this.Param1DIPresetSpeed5TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed5DescUnits, "Param1DIPresetSpeed5DescUnits");
			this.Param1DIPresetSpeed5DescUnits.Name = "Param1DIPresetSpeed5DescUnits";
			this.Param1DIPresetSpeed5DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1818, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed5DescUnits.Tag = "";
			this.Param1DIPresetSpeed5DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed5TextBox
			// 
			this.Param1DIPresetSpeed5TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed5TextBox, "Param1DIPresetSpeed5TextBox");
			this.Param1DIPresetSpeed5TextBox.Name = "Param1DIPresetSpeed5TextBox";
			this.Param1DIPresetSpeed5TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed5TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1818, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed5TextBox.ParameterNumber = 1818;
			this.Param1DIPresetSpeed5TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed5TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed5TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed5TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed5TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed4DescUnits
			// 
			this.Param1DIPresetSpeed4DescUnits.Controls.Add(this.Param1DIPresetSpeed4TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed4DescUnits, "Param1DIPresetSpeed4DescUnits");
			this.Param1DIPresetSpeed4DescUnits.Name = "Param1DIPresetSpeed4DescUnits";
			this.Param1DIPresetSpeed4DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1817, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed4DescUnits.Tag = "";
			this.Param1DIPresetSpeed4DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed4TextBox
			// 
			this.Param1DIPresetSpeed4TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed4TextBox, "Param1DIPresetSpeed4TextBox");
			this.Param1DIPresetSpeed4TextBox.Name = "Param1DIPresetSpeed4TextBox";
			this.Param1DIPresetSpeed4TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed4TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1817, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed4TextBox.ParameterNumber = 1817;
			this.Param1DIPresetSpeed4TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed4TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed4TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed4TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed4TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed3DescUnits
			// 
			this.Param1DIPresetSpeed3DescUnits.Controls.Add(this.Param1DIPresetSpeed3TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed3DescUnits, "Param1DIPresetSpeed3DescUnits");
			this.Param1DIPresetSpeed3DescUnits.Name = "Param1DIPresetSpeed3DescUnits";
			this.Param1DIPresetSpeed3DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1816, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed3DescUnits.Tag = "";
			this.Param1DIPresetSpeed3DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed3TextBox
			// 
			this.Param1DIPresetSpeed3TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed3TextBox, "Param1DIPresetSpeed3TextBox");
			this.Param1DIPresetSpeed3TextBox.Name = "Param1DIPresetSpeed3TextBox";
			this.Param1DIPresetSpeed3TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed3TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1816, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed3TextBox.ParameterNumber = 1816;
			this.Param1DIPresetSpeed3TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed3TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed3TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed3TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed3TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed2DescUnits
			// 
			this.Param1DIPresetSpeed2DescUnits.Controls.Add(this.Param1DIPresetSpeed2TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed2DescUnits, "Param1DIPresetSpeed2DescUnits");
			this.Param1DIPresetSpeed2DescUnits.Name = "Param1DIPresetSpeed2DescUnits";
			this.Param1DIPresetSpeed2DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1815, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed2DescUnits.Tag = "";
			this.Param1DIPresetSpeed2DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed2TextBox
			// 
			this.Param1DIPresetSpeed2TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed2TextBox, "Param1DIPresetSpeed2TextBox");
			this.Param1DIPresetSpeed2TextBox.Name = "Param1DIPresetSpeed2TextBox";
			this.Param1DIPresetSpeed2TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed2TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1815, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed2TextBox.ParameterNumber = 1815;
			this.Param1DIPresetSpeed2TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed2TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed2TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed2TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed2TextBox.UserInternalMinValue = 0;
			// 
			// Param1DIPresetSpeed1DescUnits
			// 
			this.Param1DIPresetSpeed1DescUnits.Controls.Add(this.Param1DIPresetSpeed1TextBox);
			resources.ApplyResources(this.Param1DIPresetSpeed1DescUnits, "Param1DIPresetSpeed1DescUnits");
			this.Param1DIPresetSpeed1DescUnits.Name = "Param1DIPresetSpeed1DescUnits";
			this.Param1DIPresetSpeed1DescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1814, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed1DescUnits.Tag = "";
			this.Param1DIPresetSpeed1DescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param1DIPresetSpeed1TextBox
			// 
			this.Param1DIPresetSpeed1TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DIPresetSpeed1TextBox, "Param1DIPresetSpeed1TextBox");
			this.Param1DIPresetSpeed1TextBox.Name = "Param1DIPresetSpeed1TextBox";
			this.Param1DIPresetSpeed1TextBox.OverrideParameterBounds = false;
			this.Param1DIPresetSpeed1TextBox.ParameterID = new ZenmeTro.ParameterID(10, 1814, ZenmeTro.ParameterType.RealParameter);
			this.Param1DIPresetSpeed1TextBox.ParameterNumber = 1814;
			this.Param1DIPresetSpeed1TextBox.PortNumber = 10;
			this.Param1DIPresetSpeed1TextBox.UserEngMaxValue = "0";
			this.Param1DIPresetSpeed1TextBox.UserEngMinValue = "0";
			this.Param1DIPresetSpeed1TextBox.UserInternalMaxValue = 0;
			this.Param1DIPresetSpeed1TextBox.UserInternalMinValue = 0;
			// 
			// Param1DISpeedSelect2Label
			// 
			this.Param1DISpeedSelect2Label.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.Param1DISpeedSelect2Label, "Param1DISpeedSelect2Label");
			this.Param1DISpeedSelect2Label.Name = "Param1DISpeedSelect2Label";
			// 
			// Param1DISpeedSelect2ParamHolder
			// 
			this.Param1DISpeedSelect2ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Param1DISpeedSelect2ParamHolder.CollapsibleControl = this.Param1DISpeedSelect2IndirParam;
			resources.ApplyResources(this.Param1DISpeedSelect2ParamHolder, "Param1DISpeedSelect2ParamHolder");
			this.Param1DISpeedSelect2ParamHolder.Name = "Param1DISpeedSelect2ParamHolder";
			// 
			// Param1DISpeedSelect2IndirParam
			// 
			this.Param1DISpeedSelect2IndirParam.HideReserved = true;
			this.Param1DISpeedSelect2IndirParam.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DISpeedSelect2IndirParam, "Param1DISpeedSelect2IndirParam");
			this.Param1DISpeedSelect2IndirParam.Name = "Param1DISpeedSelect2IndirParam";
			this.Param1DISpeedSelect2IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 142, ZenmeTro.ParameterType.RealParameter);
			// 
			// Param1DISpeedSelect1Label
			// 
			this.Param1DISpeedSelect1Label.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.Param1DISpeedSelect1Label, "Param1DISpeedSelect1Label");
			this.Param1DISpeedSelect1Label.Name = "Param1DISpeedSelect1Label";
			// 
			// Param1DISpeedSelect1ParamHolder
			// 
			this.Param1DISpeedSelect1ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Param1DISpeedSelect1ParamHolder.CollapsibleControl = this.Param1DISpeedSelect1IndirParam;
			resources.ApplyResources(this.Param1DISpeedSelect1ParamHolder, "Param1DISpeedSelect1ParamHolder");
			this.Param1DISpeedSelect1ParamHolder.Name = "Param1DISpeedSelect1ParamHolder";
			// 
			// Param1DISpeedSelect0Label
			// 
			this.Param1DISpeedSelect0Label.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.Param1DISpeedSelect0Label, "Param1DISpeedSelect0Label");
			this.Param1DISpeedSelect0Label.Name = "Param1DISpeedSelect0Label";
			// 
			// Param1DISpeedSelect0ParamHolder
			// 
			this.Param1DISpeedSelect0ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Param1DISpeedSelect0ParamHolder.CollapsibleControl = this.Param1DISpeedSelect0IndirParam;
			resources.ApplyResources(this.Param1DISpeedSelect0ParamHolder, "Param1DISpeedSelect0ParamHolder");
			this.Param1DISpeedSelect0ParamHolder.Name = "Param1DISpeedSelect0ParamHolder";
			// 
			// Param1DISpeedSelect0IndirParam
			// 
			this.Param1DISpeedSelect0IndirParam.HideReserved = true;
			this.Param1DISpeedSelect0IndirParam.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param1DISpeedSelect0IndirParam, "Param1DISpeedSelect0IndirParam");
			this.Param1DISpeedSelect0IndirParam.Name = "Param1DISpeedSelect0IndirParam";
			this.Param1DISpeedSelect0IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 140, ZenmeTro.ParameterType.RealParameter);
			// 
			// Param2_PortPanel
			// 
			this.Param2_PortPanel.Controls.Add(this.Param2RefPortValLabel);
			this.Param2_PortPanel.Controls.Add(this.Param2PortImage);
			this.Param2_PortPanel.Controls.Add(this.Param2RefPortLabel);
			resources.ApplyResources(this.Param2_PortPanel, "Param2_PortPanel");
			this.Param2_PortPanel.Name = "Param2_PortPanel";
			// 
			// Param2RefPortValLabel
			// 
			resources.ApplyResources(this.Param2RefPortValLabel, "Param2RefPortValLabel");
			this.Param2RefPortValLabel.Name = "Param2RefPortValLabel";
			// 
			// Param2PortImage
			// 
			resources.ApplyResources(this.Param2PortImage, "Param2PortImage");
			this.Param2PortImage.Name = "Param2PortImage";
			this.Param2PortImage.TabStop = false;
			// 
			// Param2RefPortLabel
			// 
			resources.ApplyResources(this.Param2RefPortLabel, "Param2RefPortLabel");
			this.Param2RefPortLabel.Name = "Param2RefPortLabel";
			// 
			// PresetSpeedTextBox1
			// 
			this.PresetSpeedTextBox1.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.PresetSpeedTextBox1, "PresetSpeedTextBox1");
			this.PresetSpeedTextBox1.Name = "PresetSpeedTextBox1";
			this.PresetSpeedTextBox1.OverrideParameterBounds = false;
			this.PresetSpeedTextBox1.ParameterID = new ZenmeTro.ParameterID(10, 1814, ZenmeTro.ParameterType.RealParameter);
			this.PresetSpeedTextBox1.ParameterNumber = 1814;
			this.PresetSpeedTextBox1.PortNumber = 10;
			this.PresetSpeedTextBox1.UserEngMaxValue = "0";
			this.PresetSpeedTextBox1.UserEngMinValue = "0";
			this.PresetSpeedTextBox1.UserInternalMaxValue = 0;
			this.PresetSpeedTextBox1.UserInternalMinValue = 0;
			// 
			// Param4_SpdRefAStptPanel
			// 
			this.Param4_SpdRefAStptPanel.Controls.Add(this.Param4SpeedRefAstptDescUnits);
			resources.ApplyResources(this.Param4_SpdRefAStptPanel, "Param4_SpdRefAStptPanel");
			this.Param4_SpdRefAStptPanel.Name = "Param4_SpdRefAStptPanel";
			// 
			// Param4SpeedRefAstptDescUnits
			// 
			this.Param4SpeedRefAstptDescUnits.Controls.Add(this.Param4SpeedRefAStptTextBox);
			resources.ApplyResources(this.Param4SpeedRefAstptDescUnits, "Param4SpeedRefAstptDescUnits");
			this.Param4SpeedRefAstptDescUnits.Name = "Param4SpeedRefAstptDescUnits";
			this.Param4SpeedRefAstptDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1801, ZenmeTro.ParameterType.RealParameter);
			this.Param4SpeedRefAstptDescUnits.Tag = "";
			this.Param4SpeedRefAstptDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param4SpeedRefAStptTextBox
			// 
			resources.ApplyResources(this.Param4SpeedRefAStptTextBox, "Param4SpeedRefAStptTextBox");
			this.Param4SpeedRefAStptTextBox.KeepFocusWhenInvalid = false;
			this.Param4SpeedRefAStptTextBox.Name = "Param4SpeedRefAStptTextBox";
			this.Param4SpeedRefAStptTextBox.OverrideParameterBounds = false;
			this.Param4SpeedRefAStptTextBox.ParameterID = new ZenmeTro.ParameterID(10, 1801, ZenmeTro.ParameterType.RealParameter);
			this.Param4SpeedRefAStptTextBox.ParameterNumber = 1801;
			this.Param4SpeedRefAStptTextBox.PortNumber = 10;
			this.Param4SpeedRefAStptTextBox.UserEngMaxValue = "0";
			this.Param4SpeedRefAStptTextBox.UserEngMinValue = "0";
			this.Param4SpeedRefAStptTextBox.UserInternalMaxValue = 0;
			this.Param4SpeedRefAStptTextBox.UserInternalMinValue = 0;
			// 
			// Param5_AuxVelFdbkPanel
			// 
			this.Param5_AuxVelFdbkPanel.Controls.Add(this.SpeedEncPanel);
			this.Param5_AuxVelFdbkPanel.Controls.Add(this.SpeedUFBPanel);
			this.Param5_AuxVelFdbkPanel.Controls.Add(this.Param5AuxVelFdbkSelLabel);
			this.Param5_AuxVelFdbkPanel.Controls.Add(this.Param5AuxVelFdbkSelParamHolder);
			this.Param5_AuxVelFdbkPanel.Controls.Add(this.Param5AuxVelFdbkDescUnits);
			resources.ApplyResources(this.Param5_AuxVelFdbkPanel, "Param5_AuxVelFdbkPanel");
			this.Param5_AuxVelFdbkPanel.Name = "Param5_AuxVelFdbkPanel";
			// 
			// SpeedEncPanel
			// 
			resources.ApplyResources(this.SpeedEncPanel, "SpeedEncPanel");
			this.SpeedEncPanel.Controls.Add(this.EncoderConfigDescUnits0);
			this.SpeedEncPanel.Controls.Add(this.Feedback0LossConfigDescUnits);
			this.SpeedEncPanel.Controls.Add(this.EncoderConfigDescUnits2);
			this.SpeedEncPanel.Controls.Add(this.EncoderPPRDescUnits);
			this.SpeedEncPanel.Controls.Add(this.EncoderConfigDescUnits1);
			this.SpeedEncPanel.Controls.Add(this.EncoderConfigDescUnits5);
			this.SpeedEncPanel.Controls.Add(this.EncoderConfigDescUnits4);
			this.SpeedEncPanel.Name = "SpeedEncPanel";
			// 
			// EncoderConfigDescUnits0
			// 
			this.EncoderConfigDescUnits0.Controls.Add(this.EncoderConfigCheck0);
			resources.ApplyResources(this.EncoderConfigDescUnits0, "EncoderConfigDescUnits0");
			this.EncoderConfigDescUnits0.Name = "EncoderConfigDescUnits0";
			this.EncoderConfigDescUnits0.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigDescUnits0.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderConfigCheck0
			// 
			resources.ApplyResources(this.EncoderConfigCheck0, "EncoderConfigCheck0");
			this.EncoderConfigCheck0.KeepFocusWhenInvalid = false;
			this.EncoderConfigCheck0.Name = "EncoderConfigCheck0";
			this.EncoderConfigCheck0.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigCheck0.ParameterNumber = 3;
			this.EncoderConfigCheck0.Tag = "";
			this.EncoderConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// Feedback0LossConfigDescUnits
			// 
			this.Feedback0LossConfigDescUnits.Controls.Add(this.Feedback0LossConfigComboBox);
			resources.ApplyResources(this.Feedback0LossConfigDescUnits, "Feedback0LossConfigDescUnits");
			this.Feedback0LossConfigDescUnits.Name = "Feedback0LossConfigDescUnits";
			this.Feedback0LossConfigDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Feedback0LossConfigDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Feedback0LossConfigComboBox
			// 
			this.Feedback0LossConfigComboBox.AllowReserved = false;
			this.Feedback0LossConfigComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Feedback0LossConfigComboBox.FormattingEnabled = true;
			this.Feedback0LossConfigComboBox.HideReserved = true;
			this.Feedback0LossConfigComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Feedback0LossConfigComboBox, "Feedback0LossConfigComboBox");
			this.Feedback0LossConfigComboBox.Name = "Feedback0LossConfigComboBox";
			this.Feedback0LossConfigComboBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Feedback0LossConfigComboBox.PortNumber = 0;
			this.Feedback0LossConfigComboBox.SelectedEnum = -1;
			// 
			// EncoderConfigDescUnits2
			// 
			this.EncoderConfigDescUnits2.Controls.Add(this.EncoderConfigCheck2);
			resources.ApplyResources(this.EncoderConfigDescUnits2, "EncoderConfigDescUnits2");
			this.EncoderConfigDescUnits2.Name = "EncoderConfigDescUnits2";
			this.EncoderConfigDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigDescUnits2.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderConfigCheck2
			// 
			this.EncoderConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.EncoderConfigCheck2, "EncoderConfigCheck2");
			this.EncoderConfigCheck2.KeepFocusWhenInvalid = false;
			this.EncoderConfigCheck2.Name = "EncoderConfigCheck2";
			this.EncoderConfigCheck2.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigCheck2.ParameterNumber = 3;
			this.EncoderConfigCheck2.Tag = "";
			this.EncoderConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// EncoderPPRDescUnits
			// 
			this.EncoderPPRDescUnits.Controls.Add(this.EncoderPPR);
			resources.ApplyResources(this.EncoderPPRDescUnits, "EncoderPPRDescUnits");
			this.EncoderPPRDescUnits.Name = "EncoderPPRDescUnits";
			this.EncoderPPRDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.EncoderPPRDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderPPR
			// 
			this.EncoderPPR.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncoderPPR, "EncoderPPR");
			this.EncoderPPR.Name = "EncoderPPR";
			this.EncoderPPR.OverrideParameterBounds = false;
			this.EncoderPPR.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.EncoderPPR.PortNumber = 0;
			this.EncoderPPR.UserEngMaxValue = "0";
			this.EncoderPPR.UserEngMinValue = "0";
			this.EncoderPPR.UserInternalMaxValue = 0;
			this.EncoderPPR.UserInternalMinValue = 0;
			// 
			// EncoderConfigDescUnits1
			// 
			this.EncoderConfigDescUnits1.Controls.Add(this.EncoderConfigCheck1);
			resources.ApplyResources(this.EncoderConfigDescUnits1, "EncoderConfigDescUnits1");
			this.EncoderConfigDescUnits1.Name = "EncoderConfigDescUnits1";
			this.EncoderConfigDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigDescUnits1.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderConfigCheck1
			// 
			this.EncoderConfigCheck1.BitNumber = 1;
			resources.ApplyResources(this.EncoderConfigCheck1, "EncoderConfigCheck1");
			this.EncoderConfigCheck1.KeepFocusWhenInvalid = false;
			this.EncoderConfigCheck1.Name = "EncoderConfigCheck1";
			this.EncoderConfigCheck1.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigCheck1.ParameterNumber = 3;
			this.EncoderConfigCheck1.Tag = "";
			this.EncoderConfigCheck1.UseVisualStyleBackColor = true;
			// 
			// EncoderConfigDescUnits5
			// 
			this.EncoderConfigDescUnits5.Controls.Add(this.EncoderConfigCheck5);
			resources.ApplyResources(this.EncoderConfigDescUnits5, "EncoderConfigDescUnits5");
			this.EncoderConfigDescUnits5.Name = "EncoderConfigDescUnits5";
			this.EncoderConfigDescUnits5.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigDescUnits5.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderConfigCheck5
			// 
			this.EncoderConfigCheck5.BitNumber = 5;
			resources.ApplyResources(this.EncoderConfigCheck5, "EncoderConfigCheck5");
			this.EncoderConfigCheck5.KeepFocusWhenInvalid = false;
			this.EncoderConfigCheck5.Name = "EncoderConfigCheck5";
			this.EncoderConfigCheck5.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigCheck5.ParameterNumber = 3;
			this.EncoderConfigCheck5.Tag = "";
			this.EncoderConfigCheck5.UseVisualStyleBackColor = true;
			// 
			// EncoderConfigDescUnits4
			// 
			this.EncoderConfigDescUnits4.Controls.Add(this.EncoderConfigCheck4);
			resources.ApplyResources(this.EncoderConfigDescUnits4, "EncoderConfigDescUnits4");
			this.EncoderConfigDescUnits4.Name = "EncoderConfigDescUnits4";
			this.EncoderConfigDescUnits4.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigDescUnits4.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// EncoderConfigCheck4
			// 
			this.EncoderConfigCheck4.BitNumber = 4;
			resources.ApplyResources(this.EncoderConfigCheck4, "EncoderConfigCheck4");
			this.EncoderConfigCheck4.KeepFocusWhenInvalid = false;
			this.EncoderConfigCheck4.Name = "EncoderConfigCheck4";
			this.EncoderConfigCheck4.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
			this.EncoderConfigCheck4.ParameterNumber = 3;
			this.EncoderConfigCheck4.Tag = "";
			this.EncoderConfigCheck4.UseVisualStyleBackColor = true;
			// 
			// SpeedUFBPanel
			// 
			resources.ApplyResources(this.SpeedUFBPanel, "SpeedUFBPanel");
			this.SpeedUFBPanel.Controls.Add(this.feedbackFlowLayoutPanel);
			this.SpeedUFBPanel.Controls.Add(this.FeedbackLossConfigDescUnits);
			this.SpeedUFBPanel.Controls.Add(this.FeedbackSelectDescUnits);
			this.SpeedUFBPanel.Name = "SpeedUFBPanel";
			// 
			// feedbackFlowLayoutPanel
			// 
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackIncSCPPRDescUnits);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackLinearUpdRateDescUunits);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSITurnsDescUnits);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackLinearCPRDescUnits);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSIResolutionDescUnits);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSIConfigDescUnits0);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackIncConfigDescUnits4);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackIncConfigDescUnits2);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackIncConfigDescUnits1);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackIncConfigDescUnits0);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSIConfigDescUnits3);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSIConfigDescUnits2);
			this.feedbackFlowLayoutPanel.Controls.Add(this.FeedbackSSIConfigDescUnits4);
			resources.ApplyResources(this.feedbackFlowLayoutPanel, "feedbackFlowLayoutPanel");
			this.feedbackFlowLayoutPanel.Name = "feedbackFlowLayoutPanel";
			// 
			// FeedbackIncSCPPRDescUnits
			// 
			this.FeedbackIncSCPPRDescUnits.Controls.Add(this.FeedbackIncSCPPRTextBox);
			resources.ApplyResources(this.FeedbackIncSCPPRDescUnits, "FeedbackIncSCPPRDescUnits");
			this.FeedbackIncSCPPRDescUnits.Name = "FeedbackIncSCPPRDescUnits";
			this.FeedbackIncSCPPRDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncSCPPRDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackIncSCPPRTextBox
			// 
			this.FeedbackIncSCPPRTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackIncSCPPRTextBox, "FeedbackIncSCPPRTextBox");
			this.FeedbackIncSCPPRTextBox.Name = "FeedbackIncSCPPRTextBox";
			this.FeedbackIncSCPPRTextBox.OverrideParameterBounds = false;
			this.FeedbackIncSCPPRTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncSCPPRTextBox.PortNumber = 0;
			this.FeedbackIncSCPPRTextBox.UserEngMaxValue = "0";
			this.FeedbackIncSCPPRTextBox.UserEngMinValue = "0";
			this.FeedbackIncSCPPRTextBox.UserInternalMaxValue = 0;
			this.FeedbackIncSCPPRTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackLinearUpdRateDescUunits
			// 
			this.FeedbackLinearUpdRateDescUunits.Controls.Add(this.FeedbackLinearUpdRateComboBox);
			resources.ApplyResources(this.FeedbackLinearUpdRateDescUunits, "FeedbackLinearUpdRateDescUunits");
			this.FeedbackLinearUpdRateDescUunits.Name = "FeedbackLinearUpdRateDescUunits";
			this.FeedbackLinearUpdRateDescUunits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLinearUpdRateDescUunits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackLinearUpdRateComboBox
			// 
			this.FeedbackLinearUpdRateComboBox.AllowReserved = false;
			this.FeedbackLinearUpdRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackLinearUpdRateComboBox.FormattingEnabled = true;
			this.FeedbackLinearUpdRateComboBox.HideReserved = true;
			this.FeedbackLinearUpdRateComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackLinearUpdRateComboBox, "FeedbackLinearUpdRateComboBox");
			this.FeedbackLinearUpdRateComboBox.Name = "FeedbackLinearUpdRateComboBox";
			this.FeedbackLinearUpdRateComboBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLinearUpdRateComboBox.PortNumber = 0;
			this.FeedbackLinearUpdRateComboBox.SelectedEnum = -1;
			// 
			// FeedbackSSITurnsDescUnits
			// 
			this.FeedbackSSITurnsDescUnits.Controls.Add(this.FeedbackSSITurnsTextBox);
			resources.ApplyResources(this.FeedbackSSITurnsDescUnits, "FeedbackSSITurnsDescUnits");
			this.FeedbackSSITurnsDescUnits.Name = "FeedbackSSITurnsDescUnits";
			this.FeedbackSSITurnsDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSITurnsDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSITurnsTextBox
			// 
			this.FeedbackSSITurnsTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackSSITurnsTextBox, "FeedbackSSITurnsTextBox");
			this.FeedbackSSITurnsTextBox.Name = "FeedbackSSITurnsTextBox";
			this.FeedbackSSITurnsTextBox.OverrideParameterBounds = false;
			this.FeedbackSSITurnsTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSITurnsTextBox.PortNumber = 0;
			this.FeedbackSSITurnsTextBox.UserEngMaxValue = "0";
			this.FeedbackSSITurnsTextBox.UserEngMinValue = "0";
			this.FeedbackSSITurnsTextBox.UserInternalMaxValue = 0;
			this.FeedbackSSITurnsTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackLinearCPRDescUnits
			// 
			this.FeedbackLinearCPRDescUnits.Controls.Add(this.FeedbackLinearCPRTextBox);
			resources.ApplyResources(this.FeedbackLinearCPRDescUnits, "FeedbackLinearCPRDescUnits");
			this.FeedbackLinearCPRDescUnits.Name = "FeedbackLinearCPRDescUnits";
			this.FeedbackLinearCPRDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLinearCPRDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackLinearCPRTextBox
			// 
			this.FeedbackLinearCPRTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackLinearCPRTextBox, "FeedbackLinearCPRTextBox");
			this.FeedbackLinearCPRTextBox.Name = "FeedbackLinearCPRTextBox";
			this.FeedbackLinearCPRTextBox.OverrideParameterBounds = false;
			this.FeedbackLinearCPRTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLinearCPRTextBox.PortNumber = 0;
			this.FeedbackLinearCPRTextBox.UserEngMaxValue = "0";
			this.FeedbackLinearCPRTextBox.UserEngMinValue = "0";
			this.FeedbackLinearCPRTextBox.UserInternalMaxValue = 0;
			this.FeedbackLinearCPRTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackSSIResolutionDescUnits
			// 
			this.FeedbackSSIResolutionDescUnits.Controls.Add(this.FeedbackSSIResolutionTextBox);
			resources.ApplyResources(this.FeedbackSSIResolutionDescUnits, "FeedbackSSIResolutionDescUnits");
			this.FeedbackSSIResolutionDescUnits.Name = "FeedbackSSIResolutionDescUnits";
			this.FeedbackSSIResolutionDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIResolutionDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSIResolutionTextBox
			// 
			this.FeedbackSSIResolutionTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackSSIResolutionTextBox, "FeedbackSSIResolutionTextBox");
			this.FeedbackSSIResolutionTextBox.Name = "FeedbackSSIResolutionTextBox";
			this.FeedbackSSIResolutionTextBox.OverrideParameterBounds = false;
			this.FeedbackSSIResolutionTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIResolutionTextBox.PortNumber = 0;
			this.FeedbackSSIResolutionTextBox.UserEngMaxValue = "0";
			this.FeedbackSSIResolutionTextBox.UserEngMinValue = "0";
			this.FeedbackSSIResolutionTextBox.UserInternalMaxValue = 0;
			this.FeedbackSSIResolutionTextBox.UserInternalMinValue = 0;
			// 
			// FeedbackSSIConfigDescUnits0
			// 
			this.FeedbackSSIConfigDescUnits0.Controls.Add(this.FeedbackSSIConfigCheck0);
			resources.ApplyResources(this.FeedbackSSIConfigDescUnits0, "FeedbackSSIConfigDescUnits0");
			this.FeedbackSSIConfigDescUnits0.Name = "FeedbackSSIConfigDescUnits0";
			this.FeedbackSSIConfigDescUnits0.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigDescUnits0.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSIConfigCheck0
			// 
			resources.ApplyResources(this.FeedbackSSIConfigCheck0, "FeedbackSSIConfigCheck0");
			this.FeedbackSSIConfigCheck0.KeepFocusWhenInvalid = false;
			this.FeedbackSSIConfigCheck0.Name = "FeedbackSSIConfigCheck0";
			this.FeedbackSSIConfigCheck0.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigCheck0.Tag = "";
			this.FeedbackSSIConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// FeedbackIncConfigDescUnits4
			// 
			this.FeedbackIncConfigDescUnits4.Controls.Add(this.FeedbackIncConfigCheck4);
			resources.ApplyResources(this.FeedbackIncConfigDescUnits4, "FeedbackIncConfigDescUnits4");
			this.FeedbackIncConfigDescUnits4.Name = "FeedbackIncConfigDescUnits4";
			this.FeedbackIncConfigDescUnits4.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigDescUnits4.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackIncConfigCheck4
			// 
			this.FeedbackIncConfigCheck4.BitNumber = 4;
			resources.ApplyResources(this.FeedbackIncConfigCheck4, "FeedbackIncConfigCheck4");
			this.FeedbackIncConfigCheck4.KeepFocusWhenInvalid = false;
			this.FeedbackIncConfigCheck4.Name = "FeedbackIncConfigCheck4";
			this.FeedbackIncConfigCheck4.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigCheck4.Tag = "";
			this.FeedbackIncConfigCheck4.UseVisualStyleBackColor = true;
			// 
			// FeedbackIncConfigDescUnits2
			// 
			this.FeedbackIncConfigDescUnits2.Controls.Add(this.FeedbackIncConfigCheck2);
			resources.ApplyResources(this.FeedbackIncConfigDescUnits2, "FeedbackIncConfigDescUnits2");
			this.FeedbackIncConfigDescUnits2.Name = "FeedbackIncConfigDescUnits2";
			this.FeedbackIncConfigDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigDescUnits2.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackIncConfigCheck2
			// 
			this.FeedbackIncConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.FeedbackIncConfigCheck2, "FeedbackIncConfigCheck2");
			this.FeedbackIncConfigCheck2.KeepFocusWhenInvalid = false;
			this.FeedbackIncConfigCheck2.Name = "FeedbackIncConfigCheck2";
			this.FeedbackIncConfigCheck2.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigCheck2.Tag = "";
			this.FeedbackIncConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// FeedbackIncConfigDescUnits1
			// 
			this.FeedbackIncConfigDescUnits1.Controls.Add(this.FeedbackIncConfigCheck1);
			resources.ApplyResources(this.FeedbackIncConfigDescUnits1, "FeedbackIncConfigDescUnits1");
			this.FeedbackIncConfigDescUnits1.Name = "FeedbackIncConfigDescUnits1";
			this.FeedbackIncConfigDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigDescUnits1.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackIncConfigCheck1
			// 
			this.FeedbackIncConfigCheck1.BitNumber = 1;
			resources.ApplyResources(this.FeedbackIncConfigCheck1, "FeedbackIncConfigCheck1");
			this.FeedbackIncConfigCheck1.KeepFocusWhenInvalid = false;
			this.FeedbackIncConfigCheck1.Name = "FeedbackIncConfigCheck1";
			this.FeedbackIncConfigCheck1.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigCheck1.Tag = "";
			this.FeedbackIncConfigCheck1.UseVisualStyleBackColor = true;
			// 
			// FeedbackIncConfigDescUnits0
			// 
			this.FeedbackIncConfigDescUnits0.Controls.Add(this.FeedbackIncConfigCheck0);
			resources.ApplyResources(this.FeedbackIncConfigDescUnits0, "FeedbackIncConfigDescUnits0");
			this.FeedbackIncConfigDescUnits0.Name = "FeedbackIncConfigDescUnits0";
			this.FeedbackIncConfigDescUnits0.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigDescUnits0.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackIncConfigCheck0
			// 
			resources.ApplyResources(this.FeedbackIncConfigCheck0, "FeedbackIncConfigCheck0");
			this.FeedbackIncConfigCheck0.KeepFocusWhenInvalid = false;
			this.FeedbackIncConfigCheck0.Name = "FeedbackIncConfigCheck0";
			this.FeedbackIncConfigCheck0.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackIncConfigCheck0.Tag = "";
			this.FeedbackIncConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// FeedbackSSIConfigDescUnits3
			// 
			this.FeedbackSSIConfigDescUnits3.Controls.Add(this.FeedbackSSIConfigCheck3);
			resources.ApplyResources(this.FeedbackSSIConfigDescUnits3, "FeedbackSSIConfigDescUnits3");
			this.FeedbackSSIConfigDescUnits3.Name = "FeedbackSSIConfigDescUnits3";
			this.FeedbackSSIConfigDescUnits3.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigDescUnits3.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSIConfigCheck3
			// 
			this.FeedbackSSIConfigCheck3.BitNumber = 3;
			resources.ApplyResources(this.FeedbackSSIConfigCheck3, "FeedbackSSIConfigCheck3");
			this.FeedbackSSIConfigCheck3.KeepFocusWhenInvalid = false;
			this.FeedbackSSIConfigCheck3.Name = "FeedbackSSIConfigCheck3";
			this.FeedbackSSIConfigCheck3.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigCheck3.Tag = "";
			this.FeedbackSSIConfigCheck3.UseVisualStyleBackColor = true;
			// 
			// FeedbackSSIConfigDescUnits2
			// 
			this.FeedbackSSIConfigDescUnits2.Controls.Add(this.FeedbackSSIConfigCheck2);
			resources.ApplyResources(this.FeedbackSSIConfigDescUnits2, "FeedbackSSIConfigDescUnits2");
			this.FeedbackSSIConfigDescUnits2.Name = "FeedbackSSIConfigDescUnits2";
			this.FeedbackSSIConfigDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigDescUnits2.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSIConfigCheck2
			// 
			this.FeedbackSSIConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.FeedbackSSIConfigCheck2, "FeedbackSSIConfigCheck2");
			this.FeedbackSSIConfigCheck2.KeepFocusWhenInvalid = false;
			this.FeedbackSSIConfigCheck2.Name = "FeedbackSSIConfigCheck2";
			this.FeedbackSSIConfigCheck2.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigCheck2.Tag = "";
			this.FeedbackSSIConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// FeedbackSSIConfigDescUnits4
			// 
			this.FeedbackSSIConfigDescUnits4.Controls.Add(this.FeedbackSSIConfigCheck4);
			resources.ApplyResources(this.FeedbackSSIConfigDescUnits4, "FeedbackSSIConfigDescUnits4");
			this.FeedbackSSIConfigDescUnits4.Name = "FeedbackSSIConfigDescUnits4";
			this.FeedbackSSIConfigDescUnits4.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigDescUnits4.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSSIConfigCheck4
			// 
			this.FeedbackSSIConfigCheck4.BitNumber = 4;
			resources.ApplyResources(this.FeedbackSSIConfigCheck4, "FeedbackSSIConfigCheck4");
			this.FeedbackSSIConfigCheck4.KeepFocusWhenInvalid = false;
			this.FeedbackSSIConfigCheck4.Name = "FeedbackSSIConfigCheck4";
			this.FeedbackSSIConfigCheck4.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSSIConfigCheck4.Tag = "";
			this.FeedbackSSIConfigCheck4.UseVisualStyleBackColor = true;
			// 
			// FeedbackLossConfigDescUnits
			// 
			this.FeedbackLossConfigDescUnits.Controls.Add(this.FeedbackLossConfigComboBox);
			resources.ApplyResources(this.FeedbackLossConfigDescUnits, "FeedbackLossConfigDescUnits");
			this.FeedbackLossConfigDescUnits.Name = "FeedbackLossConfigDescUnits";
			this.FeedbackLossConfigDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLossConfigDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackLossConfigComboBox
			// 
			this.FeedbackLossConfigComboBox.AllowReserved = false;
			this.FeedbackLossConfigComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackLossConfigComboBox.FormattingEnabled = true;
			this.FeedbackLossConfigComboBox.HideReserved = true;
			this.FeedbackLossConfigComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackLossConfigComboBox, "FeedbackLossConfigComboBox");
			this.FeedbackLossConfigComboBox.Name = "FeedbackLossConfigComboBox";
			this.FeedbackLossConfigComboBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackLossConfigComboBox.PortNumber = 0;
			this.FeedbackLossConfigComboBox.SelectedEnum = -1;
			// 
			// FeedbackSelectDescUnits
			// 
			this.FeedbackSelectDescUnits.Controls.Add(this.FeedbackSelectComboBox);
			resources.ApplyResources(this.FeedbackSelectDescUnits, "FeedbackSelectDescUnits");
			this.FeedbackSelectDescUnits.Name = "FeedbackSelectDescUnits";
			this.FeedbackSelectDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSelectDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// FeedbackSelectComboBox
			// 
			this.FeedbackSelectComboBox.AllowReserved = false;
			this.FeedbackSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FeedbackSelectComboBox.FormattingEnabled = true;
			this.FeedbackSelectComboBox.HideReserved = true;
			this.FeedbackSelectComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FeedbackSelectComboBox, "FeedbackSelectComboBox");
			this.FeedbackSelectComboBox.Name = "FeedbackSelectComboBox";
			this.FeedbackSelectComboBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.FeedbackSelectComboBox.PortNumber = 0;
			this.FeedbackSelectComboBox.SelectedEnum = -1;
			this.FeedbackSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.FSelectCBS_SelectedIndexChanged);
			// 
			// Param5AuxVelFdbkSelLabel
			// 
			this.Param5AuxVelFdbkSelLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.Param5AuxVelFdbkSelLabel, "Param5AuxVelFdbkSelLabel");
			this.Param5AuxVelFdbkSelLabel.Name = "Param5AuxVelFdbkSelLabel";
			// 
			// Param5AuxVelFdbkSelParamHolder
			// 
			this.Param5AuxVelFdbkSelParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Param5AuxVelFdbkSelParamHolder.CollapsibleControl = this.Param5AuxVelFdbkSelParamIndir;
			resources.ApplyResources(this.Param5AuxVelFdbkSelParamHolder, "Param5AuxVelFdbkSelParamHolder");
			this.Param5AuxVelFdbkSelParamHolder.Name = "Param5AuxVelFdbkSelParamHolder";
			// 
			// Param5AuxVelFdbkSelParamIndir
			// 
			this.Param5AuxVelFdbkSelParamIndir.HideReserved = true;
			this.Param5AuxVelFdbkSelParamIndir.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param5AuxVelFdbkSelParamIndir, "Param5AuxVelFdbkSelParamIndir");
			this.Param5AuxVelFdbkSelParamIndir.Name = "Param5AuxVelFdbkSelParamIndir";
			this.Param5AuxVelFdbkSelParamIndir.ParameterID = new ZenmeTro.ParameterID(10, 1832, ZenmeTro.ParameterType.RealParameter);
			// 
			// Param5AuxVelFdbkDescUnits
			// 
			this.Param5AuxVelFdbkDescUnits.Controls.Add(this.Param5AuxVelFdbkTextBox);
			resources.ApplyResources(this.Param5AuxVelFdbkDescUnits, "Param5AuxVelFdbkDescUnits");
			this.Param5AuxVelFdbkDescUnits.Name = "Param5AuxVelFdbkDescUnits";
			this.Param5AuxVelFdbkDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1834, ZenmeTro.ParameterType.RealParameter);
			this.Param5AuxVelFdbkDescUnits.Tag = "";
			this.Param5AuxVelFdbkDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param5AuxVelFdbkTextBox
			// 
			this.Param5AuxVelFdbkTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.Param5AuxVelFdbkTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param5AuxVelFdbkTextBox, "Param5AuxVelFdbkTextBox");
			this.Param5AuxVelFdbkTextBox.Name = "Param5AuxVelFdbkTextBox";
			this.Param5AuxVelFdbkTextBox.OverrideParameterBounds = false;
			this.Param5AuxVelFdbkTextBox.ParameterID = new ZenmeTro.ParameterID(10, 1834, ZenmeTro.ParameterType.RealParameter);
			this.Param5AuxVelFdbkTextBox.ParameterNumber = 1834;
			this.Param5AuxVelFdbkTextBox.PortNumber = 10;
			this.Param5AuxVelFdbkTextBox.ReadOnly = true;
			this.Param5AuxVelFdbkTextBox.UserEngMaxValue = "0";
			this.Param5AuxVelFdbkTextBox.UserEngMinValue = "0";
			this.Param5AuxVelFdbkTextBox.UserInternalMaxValue = 0;
			this.Param5AuxVelFdbkTextBox.UserInternalMinValue = 0;
			// 
			// Param6_AnalogIOPanel
			// 
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogInSqrtDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6ActualValueLabelDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogInLossActionDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6RefInputGraph);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogInLowDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogInHiDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6SpeedRefALowDescUnits);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogTypeValLabel);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogTypeLabel);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6AnalogIOLabel);
			this.Param6_AnalogIOPanel.Controls.Add(this.Param6SpeedRefAHiDescUnits);
			resources.ApplyResources(this.Param6_AnalogIOPanel, "Param6_AnalogIOPanel");
			this.Param6_AnalogIOPanel.Name = "Param6_AnalogIOPanel";
			// 
			// Param6AnalogInSqrtDescUnits
			// 
			this.Param6AnalogInSqrtDescUnits.Controls.Add(this.Param6AnalogInSqrtCheck);
			resources.ApplyResources(this.Param6AnalogInSqrtDescUnits, "Param6AnalogInSqrtDescUnits");
			this.Param6AnalogInSqrtDescUnits.Name = "Param6AnalogInSqrtDescUnits";
			this.Param6AnalogInSqrtDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInSqrtDescUnits.Tag = "";
			this.Param6AnalogInSqrtDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6AnalogInSqrtCheck
			// 
			resources.ApplyResources(this.Param6AnalogInSqrtCheck, "Param6AnalogInSqrtCheck");
			this.Param6AnalogInSqrtCheck.KeepFocusWhenInvalid = false;
			this.Param6AnalogInSqrtCheck.Name = "Param6AnalogInSqrtCheck";
			this.Param6AnalogInSqrtCheck.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInSqrtCheck.UseVisualStyleBackColor = true;
			this.Param6AnalogInSqrtCheck.CheckedChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
			// 
			// Param6ActualValueLabelDescUnits
			// 
			this.Param6ActualValueLabelDescUnits.Controls.Add(this.Param6ActualValueTextBox);
			resources.ApplyResources(this.Param6ActualValueLabelDescUnits, "Param6ActualValueLabelDescUnits");
			this.Param6ActualValueLabelDescUnits.Name = "Param6ActualValueLabelDescUnits";
			this.Param6ActualValueLabelDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6ActualValueLabelDescUnits.Tag = "";
			this.Param6ActualValueLabelDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6ActualValueTextBox
			// 
			this.Param6ActualValueTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.Param6ActualValueTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6ActualValueTextBox, "Param6ActualValueTextBox");
			this.Param6ActualValueTextBox.Name = "Param6ActualValueTextBox";
			this.Param6ActualValueTextBox.OverrideParameterBounds = false;
			this.Param6ActualValueTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6ActualValueTextBox.PortNumber = 0;
			this.Param6ActualValueTextBox.ReadOnly = true;
			this.Param6ActualValueTextBox.TabStop = false;
			this.Param6ActualValueTextBox.UserEngMaxValue = "0";
			this.Param6ActualValueTextBox.UserEngMinValue = "0";
			this.Param6ActualValueTextBox.UserInternalMaxValue = 0;
			this.Param6ActualValueTextBox.UserInternalMinValue = 0;
			// 
			// Param6AnalogInLossActionDescUnits
			// 
			this.Param6AnalogInLossActionDescUnits.Controls.Add(this.Param6AnalogInLossActionComboBox);
			resources.ApplyResources(this.Param6AnalogInLossActionDescUnits, "Param6AnalogInLossActionDescUnits");
			this.Param6AnalogInLossActionDescUnits.Name = "Param6AnalogInLossActionDescUnits";
			this.Param6AnalogInLossActionDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInLossActionDescUnits.Tag = "";
			this.Param6AnalogInLossActionDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6AnalogInLossActionComboBox
			// 
			this.Param6AnalogInLossActionComboBox.AllowReserved = false;
			this.Param6AnalogInLossActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Param6AnalogInLossActionComboBox.FormattingEnabled = true;
			this.Param6AnalogInLossActionComboBox.HideReserved = true;
			this.Param6AnalogInLossActionComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6AnalogInLossActionComboBox, "Param6AnalogInLossActionComboBox");
			this.Param6AnalogInLossActionComboBox.Name = "Param6AnalogInLossActionComboBox";
			this.Param6AnalogInLossActionComboBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInLossActionComboBox.PortNumber = 0;
			this.Param6AnalogInLossActionComboBox.SelectedEnum = -1;
			// 
			// Param6RefInputGraph
			// 
			this.Param6RefInputGraph.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.Param6RefInputGraph, "Param6RefInputGraph");
			this.Param6RefInputGraph.Name = "Param6RefInputGraph";
			this.Param6RefInputGraph.ShowAxisNumbers = true;
			this.Param6RefInputGraph.ShowGraph = true;
			this.Param6RefInputGraph.TabStop = false;
			this.Param6RefInputGraph.XAxisColor = System.Drawing.Color.Black;
			this.Param6RefInputGraph.XAxisRangeToZero = -20D;
			this.Param6RefInputGraph.XAxisRangeZeroTo = 20D;
			this.Param6RefInputGraph.YAxisColor = System.Drawing.Color.Black;
			this.Param6RefInputGraph.YAxisRangeToZero = -60D;
			this.Param6RefInputGraph.YAxisRangeZeroTo = 60D;
			// 
			// Param6AnalogInLowDescUnits
			// 
			this.Param6AnalogInLowDescUnits.Controls.Add(this.Param6AnalogInLowTextBox);
			resources.ApplyResources(this.Param6AnalogInLowDescUnits, "Param6AnalogInLowDescUnits");
			this.Param6AnalogInLowDescUnits.Name = "Param6AnalogInLowDescUnits";
			this.Param6AnalogInLowDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInLowDescUnits.Tag = "";
			this.Param6AnalogInLowDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6AnalogInLowTextBox
			// 
			this.Param6AnalogInLowTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6AnalogInLowTextBox, "Param6AnalogInLowTextBox");
			this.Param6AnalogInLowTextBox.Name = "Param6AnalogInLowTextBox";
			this.Param6AnalogInLowTextBox.OverrideParameterBounds = false;
			this.Param6AnalogInLowTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInLowTextBox.PortNumber = 0;
			this.Param6AnalogInLowTextBox.UserEngMaxValue = "0";
			this.Param6AnalogInLowTextBox.UserEngMinValue = "0";
			this.Param6AnalogInLowTextBox.UserInternalMaxValue = 0;
			this.Param6AnalogInLowTextBox.UserInternalMinValue = 0;
			this.Param6AnalogInLowTextBox.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
			// 
			// Param6AnalogInHiDescUnits
			// 
			this.Param6AnalogInHiDescUnits.Controls.Add(this.Param6AnalogInHiTextBox);
			resources.ApplyResources(this.Param6AnalogInHiDescUnits, "Param6AnalogInHiDescUnits");
			this.Param6AnalogInHiDescUnits.Name = "Param6AnalogInHiDescUnits";
			this.Param6AnalogInHiDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInHiDescUnits.Tag = "";
			this.Param6AnalogInHiDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6AnalogInHiTextBox
			// 
			this.Param6AnalogInHiTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6AnalogInHiTextBox, "Param6AnalogInHiTextBox");
			this.Param6AnalogInHiTextBox.Name = "Param6AnalogInHiTextBox";
			this.Param6AnalogInHiTextBox.OverrideParameterBounds = false;
			this.Param6AnalogInHiTextBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
			this.Param6AnalogInHiTextBox.PortNumber = 0;
			this.Param6AnalogInHiTextBox.UserEngMaxValue = "0";
			this.Param6AnalogInHiTextBox.UserEngMinValue = "0";
			this.Param6AnalogInHiTextBox.UserInternalMaxValue = 0;
			this.Param6AnalogInHiTextBox.UserInternalMinValue = 0;
			this.Param6AnalogInHiTextBox.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
			// 
			// Param6SpeedRefALowDescUnits
			// 
			this.Param6SpeedRefALowDescUnits.Controls.Add(this.Param6SpeedRefALowTextBox);
			resources.ApplyResources(this.Param6SpeedRefALowDescUnits, "Param6SpeedRefALowDescUnits");
			this.Param6SpeedRefALowDescUnits.Name = "Param6SpeedRefALowDescUnits";
			this.Param6SpeedRefALowDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1803, ZenmeTro.ParameterType.RealParameter);
			this.Param6SpeedRefALowDescUnits.Tag = "";
			this.Param6SpeedRefALowDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6SpeedRefALowTextBox
			// 
			this.Param6SpeedRefALowTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6SpeedRefALowTextBox, "Param6SpeedRefALowTextBox");
			this.Param6SpeedRefALowTextBox.Name = "Param6SpeedRefALowTextBox";
			this.Param6SpeedRefALowTextBox.OverrideParameterBounds = false;
			this.Param6SpeedRefALowTextBox.ParameterID = new ZenmeTro.ParameterID(10, 1803, ZenmeTro.ParameterType.RealParameter);
			this.Param6SpeedRefALowTextBox.ParameterNumber = 1803;
			this.Param6SpeedRefALowTextBox.PortNumber = 10;
			this.Param6SpeedRefALowTextBox.UserEngMaxValue = "0";
			this.Param6SpeedRefALowTextBox.UserEngMinValue = "0";
			this.Param6SpeedRefALowTextBox.UserInternalMaxValue = 0;
			this.Param6SpeedRefALowTextBox.UserInternalMinValue = 0;
			this.Param6SpeedRefALowTextBox.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
			// 
			// Param6AnalogTypeValLabel
			// 
			resources.ApplyResources(this.Param6AnalogTypeValLabel, "Param6AnalogTypeValLabel");
			this.Param6AnalogTypeValLabel.Name = "Param6AnalogTypeValLabel";
			// 
			// Param6AnalogTypeLabel
			// 
			this.Param6AnalogTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.Param6AnalogTypeLabel, "Param6AnalogTypeLabel");
			this.Param6AnalogTypeLabel.Name = "Param6AnalogTypeLabel";
			// 
			// Param6AnalogIOLabel
			// 
			resources.ApplyResources(this.Param6AnalogIOLabel, "Param6AnalogIOLabel");
			this.Param6AnalogIOLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Param6AnalogIOLabel.Name = "Param6AnalogIOLabel";
			// 
			// Param6SpeedRefAHiDescUnits
			// 
			this.Param6SpeedRefAHiDescUnits.Controls.Add(this.Param6SpeedRefAHiTextBox);
			resources.ApplyResources(this.Param6SpeedRefAHiDescUnits, "Param6SpeedRefAHiDescUnits");
			this.Param6SpeedRefAHiDescUnits.Name = "Param6SpeedRefAHiDescUnits";
			this.Param6SpeedRefAHiDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 1802, ZenmeTro.ParameterType.RealParameter);
			this.Param6SpeedRefAHiDescUnits.Tag = "";
			this.Param6SpeedRefAHiDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// Param6SpeedRefAHiTextBox
			// 
			this.Param6SpeedRefAHiTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.Param6SpeedRefAHiTextBox, "Param6SpeedRefAHiTextBox");
			this.Param6SpeedRefAHiTextBox.Name = "Param6SpeedRefAHiTextBox";
			this.Param6SpeedRefAHiTextBox.OverrideParameterBounds = false;
			this.Param6SpeedRefAHiTextBox.ParameterID = new ZenmeTro.ParameterID(10, 1802, ZenmeTro.ParameterType.RealParameter);
			this.Param6SpeedRefAHiTextBox.ParameterNumber = 1802;
			this.Param6SpeedRefAHiTextBox.PortNumber = 10;
			this.Param6SpeedRefAHiTextBox.UserEngMaxValue = "0";
			this.Param6SpeedRefAHiTextBox.UserEngMinValue = "0";
			this.Param6SpeedRefAHiTextBox.UserInternalMaxValue = 0;
			this.Param6SpeedRefAHiTextBox.UserInternalMinValue = 0;
			this.Param6SpeedRefAHiTextBox.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
			// 
			// ScrollPanelBack
			// 
			resources.ApplyResources(this.ScrollPanelBack, "ScrollPanelBack");
			this.ScrollPanelBack.Controls.Add(this.Param5_AuxVelFdbkPanel);
			this.ScrollPanelBack.Controls.Add(this.Param4_SpdRefAStptPanel);
			this.ScrollPanelBack.Controls.Add(this.Param2_PortPanel);
			this.ScrollPanelBack.Controls.Add(this.Param_1_Speed);
			this.ScrollPanelBack.Controls.Add(this.Param1_PresetSpeedPanel);
			this.ScrollPanelBack.Controls.Add(this.Param6_AnalogIOPanel);
			this.ScrollPanelBack.Name = "ScrollPanelBack";
			// 
			// PF755HPC_ReferencePage
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Param_1SpeedReferenceDescUnits);
			this.Controls.Add(this.LabelHeader);
			this.Controls.Add(this.ScrollPanelBack);
			this.Name = "PF755HPC_ReferencePage";
			this.Param_1SpeedReferenceDescUnits.ResumeLayout(false);
			this.Param1_PresetSpeedPanel.ResumeLayout(false);
			this.Param1DIPresetSpeed7DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed7DescUnits.PerformLayout();
			this.Param1DIPresetSpeed6DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed6DescUnits.PerformLayout();
			this.Param1DIPresetSpeed5DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed5DescUnits.PerformLayout();
			this.Param1DIPresetSpeed4DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed4DescUnits.PerformLayout();
			this.Param1DIPresetSpeed3DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed3DescUnits.PerformLayout();
			this.Param1DIPresetSpeed2DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed2DescUnits.PerformLayout();
			this.Param1DIPresetSpeed1DescUnits.ResumeLayout(false);
			this.Param1DIPresetSpeed1DescUnits.PerformLayout();
			this.Param2_PortPanel.ResumeLayout(false);
			this.Param2_PortPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Param2PortImage)).EndInit();
			this.Param4_SpdRefAStptPanel.ResumeLayout(false);
			this.Param4SpeedRefAstptDescUnits.ResumeLayout(false);
			this.Param4SpeedRefAstptDescUnits.PerformLayout();
			this.Param5_AuxVelFdbkPanel.ResumeLayout(false);
			this.SpeedEncPanel.ResumeLayout(false);
			this.EncoderConfigDescUnits0.ResumeLayout(false);
			this.EncoderConfigDescUnits0.PerformLayout();
			this.Feedback0LossConfigDescUnits.ResumeLayout(false);
			this.EncoderConfigDescUnits2.ResumeLayout(false);
			this.EncoderConfigDescUnits2.PerformLayout();
			this.EncoderPPRDescUnits.ResumeLayout(false);
			this.EncoderPPRDescUnits.PerformLayout();
			this.EncoderConfigDescUnits1.ResumeLayout(false);
			this.EncoderConfigDescUnits1.PerformLayout();
			this.EncoderConfigDescUnits5.ResumeLayout(false);
			this.EncoderConfigDescUnits5.PerformLayout();
			this.EncoderConfigDescUnits4.ResumeLayout(false);
			this.EncoderConfigDescUnits4.PerformLayout();
			this.SpeedUFBPanel.ResumeLayout(false);
			this.feedbackFlowLayoutPanel.ResumeLayout(false);
			this.FeedbackIncSCPPRDescUnits.ResumeLayout(false);
			this.FeedbackIncSCPPRDescUnits.PerformLayout();
			this.FeedbackLinearUpdRateDescUunits.ResumeLayout(false);
			this.FeedbackSSITurnsDescUnits.ResumeLayout(false);
			this.FeedbackSSITurnsDescUnits.PerformLayout();
			this.FeedbackLinearCPRDescUnits.ResumeLayout(false);
			this.FeedbackLinearCPRDescUnits.PerformLayout();
			this.FeedbackSSIResolutionDescUnits.ResumeLayout(false);
			this.FeedbackSSIResolutionDescUnits.PerformLayout();
			this.FeedbackSSIConfigDescUnits0.ResumeLayout(false);
			this.FeedbackSSIConfigDescUnits0.PerformLayout();
			this.FeedbackIncConfigDescUnits4.ResumeLayout(false);
			this.FeedbackIncConfigDescUnits4.PerformLayout();
			this.FeedbackIncConfigDescUnits2.ResumeLayout(false);
			this.FeedbackIncConfigDescUnits2.PerformLayout();
			this.FeedbackIncConfigDescUnits1.ResumeLayout(false);
			this.FeedbackIncConfigDescUnits0.ResumeLayout(false);
			this.FeedbackSSIConfigDescUnits3.ResumeLayout(false);
			this.FeedbackSSIConfigDescUnits3.PerformLayout();
			this.FeedbackSSIConfigDescUnits2.ResumeLayout(false);
			this.FeedbackSSIConfigDescUnits2.PerformLayout();
			this.FeedbackSSIConfigDescUnits4.ResumeLayout(false);
			this.FeedbackSSIConfigDescUnits4.PerformLayout();
			this.FeedbackLossConfigDescUnits.ResumeLayout(false);
			this.FeedbackSelectDescUnits.ResumeLayout(false);
			this.Param5AuxVelFdbkDescUnits.ResumeLayout(false);
			this.Param5AuxVelFdbkDescUnits.PerformLayout();
			this.Param6_AnalogIOPanel.ResumeLayout(false);
			this.Param6_AnalogIOPanel.PerformLayout();
			this.Param6AnalogInSqrtDescUnits.ResumeLayout(false);
			this.Param6AnalogInSqrtDescUnits.PerformLayout();
			this.Param6ActualValueLabelDescUnits.ResumeLayout(false);
			this.Param6ActualValueLabelDescUnits.PerformLayout();
			this.Param6AnalogInLossActionDescUnits.ResumeLayout(false);
			this.Param6AnalogInLowDescUnits.ResumeLayout(false);
			this.Param6AnalogInLowDescUnits.PerformLayout();
			this.Param6AnalogInHiDescUnits.ResumeLayout(false);
			this.Param6AnalogInHiDescUnits.PerformLayout();
			this.Param6SpeedRefALowDescUnits.ResumeLayout(false);
			this.Param6SpeedRefALowDescUnits.PerformLayout();
			this.Param6SpeedRefAHiDescUnits.ResumeLayout(false);
			this.Param6SpeedRefAHiDescUnits.PerformLayout();
			this.ScrollPanelBack.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion /Designer Related

	}
}
