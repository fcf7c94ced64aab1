/*
 * Binds the minimum and maximum frequency, acceleration and deceleration time, S-curve and
 * reverse-disable drive parameters (34, 35, 39, 40, 83, 95) to one wizard page for a port. Two
 * plain text boxes show the "actual" ramp times computed from each entered time and the S-curve
 * percentage, and editing them back-calculates the entered time. The shared Modify flag keeps each
 * time pair from updating itself in a loop. Parameter 95 is written inverted from the reverse
 * check box. The minimum-frequency box is kept within 0 to the current maximum frequency on load,
 * on legality checks and whenever the maximum changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using RADrvWizardControls;
using ZenmeTro;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Globalization;

namespace PF4StartupWizard
{
	public partial class PF4_RampRates_Page : WizardPage
	{

		public PF4_RampRates_Page() : base()
		{
			// Set before InitializeComponent so the time-sync handlers are active from the first
			// text change.
			Modify = true;

			//This call is required by the Windows Form Designer.
			InitializeComponent();


		}

		/// <summary>
		/// The parent must be a PF4StartupWizard or the cast throws; the two computed time boxes
		/// are plain TextBoxes and take no port.
		/// </summary>
		public PF4_RampRates_Page(RADrvWizardControls.TreeWizardForm parent) : this()
		{

			//Set the portNumber of all fields that exist on this page
			portNumber = ((PF4StartupWizard)parent).m_Port;
			scurveTextBox.PortNumber = portNumber;
			deceltime1TextBox.PortNumber = portNumber;
			acceltime1TextBox.PortNumber = portNumber;
			minfreqTextBox.PortNumber = portNumber;
			maxfreqTextBox.PortNumber = portNumber;
		}

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// The component container is released only on an explicit Dispose call, not from a
			// finalizer.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no wizard or device cache to query, so only base loading
			// runs.
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

			//Set any tool tips if not set by the designer
			Wizard.WizardToolTip.SetToolTip(maxfreqLabel, "[P35 - " + Wizard.GetCachedParameter(portNumber, 35).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(minfreqLabel, "[P34 - " + Wizard.GetCachedParameter(portNumber, 34).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(acceltime1Label, "[P39 - " + Wizard.GetCachedParameter(portNumber, 39).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(acceltime2Label, My.Resources.PF4_RampRates_Page2.ActualAccelTime);
			Wizard.WizardToolTip.SetToolTip(deceltime1Label, "[P40 - " + Wizard.GetCachedParameter(portNumber, 40).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(deceltime2Label, My.Resources.PF4_RampRates_Page2.ActualDecelTime);
			Wizard.WizardToolTip.SetToolTip(scurveLabel, "[P83 - " + Wizard.GetCachedParameter(portNumber, 83).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(revoperationCheckBox, "[P95 - " + Wizard.GetCachedParameter(portNumber, 95).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(acceltime2TextBox, string.Format(My.Resources.PF4_RampRates_Page2.LegalValues, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            Wizard.WizardToolTip.SetToolTip(deceltime2TextBox, string.Format(My.Resources.PF4_RampRates_Page2.LegalValues, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
			
			// Tooltip setup must not leave the page marked as edited.
			Dirty = false;
			Wizard.RefreshAndGetCachedParameter(portNumber, 95);

			// With bounds overridden, the minimum box's limits come from UserEngMinValue and
			// UserEngMaxValue, which ModifyMinMax sets next.
			minfreqTextBox.OverrideParameterBounds = true;
			ModifyMinMax();

			base.OnLoad(e);
		}

		public override bool IsPageLegal()
		{
			if (!WizardPageLoaded)
				return false;

			bool legal = true;

			// Re-bounding runs first so base validation sees the minimum limited by the latest
			// maximum frequency.
			ModifyMinMax();
			legal = base.IsPageLegal();
			// P95 is checked with the inverted box state: checked gives 0, unchecked gives 1.
			if (!Wizard.IsParameterInternalValueLegal(((!revoperationCheckBox.Checked) ? 1:0), 95, portNumber))
				legal = false;

			return legal;

		} // IsPageLegal

		public override WriteResult ApplyChanges()
		{
			if (!WizardPageLoaded)
				return new WriteResult();
			
			WriteResult result = base.ApplyChanges();
			// On major errors P95 is left unwritten and the base result is returned as is.
			if (result.HasMajorErrors)
				return result;

			result += Wizard.WriteInternalValueToParameter((((!revoperationCheckBox.Checked) ? 1 : 0)), 95, portNumber);

			return result;
		} // ApplyChanges

        public override ArrayList GetPendingChanges()
		{
			ArrayList changeString = new ArrayList();
			changeString.AddRange(base.GetPendingChanges());


			// The same inverted value is turned into its enum text so the summary shows the
			// setting's name, not 0 or 1.
			int enumVal = ((!revoperationCheckBox.Checked) ? 1 : 0);
			string enumText;
			DeviceAccessObj.GetEnumText(portNumber, 95, enumVal, out enumText);
            changeString.AddRange(Wizard.GetPendingChangesForParameter(95, enumText, portNumber));

			return changeString;
		} // GetPendingChanges

		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
		

			// Only a stored 1 leaves the box unchecked; any other value checks it.
			if (Wizard.GetCachedParameter(portNumber, 95).InternalValue == 1)
				revoperationCheckBox.Checked = false;
			else
				revoperationCheckBox.Checked = true;

			//Call these events to initialize the Calculated Values
			acceltime1TextBox_TextChanged(this, null);
			// Passing null event args is harmless because neither handler reads them.
			deceltime1TextBox_TextChanged(this, null);

		} // InitializePageParameters

		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0) {
				if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax)) {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF4_RampRates_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				} else if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin)) {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF4_RampRates_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}

				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		public virtual void ModifyMinMax()
		{
			// Copied to a local because a property cannot be passed by ref, then stored back.
			ParameterTextBox p = minfreqTextBox;
			// Range is 0 up to the cached P35 value.
			SetMinMax(ref p, Wizard.GetCachedParameter(portNumber, 35).piEng.strEngValue, "0");
			minfreqTextBox = p;

		}

		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			// Clears the clamp message once the user edits the minimum box.
			Wizard.WizardInfoProvider.SetError((System.Windows.Forms.Control)sender, "");
		} // UnsetInfoDueToTextChanged

		public virtual void scurveTextBox_TextChanged(object sender, EventArgs e)
		{
			// The recompute calls at the end still run when the text is empty or invalid.
			if (Strings.StrComp(scurveTextBox.Text, string.Empty, CompareMethod.Binary) != 0 & scurveTextBox.IsValid()) {

				bool modeLinear = true;

				for (int i = 0; i <= scurveTextBox.Text.Length - 1; i++) {
					// Text made only of '0' and the current decimal separator means zero S-curve:
					// "0.0" shows the linear picture, "10" the S-curve one.
					if (!(Strings.StrComp(Conversions.ToString(scurveTextBox.Text[i]), "0", CompareMethod.Binary) == 0 | Strings.StrComp(Conversions.ToString(scurveTextBox.Text[i]), NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, CompareMethod.Binary) == 0)) {
						modeLinear = false;
					}
				}

				if (modeLinear) {
					srampPicture.Visible = false;
					rampPicture.Visible = true;
				} else {
					srampPicture.Visible = true;
					rampPicture.Visible = false;
				}

				// Cached before the recomputes below, which read P83 from the cache.
				Wizard.GetCachedParameter(portNumber, 83).SetValue(scurveTextBox.Text);
			}

			//Call these events to recalculate the Calculated Values
			acceltime1TextBox_TextChanged(sender, e);
			deceltime1TextBox_TextChanged(sender, e);

		} // scurveTextBox_TextChanged

		public virtual void revoperationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			//send opposite of checkbox to board
			if (WizardPageLoaded) {
				// Ignored before load so designer or initialization changes do not mark the page
				// dirty.
				Dirty = true;
				if (revoperationCheckBox.Checked)
					Wizard.GetCachedParameter(portNumber, 95).SetInternalValue(0);
				else
					Wizard.GetCachedParameter(portNumber, 95).SetInternalValue(1);
			}

		} // revoperationCheckBox_CheckedChanged

		protected void acceltime1TextBox_TextChanged(object sender, EventArgs e)
		{
			// Clearing Modify stops the write to acceltime2TextBox from re-entering
			// acceltime2TextBox_TextChanged and rewriting this box.
			if (Modify) {
				Modify = false;

				if (acceltime1TextBox.IsValid()) {
					string t1 = acceltime1TextBox.Text;
					double t = -1;
					if (double.TryParse(t1, out t)) {
						//Actual Time = t * (1 + S/100)
						double S = Convert.ToDouble(Wizard.GetCachedParameter(portNumber, 83).piEng.strEngValue);
						// Actual time is rounded to tenths: t = 5, S = 20 gives 5 × 1.2 × 10 = 60,
						// shown as "6" then padded to "6.0".
						int calcVal = (int)Math.Round(Convert.ToDouble(this.acceltime1TextBox.Text) * (1.0 + S / 100) * 10);
						acceltime2TextBox.Text = Convert.ToString(Convert.ToDouble(calcVal) / 10);
						if (acceltime2TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
							acceltime2TextBox.Text = acceltime2TextBox.Text + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
						}
					}
				} else {
					// An invalid entered time blanks the computed time instead of leaving a stale
					// value.
					acceltime2TextBox.Text = "";
				}

				Modify = true;
			}


		} // acceltime1TextBox_TextChanged

		protected void deceltime1TextBox_TextChanged(object sender, EventArgs e)
		{
			// Same guarded calculation as the acceleration pair, using the P40 box and the
			// deceleration display.
			if (Modify) {
				Modify = false;

				if (deceltime1TextBox.IsValid()) {
					string t1 = deceltime1TextBox.Text;
					double t = -1;
					if (double.TryParse(t1, out t)) {
						//Actual Time = t * (1 + S/100)
						double S = Convert.ToDouble(Wizard.GetCachedParameter(portNumber, 83).piEng.strEngValue);
						int calcVal = (int)Math.Round(Convert.ToDouble(this.deceltime1TextBox.Text) * (1.0 + S / 100) * 10);
						deceltime2TextBox.Text = Convert.ToString(Convert.ToDouble(calcVal) / 10);
						if (deceltime2TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
							deceltime2TextBox.Text = deceltime2TextBox.Text + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
						}
					}
				} else {
					deceltime2TextBox.Text = "";
				}
				Modify = true;
			}

		} // deceltime1TextBox_TextChanged

		protected void acceltime2TextBox_TextChanged(object sender, EventArgs e)
		{
			if (Modify) {
				Modify = false;

				// Accepts only numeric text under 8 characters; anything else blanks the entered
				// time box.
				if (Information.IsNumeric(acceltime2TextBox.Text) & acceltime2TextBox.Text.Length < 8) {

					//t = Actual Time / (1 + S/100)
					double S = Convert.ToDouble(Wizard.GetCachedParameter(portNumber, 83).piEng.strEngValue);
					// Inverse of the forward formula: 6.0 with S = 20 gives 6 / 1.2 × 10 = 50,
					// written as "5.0".
					int calcVal = (int)Math.Round(Convert.ToDouble(acceltime2TextBox.Text) / (1.0 + S / 100) * 10);
					this.acceltime1TextBox.Text = Convert.ToString(Convert.ToDouble(calcVal) / 10);
					if (this.acceltime1TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
                        this.acceltime1TextBox.Text = this.acceltime1TextBox.Text + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
					}
				} else {
					acceltime1TextBox.Text = "";
				}

				Modify = true;
			}
		} // acceltime2TextBox_TextChanged

		protected void deceltime2TextBox_TextChanged(object sender, EventArgs e)
		{
			// Deceleration counterpart of the back-calculation above, writing into the P40 box.
			if (Modify) {
				Modify = false;

				if (Information.IsNumeric(deceltime2TextBox.Text) & deceltime2TextBox.Text.Length < 8) {

					//t = Actual Time / (1 + S/100)
					double S = Convert.ToDouble(Wizard.GetCachedParameter(portNumber, 83).piEng.strEngValue);
					int calcVal = (int)Math.Round(Convert.ToDouble(deceltime2TextBox.Text) / (1.0 + S / 100) * 10);
					this.deceltime1TextBox.Text = Convert.ToString(Convert.ToDouble(calcVal) / 10);
                    if (this.deceltime1TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)
					{
                        this.deceltime1TextBox.Text = this.deceltime1TextBox.Text + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
					}
				} else {
					deceltime1TextBox.Text = "";
				}

				Modify = true;
			}
		} // deceltime2TextBox_TextChanged

		private void maxspeedTextBox_TextChanged(object sender, EventArgs e)
		{
			// Validates the new maximum first, then re-bounds the minimum, which may clamp it to
			// the new maximum.
			maxfreqTextBox.IsValid();
			maxfreqTextBox.WizardPage.ValidateChildren();
			this.ModifyMinMax();
		} // maxspeedTextBox_TextChanged

	}
}
