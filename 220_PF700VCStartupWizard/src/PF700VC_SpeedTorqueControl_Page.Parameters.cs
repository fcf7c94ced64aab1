/*
 * Runs a wizard page that edits a device's analog-input, speed-reference, MOP and preset-speed
 * parameters, shows feedback controls only for certain device families, and polls a live analog
 * reading while the page is visible. The bit-packed parameters 320 and 194, and also 321, are
 * rebuilt by the ReturnParam methods from the cached value plus the combo-box choices. IsPageLegal
 * validates them, GetPendingChanges lists them and ApplyChanges writes them.
 * InitializePageParameters goes the other way: it reads bits 0 and 1 of the cached 320 and 194
 * into the combo boxes through IntToBinaryString. ModifyMinMax reapplies entry limits through
 * SetMinMax, clamping cached values that fall outside, and runs at load and before every legality
 * check. OnPageShow starts and OnPageUnshow stops a worker thread that reads parameter 16 or 17
 * every 500 ms, marshals results to the UI through the Invoke helpers, and uses the shared
 * IndicatorUpdate flag as its stop signal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using global::PF700VCStartupWizard.My.Resources;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700VCStartupWizard
{
    public partial class PF700VC_SpeedTorqueControl_Page : WizardPage
    {
        /// <summary>
        /// In the designer only the base load runs, so no device or cached-parameter access happens
        /// at design time.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (base.DesignMode)
            {
                base.OnLoad(e);
            }
            else
            {
                checked
                {
                    // Fills the eight step-number captions from the page's resource strings.
                    this.number1text.Text = PF700VC_SpeedTorqueControl_Page2.Number1TextValue;
                    this.number2text.Text = PF700VC_SpeedTorqueControl_Page2.Number2TextValue;
                    this.number3text.Text = PF700VC_SpeedTorqueControl_Page2.Number3TextValue;
                    this.number4text.Text = PF700VC_SpeedTorqueControl_Page2.Number4TextValue;
                    this.number5text.Text = PF700VC_SpeedTorqueControl_Page2.Number5TextValue;
                    this.number6text.Text = PF700VC_SpeedTorqueControl_Page2.Number6TextValue;
                    this.number7text.Text = PF700VC_SpeedTorqueControl_Page2.Number7TextValue;
                    this.number8text.Text = PF700VC_SpeedTorqueControl_Page2.Number8TextValue;
                    int familyCode;
                    // The family code read here alone decides which feedback controls appear
                    // below.
                    int num = base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
                    // Families 103, 104, 105, 106 and 111 get the motor-feedback and encoder
                    // controls; any other code hides them.
                    bool showsFeedbackControls = familyCode == 104 | familyCode == 105 | familyCode == 106 | familyCode == 103 | familyCode == 111;
                    if (showsFeedbackControls)
                    {
                        // The two controls are bound to parameters 412 and 413 only in this
                        // branch, and their tooltips show the cached names in the form "[P412 -
                        // name]".
                        this.motorfeedbackComboBox.ParameterNumber = 412;
                        this.encoderpprTextBox.ParameterNumber = 413;
                        this.encoderpprTextBox.Visible = true;
                        this.encoderpprTextBox.Enabled = true;
                        this.motorfeedbackComboBox.Visible = true;
                        this.motorfeedbackComboBox.Enabled = true;
                        this.motorfeedbackLabel.Visible = true;
                        this.encoderPPRLabel.Visible = true;
                        this.encoderPPRLabel2.Visible = true;
                        (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.motorfeedbackLabel, "[P412 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 412).pi.strName + "]");
                        (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.encoderPPRLabel, "[P413 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 413).pi.strName + "]");
                    }
                    else
                    {
                        // Hidden and also disabled, so the controls cannot take focus from the
                        // keyboard either.
                        this.encoderpprTextBox.Visible = false;
                        this.encoderpprTextBox.Enabled = false;
                        this.motorfeedbackComboBox.Visible = false;
                        this.motorfeedbackComboBox.Enabled = false;
                        this.motorfeedbackLabel.Visible = false;
                        this.encoderPPRLabel.Visible = false;
                        this.encoderPPRLabel2.Visible = false;
                    }
                    // Thins the divider bars to 2 pixels: the eight horizontal ones by height and
                    // the two vertical ones by width.
                    this.number1bar.Height = 2;
                    this.number2bar.Height = 2;
                    this.number3bar.Height = 2;
                    this.number4bar.Height = 2;
                    this.number5bar.Height = 2;
                    this.number6bar.Height = 2;
                    this.number7bar.Height = 2;
                    this.number8bar.Height = 2;
                    this.number7_8bar.Width = 2;
                    this.number3_4bar.Width = 2;
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.speedcontrolLabel, "[P90 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 90).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.signaltypeLabel, "[P320 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 320).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.squarerootLabel, "[P321 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 321).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.lossLabel, "[P324 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 324).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.lnhiLabel, "[P322 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 322).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.analoglnhiLabel2, "[P91 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 91).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.lnloLabel, "[P323 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 323).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.analoglnloLabel2, "[P92 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 92).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.savepowerdownLabel, "[P194 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 194).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.savestopLabel, "[P194 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 194).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.moprateLabel, "[P195 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 195).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed1Label, "[P101 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 101).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed2Label, "[P102 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 102).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed3Label, "[P103 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 103).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed4Label, "[P104 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 104).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed5Label, "[P105 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 105).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed6Label, "[P106 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 106).pi.strName + "]");
                    (base.Wizard as RADrvAPIForm).WizardToolTip.SetToolTip(this.presetspeed7Label, "[P107 - " + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 107).pi.strName + "]");
                    // Cleared after all the setup above, so loading the page does not count as an
                    // edit. Both save tooltips above name P194 because the two choices are bits 0
                    // and 1 of that one parameter (see ReturnParam194).
                    base.Dirty = false;
                    // These are exactly the boxes ModifyMinMax passes to SetMinMax, which sets
                    // their UserEngMaxValue and UserEngMinValue.
                    this.analogln1hiTextBox.OverrideParameterBounds = true;
                    this.analogln2hiTextBox.OverrideParameterBounds = true;
                    this.analogln1loTextBox.OverrideParameterBounds = true;
                    this.analogln2loTextBox.OverrideParameterBounds = true;
                    this.speedrefahiTextBox.OverrideParameterBounds = true;
                    this.speedrefaloTextBox.OverrideParameterBounds = true;
                    this.moprateTextBox.OverrideParameterBounds = true;
                    this.presetspeed1TextBox.OverrideParameterBounds = true;
                    this.presetspeed2TextBox.OverrideParameterBounds = true;
                    this.presetspeed3TextBox.OverrideParameterBounds = true;
                    this.presetspeed4TextBox.OverrideParameterBounds = true;
                    this.presetspeed5TextBox.OverrideParameterBounds = true;
                    this.presetspeed6TextBox.OverrideParameterBounds = true;
                    this.presetspeed7TextBox.OverrideParameterBounds = true;
                    // Base load runs before the bounds and visibility passes, which read the
                    // combo-box selections.
                    base.OnLoad(e);
                    this.ModifyMinMax();
                    this.ModifyVisible();
                }
            }
        }

        /// <summary>
        /// Returns false until the page has loaded. After that, the page is legal only if the base
        /// checks pass and the rebuilt values of 320, 321 and 194 are each accepted by the wizard.
        /// </summary>
        public override bool IsPageLegal()
        {
            bool flag = !this.WizardPageLoaded;
            bool result;
            if (flag)
            {
                result = false;
            }
            else
            {
                bool legal = true;
                // Limits are refreshed first, so a changed signal type clamps the analog boxes
                // before the base validation reads them.
                this.ModifyMinMax();
                // Overwrites the initial true, so the base result is the starting point and each
                // failed bit-packed check can only turn it to false.
                legal = base.IsPageLegal();
                if (!(base.Wizard as RADrvAPIForm).IsParameterInternalValueLegal(this.ReturnParam320(), 320, this.portNumber))
                {
                    legal = false;
                }
                if (!(base.Wizard as RADrvAPIForm).IsParameterInternalValueLegal(this.ReturnParam321(), 321, this.portNumber))
                {
                    legal = false;
                }
                if (!(base.Wizard as RADrvAPIForm).IsParameterInternalValueLegal(this.ReturnParam194(), 194, this.portNumber))
                {
                    legal = false;
                }
                result = legal;
            }
            return result;
        }

        /// <summary>
        /// Before load nothing is written and an empty result comes back. After load the base
        /// writes go first, then 320, 321 and 194 in that order, each appended to one result with
        /// +=. The first major error stops the chain and returns what has been gathered so far.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            bool flag = !this.WizardPageLoaded;
            WriteResult result;
            if (flag)
            {
                result = new WriteResult();
            }
            else
            {
                WriteResult writeResult = base.ApplyChanges();
                bool hasMajorErrors = writeResult.HasMajorErrors;
                if (hasMajorErrors)
                {
                    result = writeResult;
                }
                else
                {
                    checked
                    {
                        // Writes the value rebuilt from the cached 320 plus the current
                        // signal-type choices.
                        writeResult += base.Wizard.WriteInternalValueToParameter((long)this.ReturnParam320(), 320, this.portNumber, false);
                        hasMajorErrors = writeResult.HasMajorErrors;
                        if (hasMajorErrors)
                        {
                            result = writeResult;
                        }
                        else
                        {
                            writeResult += base.Wizard.WriteInternalValueToParameter((long)this.ReturnParam321(), 321, this.portNumber, false);
                            hasMajorErrors = writeResult.HasMajorErrors;
                            if (hasMajorErrors)
                            {
                                result = writeResult;
                            }
                            else
                            {
                                // The last write is returned whether or not it has major errors;
                                // the caller sees them in the combined result.
                                writeResult += base.Wizard.WriteInternalValueToParameter((long)this.ReturnParam194(), 194, this.portNumber, false);
                                result = writeResult;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the base page's changes, then the entries for 320, 194 and 321. Each is passed
        /// as the 32-character bit string of its rebuilt value; for example, 3 becomes thirty 0s
        /// followed by 11.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList arrayList = new ArrayList();
            arrayList.AddRange(base.GetPendingChanges());
            arrayList.AddRange((base.Wizard as RADrvAPIForm).GetPendingChangesForParameter(320, this.IntToBinaryString((long)this.ReturnParam320()), this.portNumber));
            arrayList.AddRange((base.Wizard as RADrvAPIForm).GetPendingChangesForParameter(194, this.IntToBinaryString((long)this.ReturnParam194()), this.portNumber));
            arrayList.AddRange((base.Wizard as RADrvAPIForm).GetPendingChangesForParameter(321, this.IntToBinaryString((long)this.ReturnParam321()), this.portNumber));
            return arrayList;
        }

        /// <summary>
        /// Runs the base initialisation and the visibility pass, then sets the four combo boxes
        /// from the cached bits. Each string is most significant bit first, so index 31 is bit 0
        /// and index 30 is bit 1.
        /// </summary>
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            this.ModifyVisible();
            int param194Value = (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 194).InternalValue;
            string param194Bits = this.IntToBinaryString((long)param194Value);
            // A set bit 1 in 194 selects entry 0 of savestop and a clear bit selects entry 1;
            // ReturnParam194 maps back the same way. Example: cached 194 = 3 ends in 11, so both
            // save combo boxes get entry 0.
            if (Operators.CompareString(param194Bits.Substring(30, 1), "1", false) == 0)
            {
                this.savestopComboBox.SelectedIndex = 0;
            }
            else
            {
                this.savestopComboBox.SelectedIndex = 1;
            }
            if (Operators.CompareString(param194Bits.Substring(31, 1), "1", false) == 0)
            {
                this.savepowerdownComboBox.SelectedIndex = 0;
            }
            else
            {
                this.savepowerdownComboBox.SelectedIndex = 1;
            }
            int param320Value = (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 320).InternalValue;
            string param320Bits = this.IntToBinaryString((long)param320Value);
            // For 320 the test looks for 0: a clear bit 0 selects entry 0, which matches
            // ReturnParam320 clearing bit 0 for entry 0. Example: 320 = 2 gives signaltype1 entry
            // 0 and signaltype2 entry 1.
            if (Operators.CompareString(param320Bits.Substring(31, 1), "0", false) == 0)
            {
                this.signaltype1ComboBox.SelectedIndex = 0;
            }
            else
            {
                this.signaltype1ComboBox.SelectedIndex = 1;
            }
            if (Operators.CompareString(param320Bits.Substring(30, 1), "0", false) == 0)
            {
                this.signaltype2ComboBox.SelectedIndex = 0;
            }
            else
            {
                this.signaltype2ComboBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Worker-thread loop started by StartUpdateThread. It runs until IndicatorUpdate turns
        /// false, which is checked at the top of each pass, so a stop from CloseThread takes effect
        /// only after the current read and sleep finish.
        /// </summary>
        protected void AnalogValueUpdate()
        {
            string text = "";
            for (;;)
            {
                if (!this.IndicatorUpdate)
                {
                    return;
                }
                // Selection and item are fetched through the Invoke helpers because this runs off
                // the UI thread. A result of -1 (no selection, or no handle yet) just waits 500 ms
                // and tries again.
                if (this.GetSpeedControlComboBox_SelIndex() >= 0)
                {
                    // EnumValue is read by late binding from the selected item. A match with
                    // ANALOG1INDEX polls parameter 16, a match with ANALOG2INDEX polls 17, and
                    // anything else only waits.
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.GetSpeedControlComboBox_SelItem(), null, "EnumValue", new object[0], null, null, null), this.ANALOG1INDEX, false))
                    {
                        // A zero status means the read succeeded and text holds the engineering
                        // value string.
                        if (base.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, 16, out text) == 0)
                        {
                            // SetLabelText takes the label by ref, hence the local copy that is
                            // written back to AnalogValue.
                            Label label = this.AnalogValue;
                            this.SetLabelText(ref label, ref text);
                            this.AnalogValue = label;
                            Thread.Sleep(500);
                        }
                        else
                        {
                            // A failed read ends polling: the flag goes false, the loop returns on
                            // its next check, and only a later StartUpdateThread restarts it. The
                            // message box is shown from this worker thread, and only when
                            // LastError has text.
                            this.IndicatorUpdate = false;
                            if (base.DeviceAccessObj.LastError.Length > 0)
                            {
                                Interaction.MsgBox(base.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
                            }
                        }
                    }
                    else
                    {
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.GetSpeedControlComboBox_SelItem(), null, "EnumValue", new object[0], null, null, null), this.ANALOG2INDEX, false))
                        {
                            if (base.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, 17, out text) == 0)
                            {
                                Label label = this.AnalogValue;
                                this.SetLabelText(ref label, ref text);
                                this.AnalogValue = label;
                                Thread.Sleep(500);
                            }
                            else
                            {
                                this.IndicatorUpdate = false;
                                if (base.DeviceAccessObj.LastError.Length > 0)
                                {
                                    Interaction.MsgBox(base.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
                                }
                            }
                        }
                        else
                        {
                            // Any other selection shows nothing new; the loop only waits.
                            Thread.Sleep(500);
                        }
                    }
                }
                else
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Marshals to the UI thread through Invoke when needed. If the handle does not exist yet,
        /// it returns -1, so the caller treats it as no selection.
        /// </summary>
        protected int GetSpeedControlComboBox_SelIndex()
        {
            int result = -1;
            bool invokeRequired = this.speedcontrolComboBox.InvokeRequired;
            if (invokeRequired)
            {
                bool isHandleCreated = base.IsHandleCreated;
                if (isHandleCreated)
                {
                    // The delegate points back at this same method, so on the UI thread the second
                    // call finds InvokeRequired false and reads SelectedIndex directly. Invoke
                    // blocks the worker until the UI thread has run it.
                    result = Conversions.ToInteger(base.Invoke(new PF700VC_SpeedTorqueControl_Page.GetSpeedControlComboBox_SelIndex_Del(this.GetSpeedControlComboBox_SelIndex)));
                }
            }
            else
            {
                result = this.speedcontrolComboBox.SelectedIndex;
            }
            return result;
        }

        /// <summary>
        /// Same marshalling as GetSpeedControlComboBox_SelIndex, but for SelectedItem. Returns null
        /// when a marshal is needed but the page has no handle yet.
        /// </summary>
        protected object GetSpeedControlComboBox_SelItem()
        {
            object result = null;
            bool invokeRequired = this.speedcontrolComboBox.InvokeRequired;
            if (invokeRequired)
            {
                bool isHandleCreated = base.IsHandleCreated;
                if (isHandleCreated)
                {
                    result = RuntimeHelpers.GetObjectValue(base.Invoke(new PF700VC_SpeedTorqueControl_Page.GetSpeedControlComboBox_SelItem_Del(this.GetSpeedControlComboBox_SelItem)));
                }
            }
            else
            {
                result = RuntimeHelpers.GetObjectValue(this.speedcontrolComboBox.SelectedItem);
            }
            return result;
        }

        /// <summary>
        /// Sets label text on the UI thread. When called from another thread it re-invokes itself
        /// with the label and text. If the page has no handle yet, the update is dropped without
        /// error.
        /// </summary>
        protected void SetLabelText(ref Label label, ref string Text)
        {
            bool invokeRequired = label.InvokeRequired;
            if (invokeRequired)
            {
                bool isHandleCreated = base.IsHandleCreated;
                if (isHandleCreated)
                {
                    base.Invoke(new PF700VC_SpeedTorqueControl_Page.SetLabelText_Del(this.SetLabelText), new object[]
                    {
                        label,
                        Text
                    });
                }
            }
            else
            {
                label.Text = Text;
            }
        }

        /// <summary>
        /// Sets IndicatorUpdate before Start so the loop's first check passes. A null updater gets
        /// a fresh thread that carries the caller's UI culture, so resource lookups on the worker
        /// use the same language. If the thread is anything but Unstarted, for example still
        /// running from an earlier show, CloseThread stops it and clears the field. The recursive
        /// call then builds and starts a new thread, setting the flag again.
        /// </summary>
        public void StartUpdateThread()
        {
            this.IndicatorUpdate = true;
            if (this.AnalogValueUpdater == null)
            {
                this.AnalogValueUpdater = new Thread(new ThreadStart(this.AnalogValueUpdate));
                this.AnalogValueUpdater.CurrentUICulture = CultureInfo.CurrentUICulture;
            }
            ThreadState threadState = this.AnalogValueUpdater.ThreadState;
            ThreadState threadState2 = threadState;
            if (threadState2 != ThreadState.Unstarted)
            {
                this.CloseThread();
                this.StartUpdateThread();
            }
            else
            {
                this.AnalogValueUpdater.Start();
            }
        }

        /// <summary>
        /// Clears the flag the worker polls, then waits up to one second for it to leave its loop.
        /// A worker still alive after that is aborted, and any exception from Abort is swallowed.
        /// The field is nulled in either case so that StartUpdateThread creates a fresh thread.
        /// </summary>
        public void CloseThread()
        {
            this.IndicatorUpdate = false;
            if (this.AnalogValueUpdater != null)
            {
                if (!this.AnalogValueUpdater.Join(1000))
                {
                    try
                    {
                        this.AnalogValueUpdater.Abort();
                    }
                    catch (Exception ex)
                    {
                        // Standard VB error-state bookkeeping; the exception is otherwise
                        // discarded.
                        ProjectData.SetProjectError(ex);
                        Exception ex2 = ex;
                        ProjectData.ClearProjectError();
                    }
                }
                this.AnalogValueUpdater = null;
            }
        }

        /// <summary>
        /// Starts polling, then picks the unit caption for the speed boxes from parameter 79 if the
        /// device has it. If 79 is absent, the captions keep their current text.
        /// </summary>
        public override void OnPageShow()
        {
            this.StartUpdateThread();
            bool parameterExists;
            (base.Wizard as RADrvAPIForm).DeviceAccessObj.GetDoesParameterExists(new ParameterID(0, 79, ParameterType.RealParameter), out parameterExists);
            if (parameterExists)
            {
                int internalValue = (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 79).InternalValue;
                // Values 2 to 4 are shifted down by 2 before the test. Worked cases: 1 stays 1 and
                // 3 becomes 1, both giving RPM; 0, 2 (becoming 0), 4 (becoming 2) and 5
                // (unchanged) give Hz.
                if (internalValue > 1 & internalValue <= 4)
                {
                    checked
                    {
                        internalValue -= 2;
                    }
                }
                if (internalValue == 1)
                {
                    this.speedrefahiLabel2.Text = PF700VC_SpeedTorqueControl_Page2.RPM;
                    this.speedrefaloLabel2.Text = PF700VC_SpeedTorqueControl_Page2.RPM;
                    this.moprateLabel2.Text = PF700VC_SpeedTorqueControl_Page2.RPM;
                    this.presetspeedLabel2.Text = PF700VC_SpeedTorqueControl_Page2.RPM;
                }
                else
                {
                    this.speedrefahiLabel2.Text = PF700VC_SpeedTorqueControl_Page2.Hz;
                    this.speedrefaloLabel2.Text = PF700VC_SpeedTorqueControl_Page2.Hz;
                    this.moprateLabel2.Text = PF700VC_SpeedTorqueControl_Page2.Hz;
                    this.presetspeedLabel2.Text = PF700VC_SpeedTorqueControl_Page2.Hz;
                }
            }
        }

        /// <summary>
        /// Stops the worker whenever the page is hidden, so device reads do not continue while the
        /// page is off screen.
        /// </summary>
        public override void OnPageUnshow()
        {
            this.CloseThread();
        }

        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                checked
                {
                    // A cached value above the maximum is clamped in both the box and the cache,
                    // with a message giving the old and new values. Example in a culture that uses
                    // a point: cached 12.5 against "10.000" sets the box and the cache to
                    // "10.000".
                    if (Convert.ToDouble((base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                    {
                        (base.Wizard as RADrvAPIForm).WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_SpeedTorqueControl_Page2.NewMaxChange, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                        myTextBox.Text = newMax;
                        (base.Wizard as RADrvAPIForm).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                    }
                    else
                    {
                        // Checked only when the maximum test fails, so a value is clamped at most
                        // once per call.
                        if (Convert.ToDouble((base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                        {
                            (base.Wizard as RADrvAPIForm).WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_SpeedTorqueControl_Page2.NewMinChange, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                            myTextBox.Text = newMin;
                            (base.Wizard as RADrvAPIForm).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                        }
                    }
                    // Stored even when no clamp happened, so later checks on the box use these
                    // limits.
                    myTextBox.UserEngMaxValue = newMax;
                    myTextBox.UserEngMinValue = newMin;
                }
            }
        }

        /// <summary>
        /// Recomputes the limits for every override-bounded box. For analog input 1, signaltype1
        /// entry 0 gives 0 to 10 and entry 1 gives 4 to 20. For analog input 2, entry 0 gives -10
        /// to 10 and entry 1 gives 4 to 20. The speed-reference and preset boxes get plus or minus
        /// parameter 82, and the MOP rate gets 0.2 up to parameter 55.
        /// </summary>
        protected void ModifyMinMax()
        {
            checked
            {
                if (this.signaltype1ComboBox.SelectedIndex == 0)
                {
                    ParameterTextBox myTextBox = this.analogln1loTextBox;
                    // Limits are three-decimal strings in the current culture, such as "10.000" or
                    // "10,000", so SetMinMax parses them back to the intended numbers.
                    this.SetMinMax(ref myTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln1loTextBox = myTextBox;
                    myTextBox = this.analogln1hiTextBox;
                    this.SetMinMax(ref myTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln1hiTextBox = myTextBox;
                }
                else
                {
                    ParameterTextBox myTextBox = this.analogln1loTextBox;
                    this.SetMinMax(ref myTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln1loTextBox = myTextBox;
                    myTextBox = this.analogln1hiTextBox;
                    this.SetMinMax(ref myTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln1hiTextBox = myTextBox;
                }
                if (this.signaltype2ComboBox.SelectedIndex == 0)
                {
                    ParameterTextBox myTextBox = this.analogln2loTextBox;
                    this.SetMinMax(ref myTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln2loTextBox = myTextBox;
                    myTextBox = this.analogln2hiTextBox;
                    this.SetMinMax(ref myTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln2hiTextBox = myTextBox;
                }
                else
                {
                    ParameterTextBox myTextBox = this.analogln2loTextBox;
                    this.SetMinMax(ref myTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln2loTextBox = myTextBox;
                    myTextBox = this.analogln2hiTextBox;
                    this.SetMinMax(ref myTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
                    this.analogln2hiTextBox = myTextBox;
                }
                ParameterTextBox myTextBox2 = this.speedrefahiTextBox;
                // Symmetric range built from the cached string of parameter 82: if it reads 60.0,
                // the box gets the maximum "60.0" and the minimum "-60.0".
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.speedrefahiTextBox = myTextBox2;
                myTextBox2 = this.speedrefaloTextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.speedrefaloTextBox = myTextBox2;
                myTextBox2 = this.moprateTextBox;
                // The lower bound of 0.2 is fixed; only the upper bound comes from parameter 55.
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 55).piEng.strEngValue, "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "2");
                this.moprateTextBox = myTextBox2;
                myTextBox2 = this.presetspeed1TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed1TextBox = myTextBox2;
                myTextBox2 = this.presetspeed2TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed2TextBox = myTextBox2;
                myTextBox2 = this.presetspeed3TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed3TextBox = myTextBox2;
                myTextBox2 = this.presetspeed4TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed4TextBox = myTextBox2;
                myTextBox2 = this.presetspeed5TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed5TextBox = myTextBox2;
                myTextBox2 = this.presetspeed6TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed6TextBox = myTextBox2;
                myTextBox2 = this.presetspeed7TextBox;
                this.SetMinMax(ref myTextBox2, (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "-" + (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
                this.presetspeed7TextBox = myTextBox2;
            }
        }

        /// <summary>
        /// Uses the standard event-handler signature. It gives the sending control an empty message
        /// on the info provider, replacing any clamp notice that SetMinMax left there.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            (base.Wizard as RADrvAPIForm).WizardInfoProvider.SetError(sender as Control, "");
        }

        /// <summary>
        /// Builds a 32-character string of bit values, most significant bit first, by testing the
        /// weights 2^31 down to 2^0 and subtracting each weight that fits. Example: 5 passes 2^2
        /// (leaving 1) and 2^0, giving 29 zeros followed by 101. A negative input never reaches any
        /// weight, so it yields 32 zeros.
        /// </summary>
        protected string IntToBinaryString(long initialInt)
        {
            // Starts at 2^32 because the loop halves before the first test, which makes 2^31 the
            // first weight.
            long bitWeight = checked((long)Math.Round(Math.Pow(2.0, 32.0)));
            string bits = "";
            // Only counts the 32 passes from 31 down to 0; it is not used as a string index.
            int bitIndex = 31;
            checked
            {
                bool flag;
                do
                {
                    bitWeight = (long)Math.Round(unchecked((double)bitWeight / 2.0));
                    flag = (initialInt >= bitWeight);
                    if (flag)
                    {
                        bits += "1";
                        initialInt -= bitWeight;
                    }
                    else
                    {
                        bits += "0";
                    }
                    bitIndex--;
                    flag = (unchecked(bitIndex >= 0));
                }
                while (flag);
            }
            return bits;
        }

        /// <summary>
        /// Rebuilds 320 from its cached value. Bit 0 follows signaltype1 and bit 1 follows
        /// signaltype2, but only while that combo box is enabled, so a disabled box keeps the
        /// cached bit. Example: cached 2, signaltype1 entry 1 and signaltype2 entry 0 give 2|1 = 3,
        /// then 3 &amp; 253 = 1.
        /// </summary>
        protected int ReturnParam320()
        {
            int num = (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 320).InternalValue;
            checked
            {
                bool enabled = this.signaltype1ComboBox.Enabled;
                if (enabled)
                {
                    if (this.signaltype1ComboBox.SelectedIndex == 0)
                    {
                        // Mask 254 keeps bits 1 to 7, so besides bit 0 it also clears any bit from
                        // 8 up; the mask 253 below does the same for bit 1.
                        num &= 254;
                    }
                    else
                    {
                        num |= 1;
                    }
                }
                enabled = this.signaltype2ComboBox.Enabled;
                if (enabled)
                {
                    if (this.signaltype2ComboBox.SelectedIndex == 0)
                    {
                        num &= 253;
                    }
                    else
                    {
                        num |= 2;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Rebuilds 194 from its cached value. Bits change only when the selected speed-control
        /// entry's EnumValue equals MOPINDEX; otherwise the cached value is returned untouched. It
        /// reads the combo box directly rather than through the Invoke helpers, so it expects the
        /// UI thread.
        /// </summary>
        protected int ReturnParam194()
        {
            int num = (base.Wizard as RADrvAPIForm).GetCachedParameter(this.portNumber, 194).InternalValue;
            checked
            {
                if (this.speedcontrolComboBox.SelectedIndex >= 0 && Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.speedcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.MOPINDEX, false))
                {
                    // Entry 1 of savestop clears bit 1 and entry 0 sets it; savepowerdown does the
                    // same for bit 0. Example: cached 0 with savestop entry 0 and savepowerdown
                    // entry 1 gives 2. The masks 253 and 254 also drop any bits from 8 up.
                    if (this.savestopComboBox.SelectedIndex == 1)
                    {
                        num &= 253;
                    }
                    else
                    {
                        num |= 2;
                    }
                    if (this.savepowerdownComboBox.SelectedIndex == 1)
                    {
                        num &= 254;
                    }
                    else
                    {
                        num |= 1;
                    }
                }
            }
            return num;
        }
    }
}
