/*
 * Runs a motor and encoder direction check as one page of the startup wizard, talking to the drive
 * through DeviceAccessObj. Showing the page pushes the wizard's changed values to the drive and
 * forces a set of test parameters, keeping their old values in ParamIDValNeedwrite fields. It then
 * starts the drive-control panel and, for supported encoders, polls auxiliary velocity feedback
 * into a label. Readings captured at stop or jog release are compared by sign, and the answer
 * handlers toggle the motor or encoder lead-reverse bits. Hiding the page waits for the drive and
 * restores the forced parameters.
 */
namespace PF753_StartupWizard
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Text;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;

    using RADrvWizardControls;
    using ZenmeTro;
    using PF755_StartupWizard;

    /// <summary>
    /// The page casts Wizard to RADrvAPIForm throughout, so it only works hosted in that form type.
    /// </summary>
    public class PF753_DirectionTest : RADrvWizardControls.WizardPage
	{
        /// <summary>
        /// Owning wizard, assigned only by the second constructor outside design mode; OnPageShow
        /// casts it to PF753_StartupWizard to look up the page that edits the selected encoder.
        /// </summary>
        private RADrvWizardControls.TreeWizardForm myparent = null;
        private bool m_IsOnline = false, m_IsReadOnly = false;

        /// <summary>
        /// Pairs WritePreRunParams with RestorePreRunParams: set after the test values are written
        /// so a repeated show cannot overwrite the saved originals, and cleared once they are
        /// restored.
        /// </summary>
        private bool m_bHasWrittenPreRunParams = false;
        /// <summary>
        /// Toggled on each successful lead-reverse write, so two successful swaps bring each flag
        /// back to false.
        /// </summary>
        private bool m_bSwappedMotorWires = false;
        private bool m_bSwappedEncoderWires = false;
        /// <summary>
        /// When true, IsEncoderDirectionReversed negates the captured open-loop feedback, so the
        /// encoder is compared with the direction the motor will turn once its lead-reverse bit has
        /// been flipped.
        /// </summary>
        private bool m_bShouldSwapMotorWires = false;
        /// <summary>
        /// Set when the user declines a swap or its write fails; the Yes handler stops on an
        /// encoder failure, and a motor failure keeps the failed text on the status label during a
        /// later encoder swap.
        /// </summary>
        private bool m_bFailedToSwapEncoderWires = false;
        private bool m_bFailedToSwapMotorWires = false;

        /// <summary>
        /// Change lines for the motor and encoder swaps; GetAppliedChanges adds each one only when
        /// it is non-empty.
        /// </summary>
        string m_AppliedChangesMotor = "";
        string m_AppliedChangesEncoder = "";
        /// <summary>
        /// Designer text of completedLabel, captured in the constructors and put back whenever the
        /// result becomes undecided again.
        /// </summary>
        string m_sTestStatusUnknown = "";

        /// <summary>
        /// Created on the first StartAuxVelFdbkUpdate call and disposed and cleared in
        /// StopAuxVelFdbkUpdate.
        /// </summary>
        protected IRAAcquisitionUpdate m_AcqUpdate = null;
        /// <summary>
        /// Polling first starts at half of this (501 ms); each update event restarts it at the full
        /// 1002 ms.
        /// </summary>
        private const int m_UpdateMS = 1002;
        /// <summary>
        /// Counters kept by the update and comm-loss handlers; they only feed the trace messages in
        /// LostCommEvent.
        /// </summary>
        protected int m_commLossTotal = 0;
        protected int m_commLossSinceLastGood = 0;
        protected int m_totalUpdates = 0;

        /// <summary>
        /// True once aux feedback polling has started; without it CaptureRefFdbks stores NaN for
        /// the encoder and IsEncoderDirectionReversed returns 0 without comparing.
        /// </summary>
        bool m_bEncoderUpdateStarted = false;
        /// <summary>
        /// Readings captured by CaptureRefFdbks from the encoder label, the drive feedback text and
        /// the reference text; all three become NaN when a capture happens while status bit 0x2 is
        /// clear.
        /// </summary>
        double m_dEncoderFdbkkCompare = 0;
        double m_dOpenLoopFdbkCompare = 0;
        double m_dReferenceCompare = 0;
        /// <summary>
        /// Cleared by Start and Jog presses and set by each capture, so the answer handlers capture
        /// for themselves only when no reading has been taken since the last start.
        /// </summary>
        bool m_bCapturedFeedbackValuesSinceStart = false;

        /// <summary>
        /// Each field holds a parameter ID, the value read from the drive before the test and
        /// whether the test overwrote it; RestoreParam writes the saved value back only when that
        /// flag is set.
        /// </summary>
        ParamIDValNeedwrite P_MtrCtlMode = new ParamIDValNeedwrite(new ParameterID(0, 35, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_PriVelFdbkSel = new ParamIDValNeedwrite(new ParameterID(0, 125, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_AuxVelFdbkSel = new ParamIDValNeedwrite(new ParameterID(0, 132, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_LogicMask = new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_AutoMask = new ParamIDValNeedwrite(new ParameterID(0, 325, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_ManCmdMask = new ParamIDValNeedwrite(new ParameterID(0, 326, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_ManRefMask = new ParamIDValNeedwrite(new ParameterID(0, 327, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_SpeedRefSel = new ParamIDValNeedwrite(new ParameterID(0, 545, ParameterType.RealParameter), 0, false);
        ParamIDValNeedwrite P_AccellTime1 = new ParamIDValNeedwrite(new ParameterID(0, 535, ParameterType.RealParameter), 0, false);

        /// <summary>
        /// IDs whose wizard value differs from the drive, rebuilt on each OnPageShow and written by
        /// WritePreRunParams.
        /// </summary>
        protected List<ParameterID> parametersToWrite = new List<ParameterID>(20);
        /// <summary>
        /// One StoredValue per ID written before the test, keeping the first; GetAppliedChanges
        /// reports those whose cached value still differs from its original.
        /// </summary>
        protected Dictionary<ParameterID, RADrvWizardControls.StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);

        /// <summary>
        /// Auxiliary velocity feedback parameter that StartAuxVelFdbkUpdate polls into
        /// encoderFeedback.
        /// </summary>
        protected ParameterID PID_AuxVelFdbk = new ParameterID(0, 134, ParameterType.RealParameter);
        /// <summary>
        /// Only ever assigned UpdateAllAtRate in this class.
        /// </summary>
        UpdatePriority m_UpdatePriority = UpdatePriority.UpdateAllAtRate;

        #region Construction

        /// <summary>
        /// Parameterless form for the designer; myparent stays null, so the encoder-page lookup in
        /// OnPageShow needs the other constructor.
        /// </summary>
        public PF753_DirectionTest()
		{
			InitializeComponent();
            // Captured after InitializeComponent has applied the resources and before any handler
            // changes the label.
            m_sTestStatusUnknown = completedLabel.Text;
        }

        public PF753_DirectionTest(RADrvWizardControls.TreeWizardForm mywizard)
		{
			if (!DesignMode)
			{
				myparent = mywizard;
			}            
            InitializeComponent();
            m_sTestStatusUnknown = completedLabel.Text;
        }
        #endregion

        #region PageEventHandlers
        /// <summary>
        /// Resets the answer and encoder controls. Online and writable, it picks the encoder
        /// lead-reverse bit, queues changed wizard parameters, forces the test parameters and
        /// starts the drive panel. Read-only shows a message; offline only resets controls. The
        /// wait cursor covers the whole method.
        /// </summary>
        public override void OnPageShow()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            base.OnPageShow();

            // Rebuilt on every show, since values may have changed on other wizard pages in
            // between.
            parametersToWrite.Clear();
            ((RADrvAPIForm)Wizard).DeviceAccessObj.IsDeviceOnline(out m_IsOnline);
            m_IsReadOnly = DeviceAccessObj.ReadOnlyMode;
            AgainLabel.Visible = false;
            AgainButton.Visible = false;
            // The answer controls stay disabled until the Start or Jog press handlers enable them,
            // so no answer can be given before the drive has been commanded.
            noRadioButton.Enabled = false;
            yesRadioButton.Enabled = false;
            motorDirectionQuestionLabel.Enabled = false;
            encoderFeedback.Enabled = false;
            EncoderLeadReverseCheckBox.Enabled = false;
            encoderFeedback.Visible = false;
            encoderFdbkLabel.Visible = false;

            if (m_IsOnline)
            {
                driveControlUI1.Visible = true;

                if (!m_IsReadOnly)
                {
                    offlineLabel.Visible = false;

                    // A primary selection above 10000 is port-encoded and is the only case in
                    // which an encoder lead-reverse bit is looked for; otherwise the encoder
                    // controls stay hidden and disabled.
                    CachedParameter param = ((RADrvAPIForm)Wizard).GetCachedParameter(P_PriVelFdbkSel.PID);
                    //if the encoder is port encoders
                    if (param.InternalValue > 10000) //multifeedback
                    {
                        // Splits the selection into port and parameter number: for example 50005
                        // gives port 5 and parameter 5.
                        ParameterID encoderID = new ParameterID(param.InternalValue / 10000, param.InternalValue % 10000, false, true);
                        ParameterID leadReversedParamID = null;
                        WizardPage encoderPage = null;


                        int FamilyCode;
                        DeviceAccessObj.GetFamilyCode(encoderID.Port, out FamilyCode);
                        int ConfigCode;
                        DeviceAccessObj.GetConfigCode(encoderID.Port, out ConfigCode);

                        // Only three family/config combinations map to a lead-reverse bit. Config
                        // 33: parameter 8 bit 0 when parameter 5 is selected, else 38 bit 0.
                        // Config 36: parameter 1 bit 5 when 4 is selected, else 11 bit 5. Config
                        // 32: always parameter 1 bit 5.
                        if (FamilyCode == 160 && ConfigCode == 33)
                        {
                            if (encoderID.Number == 5)
                                leadReversedParamID = new ParameterID(encoderID.Port, 8, encoderID.Type);
                            else
                                leadReversedParamID = new ParameterID(encoderID.Port, 38, encoderID.Type);
                            EncoderLeadReverseCheckBox.ParameterID = leadReversedParamID;
                            EncoderLeadReverseCheckBox.BitNumber = 0;
                        }
                        else if (FamilyCode == 160 && ConfigCode == 36)
                        {
                            if (encoderID.Number == 4)
                                leadReversedParamID = new ParameterID(encoderID.Port, 1, encoderID.Type);
                            else
                                leadReversedParamID = new ParameterID(encoderID.Port, 11, encoderID.Type);
                            EncoderLeadReverseCheckBox.ParameterID = leadReversedParamID;
                            EncoderLeadReverseCheckBox.BitNumber = 5;
                        }
                        else if (FamilyCode == 160 && ConfigCode == 32)
                        {
                            leadReversedParamID = new ParameterID(encoderID.Port, 1, encoderID.Type);
                            EncoderLeadReverseCheckBox.ParameterID = leadReversedParamID;
                            EncoderLeadReverseCheckBox.BitNumber = 5;
                        }

                        // For other combinations the checkbox keeps the ID it already had and that
                        // ID's IsValid decides; the encoder controls appear only if polling
                        // actually starts, so the encoder swap is offered only with a live
                        // feedback label.
                        if (EncoderLeadReverseCheckBox.ParameterID.IsValid == true)
                        {
                            if (StartAuxVelFdbkUpdate() == true)
                            {
                                encoderFeedback.Visible = true;
                                encoderFdbkLabel.Visible = true;
                                EncoderLeadReverseCheckBox.Enabled = true;
                            }

                        }
                        else
                        {
                            EncoderLeadReverseCheckBox.Enabled = false;
                        }

                        // Also queues the parameters used on the wizard page already built for
                        // this encoder, so the drive runs with the encoder settings edited there;
                        // a null page adds nothing.
                        encoderPage = (this.myparent as PF753_StartupWizard).GetExistingEncoderPage(encoderID);
                        AddToParametersToWriteIfChanged(encoderPage);
                    }

                    // These motor and loop parameters are queued only when the wizard value
                    // differs from the drive, and must be queued before WritePreRunParams writes
                    // the list.
                    AddToParametersToWriteIfChanged(new ParameterID(0, 35, ParameterType.RealParameter)); //MtrCtrlMode
                    AddToParametersToWriteIfChanged(new ParameterID(0, 309, ParameterType.RealParameter)); //MtrSCRKitID
                    AddToParametersToWriteIfChanged(new ParameterID(0, 65, ParameterType.RealParameter)); //MtrTypeSel
                    AddToParametersToWriteIfChanged(new ParameterID(0, 60, ParameterType.RealParameter)); //MtrKitRated_Volts
                    AddToParametersToWriteIfChanged(new ParameterID(0, 61, ParameterType.RealParameter)); //MtrKitRated_Amps
                    AddToParametersToWriteIfChanged(new ParameterID(0, 62, ParameterType.RealParameter)); //MtrKitRated_kW
                    AddToParametersToWriteIfChanged(new ParameterID(0, 63, ParameterType.RealParameter)); //MtrKitRated_Hz
                    AddToParametersToWriteIfChanged(new ParameterID(0, 36, ParameterType.RealParameter)); //MtrRatedSpeed
                    AddToParametersToWriteIfChanged(new ParameterID(0, 125, ParameterType.RealParameter)); //PriVelFdbkSel
                    AddToParametersToWriteIfChanged(new ParameterID(0, 135, ParameterType.RealParameter)); //PriVelFdbkResource
                    AddToParametersToWriteIfChanged(new ParameterID(0, 30, ParameterType.RealParameter)); //LoopAKp
                    AddToParametersToWriteIfChanged(new ParameterID(0, 29, ParameterType.RealParameter)); //LoopAuxRes 
                    AddToParametersToWriteIfChanged(new ParameterID(0, 26, ParameterType.RealParameter)); //LoopAIntegratorLim
                    AddToParametersToWriteIfChanged(new ParameterID(0, 25, ParameterType.RealParameter)); //LoopAIntegratorRes
                    AddToParametersToWriteIfChanged(new ParameterID(0, 27, ParameterType.RealParameter)); //LoopAPositiveClamp 
                    AddToParametersToWriteIfChanged(new ParameterID(0, 28, ParameterType.RealParameter)); //LoopANegativeClamp 
                    AddToParametersToWriteIfChanged(new ParameterID(0, 413, ParameterType.RealParameter)); //VelRipCompGain
                    AddToParametersToWriteIfChanged(new ParameterID(0, 31, ParameterType.RealParameter)); //LoopAINScale 
                    // Runs before StartDriveControl so the drive has the test settings before any
                    // start or jog.
                    WritePreRunParams();

                    driveControlUI1.StartDriveControl();
                }
                else
                {
                    // In read-only mode the drive panel is shown but nothing is written and drive
                    // control is not started.
                    offlineLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.ReadOnlyMode;
                    offlineLabel.Visible = true;
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Compares the drive-side value with the wizard's cached value for the same ID; the
        /// Contains check keeps an ID shared by the encoder page and the fixed list from being
        /// queued twice.
        /// </summary>
        void AddToParametersToWriteIfChanged(ParameterID pid)
        {
            CachedParameter cParam = ((RADrvAPIForm)Wizard).GetCachedParameter(pid);

            if ((cParam.DriveInternalValue != cParam.InternalValue) && !parametersToWrite.Contains(pid))
                parametersToWrite.Add(pid);
        }

        /// <summary>
        /// Walks every parameter control on the page and queues each ID it uses through the ID
        /// overload.
        /// </summary>
        void AddToParametersToWriteIfChanged(WizardPage page)
        {
            if (page == null)
            {
                return;
            }
            List<IParameterControl> controls;
            RADrvWizardControls.RADrvAPIForm.GetParameterControlsInControl(page, out controls);

            foreach (IParameterControl ctrl in controls)
            {
                foreach (ParameterID pid in ctrl.GetUsedParameterIDs())
                {
                    AddToParametersToWriteIfChanged(pid);
                }
            }
        }

        public override void OnPageUnshow()
        {
			base.OnPageUnshow();
            // Only an online page started drive control and may have written test values, so only
            // then is there anything to stop or restore.
            if (m_IsOnline)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                driveControlUI1.Stop();
                driveControlUI1.StopDriveControl();
                driveControlUI1.Visible = false;

                int i = 0, DriveLogicCommand = 0;
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand);
                // Polls parameter 935 every 500 ms while bit 0x2 is set, at most 120 times (about
                // 60 s); a read returning nonzero ends the wait early.
                while (((DriveLogicCommand & 0x2) == 2) && i < 120)
                {
                    System.Threading.Thread.Sleep(500);
                    if (DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand) != 0)
                    {
                        // With i at 120 the increment makes it 121, so the loop ends after this
                        // pass.
                        i = 120;
                    }
                    ++i;
                }

                // Restore runs after the wait even if the bit never cleared within the limit.
                RestorePreRunParams();
                noRadioButton.Enabled = false;
                yesRadioButton.Enabled = false;
                noRadioButton.Checked = false;
                yesRadioButton.Checked = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Runs once per show/unshow pair: first writes each queued ID's cached value and records
        /// it for GetAppliedChanges, then for each of the nine test parameters reads the drive
        /// value, decides whether it must change and writes the test value.
        /// </summary>
        private void WritePreRunParams()
        {
            if (m_bHasWrittenPreRunParams) { return; }
            foreach (ParameterID id in parametersToWrite)
            {
                // The record is built before the write; only the first one per ID is kept, so
                // repeated shows keep the earliest.
                StoredValue val = new StoredValue(id, myparent, DeviceAccessObj);
                ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(id).pi.nValue, id);
                if (!m_ChangedParamValues.ContainsKey(id))
                {
                    m_ChangedParamValues.Add(id, val);
                }
            }
            

            //save current parameters
            DeviceAccessObj.GetParameterValue(P_MtrCtlMode.PID, out P_MtrCtlMode.Value);
            // Writes 1 unless the mode is already 1, 5 or 6; the value read stays in Value for the
            // restore.
            P_MtrCtlMode.NeedToWrite = !((P_MtrCtlMode.Value == 1) || (P_MtrCtlMode.Value == 5 || (P_MtrCtlMode.Value == 6)));
            if (P_MtrCtlMode.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_MtrCtlMode.PID, 1);

            DeviceAccessObj.GetParameterValue(P_PriVelFdbkSel.PID, out P_PriVelFdbkSel.Value);
            // Forced to 137 unless it already holds 137.
            P_PriVelFdbkSel.NeedToWrite = !(P_PriVelFdbkSel.Value == 137);
            if (P_PriVelFdbkSel.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_PriVelFdbkSel.PID, 137);

            DeviceAccessObj.GetParameterValue(P_AuxVelFdbkSel.PID, out P_AuxVelFdbkSel.Value);
            CachedParameter param = ((RADrvAPIForm)Wizard).GetCachedParameter(P_PriVelFdbkSel.PID);
            // The auxiliary selection is matched to the wizard's cached primary selection, not to
            // the 137 just written to the drive, so it carries the feedback source chosen in the
            // wizard.
            P_AuxVelFdbkSel.NeedToWrite = !(P_AuxVelFdbkSel.Value == param.InternalValue);
            if (P_AuxVelFdbkSel.NeedToWrite)
            {
                DeviceAccessObj.SetParameterValue(P_AuxVelFdbkSel.PID, param.InternalValue);
            }

            DeviceAccessObj.GetParameterValue(P_LogicMask.PID, out P_LogicMask.Value);
            int portnum;
            // Each of the four masks must have bit portnum set for the connected port; for example
            // portnum 2 with a mask of 0x1 fails the 0x4 test and 0x5 is written, while 0x7
            // already passes and is left alone.
            DeviceAccessObj.GetConnectedPortValue(out portnum);
            P_LogicMask.NeedToWrite = !((P_LogicMask.Value & (1 << portnum)) == (1 << portnum));
            if (P_LogicMask.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_LogicMask.PID, (P_LogicMask.Value | (1 << portnum)));

            DeviceAccessObj.GetParameterValue(P_AutoMask.PID, out P_AutoMask.Value);
            P_AutoMask.NeedToWrite = !((P_AutoMask.Value & (1 << portnum)) == (1 << portnum));
            if (P_AutoMask.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_AutoMask.PID, (P_AutoMask.Value | (1 << portnum)));

            DeviceAccessObj.GetParameterValue(P_ManCmdMask.PID, out P_ManCmdMask.Value);
            P_ManCmdMask.NeedToWrite = !((P_ManCmdMask.Value & (1 << portnum)) == (1 << portnum));
            if (P_ManCmdMask.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_ManCmdMask.PID, (P_ManCmdMask.Value | (1 << portnum)));

            DeviceAccessObj.GetParameterValue(P_ManRefMask.PID, out P_ManRefMask.Value);
            P_ManRefMask.NeedToWrite = !((P_ManRefMask.Value & (1 << portnum)) == (1 << portnum));
            if (P_ManRefMask.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_ManRefMask.PID, (P_ManRefMask.Value | (1 << portnum)));

            DeviceAccessObj.GetParameterValue(P_SpeedRefSel.PID, out P_SpeedRefSel.Value);
            // Ports 1–6 expect 870 + port and ports 13–14 expect 864 + port, compared modulo 1000:
            // port 3 expects 873, so 2873 counts as set; port 13 expects 877.
            if (portnum > 0 && portnum <= 6)
            {
                P_SpeedRefSel.NeedToWrite = !((P_SpeedRefSel.Value % 1000) == (870 + portnum));
            }
            else if (portnum >= 13 && portnum <= 14)
            {
                P_SpeedRefSel.NeedToWrite = !((P_SpeedRefSel.Value % 1000) == (864 + portnum));
            }
            else
            {
                // Any other port, including 0, is never written; the user is warned with the
                // parameter number and name instead.
                P_SpeedRefSel.NeedToWrite = false;
                structFullParameterInfo paramInfo;
                DeviceAccessObj.GetNonValueOnlineParameterInfo(P_SpeedRefSel.PID, out paramInfo);
                MessageBox.Show(String.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToVerifyParamSet,
                    P_SpeedRefSel.PID.Number.ToString() + " - " + paramInfo.strName));
            }

            if (P_SpeedRefSel.NeedToWrite)
            {
                if (portnum > 0 && portnum <= 6)
                {
                    DeviceAccessObj.SetParameterValue(P_SpeedRefSel.PID, 870 + portnum);
                }
                else if (portnum >= 13 && portnum <= 14)
                {
                    DeviceAccessObj.SetParameterValue(P_SpeedRefSel.PID, 864 + portnum);
                }
            }

            DeviceAccessObj.GetParameterValue(P_AccellTime1.PID, out P_AccellTime1.Value);
            // The raw 32-bit value is reinterpreted as float bits, not converted numerically.
            float currentAccelValue = BitConverter.ToSingle(BitConverter.GetBytes(P_AccellTime1.Value), 0);
            // A time below 100.0 is raised to 100.0, written back as the float's bit pattern; for
            // example 20.0 becomes 100.0, while 100.0 or more is untouched.
            P_AccellTime1.NeedToWrite = currentAccelValue < 100.0f;
            if (P_AccellTime1.NeedToWrite)
                DeviceAccessObj.SetParameterValue(P_AccellTime1.PID, BitConverter.ToInt32(BitConverter.GetBytes(100.0f), 0));
            
            // Set regardless of the write results, since none of the SetParameterValue return
            // codes are checked.
            m_bHasWrittenPreRunParams = true;
            
            
        }
        
        /// <summary>
        /// Restores in the same order the values were written and clears the flag, so a second call
        /// does nothing and the next show writes again.
        /// </summary>
        private void RestorePreRunParams()
        {
            if (m_bHasWrittenPreRunParams)
            {
                RestoreParam(P_MtrCtlMode);
                RestoreParam(P_PriVelFdbkSel);
                RestoreParam(P_AuxVelFdbkSel);
                RestoreParam(P_LogicMask);
                RestoreParam(P_AutoMask);
                RestoreParam(P_ManCmdMask);
                RestoreParam(P_ManRefMask);
                RestoreParam(P_SpeedRefSel);
                RestoreParam(P_AccellTime1);
                m_bHasWrittenPreRunParams = false;
            }
            
        }

        /// <summary>
        /// Returns the write's status code, or 0 when nothing needed restoring; clearing
        /// NeedToWrite keeps a repeated call from writing the same value twice.
        /// </summary>
        private int RestoreParam(ParamIDValNeedwrite pVal)
        {
            int returnresult = 0;
            if (pVal.NeedToWrite)
            {
                returnresult = DeviceAccessObj.SetParameterValue(pVal.PID, pVal.Value);
                pVal.NeedToWrite = false;
            }
            return returnresult;
        }

        /// <summary>
        /// Returns 0 when directions agree or no encoder polling is active, 1 when they differ, and
        /// -1 after a message box when the readings cannot be compared.
        /// </summary>
        private int IsEncoderDirectionReversed()
        {
            if (m_bEncoderUpdateStarted == false)
                return 0;

            // An encoder reading within ±0.0001 counts as no feedback, which includes the 0 left
            // by a failed parse in CaptureRefFdbks.
            if ((m_dEncoderFdbkkCompare < 0.0001 && m_dEncoderFdbkkCompare > -0.0001) || double.IsNaN(m_dEncoderFdbkkCompare) || double.IsNaN(m_dOpenLoopFdbkCompare))
            {
                MessageBox.Show(PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToCompareNoEncFdbk);
                return -1;
            }

            // A reference within ±0.0001 or NaN gives too little motion to judge direction.
            if ((m_dReferenceCompare < 0.0001 && m_dReferenceCompare > -0.0001) || double.IsNaN(m_dReferenceCompare))
            {
                MessageBox.Show(PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToCompareRefTooSmall);
                return -1;
            }

            // The field itself is negated to model the swapped motor: open-loop 30, encoder −29.8
            // with a swap pending gives −30 and a match of 0.
            if (m_bShouldSwapMotorWires)
            {
                m_dOpenLoopFdbkCompare = 0 - m_dOpenLoopFdbkCompare;
            }

            // Only signs are compared; an open-loop value of exactly 0 fits neither case and
            // returns 1.
            if ((m_dOpenLoopFdbkCompare > 0 && m_dEncoderFdbkkCompare > 0) ||
                (m_dOpenLoopFdbkCompare < 0 && m_dEncoderFdbkkCompare < 0))
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Asks whether to reverse the motor; when bit 0x2 of parameter 935 is set the question
        /// includes stopping first. Yes toggles motorLeadReverseCheckBox and writes it; No or a
        /// failed write marks failure. Returns the write result, or an empty WriteResult when
        /// declined.
        /// </summary>
        private WriteResult SwapMotorDirection()
        {
            WriteResult result = new WriteResult();

            DialogResult button;
            int DriveLogicCommand = 0;
            DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand);
            if ((DriveLogicCommand & 0x2) == 2)
            {
                button = MessageBox.Show(string.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.AskReverseMotorStop, Environment.NewLine + Environment.NewLine),
                    PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (button == DialogResult.Yes)
                {
                    driveControlUI1.Stop();
                    int i = 0;
                    DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand);
                    // Waits on the panel's DriveLogicStatus, up to 120 passes of 500 ms; Refresh
                    // repaints the page while the UI thread sleeps, and a failed read of 935 ends
                    // the wait early.
                    while (((driveControlUI1.DriveLogicStatus & 0x2) == 2) && i < 120)
                    {
                        System.Threading.Thread.Sleep(500);
                        Refresh();
                        if (DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand) != 0)
                        {
                            i = 120;
                        }
                        ++i;
                    }
                }
            }
            else
            {
                button = MessageBox.Show(string.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.AskReverseMotor, Environment.NewLine + Environment.NewLine),
                    PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            // Declining leaves the checkbox and the drive unchanged and marks the test failed.
            if (button == DialogResult.No)
            {
                m_bFailedToSwapMotorWires = true;
                completedPicture.Visible = false;
                completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                m_AppliedChangesMotor = PF753_DirectionTestResources.PF753_DirectionTest_Page2.DirectionTestWire;
                return result;
            }
            else
            {
                // The designer binds this checkbox to bit 4 of parameter 40, so flipping it and
                // writing toggles that bit on the drive.
                motorLeadReverseCheckBox.Checked = !motorLeadReverseCheckBox.Checked;
                result = motorLeadReverseCheckBox.WriteToParameter();
                if (result.HasMajorErrors)
                {
                    m_bFailedToSwapMotorWires = true;
                    completedPicture.Visible = false;
                    completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                    MessageBox.Show(PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwapMessage, PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwapTitle);
                    m_AppliedChangesMotor = PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwap + Environment.NewLine;
                }
                else
                {
                    m_bFailedToSwapMotorWires = false;
                    // On success the status returns to undecided so the user can rerun the test
                    // with the swapped wiring.
                    m_bSwappedMotorWires = !m_bSwappedMotorWires;
                    completedPicture.Visible = false;
                    completedLabel.Text = m_sTestStatusUnknown;
                    MessageBox.Show(PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwapMessage, PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwapTitle);
                    m_AppliedChangesMotor = PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwap + Environment.NewLine;
                }
            }
            return result;
        }

        /// <summary>
        /// Same question-and-toggle flow as SwapMotorDirection, using the encoder lead-reverse bit
        /// chosen in OnPageShow.
        /// </summary>
        private WriteResult SwapEncoderDirection()
        {
            WriteResult result = new WriteResult();
            // Cleared up front so an earlier declined swap does not stay flagged.
            m_bFailedToSwapEncoderWires = false;

            DialogResult button;
            int DriveLogicCommand = 0;
            DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand);
            if ((DriveLogicCommand & 0x2) == 2)
            {
                button = MessageBox.Show(string.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.AskReverseEncoderStop, Environment.NewLine + Environment.NewLine),
                    PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (button == DialogResult.Yes)
                {
                    driveControlUI1.Stop();
                    int i = 0;
                    DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand);
                    while (((driveControlUI1.DriveLogicStatus & 0x2) == 2) && i < 120)
                    {
                        System.Threading.Thread.Sleep(500);
                        Refresh();
                        if (DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out DriveLogicCommand) != 0)
                        {
                            i = 120;
                        }
                        ++i;
                    }
                }
            }
            else
            {
                button = MessageBox.Show(string.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.AskReverseEncoder, Environment.NewLine + Environment.NewLine),
                    PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (button == DialogResult.No)
            {
                m_bFailedToSwapEncoderWires = true;
                completedPicture.Visible = false;
                completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;                
                m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.DirectionTestEncoder;
                return result;
            }
            else
            {
                EncoderLeadReverseCheckBox.Checked = !EncoderLeadReverseCheckBox.Checked;
                result = EncoderLeadReverseCheckBox.WriteToParameter();
                if (result.HasMajorErrors)
                {
                    m_bFailedToSwapEncoderWires = true;
                    completedPicture.Visible = false;
                    completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                    MessageBox.Show(PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwapMessageEncoder, PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwapTitle);
                    m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.FailedSwapEncoder + Environment.NewLine;
                }
                else
                {
                    m_bFailedToSwapEncoderWires = false;
                    m_bSwappedEncoderWires = !m_bSwappedEncoderWires;

                    string encoderRev = "";
                    int FamilyCode;
                    DeviceAccessObj.GetFamilyCode(EncoderLeadReverseCheckBox.ParameterID.Port, out FamilyCode);
                    int ConfigCode;
                    DeviceAccessObj.GetConfigCode(EncoderLeadReverseCheckBox.ParameterID.Port, out ConfigCode);

                    // encoderRev is filled only for family 160 with config 33 or 36 and a
                    // port-encoded aux selection: "0 " when its parameter is 5 or less, "1 "
                    // otherwise (50003 gives "0 ", 50007 gives "1 "); otherwise it stays empty.
                    if (FamilyCode == 160)
                    {
                        if (ConfigCode == 33 || ConfigCode == 36)
                        {
                            CachedParameter param = ((RADrvAPIForm)Wizard).GetCachedParameter(P_AuxVelFdbkSel.PID);
                            if (param.InternalValue > 10000)
                            {
                                if ((param.InternalValue % 10000) <= 5)
                                    encoderRev = "0 ";
                                else
                                    encoderRev = "1 ";
                            }
                        }
                    }



                    completedPicture.Visible = false;
                    // A motor swap that failed keeps its failed text instead of being reset to
                    // undecided.
                    if (m_bFailedToSwapMotorWires == false)
                    {
                        completedLabel.Text = m_sTestStatusUnknown;
                    }
                    // The message is formatted with encoderRev, the port and the full parameter ID
                    // as its three arguments.
                    MessageBox.Show(string.Format(PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwapMessageEncoder,
                        encoderRev, EncoderLeadReverseCheckBox.ParameterID.Port, EncoderLeadReverseCheckBox.ParameterID),
                        PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwapTitle);
                    m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.SucessSwapEncoder + Environment.NewLine;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the summary: passed or not completed by comparing the label text with the
        /// TestPassed resource, then the motor and encoder lines when non-empty, then each pre-test
        /// write whose cached value differs from its original, then the base page's entries.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList result = new ArrayList();
            if (completedLabel.Text == PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestPassed)
            {
                result.Add(PF753_DirectionTestResources.PF753_DirectionTest_Page2.DirectionTestCompleted);
            }
            else
            {
                result.Add(PF753_DirectionTestResources.PF753_DirectionTest_Page2.DirectionTestNotCompleted);
            }

            if (m_AppliedChangesMotor.Length > 0)
            {
                result.Add(m_AppliedChangesMotor);
            }
            if (m_AppliedChangesEncoder.Length > 0)
            {
                result.Add(m_AppliedChangesEncoder);
            }

            foreach (StoredValue newvalue in m_ChangedParamValues.Values)
            {
                CachedParameter cParam = ((RADrvAPIForm)Wizard).GetCachedParameter(newvalue.savedParameter);

                // IDs the cache returns null for are skipped.
                if ((cParam != null) && ((cParam.OriginalInternalValue != cParam.InternalValue)))
                {
                    result.Add(newvalue.CreateUpdatedString());
                }
            }

            result.AddRange(base.GetAppliedChanges());
            return result;
        }

        /// <summary>
        /// Yes means the motor turned as expected: compares the encoder with the raw feedback,
        /// offers an encoder swap when the signs differ and marks the test passed unless that swap
        /// is declined or fails.
        /// </summary>
        private void yesRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (yesRadioButton.Checked)
            {
                // Captures now only while status bit 0x2 is set and nothing was captured since the
                // last Start or Jog; otherwise the readings from stop or jog release are used.
                if (m_bCapturedFeedbackValuesSinceStart == false && (driveControlUI1.DriveLogicStatus & 0x2) == 0x2)
                {
                    CaptureRefFdbks(false);
                }
                // No motor swap is pending, so the encoder is compared with the unmodified
                // open-loop feedback.
                m_bShouldSwapMotorWires = false;
                int ret = IsEncoderDirectionReversed();
                if (ret == -1)
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                    m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToCompareRefTooSmall;
                    // Unchecking raises CheckedChanged again with Checked false, which this
                    // handler ignores.
                    yesRadioButton.Checked = false;
                    return;
                }
                else if (ret == 1)
                {
                    this.SwapEncoderDirection();

                    // A declined or failed encoder swap keeps the failed status and leaves the
                    // Again controls hidden.
                    if (m_bFailedToSwapEncoderWires)
                    {
                        return;
                    }
                }

                AgainLabel.Visible = true;
                AgainButton.Visible = true;
                completedPicture.Visible = true;
                completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestPassed;
                // A pass drops any earlier motor-swap line, so GetAppliedChanges then reports only
                // the pass and any encoder line.
                m_AppliedChangesMotor = "";
            }
        }

        /// <summary>
        /// No means the motor turned the wrong way: offers a motor swap, then compares the encoder
        /// against the swapped direction and offers an encoder swap when the signs differ.
        /// </summary>
        private void noRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (noRadioButton.Checked)
            {
                if (m_bCapturedFeedbackValuesSinceStart == false && (driveControlUI1.DriveLogicStatus & 0x2) == 0x2)
                {
                    CaptureRefFdbks(false);
                }
                completedPicture.Visible = false;
                completedLabel.Text = m_sTestStatusUnknown;
                // Set before the swap and then to whether it succeeded, so the open-loop value is
                // negated only when the motor bit was really toggled; after a decline the encoder
                // is compared with the raw feedback.
                m_bShouldSwapMotorWires = true;
                SwapMotorDirection();
                m_bShouldSwapMotorWires = !m_bFailedToSwapMotorWires;

                // -1 marks the test failed; 1 offers an encoder swap; 0 leaves the status
                // undecided for a rerun.
                int ret = IsEncoderDirectionReversed();
                if (ret == -1)
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                    m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToCompareRefTooSmall;
                    return;
                }
                else if (ret == 1)
                {
                    this.SwapEncoderDirection();
                }
            }
        }

        /// <summary>
        /// Repeats the No sequence after a pass, reversing the motor again.
        /// </summary>
        private void AgainButton_Click(object sender, System.EventArgs e)
        {
            if (m_bCapturedFeedbackValuesSinceStart == false && (driveControlUI1.DriveLogicStatus & 0x2) == 0x2)
            {
                CaptureRefFdbks(false);
            }
            completedPicture.Visible = false;
            completedLabel.Text = m_sTestStatusUnknown;
            m_bShouldSwapMotorWires = true;
            SwapMotorDirection();
            m_bShouldSwapMotorWires = !m_bFailedToSwapMotorWires;

            int ret = IsEncoderDirectionReversed();
            if (ret == -1)
            {
                completedPicture.Visible = false;
                completedLabel.Text = PF753_DirectionTestResources.PF753_DirectionTest_Page2.TestFailed;
                m_AppliedChangesEncoder = PF753_DirectionTestResources.PF753_DirectionTest_Page2.UnableToCompareRefTooSmall;
                return;
            }
            else if (ret == 1)
            {
                this.SwapEncoderDirection();
            }

            // Clearing both buttons lets the user answer again; each raises CheckedChanged with
            // Checked false, which both handlers ignore.
            yesRadioButton.Checked = false;
            noRadioButton.Checked = false;
        }

        #region ButtonEvents
        /// <summary>
        /// Enables the answer controls and invalidates earlier readings so the next capture
        /// reflects this run.
        /// </summary>
        private void driveControlUI1_BeforeJogPressed(object sender, CancelEventArgs e)
        {
            yesRadioButton.Enabled = true;
            noRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
            m_bCapturedFeedbackValuesSinceStart = false;
        }

        private void driveControlUI1_BeforeStartPressed(object sender, CancelEventArgs e)
        {
            yesRadioButton.Enabled = true;
            noRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
            m_bCapturedFeedbackValuesSinceStart = false;
        }

        /// <summary>
        /// Stop captures against the drive reference, jog release against the jog reference; both
        /// run in the panel's before-events, while status bit 0x2 can still be set.
        /// </summary>
        private void driveControlUI1_BeforeStopPressed(object sender, CancelEventArgs e)
        {
            CaptureRefFdbks(false);
        }

        private void driveControlUI1_BeforeJogReleased(object sender, CancelEventArgs e)
        {
            CaptureRefFdbks(true);
        }

        /// <summary>
        /// Reads the compare values from the panel and encoder label only while status bit 0x2 is
        /// set; otherwise all three become NaN, which makes IsEncoderDirectionReversed return -1
        /// when encoder polling is active.
        /// </summary>
        private void CaptureRefFdbks(bool useJog)
        {
            if ((driveControlUI1.DriveLogicStatus & 0x2) == 2)
            {
                try
                {
                    // Set before parsing, and any exception in the block is swallowed, so a failed
                    // capture still counts as taken and leaves whichever values were already
                    // assigned.
                    m_bCapturedFeedbackValuesSinceStart = true;
                    if (m_bEncoderUpdateStarted)
                    {
                        // TryParse leaves 0 on failure, which IsEncoderDirectionReversed treats as
                        // no encoder feedback.
                        double.TryParse(encoderFeedback.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out m_dEncoderFdbkkCompare);
                    }
                    else
                    {
                        m_dEncoderFdbkkCompare = double.NaN;
                    }
                    // Keeps the text up to its last digit or '.', dropping trailing text: "-12.5
                    // abc" parses as -12.5; text with no digit gives an empty string and 0.
                    double.TryParse(driveControlUI1.DriveFeedbackText.Substring(0, driveControlUI1.DriveFeedbackText.LastIndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' }) + 1),
                        NumberStyles.Any, NumberFormatInfo.CurrentInfo, out m_dOpenLoopFdbkCompare);
                    if (useJog)
                    {                        
                        // A jog uses the jog reference text; otherwise the current drive reference
                        // text is read from the panel.
                        double.TryParse(driveControlUI1.DriveJogReferenceText, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out m_dReferenceCompare);
                    }
                    else
                    {
                        string value;
                        driveControlUI1.GetDriveReferenceText(out value);
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out m_dReferenceCompare);
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                m_dReferenceCompare = double.NaN;
                m_dOpenLoopFdbkCompare = double.NaN;
                m_dEncoderFdbkkCompare = double.NaN;
            }
        }
        #endregion

        #region Editing Updates
        /// <summary>
        /// Enables the updates to a parameter identified by ParameterID.
        /// </summary>
        /// <returns>A bool. True if the update started, false otherwise.</returns>
        public bool StartAuxVelFdbkUpdate()
        {
            // Starts polling only when the parameter exists on the drive; the return is the
            // started flag, so a page shown again after polling began still reports true.
            bool paramExists = false;            
            DeviceAccessObj.GetDoesParameterExists(PID_AuxVelFdbk, out paramExists);
            if (paramExists)
            {
                List<ParameterID> temp = new List<ParameterID>();
                temp.Add(PID_AuxVelFdbk);

                // If this updating object doesn't exist, create it.
                if (m_AcqUpdate == null)
                {
                    // Created once, with LostCommEvent as its comm-loss callback and the update
                    // handler subscribed once.
                    m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(LostCommEvent);
                    m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                }
                m_AcqUpdate.Parameters.AddUpdate(temp);
                m_UpdatePriority = UpdatePriority.UpdateAllAtRate;
                string value = "";
                // Shows a value at once so the label is not blank before the first update event.
                DeviceAccessObj.GetParameterEngineerValueString(PID_AuxVelFdbk, out value);
                encoderFeedback.Text = value;
                // First run at half the interval (501 ms); the update handler then restarts at
                // 1002 ms.
                m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS / 2, m_UpdatePriority);
                m_bEncoderUpdateStarted = true;
            }
            return m_bEncoderUpdateStarted;
        }

        /// <summary>
        /// Stops the updates of the auxiliary velocity feedback parameter.
        /// </summary>
        public void StopAuxVelFdbkUpdate()
        {
            // Stops polling if any parameter is listed, removes the aux ID, unsubscribes and
            // disposes, then nulls the field so the next start creates a new object; the started
            // flag is cleared even when there was nothing to stop.
            if (m_AcqUpdate != null)
            {
                List<ParameterID> temp = new List<ParameterID>();
                m_AcqUpdate.Parameters.GetUpdate(out temp);
                if (temp.Count >= 1)
                {
                    m_AcqUpdate.Parameters.StopUpdates();
                }

                if (PID_AuxVelFdbk != null)
                {
                    List<ParameterID> ids = new List<ParameterID>();
                    ids.Add(PID_AuxVelFdbk);
                    m_AcqUpdate.Parameters.RemoveUpdate(ids);
                }
                // A new delegate instance removes the earlier one because delegate equality
                // compares target and method.
                m_AcqUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                m_AcqUpdate.Dispose();
                m_AcqUpdate = null;
            }
            m_bEncoderUpdateStarted = false;
        }

        /// <summary>
        /// The Parameters update event occurs when one of the parameters being read out
        /// have been refreshed from the drive. This update event function then sets
        /// encoderFeedback.Text to the Engineering value of the PID.
        /// </summary>
        /// <param name="sender">The acquisition update object.</param>
        private void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            // With no ID the label is cleared but the event still counts as a good update.
            if (PID_AuxVelFdbk == null)
            {
                encoderFeedback.Text = "";
                m_totalUpdates += 1;
                m_commLossSinceLastGood = 0;
                return;
            }

            foreach (ParameterValue_ID item in e.ParameterInfo)
            {
                // IDs are matched by hash code; the first match updates the label and ends the
                // scan.
                if (PID_AuxVelFdbk.GetHashCode() == item.ParameterID.GetHashCode())
                {
                    encoderFeedback.Text = item.EngineeringValue;
                    m_totalUpdates += 1;
                    m_commLossSinceLastGood = 0;
                    break;
                }
            }

            // For some reason, none of the updates seem to run again after the normal one 
            // works, so force this onto the denominator
            if (m_UpdatePriority == UpdatePriority.UpdateAllAtRate)
            {
                // Because m_UpdatePriority only ever holds UpdateAllAtRate, every update event
                // stops and restarts polling at the full 1002 ms.
                m_AcqUpdate.Parameters.StopUpdates();
                m_UpdatePriority = UpdatePriority.UpdateAllAtRate;
                m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
            }
        }

        /// <summary>
        /// Counts comm losses and regains for trace output only; the message names the parameter ID
        /// when one is set, or the port otherwise.
        /// </summary>
        private void LostCommEvent(object sender, CommLostEventArgs e)
        {
            string msg;
            msg = "port = " + e.PortNumber.ToString();
            if (PID_AuxVelFdbk != null)
            {
                msg = "ParamID = " + PID_AuxVelFdbk.ToString();
            }

            // A loss raises all three counters; a regain raises the total and resets the
            // since-last-good count after tracing, so the trace shows how long the loss streak
            // ran.
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                m_totalUpdates += 1;
                m_commLossSinceLastGood += 1;
                m_commLossTotal += 1;
                Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + msg + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString()+ ", " + m_commLossSinceLastGood.ToString());

            }
            else //" Comm Regained" 
            {
                m_totalUpdates += 1;
                Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + msg + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
                m_commLossSinceLastGood = 0;
            }
        }
        #endregion
        #region Designer
        /// <summary>
        /// Disposes the designer's component container before the base page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private RADrvWizardControls.DriveControlUI driveControlUI1;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.Label label4;
		protected System.Windows.Forms.RichTextBox MotorDataTextBox;
		protected System.Windows.Forms.RichTextBox CautionText;
		protected System.Windows.Forms.Label Label3;
		protected System.Windows.Forms.Label Label2;
		protected System.Windows.Forms.PictureBox completedPicture;
		protected System.Windows.Forms.Label completedLabel;
		protected System.Windows.Forms.Label motorDirectionQuestionLabel;
		protected System.Windows.Forms.RadioButton yesRadioButton;
		protected System.Windows.Forms.RadioButton noRadioButton;
        /// <summary>
        /// Bound in InitializeComponent to bit 4 of parameter 40; SwapMotorDirection toggles and
        /// writes it.
        /// </summary>
        private RADrvWizardControls.ParameterCheckBox motorLeadReverseCheckBox = null;
		internal System.Windows.Forms.Button AgainButton;
		internal System.Windows.Forms.Label AgainLabel;
		internal System.Windows.Forms.Label offlineLabel;
		internal System.Windows.Forms.Label encoderFeedback;
		internal System.Windows.Forms.Label encoderFdbkLabel;
        /// <summary>
        /// The designer gives it parameter (0, 0); OnPageShow rebinds it to the lead-reverse
        /// parameter and bit for supported encoders.
        /// </summary>
        private RADrvWizardControls.ParameterCheckBox EncoderLeadReverseCheckBox = null;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer-built layout: binds the motor checkbox, sets the panel's jog parameter to 556,
		/// and wires the four panel events, the two radio buttons and the Again button to this
		/// page's handlers.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_DirectionTest));
            this.driveControlUI1 = new RADrvWizardControls.DriveControlUI();
            this.Label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.MotorDataTextBox = new System.Windows.Forms.RichTextBox();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.completedLabel = new System.Windows.Forms.Label();
            this.motorDirectionQuestionLabel = new System.Windows.Forms.Label();
            this.yesRadioButton = new System.Windows.Forms.RadioButton();
            this.noRadioButton = new System.Windows.Forms.RadioButton();
            this.motorLeadReverseCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.AgainButton = new System.Windows.Forms.Button();
            this.AgainLabel = new System.Windows.Forms.Label();
            this.offlineLabel = new System.Windows.Forms.Label();
            this.encoderFeedback = new System.Windows.Forms.Label();
            this.encoderFdbkLabel = new System.Windows.Forms.Label();
            this.EncoderLeadReverseCheckBox = new RADrvWizardControls.ParameterCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // driveControlUI1
            // 
            this.driveControlUI1.AccessibleDescription = null;
            this.driveControlUI1.AccessibleName = null;
            resources.ApplyResources(this.driveControlUI1, "driveControlUI1");
            this.driveControlUI1.BackgroundImage = null;
            this.driveControlUI1.DriveJogReferenceText = "0";
            this.driveControlUI1.DriveLogicCommand = 0;
            this.driveControlUI1.Font = null;
            this.driveControlUI1.JogParameterID = new ZenmeTro.ParameterID(0, 556, ZenmeTro.ParameterType.RealParameter);
            this.driveControlUI1.Name = "driveControlUI1";
            this.driveControlUI1.BeforeJogPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeJogPressed);
            this.driveControlUI1.BeforeJogReleased += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeJogReleased);
            this.driveControlUI1.BeforeStopPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeStopPressed);
            this.driveControlUI1.BeforeStartPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeStartPressed);
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // MotorDataTextBox
            // 
            this.MotorDataTextBox.AccessibleDescription = null;
            this.MotorDataTextBox.AccessibleName = null;
            resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
            this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MotorDataTextBox.BackgroundImage = null;
            this.MotorDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MotorDataTextBox.Font = null;
            this.MotorDataTextBox.Name = "MotorDataTextBox";
            this.MotorDataTextBox.ReadOnly = true;
            // 
            // CautionText
            // 
            this.CautionText.AccessibleDescription = null;
            this.CautionText.AccessibleName = null;
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BackgroundImage = null;
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Font = null;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // Label3
            // 
            this.Label3.AccessibleDescription = null;
            this.Label3.AccessibleName = null;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Font = null;
            this.Label3.Name = "Label3";
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // completedPicture
            // 
            this.completedPicture.AccessibleDescription = null;
            this.completedPicture.AccessibleName = null;
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.BackgroundImage = null;
            this.completedPicture.Font = null;
            this.completedPicture.ImageLocation = null;
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // completedLabel
            // 
            this.completedLabel.AccessibleDescription = null;
            this.completedLabel.AccessibleName = null;
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Font = null;
            this.completedLabel.Name = "completedLabel";
            // 
            // motorDirectionQuestionLabel
            // 
            this.motorDirectionQuestionLabel.AccessibleDescription = null;
            this.motorDirectionQuestionLabel.AccessibleName = null;
            resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            this.motorDirectionQuestionLabel.Font = null;
            this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // yesRadioButton
            // 
            this.yesRadioButton.AccessibleDescription = null;
            this.yesRadioButton.AccessibleName = null;
            resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
            this.yesRadioButton.BackgroundImage = null;
            this.yesRadioButton.Font = null;
            this.yesRadioButton.Name = "yesRadioButton";
            this.yesRadioButton.TabStop = true;
            this.yesRadioButton.CheckedChanged += new System.EventHandler(this.yesRadioButton_CheckedChanged);
            // 
            // noRadioButton
            // 
            this.noRadioButton.AccessibleDescription = null;
            this.noRadioButton.AccessibleName = null;
            resources.ApplyResources(this.noRadioButton, "noRadioButton");
            this.noRadioButton.BackgroundImage = null;
            this.noRadioButton.Font = null;
            this.noRadioButton.Name = "noRadioButton";
            this.noRadioButton.TabStop = true;
            this.noRadioButton.CheckedChanged += new System.EventHandler(this.noRadioButton_CheckedChanged);
            // 
            // motorLeadReverseCheckBox
            // 
            this.motorLeadReverseCheckBox.AccessibleDescription = null;
            this.motorLeadReverseCheckBox.AccessibleName = null;
            resources.ApplyResources(this.motorLeadReverseCheckBox, "motorLeadReverseCheckBox");
            this.motorLeadReverseCheckBox.BackgroundImage = null;
            this.motorLeadReverseCheckBox.BitNumber = 4;
            this.motorLeadReverseCheckBox.Font = null;
            this.motorLeadReverseCheckBox.KeepFocusWhenInvalid = false;
            this.motorLeadReverseCheckBox.Name = "motorLeadReverseCheckBox";
            this.motorLeadReverseCheckBox.ParameterID = new ZenmeTro.ParameterID(0, 40, ZenmeTro.ParameterType.RealParameter);
            this.motorLeadReverseCheckBox.ParameterNumber = 40;
            this.motorLeadReverseCheckBox.UseVisualStyleBackColor = true;
            // 
            // AgainButton
            // 
            this.AgainButton.AccessibleDescription = null;
            this.AgainButton.AccessibleName = null;
            resources.ApplyResources(this.AgainButton, "AgainButton");
            this.AgainButton.BackgroundImage = null;
            this.AgainButton.Font = null;
            this.AgainButton.Name = "AgainButton";
            this.AgainButton.Click += new System.EventHandler(this.AgainButton_Click);
            // 
            // AgainLabel
            // 
            this.AgainLabel.AccessibleDescription = null;
            this.AgainLabel.AccessibleName = null;
            resources.ApplyResources(this.AgainLabel, "AgainLabel");
            this.AgainLabel.Font = null;
            this.AgainLabel.Name = "AgainLabel";
            // 
            // offlineLabel
            // 
            this.offlineLabel.AccessibleDescription = null;
            this.offlineLabel.AccessibleName = null;
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.offlineLabel.Name = "offlineLabel";
            // 
            // encoderFeedback
            // 
            this.encoderFeedback.AccessibleDescription = null;
            this.encoderFeedback.AccessibleName = null;
            resources.ApplyResources(this.encoderFeedback, "encoderFeedback");
            this.encoderFeedback.Name = "encoderFeedback";
            // 
            // encoderFdbkLabel
            // 
            this.encoderFdbkLabel.AccessibleDescription = null;
            this.encoderFdbkLabel.AccessibleName = null;
            resources.ApplyResources(this.encoderFdbkLabel, "encoderFdbkLabel");
            this.encoderFdbkLabel.Font = null;
            this.encoderFdbkLabel.Name = "encoderFdbkLabel";
            // 
            // EncoderLeadReverseCheckBox
            // 
            this.EncoderLeadReverseCheckBox.AccessibleDescription = null;
            this.EncoderLeadReverseCheckBox.AccessibleName = null;
            resources.ApplyResources(this.EncoderLeadReverseCheckBox, "EncoderLeadReverseCheckBox");
            this.EncoderLeadReverseCheckBox.BackgroundImage = null;
            this.EncoderLeadReverseCheckBox.Font = null;
            this.EncoderLeadReverseCheckBox.KeepFocusWhenInvalid = false;
            this.EncoderLeadReverseCheckBox.Name = "EncoderLeadReverseCheckBox";
            this.EncoderLeadReverseCheckBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.EncoderLeadReverseCheckBox.UseVisualStyleBackColor = true;
            // 
            // PF753_DirectionTest
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.EncoderLeadReverseCheckBox);
            this.Controls.Add(this.offlineLabel);
            this.Controls.Add(this.AgainButton);
            this.Controls.Add(this.encoderFdbkLabel);
            this.Controls.Add(this.AgainLabel);
            this.Controls.Add(this.encoderFeedback);
            this.Controls.Add(this.motorLeadReverseCheckBox);
            this.Controls.Add(this.completedPicture);
            this.Controls.Add(this.completedLabel);
            this.Controls.Add(this.motorDirectionQuestionLabel);
            this.Controls.Add(this.yesRadioButton);
            this.Controls.Add(this.noRadioButton);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MotorDataTextBox);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.driveControlUI1);
            this.Font = null;
            this.Name = "PF753_DirectionTest";
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
