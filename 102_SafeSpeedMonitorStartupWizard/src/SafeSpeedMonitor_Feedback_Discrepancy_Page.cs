using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace SafeSpeedMonitorStartupWizard
{
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public partial class SafeSpeedMonitor_Feedback_Discrepancy_Page : RADrvWizardControls.WizardPage
{

	private const int Param_FeedbackMode = 27;
	private const int Param_FeedbackUnits = 29;
	public SafeSpeedMonitor_Feedback_Discrepancy_Page()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

	}
	public SafeSpeedMonitor_Feedback_Discrepancy_Page(TreeWizardForm parent)
	{

		//This call is required by the Windows Form Designer.
		this.InitializeComponent();

		//Add any initialization after the InitializeComponent() call
		this.portNumber = parent.PortNumber;
        // The designer fixes port 0 into the parameter IDs. Here each ID is rebuilt with the
        // wizard's port, keeping the parameter number and type, and each text box gets the same
        // port.
        FeedbackSpeedRatioParameterDescUnits.ParameterID = new ParameterID(this.portNumber, FeedbackSpeedRatioParameterDescUnits.ParameterID.Number, FeedbackSpeedRatioParameterDescUnits.ParameterID.Type);
        FeedbackSpeedRatioParameterTextBox.PortNumber = this.portNumber;
        SpeedToleranceParameterDescUnits.ParameterID = new ParameterID(this.portNumber, SpeedToleranceParameterDescUnits.ParameterID.Number, SpeedToleranceParameterDescUnits.ParameterID.Type);
        SpeedToleranceParameterTextBox.PortNumber = this.portNumber;
        PositionToleranceParameterDescUnits.ParameterID = new ParameterID(this.portNumber, PositionToleranceParameterDescUnits.ParameterID.Number, PositionToleranceParameterDescUnits.ParameterID.Type);
        PositionToleranceParameterTextBox.PortNumber = this.portNumber;

	}

	//Characters trimmed when checking whether a field holds a value
	private char[] TrimZero = new char[] {
		'0',
		'.',
		','
	};
	protected override void OnLoad(EventArgs e)
	{

		// In the designer there is no drive cache to read, so setup is skipped.
		if (DesignMode) {
			base.OnLoad(e);
			return;
		}

		//Setup an event on the parameters so that if other pages change these
		//values, we will be set up to change ourselves.
		Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventFeedbackMode);
		// These subscriptions mean edits to mode or units made on other pages reconfigure this
		// page straight away. Every OnLoad adds another handler, so a page that loads twice would
		// run SetupPage twice per change.
		Wizard.GetCachedParameter(portNumber, Param_FeedbackUnits).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventFeedbackUnits);

		//Get the values from the two GPMs we need
		int FeedbackUnits = Wizard.GetCachedParameter(portNumber, Param_FeedbackUnits).InternalValue;
		int FeedbackMode = Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue;

		//Now, configure the page based on the values of the parameters

		SetupPage(FeedbackMode, FeedbackUnits);

		base.OnLoad(e);

	}
	public override RADrvWizardControls.WriteResult ApplyChanges()
	{
		if (!this.WizardPageLoaded) {
			// Page never loaded, so
			// don't need to apply any changes.
			return new WriteResult();
		}
		else {
			// Disabled fields are enabled before base.ApplyChanges so that their zeroed values are
			// written too. SetupPage then disables them again according to the mode read back
			// afterwards.
			if (!FeedbackSpeedRatioParameterTextBox.Enabled) {
				FeedbackSpeedRatioParameterTextBox.Enabled = true;
				FeedbackSpeedRatioParameterDescUnits.Enabled = true;
			}
			if (!PositionToleranceParameterTextBox.Enabled) {
				PositionToleranceParameterTextBox.Enabled = true;
				PositionToleranceParameterDescUnits.Enabled = true;
			}
			if (!SpeedToleranceParameterTextBox.Enabled) {
				SpeedToleranceParameterTextBox.Enabled = true;
				SpeedToleranceParameterDescUnits.Enabled = true;
			}

			// Both feedback parameters are read back after the write, not before, because the
			// write may have changed them. The page is rebuilt from what the drive cache holds
			// now.
			WriteResult WriteResult = base.ApplyChanges();
			if (WriteResult.HasMajorErrors) {
				// Failed to Apply changes, return
				return WriteResult;
			}
			else {
				// Don't want to keep blanking flag out,
				// so only set it if no errors
				if (!WriteResult.HasAnyErrors) {
					// Dirty is cleared only when there were no errors at all. Minor errors leave
					// the page dirty so the values can be written again.
					this.Dirty = false;
				}

				//Get the values from the two GPMs we need
				int FeedbackUnits = Wizard.GetCachedParameter(portNumber, Param_FeedbackUnits).InternalValue;
				int FeedbackMode = Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue;

				//Now, configure the page based on the values of the parameters
				SetupPage(FeedbackMode, FeedbackUnits);

				return WriteResult;
			}
		}
	}

	public override ArrayList GetPendingChanges()
	{

		ArrayList changes = new ArrayList();

		changes.AddRange(base.GetPendingChanges());

		// Disabled fields still add pending zero writes, so the list matches what ApplyChanges
		// will send for modes that don't use them.
		if (!FeedbackSpeedRatioParameterTextBox.Enabled) {
			changes.AddRange(Wizard.GetPendingChangesForParameter(FeedbackSpeedRatioParameterTextBox.ParameterNumber, Conversions.ToString(0)));
		}
		if (!PositionToleranceParameterTextBox.Enabled) {
			changes.AddRange(Wizard.GetPendingChangesForParameter(PositionToleranceParameterTextBox.ParameterNumber, Conversions.ToString(0)));
		}
		if (!SpeedToleranceParameterTextBox.Enabled) {
			changes.AddRange(Wizard.GetPendingChangesForParameter(SpeedToleranceParameterTextBox.ParameterNumber, Conversions.ToString(0)));
		}

		return changes;

	}
	public override void OnPageShow()
	{
		base.OnPageShow();
	}


	/// <summary>
	/// ChangeEventFeedbackMode - fired when user changes Feedback Mode
	/// </summary>
	/// <param name="sender">the GPM being altered</param>
	/// <param name="e">Event Argument class</param>
	/// <remarks>Fires when the user changes Feedback Mode, causing the
	/// page to be reconfigured.</remarks>

	private void ChangeEventFeedbackMode(object sender, ParameterValueEventArgs e)
	{
		//e.InternalValue has the internal value of Mode GPM after changing

		//Get the values from the two GPMs we need
		int FeedbackUnits = Wizard.GetCachedParameter(portNumber, Param_FeedbackUnits).InternalValue;

		//Now, configure the page based on the new value of Feedback Mode and the existing FeedbackUnits
		SetupPage(e.InternalValue, FeedbackUnits);
	}

	/// <summary>
	/// ChangeEventFeedbackUnits - fired when user changes Feedback Units
	/// </summary>
	/// <param name="sender">the GPM being altered</param>
	/// <param name="e">Event Argument class</param>
	/// <remarks>Fires when the user changes Feedback Units, causing the
	/// page to be reconfigured.</remarks>

	private void ChangeEventFeedbackUnits(object sender, ParameterValueEventArgs e)
	{

		//e.InternalValue has the internal value of Units GPM after changing

		//Get the values from the GPMs we need
		int FeedbackMode = Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue;

		//Now, configure the page based on the new value of FeedbackUnits and the existing FeedbackMode
		SetupPage(FeedbackMode, e.InternalValue);

	}

	/// <summary>
	/// SetupPage - configures the tabpages
	/// </summary>
	/// <param name="FeedbackModeValue">Int32 value of Feedback Mode</param>
	/// <param name="FeedbackUnitsValue">Int32 value of Feedback Units</param>
	/// <remarks>Sets up the page based on the combination of Feedback Mode
	/// and Feedback Units.</remarks>
	private void SetupPage(int FeedbackModeValue, int FeedbackUnitsValue)
	{

		//Remove the tabs from view

		if (!DesignMode) {
			// A 0x1 item size hides the tab headers, so only SelectTab below can switch tabs. This
			// is skipped in the designer so the tabs stay visible for editing there.
			PageTabs.ItemSize = new System.Drawing.Size(0, 1);
		}

		// Mode 0 disables monitoring. All three parameters are zeroed in the cache, and only where
		// they aren't zero already, which keeps writes and change events down. The text boxes are
		// set to "0" as well.
		if (FeedbackModeValue == 0) {
			// Page is disabled

			PageTabs.SelectTab(DisabledTabControl);

			// Disable the controls and
			// zero out the drive fields as they are no longer required.

			SpeedToleranceParameterTextBox.Enabled = false;
			SpeedToleranceParameterDescUnits.Enabled = false;
			if (Wizard.GetCachedParameter(portNumber, SpeedToleranceParameterTextBox.ParameterNumber).InternalValue != 0) {
				Wizard.GetCachedParameter(portNumber, SpeedToleranceParameterTextBox.ParameterNumber).SetInternalValue(0);
			}
			SpeedToleranceParameterTextBox.Text = Conversions.ToString(0);
			// Bounds override is cleared whenever a field is zeroed, because the overridden
			// minimums of 1 and 0.00001 would reject 0.
			SpeedToleranceParameterTextBox.OverrideParameterBounds = false;
			PositionToleranceParameterTextBox.Enabled = false;
			PositionToleranceParameterDescUnits.Enabled = false;
			if (Wizard.GetCachedParameter(portNumber, PositionToleranceParameterTextBox.ParameterNumber).InternalValue != 0) {
				Wizard.GetCachedParameter(portNumber, PositionToleranceParameterTextBox.ParameterNumber).SetInternalValue(0);
			}
			PositionToleranceParameterTextBox.Text = Conversions.ToString(0);
			PositionToleranceParameterTextBox.OverrideParameterBounds = false;
			FeedbackSpeedRatioParameterTextBox.Enabled = false;
			FeedbackSpeedRatioParameterDescUnits.Enabled = false;
			if (Wizard.GetCachedParameter(portNumber, FeedbackSpeedRatioParameterTextBox.ParameterNumber).InternalValue != 0) {
				Wizard.GetCachedParameter(portNumber, FeedbackSpeedRatioParameterTextBox.ParameterNumber).SetInternalValue(0);
			}
			FeedbackSpeedRatioParameterTextBox.Text = Conversions.ToString(0);
			FeedbackSpeedRatioParameterTextBox.OverrideParameterBounds = false;

		}
		else {
			// Page is enabled

			PageTabs.SelectTab(EnabledTabControl);

			// Set Units Labels

			if (FeedbackUnitsValue == 0) {
				// Units 0 shows rotary labels (Deg, RPM) and every other value shows linear ones
				// (mm, mm/s).
				PositionToleranceParameterDescUnits.Units = "Deg";
				SpeedToleranceParameterDescUnits.Units = "RPM";
			}
			else {
				PositionToleranceParameterDescUnits.Units = "mm";
				SpeedToleranceParameterDescUnits.Units = "mm/s";
			}

			// Enable Controls

			FeedbackSpeedRatioParameterTextBox.Enabled = true;
			FeedbackSpeedRatioParameterDescUnits.Enabled = true;

			// Trimming '0', '.' and ',' leaves an empty string for "", "0", "0.0" or "0,00", so
			// any zero or blank value in either decimal style counts as unset and gets the
			// default. A nonzero value such as "0.5" keeps its "5" and is left alone.
			if (FeedbackSpeedRatioParameterTextBox.Text.Trim(TrimZero).Length == 0) {
				// Drive parameter field empty, so set with default value.
				FeedbackSpeedRatioParameterTextBox.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00001";
			}

			// Set bounds
			FeedbackSpeedRatioParameterTextBox.OverrideParameterBounds = true;
			// The minimum is built with the current culture's decimal separator, so it parses as
			// 0.00001 under both "." and "," cultures. A fixed "0.00001" would misparse where the
			// separator is a comma.
			FeedbackSpeedRatioParameterTextBox.UserEngMinValue = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00001";
			// The upper bound is the drive's own maximum for the parameter. Only the lower bound
			// is tightened past the drive's range.
			FeedbackSpeedRatioParameterTextBox.UserInternalMaxValue = Wizard.GetCachedParameter(portNumber, FeedbackSpeedRatioParameterTextBox.ParameterNumber).pi.nMaxValue;

			// Analog - Enable all controls
			if (FeedbackModeValue == 1) {
				// Mode is Analog

				// Enable Controls

				SpeedToleranceParameterTextBox.Enabled = true;
				SpeedToleranceParameterDescUnits.Enabled = true;

				if (SpeedToleranceParameterTextBox.Text.Trim(TrimZero).Length == 0) {
					// Drive parameter field empty, so set with default value.
					SpeedToleranceParameterTextBox.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "1";
				}

				// Set bounds
				SpeedToleranceParameterTextBox.OverrideParameterBounds = true;
				// The minimum of 1 is an internal value, while the default of "0.1" is engineering
				// text. Whether those agree depends on the parameter's scaling, which is set in
				// the drive.
				SpeedToleranceParameterTextBox.UserInternalMinValue = 1;
				SpeedToleranceParameterTextBox.UserInternalMaxValue = Wizard.GetCachedParameter(portNumber, SpeedToleranceParameterTextBox.ParameterNumber).pi.nMaxValue;

				// Enable Controls

				PositionToleranceParameterTextBox.Enabled = true;
				PositionToleranceParameterDescUnits.Enabled = true;

				if (PositionToleranceParameterTextBox.Text.Trim(TrimZero).Length == 0) {
					// Drive parameter field empty, so set with default value.
					PositionToleranceParameterTextBox.Text = "1";
				}

				// Set bounds
				PositionToleranceParameterTextBox.OverrideParameterBounds = true;
				PositionToleranceParameterTextBox.UserInternalMinValue = 1;
				PositionToleranceParameterTextBox.UserInternalMaxValue = Wizard.GetCachedParameter(portNumber, PositionToleranceParameterTextBox.ParameterNumber).pi.nMaxValue;
				// Encoder - Disable the Position controls
			}
			else if (FeedbackModeValue == 2) {
				// Mode is Encoder

				// Enable Controls

				SpeedToleranceParameterTextBox.Enabled = true;
				SpeedToleranceParameterDescUnits.Enabled = true;

				if (SpeedToleranceParameterTextBox.Text.Trim(TrimZero).Length == 0) {
					// Drive parameter field empty, so set with default value.
					SpeedToleranceParameterTextBox.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "1";
				}

				// Set bounds
				SpeedToleranceParameterTextBox.OverrideParameterBounds = true;
				SpeedToleranceParameterTextBox.UserInternalMinValue = 1;
				SpeedToleranceParameterTextBox.UserInternalMaxValue = Wizard.GetCachedParameter(portNumber, SpeedToleranceParameterTextBox.ParameterNumber).pi.nMaxValue;

				// Disable Controls

				PositionToleranceParameterTextBox.Enabled = false;
				PositionToleranceParameterDescUnits.Enabled = false;

				// Set a value so we don't write a bad value to the drive due to the bounds change
				PositionToleranceParameterTextBox.Text = Conversions.ToString(0);
				PositionToleranceParameterTextBox.OverrideParameterBounds = false;
				// Halls - Disable the Speed controls
			}
			else if (FeedbackModeValue == 3) {
				// Mode is Halls

				// Enable Controls

				PositionToleranceParameterTextBox.Enabled = true;
				PositionToleranceParameterDescUnits.Enabled = true;

				if (PositionToleranceParameterTextBox.Text.Trim(TrimZero).Length == 0) {
					// Drive parameter field empty, so set with default value.
					PositionToleranceParameterTextBox.Text = "1";
				}

				// Set bounds
				PositionToleranceParameterTextBox.OverrideParameterBounds = true;
				PositionToleranceParameterTextBox.UserInternalMinValue = 1;
				PositionToleranceParameterTextBox.UserInternalMaxValue = Wizard.GetCachedParameter(portNumber, PositionToleranceParameterTextBox.ParameterNumber).pi.nMaxValue;

				// Disable Controls

				SpeedToleranceParameterTextBox.Enabled = false;
				SpeedToleranceParameterDescUnits.Enabled = false;

				// Set a value so we don't write a bad value to the drive due to the bounds change
				SpeedToleranceParameterTextBox.Text = Conversions.ToString(0);
				SpeedToleranceParameterTextBox.OverrideParameterBounds = false;
			}
		}
	}
}
}
