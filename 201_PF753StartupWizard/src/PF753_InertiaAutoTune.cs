/*
 * Runs a drive inertia auto-tune test from a wizard page and records what it changed. On show, the
 * page checks the online state, read-only mode and a control-mode parameter, then collects the
 * parameters whose cached value differs from the drive. It then starts a DriveControl whose status
 * messages advance a TuneStep state machine. A button click backs up those parameters and stops
 * the drive; each later status message moves through waiting for ready, writing the pending values
 * and tune type, starting, polling for completion, stopping and summarizing. GetAppliedChanges
 * reports the test outcome and the changed parameters, and OnPageUnshow stops drive control and
 * detaches the handlers OnPageShow attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PF753_StartupWizard.PF753_AutoTuneResources;
using ZenmeTro;
using PF755_StartupWizard;
using RADrvWizardControls;

namespace PF753_StartupWizard
{
    public class PF753_InertiaAutoTune : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Leaves myparent unset; only the other constructor supplies the wizard that OnPageShow
        /// casts when looking up an encoder page.
        /// </summary>
        public PF753_InertiaAutoTune()
        {
            InitializeComponent();
            // The caption is read after InitializeComponent, so it holds the resource text that
            // step 6 of the tune puts back on the button.
            ButtonText_InertiaTune = InertiaTuneButton.Text;
        }
        public PF753_InertiaAutoTune(RADrvWizardControls.TreeWizardForm mywizard)
        {
            // myparent is assigned only outside design mode.
            if (!this.DesignMode)
                this.myparent = mywizard;

            InitializeComponent();

            ButtonText_InertiaTune = InertiaTuneButton.Text;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The online state is read once here and kept in m_IsOnline; OnPageShow and
            // OnPageUnshow both branch on this cached value.
            this.DeviceAccessObj.IsDeviceOnline(out m_IsOnline);

            if (m_IsOnline)
            {
                // When online, the result starts as the not-run text, so GetAppliedChanges reports
                // it even if no tune is started; offline it stays empty and is left out.
                APPLIEDCHANGESTESTS = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaNotRun;
            }
            else
            {
                APPLIEDCHANGESTESTS = "";
            }

            // After the base load, a handler is attached to the speed bandwidth parameter's change
            // event so that PsnRegKpTB follows it.
            base.OnLoad(e);

            ((RADrvAPIForm)this.Wizard).GetCachedParameter(speedBWTextBox.ParameterID).ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(speedBWTextBox_ParameterValue_IDChangeEvent);
        }

        /// <summary>
        /// The speed bandwidth engineering string is parsed with the current culture and scaled by
        /// 0.2, so "10" gives "2"; if parsing fails, PsnRegKpTB keeps its text.
        /// </summary>
        private void speedBWTextBox_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            double kp = 0;
            if (double.TryParse(((RADrvAPIForm)this.Wizard).GetCachedParameter(speedBWTextBox.ParameterID).piEng.strEngValue,
                System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out kp))
            {
                PsnRegKpTB.Text = (kp * 0.2).ToString();
            }
        }

        public override void OnPageShow()
        {
            base.OnPageShow();

            // TuneStep 0 makes the status handler ignore messages until the button starts a tune.
            TuneStep = 0;

            // Clearing STOREDVALUES lets the next click take a fresh backup, since
            // CreatePendingChanges(true) backs up only into an empty list; m_ChangedParamValues is
            // not cleared and keeps its entries across showings.
            parametersToWrite.Clear();
            STOREDVALUES.Clear();

            infoLabel.Visible = false;

            CachedParameter cachedParameterMotorControlMode = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 35, ParameterType.RealParameter));
            CachedParameter cachedParameterESTMTRPOLES = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 125, ParameterType.RealParameter));

            bool isReadOnlyMode = false;
            isReadOnlyMode = DeviceAccessObj.ReadOnlyMode;

            // Offline, the method returns before the drive control handlers are attached and
            // before EnableDriveControl runs, which matches OnPageUnshow detaching and stopping
            // only when m_IsOnline is set.
            if (!m_IsOnline)
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = PF753_AutoTune_Page2.DriveOffline;
                return;
            }

            // Read-only mode disables the test panel but still falls through to attach the
            // handlers and start drive control below.
            if (isReadOnlyMode)
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = PF753_AutoTune_Page2.ReadOnlyMode;
            }
            else
            {
                bool enableTorquePanel;

                // These values of parameter 35 disable the test and put its current value in the
                // message; any other value enables the torque panel and the tune button.
                if (cachedParameterMotorControlMode.pi.nValue == 0 ||
                    cachedParameterMotorControlMode.pi.nValue == 1 ||
                    cachedParameterMotorControlMode.pi.nValue == 2 ||
                    cachedParameterMotorControlMode.pi.nValue == 4 ||
                    cachedParameterMotorControlMode.pi.nValue == 5 ||
                    cachedParameterMotorControlMode.pi.nValue == 7 ||
                    cachedParameterMotorControlMode.pi.nValue == 8)
                {
                    enableTorquePanel = false;
                    testPanel.Enabled = false;
                    infoLabel.Visible = true;
                    infoLabel.Text = string.Format(PF753_AutoTune_Page2.MotorControlMode_, cachedParameterMotorControlMode.Value);
                }
                else
                {
                    enableTorquePanel = true;
                    testPanel.Enabled = true;
                    InertiaTuneButton.Enabled = true;
                }

                TorquePanel.Visible = enableTorquePanel;
                TorquePanel.Enabled = enableTorquePanel;
                // parametersToWrite is filled only when the torque panel is enabled; otherwise it
                // stays empty and no backups are taken.
                if (enableTorquePanel)
                {
                    // Each listed parameter is queued only if its cached value differs from the
                    // drive value, that is, it holds an edit not yet written.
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
                    CachedParameter feedbackOption = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 125, false, false));
                    // Values above 10000 are split into a port and a parameter number, so 50123
                    // gives port 5, parameter 123. The parameters on the matching encoder page are
                    // then queued by the same test, and a null page is ignored by the overload.
                    if (feedbackOption.InternalValue > 10000)
                    {
                        ParameterID encoderPID = new ParameterID(feedbackOption.InternalValue / 10000, (feedbackOption.InternalValue % 10000), false, true);

                        WizardPage encoderPage = (myparent as PF753_StartupWizard).GetExistingEncoderPage(encoderPID);

                        AddToParametersToWriteIfChanged(encoderPage);
                    }
                }
            }

            InertiaTuneButton.Text = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;

            // Both handlers are removed in OnPageUnshow; they are added on every online showing,
            // so each show must be paired with an unshow or a handler would run twice.
            driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
            driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);

            EnableDriveControl();

        }

        /// <summary>
        /// Adds pid once, and only when the cached InternalValue differs from DriveInternalValue;
        /// unchanged and duplicate IDs are skipped.
        /// </summary>
        private void AddToParametersToWriteIfChanged(ParameterID pid)
        {
            CachedParameter existingParam = ((RADrvAPIForm)Wizard).GetCachedParameter(pid);

            if (existingParam.DriveInternalValue != existingParam.InternalValue)
            {
                if (!parametersToWrite.Contains(pid))
                {
                    parametersToWrite.Add(pid);
                }
            }
        }

        /// <summary>
        /// Queues every parameter used by any parameter control inside the page, using the same
        /// changed-value test; a null page does nothing.
        /// </summary>
        private void AddToParametersToWriteIfChanged(WizardPage page)
        {
            if (page == null)
                return;

            List<IParameterControl> list;
            RADrvAPIForm.GetParameterControlsInControl(page, out list);

            foreach (IParameterControl control in list)
            {
                foreach (ParameterID pid in control.GetUsedParameterIDs())
                {
                    AddToParametersToWriteIfChanged(pid);
                }
            }
        }

        public override void OnPageUnshow()
        {
            // Re-enabling here means a tune cut short by leaving the page does not leave the
            // button disabled on the next showing.
            this.InertiaTuneButton.Enabled = true;

            if (m_IsOnline) // only when this wizard page is started while the drive is online
            {
                // Drive control is stopped first if its thread is running, before the logic mask
                // write below.
                if (driveControl.ControlThreadIsRunning)
                {
                    DisableDriveControl();
                }

                // P_LogicMask is written back only when it is flagged as needing a write and the
                // drive is not in read-only mode.
                if (!DeviceAccessObj.ReadOnlyMode && P_LogicMask.NeedToWrite)
                {
                    ((RADrvAPIForm)this.Wizard).WriteInternalValueToParameter((long)P_LogicMask.Value, P_LogicMask.PID, false);
                }

                // Removing with a new delegate works because delegates compare equal by target and
                // method; DisableDriveControl then runs again whether or not it ran above.
                driveControl.ReceivedErrorMessage -= new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
                driveControl.ReceivedStatusMessage -= new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
                DisableDriveControl();
            }
            base.OnPageUnshow();
        }

        /// <summary>
        /// Starts drive control with the drive's reference and feedback info and a reference text
        /// of "5", then checks start inhibits, which may disable the test panel.
        /// </summary>
        protected void EnableDriveControl()
        {
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);

            driveControl.SetDriveReferenceText("5");

            driveControl.StartDriveControl(DeviceAccessObj, 5);

            // Do not start the drive or set the drive reference if drive start inhibits are present.
            CheckStartInhibit();
        }

        /// <summary>
        /// The logic command and reference are set to 1 and 0 while drive control still runs, then
        /// it is stopped; the wait cursor covers the stop call.
        /// </summary>
        protected void DisableDriveControl()
        {
            Cursor.Current = Cursors.WaitCursor;

            driveControl.DriveLogicCommand = 1;
            driveControl.DriveReference = 0;

            driveControl.StopDriveControl();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes 18 and then 0 to DriveLogicCommand, so the command is left at 0 afterwards;
        /// StopDrive does the same with 9.
        /// </summary>
        protected void StartDrive()
        {
            driveControl.DriveLogicCommand = 18; // start the drive
            driveControl.DriveLogicCommand = 0;
        }

        protected void StopDrive()
        {
            driveControl.DriveLogicCommand = 9;
            driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// On lost control the user is told, the tune button is disabled and drive control is
        /// stopped; the button stays disabled until a later page show or unshow enables it.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.ControlErrorMessage,
                PF753_AutoTuneResources.PF753_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Error);

            InertiaTuneButton.Enabled = false;

            DisableDriveControl();
        }

        /// <summary>
        /// Advances the tune once per status message from driveControl. Step 1 waits for bit 0x02
        /// of parameter 935 to clear after the stop; step 2 writes the queued values and the tune
        /// type and starts the drive; step 3 polls until the tune ends; step 4 records the outcome
        /// and stops the drive; step 5 waits for the bit again; step 6 summarizes and returns to
        /// idle. Each call handles one step and returns.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            int itemp = 0;
            int temp = 0;

            if (TuneStep == 0)
            {
                return;
            }

            // check for ready
            if (TuneStep == 1)
            {
                // check for ready
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out temp);
                // Counter starts at 0 and is tested before it is incremented, so the timeout fires
                // on the 202nd message with the bit still set, when Counter is 201.
                if ((temp & 0x02) == 0)
                {
                    // changed from NotReady
                    TuneStep = 2; // success
                }
                else if (Counter > 200)
                {
                    // Timeout
                    if (TuneType == Tune_Type.Inertia)
                    {

                        InertiaTuneButton.Text = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;
                        InertiaTuneButton.Enabled = true;
                    }
                    // reset logic
                    TuneStep = 0;
                    // Resetting TuneStep to 0 and TuneType to Ready puts the handler back to idle
                    // and lets the button start a new tune.
                    TuneType = Tune_Type.Ready;
                    Counter = 0;
                    Cursor.Current = Cursors.Default;

                    MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.UnableToStop);
                }
                Counter++;
                return;
            }

            if (TuneStep == 2)
            {
                //restore parameter values with backup data at first
                //start rotate to align motor
                try
                {
                    // For each backed-up parameter, the page's current cached value is written to
                    // the drive, and the first StoredValue per ID is kept in m_ChangedParamValues
                    // for GetAppliedChanges. An exception ends the remaining writes, but the step
                    // still goes on.
                    foreach (StoredValue oldValue in STOREDVALUES)
                    {
                        ((RADrvAPIForm)this.Wizard).WriteInternalValueToParameter((long)((RADrvAPIForm)this.Wizard).GetCachedParameter(oldValue.savedParameter).pi.nValue, oldValue.savedParameter);

                        if (!m_ChangedParamValues.ContainsKey(oldValue.savedParameter))
                        {
                            m_ChangedParamValues.Add(oldValue.savedParameter, oldValue);
                        }
                    }
                }
                catch (Exception)
                {

                }

                // set the tune type on the drive
                DeviceAccessObj.SetParameterValue(portNumber, 70, (int)TuneType);

                ApplyChanges();

                // initialize counter
                Counter = 0;

                // Counter is zeroed so step 3's 1000-message limit starts here, and the step is
                // set before StartDrive so the next message polls the running tune.
                TuneStep = 3;

                // start
                StartDrive();

                return;
            }

            // checks that appears after data is initialized
            if (TuneStep == 3)
            {
                // check for tune value Step changes
                temp = (int)TuneType; // actual value
                // temp is overwritten by this read of parameter 70 on portNumber, which is
                // compared with the tune type written in step 2.
                DeviceAccessObj.GetParameterValue(portNumber, 70, out temp);

                // check for fault / event
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out itemp);

                // The tune goes on while parameter 70 still holds the tune type, bit 128 is clear
                // and Counter is at most 1000. A changed value, the bit, or the 1002nd poll moves
                // to step 4, which tells these cases apart.
                if (temp == (int)TuneType && Counter <= 1000 && ((itemp & 128) != 128))
                {
                    // keep going
                    Counter++;
                    return;
                }

                // test is complete
                TuneStep = 4; // completion
                return;
            }

            if (TuneStep == 4)
            {
                // Both values are read again so the outcome uses the current state: success needs
                // parameter 70 back at 0 and bit 128 clear. The bandwidth panel is shown whatever
                // the outcome.
                DeviceAccessObj.GetParameterValue(portNumber, 70, out temp); // check to see if it has changed back to normal operation
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out itemp);

                InertiaTuneButton.Text = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaTest;

                BandwidthPanel.Visible = true;
                BandwidthPanel.Enabled = true;

                if (temp == 0 && ((itemp & 128) != 128))
                {
                    inertiacompletedLabel.Text = PF753_AutoTune_Page2.TestCompleteYes;
                    inertiacompletedPicture.Visible = true;

                    this.APPLIEDCHANGESTESTS = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaSuccess;
                }
                else
                {
                    // A set bit 128 is treated as a fault and cleared on the drive. Otherwise the
                    // timeout text is shown, which covers both the 1000-message limit and
                    // parameter 70 ending at any nonzero value.
                    int mask = 128;
                    if ((itemp & mask) == mask)
                    {
                        // fault occurred
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        inertiacompletedLabel.Text = PF753_AutoTune_Page2.TestCompleteFault;
                        this.APPLIEDCHANGESTESTS = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaFault;
                    }
                    else
                    {
                        // timeout
                        inertiacompletedLabel.Text = PF753_AutoTune_Page2.TestCompleteTimeout;
                        this.APPLIEDCHANGESTESTS = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaTimeout;
                    }

                    inertiacompletedPicture.Visible = false;
                }

                // The drive is stopped after the outcome is recorded, and step 5 waits for the
                // ready bit with a fresh counter.
                TuneStep = 5; // wait for ready
                Counter = 0;

                StopDrive();

                return;
            }

            if (TuneStep == 5)
            {
                // Same bit 0x02 test and 202nd-message timeout as step 1, but read through the
                // port-number overload.
                DeviceAccessObj.GetParameterValue(portNumber, 935, out itemp); // check for ready

                if ((itemp & 0x02) == 0)
                {
                    //changed from NotReady
                    TuneStep = 6; // success
                }
                else if (Counter > 200)
                {
                    InertiaTuneButton.Text = PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;
                    InertiaTuneButton.Enabled = true;

                    // reset logic
                    TuneStep = 0;
                    TuneType = Tune_Type.Ready;
                    Counter = 0;
                    Cursor.Current = Cursors.Default;

                    MessageBox.Show(PF753_AutoTuneResources.PF753_AutoTune_Page2.UnableToStop);
                }
                Counter++;
                return;
            }

            if (TuneStep == 6)
            {
                // Builds the change summary, restores the caption captured in the constructor and
                // returns to idle.
                CreatePendingChanges(false);

                InertiaTuneButton.Text = ButtonText_InertiaTune;
                InertiaTuneButton.Enabled = true;

                // reset logic
                TuneStep = 0;
                TuneType = Tune_Type.Ready;
                Counter = 0;
                Cursor.Current = Cursors.Default;
                return;
            }
        }

        /// <summary>
        /// A nonzero parameter 933 disables the test panel and shows a message; zero shows the test
        /// and check panels. This runs after drive control has already started.
        /// </summary>
        protected void CheckStartInhibit()
        {
            int temp;

            DeviceAccessObj.GetParameterValue(new ParameterID(0, 933, ParameterType.RealParameter), out temp);

            if (temp == 0)
            {
                testPanel.Visible = true;
                checkPanel.Visible = true;
            }
            else
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = PF753_AutoTune_Page2.StartInhibits;
            }
        }

        /// <summary>
        /// Clicks are ignored unless the tune is idle, so a running tune cannot be restarted.
        /// Refresh repaints the caption at once, before the wait cursor and the stop command.
        /// </summary>
        private void InertiaTuneButton_Click(object sender, EventArgs e)
        {
            if (TuneStep == 0)
            {
                TuneType = Tune_Type.Inertia;
                InertiaTuneButton.Text = PF753_AutoTuneResources.PF753_AutoTune_Page2.PleaseWait;
                InertiaTuneButton.Refresh();

                InertiaTuneButton.Enabled = false;

                Cursor.Current = Cursors.WaitCursor;

                // The backup must exist before step 2 writes values, and it is taken only while
                // STOREDVALUES is empty.
                CreatePendingChanges(true);

                Counter = 0;
                TuneStep = 1;

                StopDrive();
            }
        }

        /// <summary>
        /// With first true, snapshots each queued parameter as a StoredValue, but only into an
        /// empty list, so a second tune in the same showing keeps the earliest backups. With first
        /// false, builds APPLIEDCHANGESCHANGES from each non-empty update string and sets Dirty by
        /// whether any exist.
        /// </summary>
        protected void CreatePendingChanges(bool first)
        {
            if (first && STOREDVALUES.Count == 0)
            {
                foreach (ParameterID parameterId in parametersToWrite)
                {
                    //need to backup values before enter Tuning Process.
                    STOREDVALUES.Add(new StoredValue(parameterId, this.Wizard, this.DeviceAccessObj));
                }
            }
            else if (!first)
            {
                APPLIEDCHANGESCHANGES = "";

                foreach (StoredValue oldValue in STOREDVALUES)
                {
                    if (oldValue.CreateUpdatedString().Length > 0)
                    {
                        APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + oldValue.CreateUpdatedString() + Environment.NewLine;
                    }
                }
                // With two backups where only one yields an update string, the text is the changes
                // header, a newline, three spaces, that string and a newline; with none it is the
                // no-changes text and Dirty is cleared.
                if (APPLIEDCHANGESCHANGES == "")
                {
                    this.Dirty = false;
                    APPLIEDCHANGESCHANGES = PF753_AutoTuneResources.PF753_AutoTune_Page2.NoChanges + Environment.NewLine;
                }
                else
                {
                    this.Dirty = true;
                    APPLIEDCHANGESCHANGES = PF753_AutoTuneResources.PF753_AutoTune_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Lists the test outcome text if there is one, then an update string for each recorded
        /// parameter whose cached value still differs from its original, then the base page's
        /// changes. Parameters set back to their original value are omitted.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList changes = new ArrayList();

            if (APPLIEDCHANGESTESTS != "")
            {
                changes.Add(APPLIEDCHANGESTESTS);
            }

            CachedParameter cachedParameter;
            foreach (StoredValue storedValue in m_ChangedParamValues.Values)
            {
                cachedParameter = ((RADrvAPIForm)this.Wizard).GetCachedParameter(storedValue.savedParameter);
                if (cachedParameter != null && cachedParameter.OriginalInternalValue != cachedParameter.InternalValue)
                {
                    changes.Add(storedValue.CreateUpdatedString());
                }
            }

            changes.AddRange(base.GetAppliedChanges());
            return changes;
        }
        #region InertiaAutoTuneStatic

        /// <summary>
        /// Ready is 0 and Inertia is 4 by declaration order; step 2 writes the cast value to
        /// parameter 70 and step 3 compares against it, so reordering changes what the drive
        /// receives. Only Ready and Inertia are assigned in this class.
        /// </summary>
        public enum Tune_Type { Ready, Calculate, Static, Rotate, Inertia };

        /// <summary>
        /// The wizard passed to the second constructor; OnPageShow casts it to PF753_StartupWizard
        /// to find an encoder page.
        /// </summary>
        private RADrvWizardControls.TreeWizardForm myparent;

        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;

        /// <summary>
        /// Outcome text of the last inertia test; empty means GetAppliedChanges leaves it out.
        /// </summary>
        protected string APPLIEDCHANGESTESTS = "";
        /// <summary>
        /// Summary text built by CreatePendingChanges(false).
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";

        protected Tune_Type TuneType;
        /// <summary>
        /// 0 is idle; 1 to 6 are the steps of driveControl_ReceivedStatusMessage.
        /// </summary>
        protected int TuneStep;
        /// <summary>
        /// Counts messages within steps 1, 3 and 5 for their timeouts.
        /// </summary>
        protected int Counter;

        private string ButtonText_InertiaTune;

        protected bool m_IsOnline;

        /// <summary>
        /// Backups of parametersToWrite taken when a tune starts; cleared on each page show.
        /// </summary>
        private List<StoredValue> STOREDVALUES = new System.Collections.Generic.List<StoredValue>();
        /// <summary>
        /// IDs with pending edits found on page show; these are what STOREDVALUES backs up.
        /// </summary>
        protected List<ParameterID> parametersToWrite = new List<ParameterID>();
        /// <summary>
        /// The first backup of each parameter written during a tune; kept across showings and read
        /// by GetAppliedChanges.
        /// </summary>
        protected Dictionary<ParameterID, StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);

        /// <summary>
        /// Parameter 324 with value 0 and no write pending; OnPageUnshow writes it only when
        /// NeedToWrite is true.
        /// </summary>
        protected ParamIDValNeedwrite P_LogicMask = new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter),
                                                         0,
                                                         false);

        private System.ComponentModel.IContainer components;
        protected RichTextBox RichTextBox1;
        protected RichTextBox CautionText;
        protected DriveControl driveControl;
        protected Label titleLabel;
        protected Label Label6;
        protected Panel testPanel;
        protected Label infoLabel;
        protected Button InertiaTuneButton;
        protected Label Label1;
        protected Panel checkPanel;
        protected Label inertiacompletedLabel;
        protected PictureBox inertiacompletedPicture;
        protected Panel BandwidthPanel;
        protected ParameterTextBox speedBWTextBox;
        protected Label BWLabel;
        protected Panel TorquePanel;
        protected Label TorqueDescLabel;
        protected ParameterTextBox torqueTextBox;
        protected Label Label2;
        private ParameterDescUnits parameterDescUnits1;
        private ParameterDescUnits parameterDescUnits2;
        private ParameterTextBox PsnRegKpTB;

        /// <summary>
        /// The designer components are disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_InertiaAutoTune));
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.titleLabel = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.testPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.InertiaTuneButton = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.inertiacompletedLabel = new System.Windows.Forms.Label();
            this.inertiacompletedPicture = new System.Windows.Forms.PictureBox();
            this.BandwidthPanel = new System.Windows.Forms.Panel();
            this.PsnRegKpTB = new RADrvWizardControls.ParameterTextBox();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.speedBWTextBox = new RADrvWizardControls.ParameterTextBox();
            this.BWLabel = new System.Windows.Forms.Label();
            this.TorquePanel = new System.Windows.Forms.Panel();
            this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
            this.torqueTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TorqueDescLabel = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.testPanel.SuspendLayout();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).BeginInit();
            this.BandwidthPanel.SuspendLayout();
            this.parameterDescUnits1.SuspendLayout();
            this.TorquePanel.SuspendLayout();
            this.parameterDescUnits2.SuspendLayout();
            this.SuspendLayout();
            // 
            // RichTextBox1
            // 
            this.RichTextBox1.AccessibleDescription = null;
            this.RichTextBox1.AccessibleName = null;
            resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
            this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBox1.BackgroundImage = null;
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Font = null;
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.ReadOnly = true;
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
            // driveControl
            // 
            this.driveControl.AccessibleDescription = null;
            this.driveControl.AccessibleName = null;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.BackgroundImage = null;
            this.driveControl.DriveLogicCommand = 0;
            this.driveControl.Font = null;
            this.driveControl.Name = "driveControl";
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Width = 300;
            // 
            // Label6
            // 
            this.Label6.AccessibleDescription = null;
            this.Label6.AccessibleName = null;
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Font = null;
            this.Label6.Name = "Label6";
            // 
            // testPanel
            // 
            this.testPanel.AccessibleDescription = null;
            this.testPanel.AccessibleName = null;
            resources.ApplyResources(this.testPanel, "testPanel");
            this.testPanel.BackgroundImage = null;
            this.testPanel.Controls.Add(this.infoLabel);
            this.testPanel.Controls.Add(this.InertiaTuneButton);
            this.testPanel.Controls.Add(this.Label1);
            this.testPanel.Controls.Add(this.checkPanel);
            this.testPanel.Controls.Add(this.BandwidthPanel);
            this.testPanel.Controls.Add(this.TorquePanel);
            this.testPanel.Font = null;
            this.testPanel.Name = "testPanel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // InertiaTuneButton
            // 
            this.InertiaTuneButton.AccessibleDescription = null;
            this.InertiaTuneButton.AccessibleName = null;
            resources.ApplyResources(this.InertiaTuneButton, "InertiaTuneButton");
            this.InertiaTuneButton.BackgroundImage = null;
            this.InertiaTuneButton.Font = null;
            this.InertiaTuneButton.Name = "InertiaTuneButton";
            this.InertiaTuneButton.Click += new System.EventHandler(this.InertiaTuneButton_Click);
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Font = null;
            this.Label1.Name = "Label1";
            // 
            // checkPanel
            // 
            this.checkPanel.AccessibleDescription = null;
            this.checkPanel.AccessibleName = null;
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.BackgroundImage = null;
            this.checkPanel.Controls.Add(this.inertiacompletedLabel);
            this.checkPanel.Controls.Add(this.inertiacompletedPicture);
            this.checkPanel.Font = null;
            this.checkPanel.Name = "checkPanel";
            // 
            // inertiacompletedLabel
            // 
            this.inertiacompletedLabel.AccessibleDescription = null;
            this.inertiacompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.inertiacompletedLabel, "inertiacompletedLabel");
            this.inertiacompletedLabel.Font = null;
            this.inertiacompletedLabel.Name = "inertiacompletedLabel";
            // 
            // inertiacompletedPicture
            // 
            this.inertiacompletedPicture.AccessibleDescription = null;
            this.inertiacompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.inertiacompletedPicture, "inertiacompletedPicture");
            this.inertiacompletedPicture.BackgroundImage = null;
            this.inertiacompletedPicture.Font = null;
            this.inertiacompletedPicture.ImageLocation = null;
            this.inertiacompletedPicture.Name = "inertiacompletedPicture";
            this.inertiacompletedPicture.TabStop = false;
            // 
            // BandwidthPanel
            // 
            this.BandwidthPanel.AccessibleDescription = null;
            this.BandwidthPanel.AccessibleName = null;
            resources.ApplyResources(this.BandwidthPanel, "BandwidthPanel");
            this.BandwidthPanel.BackgroundImage = null;
            this.BandwidthPanel.Controls.Add(this.PsnRegKpTB);
            this.BandwidthPanel.Controls.Add(this.parameterDescUnits1);
            this.BandwidthPanel.Controls.Add(this.BWLabel);
            this.BandwidthPanel.Font = null;
            this.BandwidthPanel.Name = "BandwidthPanel";
            // 
            // PsnRegKpTB
            // 
            this.PsnRegKpTB.AccessibleDescription = null;
            this.PsnRegKpTB.AccessibleName = null;
            resources.ApplyResources(this.PsnRegKpTB, "PsnRegKpTB");
            this.PsnRegKpTB.BackgroundImage = null;
            this.PsnRegKpTB.Font = null;
            this.PsnRegKpTB.KeepFocusWhenInvalid = false;
            this.PsnRegKpTB.Name = "PsnRegKpTB";
            this.PsnRegKpTB.OverrideParameterBounds = false;
            this.PsnRegKpTB.ParameterID = new ZenmeTro.ParameterID(0, 839, ZenmeTro.ParameterType.RealParameter);
            this.PsnRegKpTB.ParameterNumber = 839;
            this.PsnRegKpTB.PortNumber = (ushort)(0);
            this.PsnRegKpTB.UserEngMaxValue = "0";
            this.PsnRegKpTB.UserEngMinValue = "0";
            this.PsnRegKpTB.UserInternalMaxValue = 0;
            this.PsnRegKpTB.UserInternalMinValue = 0;
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.AccessibleDescription = null;
            this.parameterDescUnits1.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.BackgroundImage = null;
            this.parameterDescUnits1.Controls.Add(this.speedBWTextBox);
            this.parameterDescUnits1.Font = null;
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            // 
            // speedBWTextBox
            // 
            this.speedBWTextBox.AccessibleDescription = null;
            this.speedBWTextBox.AccessibleName = null;
            resources.ApplyResources(this.speedBWTextBox, "speedBWTextBox");
            this.speedBWTextBox.BackgroundImage = null;
            this.speedBWTextBox.Font = null;
            this.speedBWTextBox.KeepFocusWhenInvalid = false;
            this.speedBWTextBox.Name = "speedBWTextBox";
            this.speedBWTextBox.OverrideParameterBounds = false;
            this.speedBWTextBox.ParameterID = new ZenmeTro.ParameterID(0, 636, ZenmeTro.ParameterType.RealParameter);
            this.speedBWTextBox.ParameterNumber = 636;
            this.speedBWTextBox.PortNumber = (ushort)(0);
            this.speedBWTextBox.UserEngMaxValue = "0";
            this.speedBWTextBox.UserEngMinValue = "0";
            this.speedBWTextBox.UserInternalMaxValue = 0;
            this.speedBWTextBox.UserInternalMinValue = 0;
            // 
            // BWLabel
            // 
            this.BWLabel.AccessibleDescription = null;
            this.BWLabel.AccessibleName = null;
            resources.ApplyResources(this.BWLabel, "BWLabel");
            this.BWLabel.Font = null;
            this.BWLabel.Name = "BWLabel";
            // 
            // TorquePanel
            // 
            this.TorquePanel.AccessibleDescription = null;
            this.TorquePanel.AccessibleName = null;
            resources.ApplyResources(this.TorquePanel, "TorquePanel");
            this.TorquePanel.BackgroundImage = null;
            this.TorquePanel.Controls.Add(this.parameterDescUnits2);
            this.TorquePanel.Controls.Add(this.TorqueDescLabel);
            this.TorquePanel.Font = null;
            this.TorquePanel.Name = "TorquePanel";
            // 
            // parameterDescUnits2
            // 
            this.parameterDescUnits2.AccessibleDescription = null;
            this.parameterDescUnits2.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
            this.parameterDescUnits2.BackgroundImage = null;
            this.parameterDescUnits2.Controls.Add(this.torqueTextBox);
            this.parameterDescUnits2.Font = null;
            this.parameterDescUnits2.Name = "parameterDescUnits2";
            // 
            // torqueTextBox
            // 
            this.torqueTextBox.AccessibleDescription = null;
            this.torqueTextBox.AccessibleName = null;
            resources.ApplyResources(this.torqueTextBox, "torqueTextBox");
            this.torqueTextBox.BackgroundImage = null;
            this.torqueTextBox.Font = null;
            this.torqueTextBox.KeepFocusWhenInvalid = false;
            this.torqueTextBox.Name = "torqueTextBox";
            this.torqueTextBox.OverrideParameterBounds = false;
            this.torqueTextBox.ParameterID = new ZenmeTro.ParameterID(0, 71, ZenmeTro.ParameterType.RealParameter);
            this.torqueTextBox.ParameterNumber = 71;
            this.torqueTextBox.PortNumber = (ushort)(0);
            this.torqueTextBox.UserEngMaxValue = "0";
            this.torqueTextBox.UserEngMinValue = "0";
            this.torqueTextBox.UserInternalMaxValue = 0;
            this.torqueTextBox.UserInternalMinValue = 0;
            // 
            // TorqueDescLabel
            // 
            this.TorqueDescLabel.AccessibleDescription = null;
            this.TorqueDescLabel.AccessibleName = null;
            resources.ApplyResources(this.TorqueDescLabel, "TorqueDescLabel");
            this.TorqueDescLabel.Font = null;
            this.TorqueDescLabel.Name = "TorqueDescLabel";
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // PF753_InertiaAutoTune
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.testPanel);
            this.Controls.Add(this.Label2);
            this.Font = null;
            this.Name = "PF753_InertiaAutoTune";
            this.testPanel.ResumeLayout(false);
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).EndInit();
            this.BandwidthPanel.ResumeLayout(false);
            this.BandwidthPanel.PerformLayout();
            this.parameterDescUnits1.ResumeLayout(false);
            this.parameterDescUnits1.PerformLayout();
            this.TorquePanel.ResumeLayout(false);
            this.parameterDescUnits2.ResumeLayout(false);
            this.parameterDescUnits2.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
		#endregion
    }
}
