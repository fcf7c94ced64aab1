using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;

namespace PF525StartupWizard
{
	public partial class PF525_OptoOut_Page : WizardPage
	{
		/// <summary>
		/// The parent must be a RADrvAPIForm, or the cast throws.
		/// </summary>
		public PF525_OptoOut_Page(TreeWizardForm parent)
			: base()
		{

			//This call is required by the Windows Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			this.portNumber = ((RADrvAPIForm)parent).PortNumber;
			//Must do this manually because hiding an object does not trigger this event
			this.optoout1levelTextBox.PortNumber = this.portNumber;
			// All five controls must use the drive port taken from the parent, not the designer's
			// port 0.
			this.optoout1ComboBox.PortNumber = this.portNumber;
			this.optoout2ComboBox.PortNumber = this.portNumber;
			this.optoout2levelTextBox.PortNumber = this.portNumber;
			this.optooutLogicComboBox.PortNumber = this.portNumber;

		}

		protected override void OnLoad(System.EventArgs e)
		{

			// Skips the tooltip and cached parameter calls, which cast Wizard to RADrvAPIForm,
			// while the page is open in the designer.
			if (this.DesignMode) {
				base.OnLoad(e);
				return;
			}

			//Set tool tips
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.optooutLogicLabel, "[P75 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 75).pi.strName + "]");
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.optoout1Label, "[P69 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 69).pi.strName + "]");
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.optoout1levelLabel, "[P70 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 70).pi.strName + "]");
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.optoout2Label, "[P72 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 72).pi.strName + "]");
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.optoout2levelLabel, "[P73 - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 73).pi.strName + "]");

			// Marks the page as unchanged after load, so setting the tooltips and bounds does not
			// count as a user edit.
			this.Dirty = false;
			optoout1levelTextBox.OverrideParameterBounds = true;
			optoout2levelTextBox.OverrideParameterBounds = true;



			base.OnLoad(e);
		}

		public override void InitializePageParameters()
		{

			//This sets each output's level label, then it will enable / disable its level box
			//This is done here instead of in the constructor so that the parent's event for Port selected has attached.
			digout1ComboBox_SelectedIndexChanged(this, null);
			optoout2ComboBox_SelectedIndexChanged(this, null);
			base.InitializePageParameters();
		}

		/// <summary>
		/// Clamps the cached value first and only then sets the user bounds, so the stored value
		/// already lies inside the new range when the box starts validating against it. A value
		/// equal to a bound is left unchanged.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{

			//This function checks to see if the value in the cached parameter (or its displayed TextBox is greater than the max value or less than the min value
			//If so, it software corrects the cached parameter and the display to the new max or min
			//Finally, it sets the UserParameter Bounds to the new Max and Min

			if (myTextBox.ParameterNumber > 0) {

				//Test to see if the Max or Min values are out of bounds - if so software correct them, then change Max and Min
				if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax)) {

					//Out of range value capture test
					((RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF525_OptoOut_Page2.NewMaxChange, ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					//Software Correct to top value
					myTextBox.Text = newMax;
					((RADrvAPIForm)this.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);

				} else if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin)) {
					//Out of range value capture test
					((RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF525_OptoOut_Page2.NewMinChange, ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					//Software Correct to bottom value
					myTextBox.Text = newMin;
					((RADrvAPIForm)this.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}

				// These bounds only take effect because OnLoad turns on OverrideParameterBounds
				// for both level boxes.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		protected void digout1ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nMin = 0;
			int nMax = 0;
			string sEnum = optooutlevel1Label.Text;
			EnumValues(this.optoout1ComboBox.SelectedEnum, ref sEnum, ref nMin, ref nMax);
			optooutlevel1Label.Text = sEnum;
			// Empty unit text is the only signal that the chosen function has no level, so any
			// function listed in EnumValues keeps the level box enabled.
			if (optooutlevel1Label.Text == "") {
				this.optoout1levelTextBox.Enabled = false;
				this.optoout1levelLabel.Enabled = false;
			} else {
				this.optoout1levelTextBox.Enabled = true;
				this.optoout1levelLabel.Enabled = true;
				ParameterTextBox levelTextBox = optoout1levelTextBox;
				// Max comes before min here, matching the order of SetMinMax's parameters. For
				// Output Frequency (6) this passes "240" and "0".
				SetMinMax(ref levelTextBox, Conversions.ToString(nMax), Conversions.ToString(nMin));
				// The box is passed by ref and written back through the property, which runs its
				// setter.
				optoout1levelTextBox = levelTextBox;
			}
		}
		private void optoout2ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nMin = 0;
			int nMax = 0;
			string sEnum = optooutlevel2Label.Text;
			EnumValues(this.optoout2ComboBox.SelectedEnum, ref sEnum, ref nMin, ref nMax);
			optooutlevel2Label.Text = sEnum;
			if (optooutlevel2Label.Text == "") {
				this.optoout2levelTextBox.Enabled = false;
				this.optoout2levelLabel.Enabled = false;
			} else {
				this.optoout2levelTextBox.Enabled = true;
				this.optoout2levelLabel.Enabled = true;
				ParameterTextBox levelTextBox = optoout2levelTextBox;
				SetMinMax(ref levelTextBox, Conversions.ToString(nMax), Conversions.ToString(nMin));
				optoout2levelTextBox = levelTextBox;
			}
		}

		/// <summary>
		/// Maps an output function value to its level unit and integer range. The values are whole
		/// engineering units, for example 0 to 240 for Output Frequency.
		/// </summary>
		protected void EnumValues(int enumval, ref string sEnum, ref int nMinValue, ref int nMaxValue)
		{

			string Hz = My.Resources.PF525_OptoOut_Page2.Hz;
			string Percent = My.Resources.PF525_OptoOut_Page2.Percent;
			string Volts = My.Resources.PF525_OptoOut_Page2.Volts;
			string CurrentPercent = My.Resources.PF525_OptoOut_Page2.Percent;
			string Sec = My.Resources.PF525_OptoOut_Page2.Sec;
			string Degrees = My.Resources.PF525_OptoOut_Page2.Degrees;
			// The unit is a single space, not empty, so this function still enables the level box,
			// with range 0 to 1.
			string Time = " ";
			string PulseHz = My.Resources.PF525_OptoOut_Page2.Hz;

			if ((enumval == 6)) {
				// Output Frequency
				sEnum = Hz;
				nMinValue = 0;
				nMaxValue = 240;

			} else if ((enumval == 7)) {
				// Output Current
				sEnum = Percent;
				nMinValue = 0;
				nMaxValue = 180;

			} else if ((enumval == 8)) {
				// Output Voltage
				sEnum = Volts;
				nMinValue = 0;
				nMaxValue = 815;

			} else if ((enumval == 10)) {
				// Currnt lmt motoring
				sEnum = CurrentPercent;
				nMinValue = 0;
				nMaxValue = 100;

			} else if ((enumval == 16)) {
				// Timer 1
				sEnum = Sec;
				nMinValue = 0;
				nMaxValue = 9999;

			} else if ((enumval == 18)) {
				// Home Angle
				sEnum = Degrees;
				nMinValue = 1;
				nMaxValue = 180;

			} else if ((enumval == 20)) {
				// 6 Time analog to digitl
				sEnum = Time;
				nMinValue = 0;
				nMaxValue = 1;

			} else if ((enumval == 23)) {
				// 48 Pulse train input scaled to Hz
				sEnum = PulseHz;
				nMinValue = 0;
				nMaxValue = 400;

			} else {
				// Functions not listed here blank the unit text, which makes the caller disable
				// the level box and skip clamping.
				sEnum = "";
				nMinValue = 0;
				nMaxValue = 0;
			}
		}
	}
}
