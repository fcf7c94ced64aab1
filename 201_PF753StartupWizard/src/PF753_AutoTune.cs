/*
 * Runs the drive's static and rotate auto-tune tests from a wizard page, as a step machine driven
 * by the drive control's status messages. Showing the page checks the online state, read-only mode
 * and parameter 35. When a test is offered, it lists the parameters whose wizard values differ
 * from the drive, sets the connected port's bit in parameter 324 and starts drive control. A
 * button click stops the drive and sets TuneStep to 1. Each later status message moves TuneStep on
 * through stop, write, start, poll, stop and results. Hiding the page restores parameters 520 and
 * 324 and stops drive control, and GetAppliedChanges reports the test results and the written
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenmeTro;
using PF755_StartupWizard;
using RADrvWizardControls;
using System.Collections;
using System.Globalization;

namespace PF753_StartupWizard
{
    public partial class PF753_AutoTune : WizardPage
    {
        /// <summary>
        /// Owning wizard, used in OnPageShow to look up the encoder page; the parameterless
        /// constructor leaves it null.
        /// </summary>
        private TreeWizardForm myparent;

        /// <summary>
        /// Builds only the controls; myparent stays null with this constructor.
        /// </summary>
        public PF753_AutoTune()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the wizard reference before building the controls, unless DesignMode reports true.
        /// </summary>
        public PF753_AutoTune(TreeWizardForm mywizard)
            : base()
        {
            if (!this.DesignMode)
            {
                this.myparent = mywizard;
            }
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads the online state here; OnPageShow and OnPageUnshow test m_IsOnline rather than
        /// asking the device again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //this isn't really neccessary but it shouldn't hurt
            DeviceAccessObj.IsDeviceOnline(out m_IsOnline);
            // Online, both test summaries start as the not-run texts; offline, they are empty, and
            // GetAppliedChanges leaves empty summaries out of its list.
            if (m_IsOnline)
            {
                APPLIEDCHANGESTESTS_STATIC = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticNotRun;
                APPLIEDCHANGESTESTS_ROTATE = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateNotRun;
            }
            else
            {
                APPLIEDCHANGESTESTS_STATIC = "";
                APPLIEDCHANGESTESTS_ROTATE = "";
            }
            base.OnLoad(e);
        }

        public override void OnPageShow()
        {
            base.OnPageShow();

            // Each show starts with an idle step machine and an empty write list and stored-value
            // list, while m_ChangedParamValues and m_EverTuned carry over from earlier shows.
            TuneStep = 0;
            parametersToWrite.Clear();
            STOREDVALUES.Clear();
            // A fresh StoredMaxFwdSpeed with NeedToWrite false means OnPageUnshow restores 520
            // only if a tune on this show raised it.
            StoredMaxFwdSpeed = new ParamIDDValNeedwrite(new ParameterID(0, 520, ParameterType.RealParameter), 0, false);

            infoLabel.Visible = false;
            // The cached value of parameter 35 decides below which tests are offered.
            CachedParameter cparam = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 35, ParameterType.RealParameter));
            bool IsDriveReadOnly = false;
            IsDriveReadOnly = DeviceAccessObj.ReadOnlyMode;
            // When offline, the method returns before the handlers are subscribed and drive
            // control is started; OnPageUnshow likewise skips unsubscribing and stopping when
            // offline.
            if (!m_IsOnline)
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.DriveOffline;
                return;
            }
            else
            {
                // Read-only mode disables the tests but still falls through to subscribe the
                // handlers and start drive control.
                if (IsDriveReadOnly)
                {
                    testPanel.Enabled = false;
                    infoLabel.Visible = true;
                    infoLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.ReadOnlyMode;
                }
                else
                {
                    bool showPanel2 = false;
                    // Values 0, 4 and 7 offer no test and show a message built from the
                    // parameter's displayed value; 6 offers only the rotate test; any other value
                    // offers both.
                    if (cparam.pi.nValue == 0 ||
                        cparam.pi.nValue == 4 ||
                        cparam.pi.nValue == 7)
                    {
                        showPanel2 = false;
                        testPanel.Enabled = false;
                        infoLabel.Visible = true;
                        infoLabel.Text = String.Format(PF753_AutoTuneResources.PF753_AutoTune_Page2.MotorControlMode_, cparam.Value);
                    }
                    else if (cparam.pi.nValue == 6)
                    {
                        showPanel2 = true;
                        testPanel.Enabled = true;
                        RotateTuneButton.Enabled = true;
                        StaticTuneButton.Enabled = false;
                    }
                    else
                    {
                        showPanel2 = true;
                        testPanel.Enabled = true;
                        RotateTuneButton.Enabled = true;
                        StaticTuneButton.Enabled = true;
                    }

                    TorquePanel.Visible = showPanel2;
                    TorquePanel.Enabled = showPanel2;

                    // The pending parameters are gathered and the port bit in parameter 324 is set
                    // only when a test is offered.
                    if (showPanel2)
                    {
                        // Each listed parameter joins parametersToWrite only if its wizard value
                        // differs from the drive's, so the click handlers later snapshot just the
                        // pending edits.
                        AddToParametersToWriteIfChanged(new ParameterID(0, 35, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 309, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 60, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 61, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 62, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 63, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 36, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 125, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 135, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 30, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 29, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 26, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 25, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 27, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 28, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 413, ParameterType.RealParameter));
                        AddToParametersToWriteIfChanged(new ParameterID(0, 31, ParameterType.RealParameter));

                        cparam = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 125, false, false));
                        // An internal value above 10000 packs a port and a parameter number. For
                        // example, 30012 gives port 30012 / 10000 = 3 and parameter 30012 % 10000
                        // = 12, and the parameters shown on that encoder page are added as well.
                        if (cparam.InternalValue > 10000)
                        {
                            ParameterID encPID = new ParameterID(cparam.InternalValue / 10000, cparam.InternalValue % 10000, false, true);
                            RADrvWizardControls.WizardPage encPage = (myparent as PF753_StartupWizard).GetExistingEncoderPage(encPID);
                            AddToParametersToWriteIfChanged(encPage);
                        }

                        // P_LogicMask.Value keeps the original value of parameter 324. The bit is
                        // set on the drive, and NeedToWrite marked so OnPageUnshow writes the
                        // original back, only if the connected port's bit is clear. Example: value
                        // 1 and port 2 give mask 1 << 2 = 4; that bit is clear, so 5 is written
                        // now and 1 is restored later.
                        DeviceAccessObj.GetParameterValue(P_LogicMask.PID, out P_LogicMask.Value);
                        int portNum;
                        DeviceAccessObj.GetConnectedPortValue(out portNum);
                        P_LogicMask.NeedToWrite = !((P_LogicMask.Value & (1 << portNum)) == (1 << portNum));
                        if (P_LogicMask.NeedToWrite)
                        {
                            DeviceAccessObj.SetParameterValue(P_LogicMask.PID, P_LogicMask.Value | (1 << portNum));
                        }
                    }
                }
            }
            // Resets the captions, which a running tune replaces with the wait text.
            StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTune;
            RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTune;
            // Removing these in OnPageUnshow works with newly created delegates, because delegates
            // compare equal by target and method.
            driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
            driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
            EnableDriveControl();
        }
        /// <summary>
        /// Adds pid at most once, and only when the drive's internal value differs from the
        /// wizard's cached internal value.
        /// </summary>
        private void AddToParametersToWriteIfChanged(ParameterID pid)
        {
            CachedParameter cparam = ((RADrvAPIForm)Wizard).GetCachedParameter(pid);
            if (cparam.DriveInternalValue != cparam.InternalValue && !parametersToWrite.Contains(pid))
            {
                parametersToWrite.Add(pid);
            }
        }
        /// <summary>
        /// Walks every parameter control on page and applies the single-parameter check to each
        /// parameter ID that control uses; a null page adds nothing.
        /// </summary>
        private void AddToParametersToWriteIfChanged(WizardPage page)
        {
            if (page == null)
            {
                return;
            }
            List<IParameterControl> parameterControls;
            RADrvAPIForm.GetParameterControlsInControl(page, out parameterControls);
            foreach (IParameterControl pc in parameterControls)
            {
                foreach (ParameterID pid in pc.GetUsedParameterIDs())
                {
                    AddToParametersToWriteIfChanged(pid);
                }
            }
        }

        /// <summary>
        /// Re-enables both buttons, then, when online, undoes this page's own drive writes and
        /// stops drive control.
        /// </summary>
        public override void OnPageUnshow()
        {
            StaticTuneButton.Enabled = true;
            RotateTuneButton.Enabled = true;
            if (m_IsOnline)
            {
                if (driveControl.ControlThreadIsRunning)
                {
                    DisableDriveControl();
                }
                if (!DeviceAccessObj.ReadOnlyMode)
                {
                    // StoredMaxFwdSpeed holds the internal value from before CheckMaxFwdSpdSet
                    // raised 520, and P_LogicMask holds the value read at show, so these writes
                    // put back what the page changed.
                    if (StoredMaxFwdSpeed.NeedToWrite)
                    {
                        ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((int)StoredMaxFwdSpeed.Value, StoredMaxFwdSpeed.PID, false);
                    }
                    if (P_LogicMask.NeedToWrite)
                    {
                        ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(P_LogicMask.Value, P_LogicMask.PID, false);
                    }
                }
                driveControl.ReceivedErrorMessage -= new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
                driveControl.ReceivedStatusMessage -= new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
                DisableDriveControl();
            }
            base.OnPageUnshow();
        }

        /// <summary>
        /// Passes the device's reference and feedback setup to the drive control before starting
        /// it, then checks parameter 933 to decide whether the tests can be used.
        /// </summary>
        protected void EnableDriveControl()
        {
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
            driveControl.SetDriveReferenceText("5");
            // Starts Drive Control.
            driveControl.StartDriveControl(DeviceAccessObj, 5);
            CheckStartInhibit();
        }

        /// <summary>
        /// Shows a wait cursor while the drive control is given logic command 1 and reference 0 and
        /// is then stopped.
        /// </summary>
        protected void DisableDriveControl()
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            driveControl.DriveLogicCommand = 1;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Writes command 18 and then sets the command word back to 0; StopDrive does the same with
        /// 9. Both are called from the click handlers and the step machine.
        /// </summary>
        protected void StartDrive()
        {
            driveControl.DriveLogicCommand = 18;
            driveControl.DriveLogicCommand = 0;
        }

        protected void StopDrive()
        {
            driveControl.DriveLogicCommand = 9;
            driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// A control error disables both tests and stops drive control; OnPageUnshow re-enables the
        /// buttons.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.ControlErrorMessage, PF753_AutoTuneResources.PF753_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            StaticTuneButton.Enabled = false;
            RotateTuneButton.Enabled = false;
            DisableDriveControl();
        }

        /// <summary>
        /// Each status message advances the tune by at most one step. Step 0 is idle, 1 waits for
        /// the drive to stop, 2 writes values and requests the test, 3 waits for the test to end, 4
        /// reads the outcome, 5 waits for the stop again, and 6 shows the results and returns to 0.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            int statusword1;

            if (TuneStep == 0)
            {
                //do nothing
                return;
            }
            if (TuneStep == 1)
            {
                // Step 1 ends once bit value 2 of parameter 935 is clear. Counter is checked
                // before it is incremented, so the 202nd message that still shows the bit (Counter
                // 201) aborts the tune and restores the buttons.
                DeviceAccessObj.GetParameterValue((new ParameterID(0, 935, ParameterType.RealParameter)), out statusword1);
                if ((statusword1 & 2) == 0)
                {
                    TuneStep = 2;
                }
                //1s but should be done in 30ms
                else if (Counter > 200)
                {
                    if (TuneType == Tune_Type.Static)
                    {
                        StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTune;
                        RotateTuneButton.Enabled = true;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTune;
                        StaticTuneButton.Enabled = true;
                    }
                    //something went wrong
                    TuneStep = 0;
                    TuneType = Tune_Type.Ready;
                    Counter = 0;
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.UnableToStop);
                }
                Counter++;
            }
            else if (TuneStep == 2)
            {
                // For a rotate test, parameter 520 is raised without asking when it is below 70%
                // of the motor speed.
                if (TuneType == Tune_Type.Rotate)
                {
                    CheckMaxFwdSpdSet(false);   //don't show UI here
                }

                // Writes each stored parameter's cached wizard value to the drive and records the
                // first StoredValue seen per parameter for GetAppliedChanges. Any exception aborts
                // before the tune request is written, restores the buttons and shows the exception
                // message.
                try
                {
                    //Set a few parameters needed for the test
                    foreach (var savedValue in STOREDVALUES)
                    {
                        ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(savedValue.savedParameter).pi.nValue, savedValue.savedParameter);
                        if (!m_ChangedParamValues.ContainsKey(savedValue.savedParameter))
                        {
                            m_ChangedParamValues.Add(savedValue.savedParameter, savedValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (TuneType == Tune_Type.Static)
                    {
                        StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTune;
                        RotateTuneButton.Enabled = true;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTune;
                        StaticTuneButton.Enabled = true;
                    }
                    TuneStep = 0;
                    TuneType = Tune_Type.Ready;
                    Counter = 0;
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show(ex.Message);
                    return;
                }

                // Writes the tune type's enum number to parameter 70; from the order of Tune_Type,
                // Static is 2 and Rotate is 3. Counter is reset so step 3 counts from zero.
                DeviceAccessObj.SetParameterValue(portNumber, 70, ((int)TuneType));
                ApplyChanges();
                Counter = 0;
                TuneStep = 3;
                StartDrive();
            }
            else if (TuneStep == 3)
            {
                // Step 3 keeps polling while parameter 70 still holds the requested type, bit
                // value 128 of parameter 935 is clear and Counter is at most 1000. The first
                // message where any of these fails moves to step 4, so a test that neither ends
                // nor sets the bit leaves step 3 on its 1002nd poll.
                int tune_cmd = (int)TuneType;
                DeviceAccessObj.GetParameterValue(portNumber, 70, out tune_cmd);
                DeviceAccessObj.GetParameterValue((new ParameterID(0, 935, ParameterType.RealParameter)), out statusword1);

                if (tune_cmd == (int)TuneType && Counter <= 1000 && (statusword1 & 128) != 128)
                {
                    Counter++;
                }
                else
                {
                    TuneStep = 4;
                }
            }
            else if (TuneStep == 4)
            {
                int tune_cmd = 0;
                DeviceAccessObj.GetParameterValue(portNumber, 70, out tune_cmd);
                DeviceAccessObj.GetParameterValue((new ParameterID(0, 935, ParameterType.RealParameter)), out statusword1);

                // Parameter 70 back at Ready (0) with bit 128 clear is reported as success.
                // Parameter 70 at Calculate (1) is reported as failed. Anything else gets the
                // fault texts if bit 128 is set, and the timeout texts otherwise.
                if (tune_cmd == ((int)Tune_Type.Ready) && (statusword1 & 128) != 128)
                {
                    if (TuneType == Tune_Type.Static)
                    {
                        staticcompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteYes;
                        staticcompletedPicture.Visible = true;
                        APPLIEDCHANGESTESTS_STATIC = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticSuccess;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        rotatecompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteYes;
                        rotatecompletedPicture.Visible = true;
                        APPLIEDCHANGESTESTS_ROTATE = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateSuccess;
                    }
                }
                else if (tune_cmd == ((int)Tune_Type.Calculate))
                {
                    if (TuneType == Tune_Type.Static)
                    {
                        staticcompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteNo;
                        APPLIEDCHANGESTESTS_STATIC = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticFailed;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        rotatecompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteNo;
                        APPLIEDCHANGESTESTS_ROTATE = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateFailed;
                    }
                    // For a failed test with bit 128 set, the device fault is cleared and the
                    // fault panel shown; otherwise the calculate panel with the boxes for
                    // parameters 73, 74 and 75 is shown.
                    int limit2 = 128;
                    if ((statusword1 & limit2) == limit2)
                    {
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        faultPanel.Visible = true;
                        calculatePanel.Visible = false;
                        calculatePanel.Enabled = false;
                    }
                    else
                    {
                        faultPanel.Visible = false;
                        calculatePanel.Visible = true;
                        calculatePanel.Enabled = true;
                    }
                }
                else
                {
                    int limit1 = 128;
                    if ((statusword1 & limit1) == limit1)
                    {
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        if (TuneType == Tune_Type.Static)
                        {
                            staticcompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteFault;
                            APPLIEDCHANGESTESTS_STATIC = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticFaulted;
                        }
                        else if (TuneType == Tune_Type.Rotate)
                        {
                            rotatecompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteFault;
                            APPLIEDCHANGESTESTS_ROTATE = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateFaulted;
                        }
                    }
                    else if (TuneType == Tune_Type.Static)
                    {
                        staticcompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteTimeout;
                        APPLIEDCHANGESTESTS_STATIC = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTimeout;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        rotatecompletedLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.TestCompleteTimeout;
                        APPLIEDCHANGESTESTS_ROTATE = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTimeout;
                    }
                }
                // Every outcome moves to step 5 and stops the drive.
                TuneStep = 5;
                Counter = 0;
                StopDrive();   //now stop drive and wait until params are set.
            }
            else if (TuneStep == 5)
            {
                // Same wait as step 1, with the same 202-message limit, counted from the reset in
                // step 4.
                DeviceAccessObj.GetParameterValue(portNumber, 935, out statusword1);
                if ((statusword1 & 2) == 0)
                {
                    TuneStep = 6;
                }
                //1s but should be done in 30ms
                else if (Counter > 200)
                {
                    if (TuneType == Tune_Type.Static)
                    {
                        StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTune;
                        RotateTuneButton.Enabled = true;
                    }
                    else if (TuneType == Tune_Type.Rotate)
                    {
                        RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTune;
                        StaticTuneButton.Enabled = true;
                    }
                    //something went wrong
                    TuneStep = 0;
                    TuneType = Tune_Type.Ready;
                    Counter = 0;
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.UnableToStop);
                }
                Counter++;
            }
            else if (TuneStep == 6)
            {
                //no faults occurred -- set the 3 values
                if (TuneType == Tune_Type.Static)
                {
                    CreatePendingChanges(false, false);
                }
                else if (TuneType == Tune_Type.Rotate)
                {
                    CreatePendingChanges(false, true);
                }
                // After the changes text is rebuilt above, shows the cached values of parameters
                // 73 and 75, and of 74 only while its box is enabled.
                irvoltagedropTextBox.Text = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 73).Value.ToString();
                fluxcurrentrefTextBox.Text = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 75).Value.ToString();
                if (ixovoltagedropTextBox.Enabled)
                {
                    ixovoltagedropTextBox.Text = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 74).Value.ToString();
                }

                // Restores the caption and the other button and returns the step machine to idle,
                // so another test can start.
                if (TuneType == Tune_Type.Static)
                {
                    StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StaticTune;
                    RotateTuneButton.Enabled = true;
                }
                else if (TuneType == Tune_Type.Rotate)
                {
                    RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.RotateTune;
                    StaticTuneButton.Enabled = true;
                }
                TuneStep = 0;
                TuneType = Tune_Type.Ready;
                Counter = 0;
                Cursor.Current = System.Windows.Forms.Cursors.Default;

            }
        }

        /// <summary>
        /// Raises parameter 520 to 70% of the active motor's speed when it is lower, asking first
        /// only if showUI is true. The value from before the first raise on this show is kept in
        /// StoredMaxFwdSpeed.Value for OnPageUnshow.
        /// </summary>
        protected void CheckMaxFwdSpdSet(bool showUI)
        {
            bool warnConditionExists = false;
            // A write made by an earlier call on this show stays marked, so the value from
            // before the first write is restored on unshow.
            bool alreadyStored = StoredMaxFwdSpeed.NeedToWrite;
            int originalInternalVal = (int)StoredMaxFwdSpeed.Value;
            // An original value of 0 in parameter 300 selects parameter 27 as the motor speed; any
            // other value selects 28.
            bool motor1use = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter)).OriginalInternalValue == 0;

            double newMaxFwdSpd = 0;
            double maxFwdSpd = 0;
            // A failed parse leaves 0. An unreadable motor speed gives a threshold of 0 and no
            // change, while an unreadable 520 counts as 0 and is raised whenever the motor speed
            // is positive. Example: motor speed 1750 gives 0.7 × 1750 = 1225, so a 520 value of
            // 1000 is raised to 1225.
            double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 520, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out maxFwdSpd);

            if (motor1use)
            {
                double motor1spd;
                double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 27, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out motor1spd);
                if (maxFwdSpd < .7 * motor1spd)
                {
                    warnConditionExists = true;
                    newMaxFwdSpd = .7 * motor1spd;
                }
            }
            else
            {
                double motor2spd;
                double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 28, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out motor2spd);
                if (maxFwdSpd < .7 * motor2spd)
                {
                    warnConditionExists = true;
                    newMaxFwdSpd = .7 * motor2spd;
                }
            }

            if (warnConditionExists)
            {
                // Without UI the answer defaults to Yes.
                DialogResult result = DialogResult.Yes;
                if (showUI)
                {
                    result = MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.MotorSpeed70percent, PF753_AutoTuneResources.PF753_AutoTune_Page2.MaxForwardSpeed, MessageBoxButtons.YesNo);
                }
                if (result == DialogResult.Yes)
                {
                    // Value briefly holds the new engineering value so it can be written as a
                    // string. It is then replaced by the internal value to restore: the cached
                    // value before this write, or the one an earlier call already saved.
                    StoredMaxFwdSpeed.Value = newMaxFwdSpd;
                    StoredMaxFwdSpeed.NeedToWrite = true;
                    int saveInternalVal = alreadyStored ? originalInternalVal : ((RADrvAPIForm)Wizard).GetCachedParameter(StoredMaxFwdSpeed.PID).InternalValue;
                    ((RADrvAPIForm)Wizard).WriteStringValueToParameter(StoredMaxFwdSpeed.Value.ToString(), StoredMaxFwdSpeed.PID);
                    StoredMaxFwdSpeed.Value = saveInternalVal;
                }
            }
        }

        /// <summary>
        /// A zero in parameter 933 shows the test and result panels; any other value disables the
        /// tests and shows a message. The fault panel is hidden either way.
        /// </summary>
        protected void CheckStartInhibit()
        {
            faultPanel.Visible = false;
            int statusword2;
            DeviceAccessObj.GetParameterValue((new ParameterID(0, 933, ParameterType.RealParameter)), out statusword2);
            if (statusword2 == 0)
            {
                testPanel.Visible = true;
                checkPanel.Visible = true;
            }
            else
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.StartInhibits;
            }
        }

        /// <summary>
        /// Ignored while a tune is running. Otherwise it marks the static test, shows the wait
        /// text, locks the other button, snapshots parametersToWrite into STOREDVALUES if this show
        /// has none yet and stops the drive; the status handler takes over from step 1.
        /// </summary>
        private void StaticTuneButton_Click(object sender, EventArgs e)
        {
            if (TuneStep == 0)
            {
                TuneType = Tune_Type.Static;
                StaticTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.PleaseWait;
                // Refresh repaints the button at once, so the wait text appears before the handler
                // returns.
                StaticTuneButton.Refresh();
                RotateTuneButton.Enabled = false;
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CreatePendingChanges(true, false);
                Counter = 0;
                // Only the first tune since the page was built clears this test's not-run summary.
                // If the other test later runs for the first time, its not-run text stays until
                // that test reaches step 4.
                if (!m_EverTuned)
                {
                    APPLIEDCHANGESTESTS_STATIC = "";
                }
                m_EverTuned = true;
                TuneStep = 1;
                StopDrive(); //verify stopped first

            }

        }

        /// <summary>
        /// Mirrors the static click with the roles swapped, and calls CreatePendingChanges with the
        /// same arguments.
        /// </summary>
        private void RotateTuneButton_Click(object sender, EventArgs e)
        {
            if (TuneStep == 0)
            {
                TuneType = Tune_Type.Rotate;
                RotateTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.PleaseWait;
                RotateTuneButton.Refresh();
                StaticTuneButton.Enabled = false;
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CreatePendingChanges(true, false);
                Counter = 0;
                if (!m_EverTuned)
                {
                    APPLIEDCHANGESTESTS_ROTATE = "";
                }
                m_EverTuned = true;
                TuneStep = 1;
                StopDrive(); //verify stopped first
            }

        }

        /// <summary>
        /// With first true, fills STOREDVALUES from parametersToWrite only when the list is empty,
        /// so a second test on the same show keeps the first snapshot. With first false, builds
        /// APPLIEDCHANGESCHANGES from each stored value's non-empty update string and sets Dirty by
        /// whether any exist.
        /// </summary>
        protected void CreatePendingChanges(bool first, bool rotate)
        {
            // reset values
            if (first && STOREDVALUES.Count == 0)
            {
                foreach (ParameterID PID in parametersToWrite)
                {
                    STOREDVALUES.Add(new StoredValue(PID, Wizard, DeviceAccessObj));
                }
            }
            else if (!first) //update pending changes.
            {
                APPLIEDCHANGESCHANGES = "";
                foreach (StoredValue STOREDVALUE in STOREDVALUES)
                {
                    if (STOREDVALUE.CreateUpdatedString().Length > 0)
                    {
                        // Each line is indented by three spaces; the header is added only after
                        // the loop, so an empty result can be detected by comparing with the empty
                        // string.
                        APPLIEDCHANGESCHANGES += "   " + STOREDVALUE.CreateUpdatedString() + Environment.NewLine;
                    }
                }
                if (APPLIEDCHANGESCHANGES == "")
                {
                    Dirty = false;
                    APPLIEDCHANGESCHANGES = PF753_AutoTuneResources.PF753_AutoTune_Page2.NoChanges + Environment.NewLine;
                }
                else
                {
                    Dirty = true;
                    APPLIEDCHANGESCHANGES = PF753_AutoTuneResources.PF753_AutoTune_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Lists the non-empty test summaries, then an update string for each parameter written in
        /// step 2 whose cached value now differs from its original, then the base page's changes.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList list = new ArrayList();
            if (APPLIEDCHANGESTESTS_STATIC != "")
                list.Add(APPLIEDCHANGESTESTS_STATIC);
            if (APPLIEDCHANGESTESTS_ROTATE != "")
                list.Add(APPLIEDCHANGESTESTS_ROTATE);

            CachedParameter p;
            foreach (StoredValue savedVal in m_ChangedParamValues.Values)
            {
                p = ((RADrvAPIForm)Wizard).GetCachedParameter(savedVal.savedParameter);
                // A parameter set back to its original value is left out, even though step 2 wrote
                // it.
                if (p != null && p.OriginalInternalValue != p.InternalValue)
                {
                    list.Add(savedVal.CreateUpdatedString());
                }
            }

            list.AddRange(base.GetAppliedChanges());
            return list;
        }
    }
}
