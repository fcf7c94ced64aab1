/*
 * Shows the speed-reference controls that fit the chosen speed source and keeps the analog
 * square-root settings in parameter 321 in step with them. Each item in the speed-source combo
 * carries an EnumValue, which SelectedEnumValueIs compares against the page's source constants.
 * ModifyVisible runs on each change of that combo: it hides everything through ClearVisible, then
 * shows one source's panel, using ToggleAnalog or TogglePreset for the controls inside it.
 * Parameters are read from, and parameter 320 written to, the wizard form's cache. Both analog
 * inputs share the square-root combo and the input-range labels, so the selected input decides
 * what those controls stand for.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace PF700VCStartupWizard
{
    public partial class PF700VC_SpeedTorqueControl_Page : RADrvWizardControls.WizardPage
    {

        /// <summary>
        /// Checks whether the speed-source item now selected has the given enum value. EnumValue is
        /// read by late binding, so any item type with that property works. The comparison is VB
        /// object equality with text compare off. Every caller first checks that SelectedIndex is
        /// not -1, so SelectedItem is not null when it is read here.
        /// </summary>
        private bool SelectedEnumValueIs(int value)
        {
            object enumValue = NewLateBinding.LateGet(((ComboBox)speedcontrolComboBox).SelectedItem, null, "EnumValue", new object[0], null, null, null);
            return Operators.ConditionalCompareObjectEqual(enumValue, value, false);
        }

        /// <summary>
        /// Builds a new value for parameter 321 from its cached value and the square-root combo,
        /// and returns it without writing it back. Bit 0 belongs to analog input 1 and bit 1 to
        /// analog input 2. Combo index 0 clears the bit and any other index sets it. With no source
        /// selected, or a source that is not analog, the cached value comes back as it is.
        /// </summary>
        protected int ReturnParam321()
        {
            int param321 = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 321).InternalValue;
            if (speedcontrolComboBox.SelectedIndex != -1)
            {
                if (SelectedEnumValueIs(ANALOG1INDEX))
                {
                    // Example: a cached value of 3 with index 0 gives 3 & 0xFE = 2. A cached value
                    // of 2 with index 1 gives 2 | 1 = 3. Only the bit of the selected input
                    // changes.
                    if (squarerootComboBox.SelectedIndex == 0)
                        param321 = param321 & 0xFE;
                    else
                        param321 = param321 | 0x1;
                }
                else if (SelectedEnumValueIs(ANALOG2INDEX))
                {
                    // Same rule for input 2 on bit 1: 3 & 0xFD = 1, and 1 | 0x2 = 3.
                    if (squarerootComboBox.SelectedIndex == 0)
                        param321 = param321 & 0xFD;
                    else
                        param321 = param321 | 0x2;
                }
            }
            return param321;
        }



        /// <summary>
        /// Each change of speed source rebuilds the page's visible layout.
        /// </summary>
        protected void speedcontrolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModifyVisible();
		}

        /// <summary>
        /// Puts the page into the layout for the current speed source. Everything is hidden first,
        /// so no controls from the previous source stay on screen. Then only the branch whose enum
        /// value matches turns its panel back on. If nothing is selected, or the value matches no
        /// constant, everything stays hidden. The hook and the legality check still run in every
        /// case.
        /// </summary>
        protected void ModifyVisible()
        {
            // Must come first. The branches below only switch controls on, and they count on every
            // other control already being hidden and disabled.
            ClearVisible();
            if (speedcontrolComboBox.SelectedIndex != -1)
            {
                if (SelectedEnumValueIs(ANALOG1INDEX))
                {
                    // The two analog sources are the only ones that show the picture panel and
                    // call StartUpdateThread. Every other source sets IndicatorUpdate to false
                    // instead.
                    analogPanel.Visible = true;
                    picturePanel.Visible = true;
                    analogPanel.Enabled = true;
                    picturePanel.Enabled = true;
                    // One value label is shared by both inputs, so its text is set again on each
                    // switch between them.
                    analogValueLabel.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.Analog1Value;
                    // Shows the controls for input 1 and loads its square-root choice from
                    // parameter 321 before the update thread is started.
                    ToggleAnalog(1);
                    StartUpdateThread();
                }
                else if (SelectedEnumValueIs(ANALOG2INDEX))
                {
                    analogPanel.Visible = true;
                    picturePanel.Visible = true;
                    analogPanel.Enabled = true;
                    picturePanel.Enabled = true;
                    analogValueLabel.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.Analog2Value;
                    ToggleAnalog(2);
                    StartUpdateThread();
                }
                else if (SelectedEnumValueIs(MOPINDEX))
                {
                    // The MOP source needs nothing inside its panel to be switched on, so only the
                    // panel itself is shown and enabled.
                    mopPanel.Visible = true;
                    mopPanel.Enabled = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED1INDEX))
                {
                    // All seven preset sources share one panel. TogglePreset then shows only the
                    // label and text box for the chosen preset number.
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(1);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED2INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(2);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED3INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(3);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED4INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(4);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED5INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(5);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED6INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(6);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(PRESETSPEED7INDEX))
                {
                    presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(7);
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(DPIPORT1INDEX))
                {
                    // The DPI port, encoder and high-resolution panels only have Visible set here.
                    // ClearVisible never disables them, so their Enabled state is left as it is.
                    DPIPort1Panel.Visible = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(DPIPORT2INDEX))
                {
                    DPIPort2Panel.Visible = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(DPIPORT3INDEX))
                {
                    DPIPort3Panel.Visible = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(DPIPORT5INDEX))
                {
                    DPIPort5Panel.Visible = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(ENCODERINDEX))
                {
                    EncoderPanel.Visible = true;
                    IndicatorUpdate = false;
                }
                else if (SelectedEnumValueIs(HIGHRESREFINDEX))
                {
                    HighResRefPanel.Visible = true;
                    IndicatorUpdate = false;
                }
            }
            // Runs after the base layout is finished, so an override can change the visibility
            // that was just set.
            AdditionalVisibleModify();
            // Checks the page again, because the set of visible inputs has changed.
            IsPageLegal();
        }

        /// <summary>
        /// Empty hook for derived pages; it is called at the end of each ModifyVisible.
        /// </summary>
        public virtual void AdditionalVisibleModify()
        {
        }

        /// <summary>
        /// Puts every source-specific control back to hidden, and most of them to disabled,
        /// covering preset, analog, loss, signal-type and square-root controls and all source
        /// panels. The analog value label text and each combo's selection are left unchanged, so
        /// settings return when the controls are shown again.
        /// </summary>
        public void ClearVisible()
        {
            presetspeed1Label.Visible = false;
		presetspeed1TextBox.Visible = false;
		presetspeed1TextBox.Enabled = false;
		presetspeed2Label.Visible = false;
		presetspeed2TextBox.Visible = false;
		presetspeed2TextBox.Enabled = false;
		presetspeed3Label.Visible = false;
		presetspeed3TextBox.Visible = false;
		presetspeed3TextBox.Enabled = false;
		presetspeed4Label.Visible = false;
		presetspeed4TextBox.Visible = false;
		presetspeed4TextBox.Enabled = false;
		presetspeed5Label.Visible = false;
		presetspeed5TextBox.Visible = false;
		presetspeed5TextBox.Enabled = false;
		presetspeed6Label.Visible = false;
		presetspeed6TextBox.Visible = false;
		presetspeed6TextBox.Enabled = false;
		presetspeed7Label.Visible = false;
		presetspeed7TextBox.Visible = false;
		presetspeed7TextBox.Enabled = false;
		presetspeedLabel2.Visible = false;
		loss1ComboBox.Enabled = false;
		loss1ComboBox.Visible = false;
		loss2ComboBox.Enabled = false;
		loss2ComboBox.Visible = false;
		lossLabel.Visible = false;
		signaltype1ComboBox.Visible = false;
		signaltype2ComboBox.Visible = false;
		squarerootComboBox.Visible = false;
		squarerootComboBox.Enabled = false;
		squarerootLabel.Visible = false;
		analogln1hiTextBox.Visible = false;
		analogln1hiTextBox.Enabled = false;
		analogln1loTextBox.Visible = false;
		analogln1loTextBox.Enabled = false;
		analogln2hiTextBox.Visible = false;
		analogln2hiTextBox.Enabled = false;
		analogln2loTextBox.Visible = false;
		analogln2loTextBox.Enabled = false;
		speedrefahiLabel2.Visible = false;
		speedrefahiTextBox.Visible = false;
		speedrefahiTextBox.Enabled = false;
		speedrefaloLabel2.Visible = false;
		speedrefaloTextBox.Visible = false;
		speedrefaloTextBox.Enabled = false;
		analoglnhiLabel2.Visible = false;
		analoglnloLabel2.Visible = false;
		presetPanel.Visible = false;
		analogPanel.Visible = false;
		mopPanel.Visible = false;
		picturePanel.Visible = false;
		presetPanel.Enabled = false;
		analogPanel.Enabled = false;
		mopPanel.Enabled = false;
		picturePanel.Enabled = false;
		DPIPort1Panel.Visible = false;
		DPIPort2Panel.Visible = false;
		DPIPort3Panel.Visible = false;
		DPIPort5Panel.Visible = false;
		EncoderPanel.Visible = false;
		HighResRefPanel.Visible = false;

        }

        /// <summary>
        /// Shows the controls for analog input 1 or 2, loads that input's square-root choice from
        /// the cached parameter 321 and sets the tooltips and unit labels. The square-root combo,
        /// range labels, speed-reference boxes and loss label are shared by both inputs.
        /// Input-specific controls are the signal-type combo, the low and high input boxes and the
        /// loss combo. Any toggle other than 1 or 2 shows nothing new but still redraws the
        /// graphic.
        /// </summary>
        protected virtual void ToggleAnalog(int toggle)
        {
            int param321 = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 321).InternalValue;
            // The binary text is indexed at positions 31 and 30 below, so it must be at least 32
            // characters long.
            string binary = IntToBinaryString(param321);
            if (toggle == 1)
            {
                signaltype1ComboBox.Visible = true;
                squarerootComboBox.Visible = true;
                squarerootComboBox.Enabled = true;
                squarerootLabel.Visible = true;
                analoglnhiLabel2.Visible = true;
                analogln1hiTextBox.Visible = true;
                analogln1hiTextBox.Enabled = true;
                analoglnloLabel2.Visible = true;
                analogln1loTextBox.Visible = true;
                analogln1loTextBox.Enabled = true;
                speedrefahiLabel2.Visible = true;
                speedrefahiTextBox.Visible = true;
                speedrefahiTextBox.Enabled = true;
                speedrefaloLabel2.Visible = true;
                speedrefaloTextBox.Visible = true;
                speedrefaloTextBox.Enabled = true;
                loss1ComboBox.Enabled = true;
                loss1ComboBox.Visible = true;
                lossLabel.Visible = true;

                // Turns the single character "0" or "1" into the combo index for input 1.
                // ReturnParam321 writes the same choice back through bit 0.
                squarerootComboBox.SelectedIndex = Conversions.ToInteger(binary.Substring(31, 1));
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lossLabel, "[P324 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 324).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lnhiLabel, "[P322 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 322).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lnloLabel, "[P323 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 323).pi.strName + "]");
                // Signal type index 0 gives volt labels; any other index gives amp labels. The
                // signal-type handler applies the same rule when the type changes later.
                if (signaltype1ComboBox.SelectedIndex == 0)
                {
                    analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals;
                    analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals;
                }
                else
                {
                    analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals;
                    analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals;
                }
            }
            else if (toggle == 2)
            {
                signaltype2ComboBox.Visible = true;
                squarerootComboBox.Visible = true;
                squarerootComboBox.Enabled = true;
                squarerootLabel.Visible = true;
                analoglnhiLabel2.Visible = true;
                analogln2hiTextBox.Visible = true;
                analogln2hiTextBox.Enabled = true;
                analoglnloLabel2.Visible = true;
                analogln2loTextBox.Visible = true;
                analogln2loTextBox.Enabled = true;
                speedrefahiLabel2.Visible = true;
                speedrefahiTextBox.Visible = true;
                speedrefahiTextBox.Enabled = true;
                speedrefaloLabel2.Visible = true;
                speedrefaloTextBox.Visible = true;
                speedrefaloTextBox.Enabled = true;
                loss2ComboBox.Visible = true;
                loss2ComboBox.Enabled = true;
                lossLabel.Visible = true;

                // Input 2 reads the next character to the left, matching the bit 1 used by
                // ReturnParam321.
                squarerootComboBox.SelectedIndex = Conversions.ToInteger(binary.Substring(30, 1));
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lossLabel, "[P327 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 327).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lnhiLabel, "[P325 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 325).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip((Control)lnloLabel, "[P326 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 326).pi.strName + "]");
                // Same rule as for input 1, using the second set of label strings.
                if (signaltype2ComboBox.SelectedIndex == 0)
                {
                    analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals2;
                    analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals2;
                }
                else
                {
                    analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals2;
                    analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals2;
                }
            }
            // Runs for every toggle value, so the graphic always matches the controls that were
            // just shown.
            UpdateGraphicBox();
        }

        /// <summary>
        /// Shows the label and text box for one preset speed, numbered 1 to 7, along with the
        /// shared presetspeedLabel2. Any other number shows nothing. The method only turns controls
        /// on, so it needs ClearVisible to have hidden the other presets first.
        /// </summary>
        public void TogglePreset(int toggle)
        {
            if (toggle == 1)
            {
                presetspeed1Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed1TextBox.Visible = true;
                presetspeed1TextBox.Enabled = true;
            }
            else if (toggle == 2)
            {
                presetspeed2Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed2TextBox.Visible = true;
                presetspeed2TextBox.Enabled = true;
            }
            else if (toggle == 3)
            {
                presetspeed3Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed3TextBox.Visible = true;
                presetspeed3TextBox.Enabled = true;
            }
            else if (toggle == 4)
            {
                presetspeed4Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed4TextBox.Visible = true;
                presetspeed4TextBox.Enabled = true;
            }
            else if (toggle == 5)
            {
                presetspeed5Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed5TextBox.Visible = true;
                presetspeed5TextBox.Enabled = true;
            }
            else if (toggle == 6)
            {
                presetspeed6Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed6TextBox.Visible = true;
                presetspeed6TextBox.Enabled = true;
            }
            else if (toggle == 7)
            {
                presetspeed7Label.Visible = true;
                presetspeedLabel2.Visible = true;
                presetspeed7TextBox.Visible = true;
                presetspeed7TextBox.Enabled = true;
            }
        }

        /// <summary>
        /// Runs when a signal type changes: it redraws the graphic, stores the new parameter 320,
        /// and sets the volt or amp labels of the input shown. The branches below use the
        /// signal-type combo of whichever analog input is selected, so the labels follow the input
        /// on screen.
        /// </summary>
        protected void signaltypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
{
    UpdateGraphicBox();
    // Skipped while the page is still loading, so filling in controls at load time neither marks
    // the page dirty nor writes parameter 320 to the cache.
    if (WizardPageLoaded)
    {
        Dirty = true;
        ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 320).SetInternalValue(ReturnParam320());
    }
    // With no source, or a source that is not analog, the unit labels stay as they are; only the
    // graphic and the legality check are updated.
    if (speedcontrolComboBox.SelectedIndex != -1)
    {
        if (SelectedEnumValueIs(ANALOG1INDEX))
        {
            if (signaltype1ComboBox.SelectedIndex == 0)
            {
                analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals;
                analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals;
            }
            else
            {
                analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals;
                analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals;
            }
        }
        else if (SelectedEnumValueIs(ANALOG2INDEX))
        {
            if (signaltype2ComboBox.SelectedIndex == 0)
            {
                analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals2;
                analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.VoltsEquals2;
            }
            else
            {
                analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals2;
                analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_SpeedTorqueControl_Page2.AmpsEquals2;
            }
        }
    }
    // Runs whether or not the page has loaded, so the page's legal state follows each signal-type
    // change.
    IsPageLegal();
}
    }
}
