/*
 * Binds the wizard's cached drive parameters to the feedback-mode page: a feedback-mode parameter,
 * two voltage-monitoring parameters, and the encoder 2 polarity and resolution controls. Handlers
 * for the check box, radio buttons and combo boxes write changed values into the cache and set
 * Dirty. Cached values are turned back into control state by SetupFeedbackMode and
 * SetFeedbackVoltageMonitoring. OnLoad runs both of these and subscribes to the mode parameter's
 * change event, so later changes to the cache also redraw the encoder 2 controls. ApplyChanges
 * writes the base page's parameters first, then mode and both voltage settings in a fixed order.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;

namespace MSR57SafetyStartupWizard
{
    public partial class MSR57_Feedback_Mode_Page : WizardPage
	{
		/// <summary>
		/// Does nothing beyond the base call in the designer, because there is no wizard or cached
		/// parameter to read there.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (this.DesignMode)
			{
				base.OnLoad(e);
				return;
			}
			// These five tooltips all show the feedback-mode parameter number and its cached name,
			// because the group box, the check box and the three radio buttons all edit that one
			// parameter.
			Wizard.WizardToolTip.SetToolTip(FeedbackModeGroupBox, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(EnableEncoder2, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_1, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_2, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_3, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).pi.strName + "]");

			// After this subscription, any change to the cached mode value reaches
			// ChangeEventFeedbackMode and so SetupFeedbackMode, keeping the check box, panel and
			// radio buttons in step with the cache.
			Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventFeedbackMode);

			// Initial control state comes from the cached mode value. A value outside 0 to 3 is
			// reset to 0 inside SetupFeedbackMode, and the page is marked dirty.
			int FeedbackModeValue = Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue;
			SetupFeedbackMode(FeedbackModeValue);

			// P32 -Feedback Voltage Monitoring 
			SetFeedbackVoltageMonitoring();
			
			base.OnLoad(e);
		}

		public MSR57_Feedback_Mode_Page()
		{
			// Each designer property setter attaches its control's event handler, so the handlers
			// below are live as soon as this returns.
			InitializeComponent();
		}

		public override WriteResult ApplyChanges()
		{
			WriteResult result;
			// A page that was never loaded has edited nothing, so an empty result is returned and
			// nothing is written.
			if (!WizardPageLoaded)
				result = new WriteResult();
			else
			{
				// SetupFeedbackMode and SetFeedback2Resolution may have disabled these two panels.
				// GetPendingChanges lists their parameters separately only while they are
				// disabled. Both are switched on before the base write, and SetupFeedbackMode
				// below sets them again from the mode.
				FeedbackPolarity2ParameterDescUnits.Enabled = true;
				FeedbackResolution2ParameterDescUnits.Enabled = true;
				// Writes run as a chain: base controls, then feedback mode, then voltage
				// monitoring 1, then 2. Each result is added to the running result, and the chain
				// stops at the first result with major errors. A failure at the mode step
				// therefore leaves both voltage parameters unwritten.
				WriteResult writeResult = base.ApplyChanges();
				if (writeResult.HasMajorErrors)
					result = writeResult;
				else
				{
					// The cached internal value goes to a string and then to a long because that
					// is the type WriteInternalValueToParameter takes here.
					string feedbackMode = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue);
					writeResult = writeResult + Wizard.WriteInternalValueToParameter(Conversions.ToLong(feedbackMode), Param_FeedbackMode);
					if (writeResult.HasMajorErrors)
						result = writeResult;
					else
					{
						string voltageMonitoring1 = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue);
						writeResult = writeResult + Wizard.WriteInternalValueToParameter(Conversions.ToLong(voltageMonitoring1), Param_1_FeedbackVoltageMonitoring);
						if (writeResult.HasMajorErrors)
							result = writeResult;
						else
						{
							string voltageMonitoring2 = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue);
							writeResult = writeResult + Wizard.WriteInternalValueToParameter(Conversions.ToLong(voltageMonitoring2), Param_2_FeedbackVoltageMonitoring);
							if (writeResult.HasMajorErrors)
								result = writeResult;
							else
							{
								// Dirty is cleared only when the combined result has no errors of
								// any level. A write with minor errors keeps the page dirty.
								if (!writeResult.HasAnyErrors)
									Dirty = false;
								// Re-running the mode setup after the write puts back the enabled
								// state of the encoder 2 panels that was overridden above.
								int FeedbackModeValue = Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue;
								SetupFeedbackMode(FeedbackModeValue);
								result = writeResult;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Collects the base page's pending changes and adds feedback mode and both
		/// voltage-monitoring parameters, using their engineering-value strings.
		/// </summary>
		public override ArrayList GetPendingChanges()
		{
			ArrayList ret = new ArrayList();
			ret.AddRange(base.GetPendingChanges());
			ret.AddRange(Wizard.GetPendingChangesForParameter(Param_FeedbackMode, Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).piEng.strEngValue));
			ret.AddRange(Wizard.GetPendingChangesForParameter(Param_1_FeedbackVoltageMonitoring, Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).piEng.strEngValue));
			ret.AddRange(Wizard.GetPendingChangesForParameter(Param_2_FeedbackVoltageMonitoring, Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).piEng.strEngValue));

			// Encoder 2 polarity and resolution are added here only while their panels are
			// disabled. This pairs with ApplyChanges, which enables both panels before calling the
			// base write.
			if (!this.FeedbackPolarity2ParameterDescUnits.Enabled)
				ret.AddRange(Wizard.GetPendingChangesForParameter((int)this.FeedbackPolarity2ParameterDescUnits.ParameterID.Number, Wizard.GetCachedParameter(this.portNumber, this.FeedbackPolarity2ParameterDescUnits.ParameterID.Number).piEng.strEngValue));

			if (!this.FeedbackResolution2ParameterDescUnits.Enabled)
				ret.AddRange(Wizard.GetPendingChangesForParameter((int)this.FeedbackResolution2ParameterDescUnits.ParameterID.Number, Wizard.GetCachedParameter(this.portNumber, this.FeedbackResolution2ParameterDescUnits.ParameterID.Number).piEng.strEngValue));


			return ret;
		}

		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
		}

		#region Encoder2
		/// <summary>
		/// With encoder 2 enabled, its resolution is limited to the range 1 up to encoder 1's
		/// cached resolution. For example, an encoder 1 value of 1024 gives encoder 2 a range of 1
		/// to 1024. With encoder 2 disabled, the bounds override is dropped and the text is forced
		/// to 0.
		/// </summary>
		private void SetFeedback2Resolution()
		{
			if (EnableEncoder2.Checked)
			{
				FeedbackResolution2ParameterDescUnits.Enabled = true;
				FeedbackResolution2ParameterTextBox.OverrideParameterBounds = true;
				FeedbackResolution2ParameterTextBox.UserEngMinValue = "1";
				FeedbackResolution2ParameterTextBox.UserEngMaxValue = Wizard.GetCachedParameter(this.portNumber, FeedbackResolutionParameterTextBox.ParameterNumber).piEng.strEngValue;
				// A stored 0 falls below the new minimum of 1, so it is raised to 1 when encoder 2
				// is switched on.
				if (Operators.CompareString(FeedbackResolution2ParameterTextBox.Text, "0", false) == 0)
				{
					FeedbackResolution2ParameterTextBox.Text = "1";
				}
			}
			else
			{
				FeedbackResolution2ParameterTextBox.OverrideParameterBounds = false;
				FeedbackResolution2ParameterDescUnits.Enabled = false;
				FeedbackResolution2ParameterTextBox.Text = "0";
			}
			Refresh();
		}
		#endregion

		#region Encoder 1
		private void FeedbackModeRadioButton_1_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// The Wizard check skips work when no wizard is attached. Only the button that becomes
			// checked acts, so the button being unchecked at the same moment writes nothing.
			if (Wizard != null && FeedbackModeRadioButton_1.Checked)
			{
				// The cache is written, and the page marked dirty, only when the value actually
				// differs. Re-checking the current mode is then a no-op.
				if (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue != 1)
				{
					Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(1);
					Dirty = true;
				}
			}
		}

		private void FeedbackModeRadioButton_2_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (Wizard != null && FeedbackModeRadioButton_2.Checked)
			{
				if (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue != 2)
				{
					Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(2);
					Dirty = true;
				}
			}
		}

		private void FeedbackModeRadioButton_3_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (Wizard != null && FeedbackModeRadioButton_3.Checked)
			{
				if (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue != 3)
				{
					Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(3);
					Dirty = true;
				}
			}
		}

		/// <summary>
		/// Internal value 0 of the encoder 2 units parameter labels the resolution as pulses per
		/// revolution. Any other value labels it as pulses per millimetre. The handler below does
		/// the same for encoder 1.
		/// </summary>
		private void FeedbackUnits2ParameterComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (Wizard.GetCachedParameter(this.portNumber, FeedbackUnits2ParameterComboBox.ParameterNumber).InternalValue == 0)
				FeedbackResolution2ParameterDescUnits.Units = "pulses/rev";
			else
				FeedbackResolution2ParameterDescUnits.Units = "pulses/mm";
		}

		private void FeedbackUnitsParameterComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (Wizard.GetCachedParameter(this.portNumber, FeedbackUnitsParameterComboBox.ParameterNumber).InternalValue == 0)
				FeedbackResolutionParameterDescUnits.Units = "pulses/rev";
			else
				FeedbackResolutionParameterDescUnits.Units = "pulses/mm";
		}

		/// <summary>
		/// The designer attaches this handler to LostFocus, not TextChanged. Leaving the encoder 1
		/// resolution box therefore recomputes encoder 2's upper bound from the cached encoder 1
		/// value.
		/// </summary>
		private void FeedbackResolutionParameterTextBox_TextChanged(System.Object sender, System.EventArgs e)
		{
			SetFeedback2Resolution();
		}

		private void ChangeEventFeedbackMode(object sender, ParameterValueEventArgs e)
		{
			SetupFeedbackMode(e.InternalValue);
		}

		/// <summary>
		/// Maps a mode value to control state. Mode 0 hides encoder 2. Modes 1 to 3 show it and
		/// check the matching radio button. Setting these Checked properties fires the check box
		/// and radio handlers, and those write to the cache only when the value differs.
		/// </summary>
		private void SetupFeedbackMode(int FeedbackModeValue)
		{
			switch (FeedbackModeValue)
			{
				case 0:
					// If the check box was ticked, unticking it runs
					// EnableEncoder2_CheckedChanged. That handler also resets encoder 2 polarity's
					// SelectedEnum to 0.
					EnableEncoder2.Checked = false;
					Encoder2Panel.Visible = false;
					FeedbackModeRadioButton_1.Checked = false;
					FeedbackModeRadioButton_2.Checked = false;
					FeedbackModeRadioButton_3.Checked = false;
					FeedbackPolarity2ParameterDescUnits.Enabled = false;
					break;
				case 1:
					EnableEncoder2.Checked = true;
					Encoder2Panel.Visible = true;
					FeedbackModeRadioButton_1.Checked = true;
					FeedbackPolarity2ParameterDescUnits.Enabled = true;
					break;
				case 2:
					EnableEncoder2.Checked = true;
					Encoder2Panel.Visible = true;
					FeedbackModeRadioButton_2.Checked = true;
					FeedbackPolarity2ParameterDescUnits.Enabled = true;
					break;
				case 3:
					EnableEncoder2.Checked = true;
					Encoder2Panel.Visible = true;
					FeedbackModeRadioButton_3.Checked = true;
					FeedbackPolarity2ParameterDescUnits.Enabled = true;
					break;
				default:
					// Any value other than 0 to 3 is treated as mode 0. A nonzero cached value is
					// overwritten with 0 and flagged dirty so it gets written on apply.
					if (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue != 0)
					{
						Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(0);
						Dirty = true;
					}

					EnableEncoder2.Checked = false;
					Encoder2Panel.Visible = false;
					FeedbackModeRadioButton_1.Checked = false;
					FeedbackModeRadioButton_2.Checked = false;
					FeedbackModeRadioButton_3.Checked = false;
					FeedbackPolarity2ParameterDescUnits.Enabled = false;
					break;
			}

			// Runs last so that the resolution panel's enabled state and bounds follow the check
			// box state just set above.
			SetFeedback2Resolution();
		}
		#endregion

		#region Encoder 2
		/// <summary>
		/// Ticking the box shows the panel and selects the radio button for the cached mode. A
		/// cached mode of 0 or anything else becomes 1. Unticking hides the panel, clears the radio
		/// buttons and writes mode 0 if needed.
		/// </summary>
		private void EnableEncoder2_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (EnableEncoder2.Checked)
			{
				Encoder2Panel.Visible = true;

				switch (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue)
				{
					case 1:
						FeedbackModeRadioButton_1.Checked = true;
						break;
					case 2:
						FeedbackModeRadioButton_2.Checked = true;
						break;
					case 3:
						FeedbackModeRadioButton_3.Checked = true;
						break;
					default:
						// The cache is set to 1 before radio button 1 is checked. Its handler then
						// finds the value already 1 and does not write it again. Dirty is set here
						// instead.
						Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(1);
						FeedbackModeRadioButton_1.Checked = true;
						Dirty = true;
						break;
				}
			}
			else
			{
				Encoder2Panel.Visible = false;
				FeedbackModeRadioButton_1.Checked = false;
				FeedbackModeRadioButton_2.Checked = false;
				FeedbackModeRadioButton_3.Checked = false;

				if (Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).InternalValue != 0)
				{
					Wizard.GetCachedParameter(this.portNumber, Param_FeedbackMode).SetInternalValue(0);
					Dirty = true;
				}

				// Turning encoder 2 off also resets its polarity selection to enum 0.
				FeedbackPolarity2ParameterComboBox.SelectedEnum = 0;
			}
		}
		#endregion

		#region P32 - Feedback Voltage Monitoring
		// Changes user selection to internal values
		private void FeedbackVoltageMonComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Wizard != null)
			{
                // The selected item text maps directly to an internal value: "0V" to 0, "5V" to 5,
                // "9V" to 9, "12V" to 12, "14V" to 14. Anything else, including no selection, is
                // treated as 0. The cache is written only when the value changes.
                object oSelectedItem = FeedbackVoltageMonComboBox.SelectedItem;
                if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "0V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 0)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "5V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 5)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(5);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "9V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 9)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(9);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "12V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 12)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(12);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "14V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 14)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(14);
                        Dirty = true;
                    }
                }
                else if (Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 0)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                }
			}
		}

		// Changes user selection to internal values
		private void FeedbackVoltageMon2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Wizard != null)
			{
                // Same mapping as the first voltage combo box, applied to the second
                // voltage-monitoring parameter.
                object oSelectedItem = FeedbackVoltageMon2ComboBox.SelectedItem;
                if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "0V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 0)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "5V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 5)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(5);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "9V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 9)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(9);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "12V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 12)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(12);
                        Dirty = true;
                    }
                }
                else if (Operators.ConditionalCompareObjectEqual(oSelectedItem, "14V", false))
                {
                    if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 14)
                    {
                        Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(14);
                        Dirty = true;
                    }
                }
                else if (Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 0)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                }
			}
		}

		/// <summary>
		/// Works in the reverse direction: selects the combo box item matching each cached
		/// engineering string, for example "12" selects "12V". Assigning SelectedItem fires the
		/// SelectedIndexChanged handlers above, which write only when the value differs.
		/// </summary>
		private void SetFeedbackVoltageMonitoring()
		{
            string sFeedbackVoltageMonitoring = Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).piEng.strEngValue;
            switch (sFeedbackVoltageMonitoring)
            {
                case "0":
                    FeedbackVoltageMonComboBox.SelectedItem = "0V";
                    break;
                case "5":
                    FeedbackVoltageMonComboBox.SelectedItem = "5V";
                    break;
                case "9":
                    FeedbackVoltageMonComboBox.SelectedItem = "9V";
                    break;
                case "12":
                    FeedbackVoltageMonComboBox.SelectedItem = "12V";
                    break;
                case "14":
                    FeedbackVoltageMonComboBox.SelectedItem = "14V";
                    break;
                // An unrecognised cached value shows as 0V. It is also reset to internal 0 and
                // flagged dirty, so the corrected value is written on apply.
                default:
                    FeedbackVoltageMonComboBox.SelectedItem = "0V";
                    Wizard.GetCachedParameter(this.portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                    break;
            }

            string sFeedbackVoltageMonitoring2 = Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).piEng.strEngValue;
            switch (sFeedbackVoltageMonitoring2)
            {
                case "0":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "0V";
                    break;
                case "5":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "5V";
                    break;
                case "9":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "9V";
                    break;
                case "12":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "12V";
                    break;
                case "14":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "14V";
                    break;
                // Same fallback for the second voltage-monitoring parameter: an unrecognised value
                // is shown as 0V, reset to 0 and marked dirty.
                default:
                    FeedbackVoltageMon2ComboBox.SelectedItem = "0V";
                    Wizard.GetCachedParameter(this.portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                    break;
            }

            Refresh();
		}


		#endregion	
	}
}
