/*
 * Drive page for DC motor data, where each designer-placed control is bound to a parameter on port
 * 0. OnLoad gives each label a tooltip built from the cached parameter name, fills a table from
 * field-current ratings to S14 switch numbers, and subscribes to changes of the rated field
 * current parameter. Those changes do two things: ParameterValueChangeEvent turns the value into a
 * switch message, which is shown beside the units label and later handed out by
 * GetCircuitBoardWiring. FieldBridgeCurrent_ValueChange caps the motor field entry at that
 * current. The flux mode and field regulation combos enable or disable the field-weakening inputs
 * through CheckFieldWeakenSelections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PFDCStartupWizard;
using PFDCStartupWizard.My.Resources;
using RADrvWizardControls;
using ZenmeTro;

namespace PFDCStartupWizard.PFDC_MotorData_Page
{
	public partial class PFDC_MotorData_Page  : PFDC_WizardPage
	{
        /// <summary>
        /// Holds the formatted S14 switch text for the current rating; an empty string means no
        /// setting was found, and GetCircuitBoardWiring then adds nothing.
        /// </summary>
        private string m_DipSwitchMessage = "";
        /// <summary>
        /// Keys are rating thresholds; each value lists the switch numbers that select that rating.
        /// </summary>
        private Dictionary<float, int[]> FldCurScale = new Dictionary<float, int[]>() ;

		public  PFDC_MotorData_Page()  : base() {
			//This call is required by the designer.
			InitializeComponent();
		}

        protected override void OnLoad(EventArgs e)
        {
            // Call the ancestor's event handler
            base.OnLoad(e);

            // When in design mode the parameter values may not be accessable and is not required.
            if (this.DesignMode)
            {
                return;
            }

            // Each tooltip reads "[P<number> - <name>]", for example "[P374 - " followed by the
            // cached name of parameter 374.
            int paramNum;
            // add a tooltip for each of the controls.
            paramNum = this.RatedFldCurComboBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(RatedFldCurLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.MotorFieldTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(MotorFieldLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.FluxModeComboBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(FluxModeLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.ArmatureTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(ArmatureLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.MotorSpeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(MotorSpeedLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.MotorVoltsTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(MotorVoltsLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.SpeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(SpeedLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.EconomyEnableComboBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(EconomyEnableLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.MinFldCurrPctTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(MinFldCurrPctLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.FldEconDelayTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(FldEconDelayLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.WeakenSpeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(WeakenSpeedLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");
            paramNum = this.FieldRegEnComboBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(FieldRegEnLabel, "[P" + paramNum.ToString() + " - " + Wizard.GetCachedParameter(0, paramNum).pi.strName + "]");

            // Keys are added in ascending order from 1 to 24.1; the lookup in
            // ParameterValueChangeEvent takes the first key it meets above the threshold.
            this.FldCurScale.Add(1, new int[] { 6 });
            this.FldCurScale.Add(2, new int[] { 5 });
            this.FldCurScale.Add(3, new int[] { 5, 6 });
            this.FldCurScale.Add(5, new int[] { 2 });
            this.FldCurScale.Add(10, new int[] { 1 });
            this.FldCurScale.Add(12.9f, new int[] { 1, 5, 6 });
            this.FldCurScale.Add(17.2f, new int[] { 2, 3, 5, 6 });
            this.FldCurScale.Add(20, new int[] { 1, 3, 6 });
            this.FldCurScale.Add(24.1f, new int[] { 1, 2, 3 });

            // setup events
            this.Wizard.GetCachedParameter(0, this.RatedFldCurComboBox.ParameterNumber).ParameterValueChangeEvent += new ParameterValueEventHandler(this.ParameterValueChangeEvent);

            // Both handlers are called once with null arguments so the switch message and the
            // motor field bounds reflect the value already cached at load.
            this.ParameterValueChangeEvent(null, null);
            this.Wizard.GetCachedParameter(this.RatedFldCurComboBox.ParameterID).ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(FieldBridgeCurrent_ValueChange);
            this.FieldBridgeCurrent_ValueChange(null, null);
        }


        /// <summary>
        /// Runs on each change of the rated field current parameter and once from OnLoad; it
        /// ignores its arguments.
        /// </summary>
        void FieldBridgeCurrent_ValueChange(Object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Update MotorFieldTextBox.
            // Set the minimum to the parameter's minimum and the maximum to the Field Bridge Current.
            this.MotorFieldTextBox.UserEngMinValue = Wizard.GetCachedParameter(this.MotorFieldTextBox.ParameterID).piEng.strEngMinValue;
            // The upper bound is the rated field current's cached value string, so the motor field
            // entry cannot exceed it.
            this.MotorFieldTextBox.UserEngMaxValue = Wizard.GetCachedParameter(this.RatedFldCurComboBox.ParameterID).Value;
            // Turned on here because the designer leaves it off with zero user bounds; the two
            // bounds set above only take effect once it is on.
            this.MotorFieldTextBox.OverrideParameterBounds = true;
            // set the inError flag which will then update the tool tip.
            this.MotorFieldTextBox.IsLegal();
        }

        /// <summary>
        /// Override the default write to all prameter method. The rated
        /// field current is written to the drive before the remaining
        /// parameters of the page are applied.
        /// </summary>
        /// <returns></returns>
        public override WriteResult ApplyChanges()
        {
            // The motor field box's upper bound is taken from this parameter's cached value.
            this.RatedFldCurComboBox.WriteToParameter();
            return base.ApplyChanges();
        }

        /// <summary>
        /// Turns the cached rated field current into a switch message and shows it on the units
        /// label; sender and e are not read.
        /// </summary>
        private void ParameterValueChangeEvent(Object sender, ParameterValueEventArgs e)
        {
            float flScaleRating = 0;
            float flRatedFldCur = -1;
            StringBuilder str;
            Boolean DipSwitchError = false;

            // float.TryParse uses the current culture; a value that does not parse suppresses any
            // message.
            if (!float.TryParse(Wizard.GetCachedParameter(0, this.RatedFldCurComboBox.ParameterNumber).Value, out flRatedFldCur))
            {
                DipSwitchError = true;
            }

            // find the appropriate scale
            if (DipSwitchError == false)
            {
                // Picks the first key greater than 97% of the rating. Example: 12 A gives a
                // threshold of 11.64, so 12.9 is chosen and the switches are 1, 5, 6; 10 A gives
                // 9.7, so 10 is chosen with switch 1; 25 A gives 24.25, no key is larger and no
                // message results.
                foreach (float scale in this.FldCurScale.Keys)
                {
                    // match up to 97% of the rating.
                    if (scale > (flRatedFldCur * .970))
                    {
                        flScaleRating = scale;
                        break;
                    }
                }
            }

            // get the dip switch settings for the rating
            if (flScaleRating > 0 && DipSwitchError == false)
            {
                str = new StringBuilder();
                for (int i = 0; i < this.FldCurScale[flScaleRating].Length; i++)
                {
                    str.Append(this.FldCurScale[flScaleRating][i].ToString());
                    if (i < this.FldCurScale[flScaleRating].Length - 1)
                    {
                        // Switch numbers are joined with the UI culture's list separator plus a
                        // space, for example "1, 5, 6" where the separator is a comma.
                        str.Append(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ");
                    }
                }
                // The resource format receives the switch block name, the joined switch list and a
                // newline as its three arguments.
                m_DipSwitchMessage = String.Format(My.Resources.PFDC_MotorData_Page2.S14_DIP_Switch_Settings, "S14", str.ToString(), Environment.NewLine);
            }

            // Also clears a message left over from an earlier value, so a rating above 24.1 or an
            // unparsable value leaves no stale switch text.
            if (DipSwitchError == true || flScaleRating == 0)
            {
                m_DipSwitchMessage = "";
            }
            // An empty message clears the indicator on the units label.
            Wizard.WizardInfoProvider.SetError(this.RatedFldCurUnitsLabel, m_DipSwitchMessage);


        }

        /// <summary>
        /// Hides the switch hint while the user edits; the next parameter value change shows it
        /// again.
        /// </summary>
        private void RatedFldCurComboBox_TextChanged(Object sender, EventArgs e)
        {
            // clear out the error when the text is changing.
            Wizard.WizardInfoProvider.SetError(this.RatedFldCurUnitsLabel, "");
        }

        /// <summary>
        /// Override the default version so different circuit board siwtches
        /// can be defined.
        /// </summary>
        /// <param name="Wirings"></param>
        public override void GetCircuitBoardWiring(ref Dictionary<PFDC_WizardPage.CircuitBoardChanges, string> Wirings)
        {
            // The entry is set only when a switch setting exists, so other pages' entries in the
            // dictionary stay as they are.
            if (this.m_DipSwitchMessage != "")
            {
                Wirings[PFDC_WizardPage.CircuitBoardChanges.RatedFldCurr] = m_DipSwitchMessage;
            }
        }


        private void CheckFieldWeakenSelections()
        {
            // Flux mode enum 1 enables the weaken speed and field regulation inputs and shows the
            // 90 percent hint on the motor volts box.
            if (this.FluxModeComboBox.SelectedEnum == 1)
            {
                WeakenSpeedTextBox.Enabled = true;
                FieldRegEnComboBox.Enabled = true;
                Wizard.WizardInfoProvider.SetError(MotorVoltsTextBox, PFDC_MotorData_Page2.SetFor90Percent);

                if (this.FluxModeComboBox.SelectedEnum != 1)
                {
                    string str;
                    this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, this.FluxModeComboBox.ParameterNumber, 1, out str);
                    Wizard.WizardInfoProvider.SetError(this.FluxModeComboBox, String.Format(PFDC_MotorData_Page2.SetForFieldWeaken, str));
                }
                else
                {
                    Wizard.WizardInfoProvider.SetError(this.FluxModeComboBox, "");
                }

                // When field regulation is not at enum 1, the message names the engineering text
                // that the drive gives for internal value 1 of that parameter.
                if (this.FieldRegEnComboBox.SelectedEnum != 1)
                {
                    string str;
                    this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, this.FieldRegEnComboBox.ParameterNumber, 1, out str);
                    Wizard.WizardInfoProvider.SetError(this.FieldRegEnComboBox, String.Format(PFDC_MotorData_Page2.SetForFieldWeaken, str));
                }
                else
                {
                    Wizard.WizardInfoProvider.SetError(this.FieldRegEnComboBox, "");
                }
            }
            else
            {
                // In any other flux mode the field-weakening inputs are disabled and all three
                // indicators are cleared.
                WeakenSpeedTextBox.Enabled = false;
                FieldRegEnComboBox.Enabled = false;
                Wizard.WizardInfoProvider.SetError(MotorVoltsTextBox, "");
                Wizard.WizardInfoProvider.SetError(this.FluxModeComboBox, "");
                Wizard.WizardInfoProvider.SetError(this.FieldRegEnComboBox, "");
            }
        }

        /// <summary>
        /// Wired in the designer to SelectedIndexChanged of both the flux mode and the field
        /// regulation combos.
        /// </summary>
        private void SelChange_FldWeaken(object sender, System.EventArgs e)
        {
            CheckFieldWeakenSelections();
        }
	}
}
