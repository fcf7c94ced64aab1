/*
 * Edits a drive's ramp settings on a wizard page: base acceleration and deceleration times,
 * minimum and maximum frequency, the s-curve value, and a check box stored in parameter 544 with
 * inverted sense (checked writes 0, unchecked writes 1). Each base time box is paired with an
 * effective time box, where effective equals base times (1 + s-curve/100), and editing either box
 * recomputes the other under the shared Modify flag. The minimum frequency box is kept between 0
 * and the cached value of parameter 44, the maximum frequency box's parameter. The wizard calls
 * the constructor, OnLoad and InitializePageParameters to set up the page, then IsPageLegal,
 * GetPendingChanges and ApplyChanges, each adding parameter 544 to what the base class handles.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace PF525StartupWizard
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class PF525_RampRates_Page : RADrvWizardControls.WizardPage
    {

        /// <summary>
        /// Re-entrancy guard shared by the four time handlers: a handler clears it while writing
        /// the paired box, so that box's own TextChanged handler returns at once instead of writing
        /// back, and sets it again when done.
        /// </summary>
        private bool Modify;
        /// <summary>
        /// Parameter number behind revoperationCheckBox, used for its tooltip, legality check,
        /// pending-change text and write.
        /// </summary>
        private const int RevEnablePar = 544;

        public PF525_RampRates_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            // Set before InitializeComponent so the paired-time handlers respond from the first
            // text change onward.
            Modify = true;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Every parameter box on the page must use the same port as the parent form, or
            // cached-parameter lookups would go to another port.
            portNumber = ((RADrvWizardControls.RADrvAPIForm)parent).PortNumber;
            scurveTextBox.PortNumber = portNumber;
            deceltime1TextBox.PortNumber = portNumber;
            acceltime1TextBox.PortNumber = portNumber;
            minfreqTextBox.PortNumber = portNumber;
            maxfreqTextBox.PortNumber = portNumber;
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer there is no wizard to query, so only the base load runs.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(maxfreqLabel, "[P44 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 44).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(minfreqLabel, "[P43 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 43).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime1Label, "[P41 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 41).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime2Label, global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.ActualAccelTime);
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime1Label, "[P42 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 42).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime2Label, global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.ActualDecelTime);
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(scurveLabel, "[P439 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 439).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(revoperationCheckBox, "[P" + RevEnablePar + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, RevEnablePar).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime2TextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.LegalValues, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime2TextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.LegalValues, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));

            // Building tooltips must not leave the page marked as changed.
            Dirty = false;

            // Configure the min frequency to start at 0
            minfreqTextBox.OverrideParameterBounds = true;

            // Clamps the minimum frequency to 0 through the current P44 value before the page is
            // shown.
            ModifyMinMax();
            base.OnLoad(e);
        }

        /// <summary>
        /// Returns false until the page has loaded. Otherwise bounds are refreshed first, the base
        /// class validates the parameter boxes, and the check-box value is also tested, so either
        /// failure makes the page illegal.
        /// </summary>
        public override bool IsPageLegal()
        {
            if (!WizardPageLoaded)
            {
                return false;
            }

            bool isLegal = true;
            ModifyMinMax();

            isLegal = base.IsPageLegal();

            // Inverted mapping: an unchecked box stands for internal value 1, a checked box for 0,
            // matching ApplyChanges and GetPendingChanges.
            var cmd = !revoperationCheckBox.Checked ? 1 : 0;
            if (!((RADrvWizardControls.RADrvAPIForm)Wizard).IsParameterInternalValueLegal(cmd, RevEnablePar, portNumber))
            {
                isLegal = false;
            }

            return isLegal;
        }

        public override RADrvWizardControls.WriteResult ApplyChanges()
        {
            // An unloaded page writes nothing and returns an empty result.
            if (!WizardPageLoaded) {
                return new RADrvWizardControls.WriteResult();
            }

            RADrvWizardControls.WriteResult wResult = base.ApplyChanges();

            // When the base write has major errors, parameter 544 is left unwritten.
            if (wResult.HasMajorErrors) {
                return wResult;
            }

            int cmd;
            if (!revoperationCheckBox.Checked) {
                cmd = 1;
            }
            else {
                cmd = 0;
            }

            // The two results are merged with +=, so the caller sees errors from both writes.
            wResult += Wizard.WriteInternalValueToParameter(cmd, RevEnablePar, portNumber, false);
            return wResult;
        }

        public override ArrayList GetPendingChanges()
        {
            var changes = new ArrayList();
            changes.AddRange(base.GetPendingChanges());

            var cmd = !revoperationCheckBox.Checked ? 1 : 0;
            var revText = "";
            // Turns the internal value (1 or 0) into the drive's enumeration text, so the
            // pending-change list shows a readable value for parameter 544.
            DeviceAccessObj.GetEnumText(portNumber, RevEnablePar, cmd, out revText);
            changes.AddRange(((RADrvWizardControls.RADrvAPIForm)Wizard).GetPendingChangesForParameter(RevEnablePar, revText, portNumber));

            return changes;
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            // Only an internal value of exactly 1 clears the box; any other value checks it.
            // Setting Checked fires revoperationCheckBox_CheckedChanged, which writes the same
            // value back to the cache once the page is loaded.
            if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, RevEnablePar).InternalValue == 1) {
                revoperationCheckBox.Checked = false;
            }
            else {
                revoperationCheckBox.Checked = true;
            }

            // Called directly so the effective time boxes are filled from the freshly loaded base
            // times before the user edits anything.
            acceltime1TextBox_TextChanged(this, null);
            deceltime1TextBox_TextChanged(this, null);
        }

        public virtual void revoperationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Changes made before the page loads, such as those during initialisation, neither
            // mark the page dirty nor touch the cache.
            if (WizardPageLoaded)
            {
                Dirty = true;
                if (revoperationCheckBox.Checked)
                {
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, RevEnablePar).SetInternalValue(0);
                }
                else
                {
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, RevEnablePar).SetInternalValue(1);
                }
            }
        }

        /// <summary>
        /// Compares the cached engineering value of the box's parameter with newMax and newMin. If
        /// it lies outside, an error message is shown and both the box text and the cache are set
        /// to the violated limit. The box's user bounds are set in every case. For example, with a
        /// maximum of 50 and a cached minimum of 60, the text and cache become "50" and the bounds
        /// become 0 to 50.
        /// </summary>
        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {

            // A box with no parameter number has no cached value to compare against, so it is
            // skipped entirely.
            if (myTextBox.ParameterNumber > 0)
            {
                if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {

                    ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, String.Format(global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.NewMaxChange, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {

                    ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, String.Format(global::PF525StartupWizard.My.Resources.PF525_RampRates_Page2.NewMinChange, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                // UPDATE MIN MAX BOUNDS
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        public virtual void ModifyMinMax()
        {
            // A property cannot be passed by ref, so it is copied to a local. Assigning it back
            // runs the setter, which removes and re-adds the same TextChanged handler, leaving one
            // subscription.
            RADrvWizardControls.ParameterTextBox _minfreqTextBox = minfreqTextBox;
            SetMinMax(ref _minfreqTextBox, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 44).piEng.strEngValue, "0");
            minfreqTextBox = _minfreqTextBox;
        }

        /// <summary>
        /// Attached to the minimum frequency box, so any edit clears the info-provider message on
        /// it.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            // UNSET
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError((Control)sender, "");
        }

        /// <summary>
        /// Runs only for non-empty, valid s-curve text. In that case it picks the picture, stores
        /// the text in cached parameter 83, and then recomputes both effective times from the new
        /// factor whether the text was valid or not.
        /// </summary>
        public virtual void scurveTextBox_TextChanged(object sender, EventArgs e)
        {
            // DISPLAY A DIFFERENT PICTURE WITH AN S-CURVE OF 0
            if (Operators.CompareString(scurveTextBox.Text, string.Empty, false) != 0 & scurveTextBox.IsValid())
            {
                bool isZero = true;
                // Treats the text as zero when every character is '0' or the culture's decimal
                // separator, so "0", "00" and "0.0" show the plain ramp picture, while "0.5" or a
                // sign character shows the s-curve picture.
                for (int i = 0, loopTo = scurveTextBox.Text.Length - 1; i <= loopTo; i++)
                {
                    if (!(Operators.CompareString(Conversions.ToString(scurveTextBox.Text[i]), "0", false) == 0 | Operators.CompareString(Conversions.ToString(scurveTextBox.Text[i]), NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, false) == 0))
                    {
                        isZero = false;
                    }
                }

                if (isZero)
                {
                    srampPicture.Visible = false;
                    rampPicture.Visible = true;
                }
                else
                {
                    srampPicture.Visible = true;
                    rampPicture.Visible = false;
                }

                ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 83).SetValue(scurveTextBox.Text);
            }
            acceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
            deceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Effective acceleration = base × (1 + s/100), rounded to one decimal place. With base 10
        /// and cached s-curve 25: 10 × 1.25 × 10 = 125, which rounds to 125 and is shown as "12.5".
        /// </summary>
        protected void acceltime1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (Modify)
            {
                Modify = false;
                {
                    // An invalid base time leaves nothing to derive, so the effective box is
                    // emptied. Valid text that does not parse as a double leaves the effective box
                    // unchanged.
                    if (!acceltime1TextBox.IsValid())
                    {
                        acceltime2TextBox.Text = "";
                    }
                    else
                    {
                        double dTemp = -1;
                        // The effective box is recomputed whenever the base time is a number.
                        if (double.TryParse(acceltime1TextBox.Text, out dTemp))
                        {
                            double s_curve = Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 83).piEng.strEngValue);
                            // Math.Round rounds midpoints to even: base 12.25 with s-curve 0 gives
                            // 122.5, which becomes 122 and is shown as 12.2.
                            int actual = (int)Math.Round(Convert.ToDouble(acceltime1TextBox.Text) * (1 + s_curve / 100) * 10);
                            acceltime2TextBox.Text = (Convert.ToDouble(actual) / 10).ToString();
                            {
                                // Whole results such as "10" gain the separator and "0", so the
                                // box always shows one decimal place, for example "10.0".
                                if (acceltime2TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)
                                {
                                    acceltime2TextBox.Text += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                                }
                            }
                        }
                    }
                }
                Modify = true;
            }
        }

        /// <summary>
        /// Same calculation as the acceleration pair, applied to the deceleration boxes and the
        /// same cached parameter 83.
        /// </summary>
        protected void deceltime1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (Modify)
            {
                Modify = false;
                {
                    if (!deceltime1TextBox.IsValid())
                    {
                        deceltime2TextBox.Text = "";
                    }
                    else
                    {
                        double dTemp = -1;
                        if (double.TryParse(deceltime1TextBox.Text, out dTemp))
                        {
                            double s_curve = Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 83).piEng.strEngValue);
                            int actual = (int)Math.Round(Convert.ToDouble(deceltime1TextBox.Text) * (1 + s_curve / 100) * 10);
                            deceltime2TextBox.Text = (Convert.ToDouble(actual) / 10).ToString();
                            {
                                if (deceltime2TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)
                                {
                                    deceltime2TextBox.Text += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                                }
                            }
                        }
                    }
                }
                Modify = true;
            }
        }

        /// <summary>
        /// The inverse of acceltime1TextBox_TextChanged: base = effective ÷ (1 + s/100), rounded to
        /// tenths. With "12.5" and an s-curve of 25 this gives 12.5 / 1.25 × 10 = 100, shown as
        /// "10.0".
        /// </summary>
        protected void acceltime2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (Modify)
            {
                // Prevent a Circular Event Handling Loop
                Modify = false;
                {
                    // Non-numeric text, or text of 8 or more characters, empties the base box
                    // instead of deriving a value.
                    if (Versioned.IsNumeric(acceltime2TextBox.Text) & acceltime2TextBox.Text.Length < 8)
                    {
                        double s_curve = Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 83).piEng.strEngValue);
                        int actual = (int)Math.Round((Convert.ToDouble(acceltime2TextBox.Text) / (1 + s_curve / 100)) * 10);
                        acceltime1TextBox.Text = (Convert.ToDouble(actual) / 10).ToString();
                        {
                            if (acceltime1TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)
                            {
                                acceltime1TextBox.Text += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                            }
                        }
                    }
                    else
                    {
                        acceltime1TextBox.Text = "";
                    }
                }
                Modify = true;
            }
        }

        /// <summary>
        /// Mirrors acceltime2TextBox_TextChanged for the deceleration pair, with the same length
        /// limit and the same rounding to tenths.
        /// </summary>
        protected void deceltime2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (Modify)
            {
                // Prevent a Circular Event Handling Loop
                Modify = false;
                {
                    if (Versioned.IsNumeric(deceltime2TextBox.Text) & deceltime2TextBox.Text.Length < 8)
                    {
                        double s_curve = Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 83).piEng.strEngValue);
                        int actual = (int)Math.Round((Convert.ToDouble(deceltime2TextBox.Text) / (1 + s_curve / 100)) * 10);
                        deceltime1TextBox.Text = (Convert.ToDouble(actual) / 10).ToString();
                        {
                            if (deceltime1TextBox.Text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)
                            {
                                deceltime1TextBox.Text += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                            }
                        }
                    }
                    else
                    {
                        deceltime1TextBox.Text = "";
                    }
                }
                Modify = true;
            }
        }

        /// <summary>
        /// Any edit to the maximum frequency box revalidates it and all of the page's child
        /// controls, then re-clamps the minimum frequency box against the cached P44 value.
        /// </summary>
        private void maxspeedTextBox_TextChanged(object sender, EventArgs e)
        {
            maxfreqTextBox.IsValid();
            maxfreqTextBox.WizardPage.ValidateChildren();
            ModifyMinMax();
        }
    }
}
