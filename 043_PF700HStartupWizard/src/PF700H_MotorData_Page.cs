/*
 * Shows the page's motor data fields and keeps their engineering limits and power units in step
 * with the drive. On load the parameter-bound units combo box is hidden and a plain combo box is
 * shown instead, and its index is copied into the hidden one. That copy drives
 * ChangeUnitsMotorPower through the hidden box's handler. ModifyMinMax runs at load and on every
 * legality check; SetMinMax clamps each cached value into the new range and posts a message, which
 * the FLA and volts boxes clear on their next text change.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF700HStartupWizard
{
	public partial class PF700H_MotorData_Page
	{
        protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);		
			
			if (!this.DesignMode)
			{
                this.motorpolesTextBox.Visible = true;
                this.powerunitsComboBox.Visible = false;
                this.powerunitsComboBox2.Visible = true;
                // Cached units values 0 and 2 both map to index 0; every other value maps to index
                // 1. Setting the index fires powerunitsComboBox2_SelectedIndexChanged, which
                // copies it into the hidden combo box.
                if (((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, powerunitsComboBox.ParameterNumber).InternalValue == 0 || ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, powerunitsComboBox.ParameterNumber).InternalValue == 2)
                {
                    this.powerunitsComboBox2.SelectedIndex = 0;
                }
                else
                {
                    this.powerunitsComboBox2.SelectedIndex = 1;
                }
                // The bound overrides are turned on before ModifyMinMax runs; offline,
                // ModifyMinMax turns them off again for volts or FLA when their limit cannot be
                // parsed.
                this.motornprpmTextBox.OverrideParameterBounds = true;
                this.motornppowerTextBox.OverrideParameterBounds = true;
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.powerunitsLabel,"[P46 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 46).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motornppowerLabel, "[P45 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 45).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motornpflaLabel, "[P42 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 42).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motornpvoltsLabel, "[P41 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 41).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motornphertzLabel, "[P43 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 43).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motornprpmLabel, "[P44 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 44).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.motorpolesLabel, "[P49 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 49).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.powerunitsComboBox, string.Format(My.Resources.PF700H_MotorData_Page2.Param46Tooltip, System.Environment.NewLine));
				// Dirty is cleared after the combo box selection above has been routed into the
				// hidden parameter combo box.
				this.Dirty = false;
                this.motornpflaTextBox.OverrideParameterBounds = true;
                this.motornpvoltsTextBox.OverrideParameterBounds = true;
                ModifyMinMax();
			}
		}
		
        public override bool IsPageLegal()
        {
            // Limits are recomputed before the base check, so the base check sees the clamped
            // values and the current bounds.
            ModifyMinMax();
            return base.IsPageLegal();
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            // Runs after the base initialization so the unit label follows the hidden combo box's
            // current index.
            ChangeUnitsMotorPower();
        }

        private void powerunitsComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The two boxes are assumed to list their choices in the same order, because only the
            // index is copied.
            this.powerunitsComboBox.SelectedIndex = this.powerunitsComboBox2.SelectedIndex;
        }

        /// <summary>
        /// The box comes in by ref because callers pass a local copy of a property, and a property
        /// cannot be passed by ref. Nothing happens for a parameter number of 0 or below. A value
        /// above newMax is checked first, so newMin is only tested when newMax was not exceeded.
        /// </summary>
        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                // The cached engineering string and both limits are parsed with the current
                // culture. For example, a cached value of 30.0 against newMax 24 sets the text and
                // the cache to 24 and posts the NewMaxChange message.
                if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF700H_MotorData_Page2.NewMaxChange, ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF700H_MotorData_Page2.NewMinChange, ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The bounds are stored even when the value was already in range.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        protected void ModifyMinMax()
        {
            bool IsOnline;
            DeviceAccessObj.IsDeviceOnline(out IsOnline);
            if (IsOnline)
            {
                ParameterTextBox tempFLA = this.motornpflaTextBox;
                // Online, the FLA upper limit is cached parameter 28 doubled, through
                // MultInternaltoEng. The volts upper limit is the engineering string of cached
                // parameter 27.
                SetMinMax(ref tempFLA, MultInternaltoEng(28, 2), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                // Assigning back runs the property setter, which detaches and reattaches
                // UnsetInfoDueToTextChanged, so the handler stays attached exactly once.
                this.motornpflaTextBox = tempFLA;
                ParameterTextBox tempVolts = this.motornpvoltsTextBox;
                SetMinMax(ref tempVolts, ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 27).piEng.strEngValue, "0");
                this.motornpvoltsTextBox = tempVolts;
            }
            else
            {
                string deviceStr = "";
                this.DeviceAccessObj.GetDeviceConfigurationText(portNumber, out deviceStr);
                string strVolts = "0";
                string strAmps = "0";
                // A V at index 0 counts as missing, because IndexOf must be greater than 0. For
                // "480V 12A", strVolts becomes "480".
                if (deviceStr.IndexOf("V") > 0)
                {
                    strVolts = deviceStr.Substring(0, deviceStr.IndexOf("V"));
                    if (Microsoft.VisualBasic.Information.IsNumeric(strVolts))
                    {
                        ParameterTextBox tempVolts = this.motornpvoltsTextBox;
                        SetMinMax(ref tempVolts, strVolts, "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                        this.motornpvoltsTextBox = tempVolts;
                    }
                    else
                        this.motornpvoltsTextBox.OverrideParameterBounds = false;
                }
                else
                    this.motornpvoltsTextBox.OverrideParameterBounds = false;
                if (deviceStr.IndexOf("A") > 0)
                {
                    if (deviceStr.IndexOf("V") > 0)
                    {
                        // For "480V 12A", the string starts at the V: "V 12A". The loop then
                        // strips the leading non-numeric characters, leaving "12A".
                        strAmps = deviceStr.Substring(deviceStr.IndexOf("V"));
                    }
                    else
                    {
                        strAmps = deviceStr;
                    }
                    while (!Microsoft.VisualBasic.Information.IsNumeric(strAmps.Substring(0, 1)))
                    {
                        strAmps = strAmps.Substring(1);
                        // Stops once every character has been stripped.
                        if (strAmps.Length <= 0)
                            break;
                    }
                    if (strAmps.IndexOf("A") > 0)
                    {
                        strAmps = strAmps.Substring(0, strAmps.IndexOf("A"));
                        if (Microsoft.VisualBasic.Information.IsNumeric(strAmps))
                        {
                            ParameterTextBox tempFLA = this.motornpflaTextBox;
                            SetMinMax(ref tempFLA, (Convert.ToDouble(strAmps) * 2).ToString(), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                            this.motornpflaTextBox = tempFLA;
                        }
                        else
                            this.motornpflaTextBox.OverrideParameterBounds = false;
                    }
                    else
                        this.motornpflaTextBox.OverrideParameterBounds = false;
                }
                else
                    this.motornpflaTextBox.OverrideParameterBounds = false;
            }
            ParameterTextBox tempRPM = this.motornprpmTextBox;
            SetMinMax(ref tempRPM, "19200" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "60" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
            this.motornprpmTextBox = tempRPM;
            ParameterTextBox tempPower = this.motornppowerTextBox;
            SetMinMax(ref tempPower, "5000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
            this.motornppowerTextBox = tempPower;
        }

        /// <summary>
        /// The sender is whichever FLA or volts box raised TextChanged. An empty message clears the
        /// error set by SetMinMax.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            ((RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError((Control)sender, "");
        }

        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            string displayValue = "";
            // The raw internal value is scaled and rounded, for example 50 × 2 gives 100. The
            // checked cast throws an OverflowException if the product falls outside the int range.
            // The device then converts the scaled value into its engineering string.
            int tempValue = checked((int)Math.Round(((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
            DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, tempValue, out displayValue);
            return displayValue;
        }
        
        protected void powerunitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ChangeUnitsMotorPower();
        }

        public void ChangeUnitsMotorPower()
        {
            // Index 0 shows the Hp label; every other index, including -1 when nothing is
            // selected, shows kW.
            if (this.powerunitsComboBox.SelectedIndex == 0)
            {
                this.motornppowerLabel2.Text = My.Resources.PF700H_MotorData_Page2.Hp;
            }
            else
            {
                this.motornppowerLabel2.Text = My.Resources.PF700H_MotorData_Page2.kW;
            }
        }
	}	
}
