/*
 * Lets the user pick the reset type (automatic, manual or manual-monitored, stored as 0, 1 or 2 in
 * parameter 22), and shows that choice only when parameter 21 is nonzero. On load the page sets
 * tooltips, subscribes to changes of parameter 21 and selects the matching tab. The radio-button
 * handlers write into the cached parameter and mark the page dirty. ApplyChanges later pushes that
 * cached value through WriteInternalValueToParameter, and GetPendingChanges lists it for the
 * summary.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace SafeSpeedMonitorStartupWizard
{
	public partial class SafeSpeedMonitor_Reset_Settings_Page : WizardPage {
		private const int Param_SafetyMode = 21;

		private const int Param_ResetType = 22;

		public SafeSpeedMonitor_Reset_Settings_Page()
		{
			InitializeComponent();
		}

		public SafeSpeedMonitor_Reset_Settings_Page(TreeWizardForm parent) : this()
		{
			// The port number is captured once here and keys every cached-parameter lookup on this
			// page.
			portNumber = ((RADrvAPIForm)(SafeSpeedMonitorStartupWizard)parent).PortNumber;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private RADrvAPIForm ApiForm
		{
			get { return (RADrvAPIForm)Wizard; }
		}

		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no wizard to cast, so parameter access is skipped.
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

			// Each tooltip reads "[22 - name]", where name is the parameter's name from the cache.
			ApiForm.WizardToolTip.SetToolTip(ResetTypeGroupBox, "[" + Param_ResetType.ToString() + " - " + ApiForm.GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			ApiForm.WizardToolTip.SetToolTip(ResetTypeRadioButton_Automatic, "[" + Param_ResetType.ToString() + " - " + ApiForm.GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			ApiForm.WizardToolTip.SetToolTip(ResetTypeRadioButton_Manual, "[" + Param_ResetType.ToString() + " - " + ApiForm.GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			ApiForm.WizardToolTip.SetToolTip(ResetTypeRadioButton_ManualMonitored, "[" + Param_ResetType.ToString() + " - " + ApiForm.GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");

			// Subscribing keeps the visible tab in step when parameter 21 changes elsewhere; the
			// following call sets the initial tab from its current value.
			ApiForm.GetCachedParameter(portNumber, Param_SafetyMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventSafetyMode);
			int safetyModeValue = ApiForm.GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
			SetupTabControl(safetyModeValue);

			base.OnLoad(e);
		}


		public override WriteResult ApplyChanges()
		{
			// A page that was never loaded has nothing to write, so an empty result is returned.
			if (!WizardPageLoaded)
			{
				return new WriteResult();
			}

			// The base page writes first; on a major error the reset type is not written.
			WriteResult result = base.ApplyChanges();
			if (result.HasMajorErrors)
			{
				return result;
			}

			long resetTypeValue = Conversions.ToLong(ApiForm.GetCachedParameter(portNumber, Param_ResetType).InternalValue);
			result += ApiForm.WriteInternalValueToParameter(resetTypeValue, Param_ResetType);

			if (result.HasMajorErrors)
			{
				return result;
			}
			else
			{
				// Minor errors still leave the page dirty; only a fully clean write clears it.
				if (!result.HasAnyErrors)
				{
					Dirty = false;
				}
				return result;
			}
		}

		public override ArrayList GetPendingChanges()
		{
			ArrayList pendingChangesList = new ArrayList();
			pendingChangesList.AddRange(base.GetPendingChanges());

			// Add in our Pending changes.
			pendingChangesList.AddRange(ApiForm.GetPendingChangesForParameter(Param_ResetType, ApiForm.GetCachedParameter(portNumber, Param_ResetType).piEng.strEngValue));

			return pendingChangesList;
		}

		public override void OnPageShow()
		{
			base.OnPageShow();

			// Hide the tab headers.
			if (!DesignMode) {
                // A one-pixel item size hides the tab headers, so tabs change only through
                // SetupTabControl.
                PageTabs.ItemSize = new System.Drawing.Size(0, 1);
			}
		}

		private void ResetTypeRadioButton_Automatic_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wizard is null before the page is attached, when ApiForm could not be used. Only the
			// button being checked acts, not the one being cleared. Writing only on a real change
			// keeps a re-selection from marking the page dirty.
			if ((Wizard != null) & ResetTypeRadioButton_Automatic.Checked)
			{
				if (ApiForm.GetCachedParameter(portNumber, Param_ResetType).InternalValue != 0)
				{
					ApiForm.GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(0);
					Dirty = true;
				}
			}
		}

		private void ResetTypeRadioButton_Manual_CheckedChanged(object sender, System.EventArgs e)
		{
			if ((Wizard != null) & ResetTypeRadioButton_Manual.Checked)
			{
				if (ApiForm.GetCachedParameter(portNumber, Param_ResetType).InternalValue != 1)
				{
					ApiForm.GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(1);
					Dirty = true;
				}
			}
		}

		private void ResetTypeRadioButton_ManualMonitored_CheckedChanged(object sender, System.EventArgs e)
		{
			if ((Wizard != null) & ResetTypeRadioButton_ManualMonitored.Checked)
			{
				if (ApiForm.GetCachedParameter(portNumber, Param_ResetType).InternalValue != 2)
				{
					ApiForm.GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(2);
					Dirty = true;
				}
			}
		}

		private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
		{
			SetupTabControl(e.InternalValue);
		}

		private void SetupTabControl(int SafetyModeValue)
		{
			// Zero shows the disabled tab and leaves the radio buttons untouched.
			if (SafetyModeValue == 0)
			{
				PageTabs.SelectTab(DisabledTabControl);
			}
			else
			{
				PageTabs.SelectTab(EnabledTabControl);

				string s = Conversions.ToString(ApiForm.GetCachedParameter(portNumber, Param_ResetType).InternalValue);
				// Values are compared as strings, so 2 becomes "2" and checks the third button.
				// Any other value, such as 5, checks Automatic; if that button was not already
				// checked, its handler then writes 0 and marks the page dirty.
				if (Operators.CompareString(s, Conversions.ToString(0), false) == 0)
				{
					// Automatic
					ResetTypeRadioButton_Automatic.Checked = true;
				}
				else if (Operators.CompareString(s, Conversions.ToString(1), false) == 0)
				{
					// Manual
					ResetTypeRadioButton_Manual.Checked = true;
				}
				else if (Operators.CompareString(s, Conversions.ToString(2), false) == 0)
				{
					// Manual-Monitored
					ResetTypeRadioButton_ManualMonitored.Checked = true;
				}
				else
				{
					// Default to Automatic
					ResetTypeRadioButton_Automatic.Checked = true;
				}
			}
		}
	}
}
