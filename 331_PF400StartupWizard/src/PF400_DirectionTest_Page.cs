/*
 * Runs the motor direction test page of the startup wizard. When shown, it picks the Online or
 * Offline tab from the device's online and read-only state and starts a drive control loop whose
 * status events update the feedback, the status text and which buttons are enabled. The Start and
 * Jog buttons write drive logic command values only while the mouse is held, and both reset the
 * command to 0 on release; Start first saves parameters 51–54, 36 and 42 and overwrites them, and
 * OnPageUnshow writes them back once the drive reports it has stopped. OnLoad saves a snapshot of
 * parameters 31, 32, 33 and 38 in STOREDVALUES. OnPageUnshow compares against that snapshot to
 * build the text that GetAppliedChanges returns.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using ZenmeTro;
using RADrvWizardControls;
using Microsoft.VisualBasic;
using Resources = global::PF400StartupWizard.My.Resources;

namespace PF400StartupWizard
{
    public partial class PF400_DirectionTest_Page : WizardPage
    {
        /// <summary>
        /// StoredValue snapshots taken once in CreatePendingChanges(true), then compared with
        /// current values when the page is left, to list what changed.
        /// </summary>
        protected Collection STOREDVALUES = new Collection();
        /// <summary>
        /// Set in OnLoad and whenever the page is hidden. The first Start or Jog press then
        /// rewrites every parameter in parametersToWrite from the wizard cache and clears the flag.
        /// </summary>
        protected bool needToWriteParameters;

        /// <summary>
        /// Test outcome line set by the Yes/No handlers; empty means the user never answered the
        /// direction question.
        /// </summary>
        protected string APPLIEDCHANGESTEXT = "";
        /// <summary>
        /// Summary of changed parameters built by CreatePendingChanges(false) or
        /// CreatePendingChangesJog, returned as the second entry of GetAppliedChanges.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";
        /// <summary>
        /// Limits the speed reference prompt in CheckForReference to once per showing; OnPageShow
        /// resets it.
        /// </summary>
        protected bool DoNotBotherSpeedRef;

        /// <summary>
        /// Parameter numbers filled in OnLoad. They are both snapshotted into STOREDVALUES and
        /// rewritten to the device before starting or jogging.
        /// </summary>
        protected Collection parametersToWrite = new Collection();

        /// <summary>
        /// True while no Start run is active; only Stop or Jog release sets it back. While true and
        /// feedback is zero, the status handler re-enables the speed reference combo box.
        /// </summary>
        protected bool currentlyStopping = true;
        /// <summary>
        /// DigIn1–DigIn4, StartSource and AutoMode hold the values of parameters 51–54, 36 and 42
        /// read before the first Start press, so OnPageUnshow can write them back.
        /// </summary>
        protected int DigIn1;
        protected int DigIn2;
        protected int DigIn3;
        protected int DigIn4;
        protected int StartSource;
        protected int AutoMode;
        /// <summary>
        /// Set by the Start press and cleared only in OnPageUnshow, which uses it to decide whether
        /// to wait for the drive and restore the saved parameters.
        /// </summary>
        protected bool bMouseDown = false;
        /// <summary>
        /// Guards the capture in startBtn_MouseDown so later presses do not save the already
        /// overwritten values in place of the originals.
        /// </summary>
        protected bool DigInsSet = false;

        /// <summary>
        /// Matches SetLabelText so that method can re-invoke itself on the UI thread.
        /// </summary>
        protected delegate void SetLabelText_Del(ref Label label, ref string Text);

        protected override void OnLoad(EventArgs e)
        {  
            // In the designer there is no wizard or device, so all device and resource setup is
            // skipped.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // try to pull the rich text boxes texts in through the resources, we can't seem to do it through the
            // properties of the text boxes
            CautionText.Rtf = Resources.PF400_DirectionTest_Page2.CautionText;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(jogBtn, Resources.PF400_DirectionTest_Page2.JogTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(stopBtn, Resources.PF400_DirectionTest_Page2.StopTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(startBtn, Resources.PF400_DirectionTest_Page2.StartTooltip);

            // make sure these parameters will be written to the SPM if they get overwritten
            parametersToWrite.Add(31);
            // Parameters 31, 32, 33 and 38 must be in the list before CreatePendingChanges(true)
            // below, because it snapshots exactly this list.
            parametersToWrite.Add(32);
            parametersToWrite.Add(33);
            parametersToWrite.Add(38);
            needToWriteParameters = true;

            // Only the first call with an empty STOREDVALUES takes a snapshot; reloading the page
            // does not replace the original values.
            CreatePendingChanges(true);

            int ifProcessorControl;
            // A negative connected port value shows the speed reference combo box. Otherwise the
            // combo box stays hidden, which later lets CheckForReference offer to set the
            // reference.
            DeviceAccessObj.GetConnectedPortValue(out ifProcessorControl);
            if (ifProcessorControl < 0)
            {
                speedReferenceComboBox.Visible = true;
                speedReferenceComboBox.Enabled = true;
                motorcontrolLabel.Visible = true;
            }
            else
            {
                MotorDataTextBox.Text = Resources.PF400_DirectionTest_Page2.MotorDataText;
            }

            // Setup above must not count as a user change; base.OnLoad then raises Load, so
            // PF400_DirectionTest_Page_Load runs after this setup.
            Dirty = false;
            base.OnLoad(e);    
        }

        /// <summary>
        /// Returns either nothing or a pair of test outcome and change summary. If the test was
        /// never answered but a summary exists, a not-completed line takes the outcome's place.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            var sArray = new ArrayList();
            if (APPLIEDCHANGESTEXT.Length > 0)
            {
                sArray.Add(APPLIEDCHANGESTEXT);
                sArray.Add(APPLIEDCHANGESCHANGES);
            }
            else if (APPLIEDCHANGESCHANGES.Length > 0)
            {
                sArray.Add(Resources.PF400_DirectionTest_Page2.DirectionTestNotCompleted);
                sArray.Add(APPLIEDCHANGESCHANGES);
            }
            return sArray;
        }

        /// <summary>
        /// This page reports its changes only through GetAppliedChanges, so pending changes are
        /// always an empty list.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList sArray = new ArrayList();
            return sArray;
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        /// <summary>
        /// If the label belongs to another thread and the page has no window handle yet, the update
        /// is dropped instead of invoked.
        /// </summary>
        protected void SetLabelText(ref Label label, ref string Text)
        {
            // if you need to invoke into a different thread, then do it
            if (label.InvokeRequired)
            {
                if (IsHandleCreated)
                    Invoke(new SetLabelText_Del(SetLabelText), new object[] { label, Text });
                return;
            }

            // this is in the same thread
            label.Text = Text;
        }

        public override void OnPageShow()
        {
            // examine the current state of the device to determine if we consider ourselves online or
            // offline at this point, and apply those states.
            bool bOnline;
            // Three outcomes: online and writable shows the live controls on tab 1; offline, or
            // read-only in either state, shows tab 0 with a message matching the reason.
            DeviceAccessObj.IsDeviceOnline(out bOnline);

            var bReadOnly = DeviceAccessObj.ReadOnlyMode;
            if ((bOnline == true) & (bReadOnly == false))
            {
                TabControl1.SelectedIndex = 1;
                EnableDriveControl();
            }
            else if (bReadOnly == false)
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = Resources.PF400_DirectionTest_Page2.DriveOffline;
            }
            else
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = Resources.PF400_DirectionTest_Page2.ReadOnlyMode;
            }

            // Resetting here lets CheckForReference ask about the speed reference again on each
            // new showing of the page.
            DoNotBotherSpeedRef = false;
        }

        public override void OnWizardCancel()
        {
            // Checked by DisableDriveControl and OnPageUnshow to skip UI updates and change
            // summaries once the wizard is cancelled.
            bCanceled = true;
        }

        public override void OnPageUnshow()
        {
            // The drive is stopped before any restore so the jog check below sees it come to rest.
            if (driveControl.ControlThreadIsRunning)
                DisableDriveControl();

            if (bMouseDown == true)
            {
                bMouseDown = false;

                // Polls parameter 6 up to 45 times at 500 ms, about 22.5 seconds at most. Success
                // sets nCount to 45 to leave the loop. Each failure resets nReturn to -1, so if
                // all tries fail the restore below is skipped.
                int nMisc;
                int nCount = 0;
                int nReturn = -1;
                Cursor.Current = Cursors.WaitCursor;

                while (nCount < 45)
                {
                    // read the drivelogic status to verify that you are no longer jogging
                    nReturn = DeviceAccessObj.GetParameterValue(portNumber, 6, out nMisc);
                    if ((nReturn == 0) & ((nMisc & 1) == 0))
                    {
                        nCount = 45;
                    }
                    else
                    {
                        nCount = nCount + 1;
                        System.Threading.Thread.Sleep(500);
                        nReturn = -1;
                    }
                }
                Cursor.Current = Cursors.Default;

                // if it's successful then write back the stored parameters
                if ((nReturn == 0) & (DigInsSet == true))
                {
                    Wizard.WriteInternalValueToParameter(DigIn1, 51, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn2, 52, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn3, 53, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn4, 54, portNumber);
                    Wizard.WriteInternalValueToParameter(StartSource, 36, portNumber);
                    Wizard.WriteInternalValueToParameter(AutoMode, 42, portNumber);
                    DigInsSet = false;
                }
            }

            // With needToWriteParameters still set, only stored values for parameter 100 are
            // summarized; otherwise every stored parameter is compared.
            if (!bCanceled)
            {
                if (!needToWriteParameters)
                    CreatePendingChanges(false);
                else
                    CreatePendingChangesJog();
            }
        }

        /// <summary>
        /// Controls are enabled first. The reference and feedback info is then read from the device
        /// and handed to the drive control before its loop starts, so the first status messages
        /// show the right units and reference.
        /// </summary>
        protected void EnableDriveControl()
        {
            explanationLabel.Enabled = true;
            startBtn.Enabled = true;
            stopBtn.Enabled = true;
            referenceTextBox.Enabled = true;
            referenceLabel.Enabled = true;
            referenceUnitsLabel.Enabled = true;

            jogBtn.Enabled = true;
            jogReferenceLabel.Enabled = true;
            jogReferenceUnitsLabel.Enabled = true;

            fdbckTextBox.Enabled = true;
            statusTextBox.Enabled = true;

            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
            referenceUnitsLabel.Text = referenceAndFeedbackInfo.strRefUnit;
            driveControl.SetDriveReferenceText(referenceTextBox.Text);

            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Order matters: the stop command and zero reference are set while the control loop still
        /// runs, and only then is it stopped.
        /// </summary>
        protected void DisableDriveControl()
        {
            // when we disable the drive, we need to make sure the device is placed in into a nice state
            // if you don't do this then your next monitor will need to account for this.  In this case, we send
            // a stop command and set the drive reference to zero.
            Cursor.Current = Cursors.WaitCursor;
            
            driveControl.DriveLogicCommand = 1;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();

            // and then set all the controls to disabled states
            if (bCanceled == true)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            
            explanationLabel.Enabled = false;
            startBtn.Enabled = false;
            stopBtn.Enabled = false;
            referenceTextBox.Enabled = false;
            referenceLabel.Enabled = false;
            referenceUnitsLabel.Enabled = false;

            jogBtn.Enabled = false;
            jogReferenceLabel.Enabled = false;
            jogReferenceUnitsLabel.Enabled = false;

            fdbckTextBox.Enabled = false;
            statusTextBox.Enabled = false;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// CheckedChanged also fires for the button being unchecked, so only the newly checked
        /// button runs its handler.
        /// </summary>
        protected void yesRadioButton_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (this.yesRadioButton.Checked)
                yesRadioButtonHandler();
        }
        /// <summary>
        /// Virtual so a derived page can change what a passed test does; this one shows the
        /// completion picture and records the completed outcome.
        /// </summary>
        protected virtual void yesRadioButtonHandler()
        {
            completedPicture.Visible = true;
            completedLabel.Text = Resources.PF400_DirectionTest_Page2.TestPassed;
            APPLIEDCHANGESTEXT = Resources.PF400_DirectionTest_Page2.DirectionTestCompleted + Environment.NewLine;
        }

        protected void noRadioButton_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (this.noRadioButton.Checked)
                noRadioButtonHandler();
        }
        /// <summary>
        /// Hides the completion picture, tells the user about the wiring and records that outcome
        /// in place of any earlier Yes answer.
        /// </summary>
        protected virtual void noRadioButtonHandler()
        {
            completedPicture.Visible = false;
            completedLabel.Text = Resources.PF400_DirectionTest_Page2.TestFailed;
            MessageBox.Show(Resources.PF400_DirectionTest_Page2.WireMessage, Resources.PF400_DirectionTest_Page2.WireTitle);
            APPLIEDCHANGESTEXT = Resources.PF400_DirectionTest_Page2.DirectionTestWire + Environment.NewLine;
        }

        /// <summary>
        /// Runs in a fixed order: save and overwrite parameters 51–54, 36 and 42; run the one-time
        /// speed reference check; rewrite the parameters if needed; push the reference; then
        /// command 18, held until mouse release.
        /// </summary>
        protected void startBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bMouseDown = true;
            this.Cursor = Cursors.WaitCursor;

            if (DigInsSet == false)
            {
                DigIn1 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 51).InternalValue;
                DigIn2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 52).InternalValue;
                DigIn3 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 53).InternalValue;
                DigIn4 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 54).InternalValue;
                StartSource = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 36).InternalValue;
                AutoMode = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 42).InternalValue;

                // Each value is written only if it differs from the target: 0 for 51–54 and 42, 5
                // for 36.
                if (DigIn1 != 0)
                    Wizard.WriteInternalValueToParameter(0 , 51, portNumber);
                if (DigIn2 != 0)
                    Wizard.WriteInternalValueToParameter(0, 52, portNumber);
                if (DigIn3 != 0)
                    Wizard.WriteInternalValueToParameter(0, 53, portNumber);
                if (DigIn4 != 0)
                    Wizard.WriteInternalValueToParameter(0, 54, portNumber);
                if (StartSource != 5)
                    Wizard.WriteInternalValueToParameter(5, 36, portNumber);
                if (AutoMode != 0)
                    Wizard.WriteInternalValueToParameter(0, 42, portNumber);

                DigInsSet = true;
            }

            // Clearing this keeps the speed reference combo box disabled during the run, even when
            // feedback reads zero.
            currentlyStopping = false;
            CheckForReference();

            // write the parameters to the device if they need it
            if (needToWriteParameters)
            {
                foreach (int p in parametersToWrite)
                    Wizard.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, p).pi.nValue, p, portNumber);
                needToWriteParameters = false;
            }

            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            // Answering the direction question becomes possible only after the motor has been
            // commanded to move.
            driveControl.DriveLogicCommand = 18;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Releasing Start returns the command to 0 but leaves currentlyStopping false.
        /// </summary>
        protected void startBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// The stop command 9 is held only while the button is down.
        /// </summary>
        protected void stopBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 9;
        }

        protected void stopBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            currentlyStopping = true;
        }

        /// <summary>
        /// Unlike Start, Jog does not save the digital input parameters or run the speed reference
        /// check.
        /// </summary>
        protected void jogBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //disable the speed reference combo box to prevent jogging at a higher reference!
            if (speedReferenceComboBox.Visible == true)
                speedReferenceComboBox.Enabled = false;

            if (needToWriteParameters)
            {
                foreach (int p in parametersToWrite)
                    Wizard.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, p).pi.nValue, p, portNumber);
                needToWriteParameters = false;
            }

            // Command 20 stays in effect until jogBtn_MouseUp sets it back to 0.
            driveControl.DriveLogicCommand = 20;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
        }

        protected void jogBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            currentlyStopping = true;
        }

        /// <summary>
        /// Called for each status message from the drive control loop, and keeps the enabled state
        /// of the buttons in step with the drive.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(System.Object sender, System.EventArgs e)
        {
            // this is not very good form - but since this is a hack anyway...
            if (speedReferenceComboBox.Visible == true)
            {
                if ((driveControl.DriveFeedback == 0) & (currentlyStopping == true))
                    speedReferenceComboBox.Enabled = true;
                else
                    speedReferenceComboBox.Enabled = false;
            }

            // Three status bits are read from DriveLogicStatus: 2 as running, 512 as in-position
            // and 128 as brake limit.
            bool bRunning = ((driveControl.DriveLogicStatus & 2) != 0);
            bool bInPosition = ((driveControl.DriveLogicStatus & 512) != 0);
            bool bBrakeLimit = ((driveControl.DriveLogicStatus & 128) != 0);
            bool bThreadIsRunning = driveControl.ControlThreadIsRunning;

            fdbckTextBox.Text = driveControl.DriveFeedbackText;
            
            // Jog and Start are enabled only while the loop runs, the brake limit bit is clear,
            // and the drive is not both running and in position.
            if ((bThreadIsRunning == true) & (bBrakeLimit == false) & (bRunning == false || (bRunning == true & bInPosition == false)))
            {
                jogBtn.Enabled = true;
                startBtn.Enabled = true;
            }
            else
            {
                jogBtn.Enabled = false;
                startBtn.Enabled = false;
            }

            string statusString = "";
            // A nonzero result from GetDeviceStatusText is shown as lost communication instead of
            // a status.
            if (DeviceAccessObj.GetDeviceStatusText(portNumber, out statusString) == 0)
            {
                statusTextBox.Text = statusString.Trim();
            }
            else
            {
                statusTextBox.Text = Resources.PF400_DirectionTest_Page2.LostComm;
            }
        }

        /// <summary>
        /// Raised by the drive control when it loses control; after the user is told, the drive is
        /// stopped and the controls disabled.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            MessageBox.Show(Resources.PF400_DirectionTest_Page2.CommLossMessage, Resources.PF400_DirectionTest_Page2.CommLossTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DisableDriveControl();
        }

        /// <summary>
        /// Any hide forces the next Start or Jog press to rewrite the listed parameters, since they
        /// may have changed elsewhere meanwhile.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // if we're not visible, then we need to write our parameters the next time we come up visible
            if (Visible == false)
                needToWriteParameters = true;
        }

        /// <summary>
        /// With first true, snapshots each listed parameter, but only if nothing is stored yet.
        /// With first false, builds the summary and sets Dirty from whether anything changed.
        /// Calling with true a second time does nothing.
        /// </summary>
        protected void CreatePendingChanges(bool first)
        {
            // build the out of box case
            if ((first == true) & (STOREDVALUES.Count == 0))
            {
                foreach (int p in parametersToWrite)
                {
                    // A property cannot be passed by ref, so Wizard and DeviceAccessObj go through
                    // locals, and Wizard is written back in case StoredValue replaced it.
                    TreeWizardForm wizardForm = Wizard;
                    var deviceAccess = DeviceAccessObj;
                    STOREDVALUES.Add(new StoredValue(p, portNumber, ref wizardForm, ref deviceAccess));
                    Wizard = wizardForm;
                }
            }
            else if (first == false)
            {
                APPLIEDCHANGESCHANGES = "";

                // loop through the list of stored change values, and create a displayable status change list
                foreach (StoredValue o in STOREDVALUES)
                {
                    // Each changed entry is indented three spaces and appended, and the list is
                    // then prefixed with the changes-made heading.
                    if ((o.CreateUpdatedString().Length > 0))
                        APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + o.CreateUpdatedString();
                }

                if (APPLIEDCHANGESCHANGES == "")
                {
                    Dirty = false;
                    APPLIEDCHANGESCHANGES = Resources.PF400_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
                }
                else
                {
                    Dirty = true;
                    APPLIEDCHANGESCHANGES = Resources.PF400_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Same summary as CreatePendingChanges(false), but only stored values whose savedParameter
        /// is 100 are considered.
        /// </summary>
        protected void CreatePendingChangesJog()
        {
            APPLIEDCHANGESCHANGES = "";
            // loop through the list of stored change values, and create a displayable status change list
            foreach (StoredValue o in STOREDVALUES)
            {
                // Entries with an empty CreateUpdatedString are skipped, so with no matches the
                // no-changes text is used and Dirty is cleared.
                if ((o.savedParameter == 100) && (o.CreateUpdatedString().Length > 0))
                    APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + o.CreateUpdatedString();
            }


            if (APPLIEDCHANGESCHANGES == "")
            {
                Dirty = false;
                APPLIEDCHANGESCHANGES = Resources.PF400_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
            }
            else
            {
                Dirty = true;
                APPLIEDCHANGESCHANGES = Resources.PF400_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
            }
        }

        private void speedReferenceComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Parent is null while InitializeComponent sets up the combo box, so those early
            // selection changes are not written to the device.
            if (Parent != null)
                speedReferenceComboBox.WriteToParameter();
        }

        private void CheckForReference()
        {
            
            // if we are offline and we need to configure the drive to LCC start/ LCC reference during this test
            if (DoNotBotherSpeedRef == false && (speedReferenceComboBox.Visible == false))
            {
                // The combo box is briefly enabled around the check and disabled again afterwards,
                // whatever the user answers.
                speedReferenceComboBox.Enabled = true;
                int referenceSelect;
                DeviceAccessObj.GetParameterValue(portNumber, (short)(speedReferenceComboBox.ParameterNumber), out referenceSelect);
                // The prompt appears only when parameter 38 (the combo box's parameter number) is
                // not already 5. Declining leaves the value as it is, but DoNotBotherSpeedRef is
                // still set, so the question is not repeated during this showing.
                if ((5 != (referenceSelect)) && (Interaction.MsgBox(string.Format(Resources.PF400_DirectionTest_Page2.SpeedReferenceMessage, 5), 
                        Microsoft.VisualBasic.MsgBoxStyle.YesNo, Resources.PF400_DirectionTest_Page2.SpeedReferenceTitle) == Microsoft.VisualBasic.MsgBoxResult.Yes))
                {
                    Wizard.WriteInternalValueToParameter(5, (short)(speedReferenceComboBox.ParameterNumber), portNumber);
                    string stringValue = "";
                    // After the write, the device's engineering string is read back so the wizard
                    // cache matches what the drive now holds.
                    DeviceAccessObj.GetParameterEngineerValueString(portNumber, (short)(speedReferenceComboBox.ParameterNumber), out stringValue);
                    ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, speedReferenceComboBox.ParameterNumber, stringValue);
                }

                speedReferenceComboBox.Enabled = false;
                DoNotBotherSpeedRef = true;
            }
        }

        private void referenceTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            validateReferenceTextBox();
        }

        /// <summary>
        /// Without a wizard no error provider is reachable, so validation is skipped. A true result
        /// from SetDriveReferenceText is treated here as a rejected value.
        /// </summary>
        private void validateReferenceTextBox()
        {
            if (Wizard != null)
            {
                if (CheckMinimumFrequency() == false)
                    SetReferenceError();
                else if (driveControl.SetDriveReferenceText(referenceTextBox.Text) == true)
                    SetReferenceError();
                else
                    ResetReferenceError();
            }
        }

        /// <summary>
        /// Unparseable text fails. Offline, any number passes, because the minimum is read from the
        /// device only when online.
        /// </summary>
        private bool CheckMinimumFrequency()
        {
            var passed = default(bool);
            double dNewVal;
            if (double.TryParse(referenceTextBox.Text, out dNewVal) == false)
            {
                passed = false;
            }
            else
            {
                // check if new value compares to current
                bool bOnline;
                DeviceAccessObj.IsDeviceOnline(out bOnline);
                if (bOnline == true)
                {
                    int nMinLimitHz;
                    DeviceAccessObj.GetParameterValue(portNumber, 34, out nMinLimitHz);
                    // The typed value is scaled by ten before being compared with the raw value of
                    // parameter 34: for example, 2.5 becomes 25, which fails if parameter 34 reads
                    // 30.
                    dNewVal = dNewVal * 10;
                    if (dNewVal < nMinLimitHz)
                    {
                        SetReferenceError();
                        passed = false;
                    }
                    else
                    {
                        passed = true;
                    }
                }
                else
                {
                    passed = true;
                }
            }

            return passed;
        }

        private void SetReferenceError()
        {
            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, Resources.PF400_DirectionTest_Page2.NonLegalRefValue);
        }

        /// <summary>
        /// An empty message clears the error icon on the reference box.
        /// </summary>
        private void ResetReferenceError()
        {
            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, "");
        }

        private void jogRefTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            // write the jog reference back to the parameter as it could have changed via some external stimulation
            if (DeviceAccessObj != null & WizardPageLoaded == true)
                jogRefTextBox.WriteToParameter();
        }

        private void motorcontrolLabel_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void PF400_DirectionTest_Page_Load(Object sender, EventArgs e)
        {
            if (DesignMode == false)
            {
                TabControl1.ItemSize = new Size(0, 1); // Hides tab headers
            }
            else
            {
                // In the designer the Online tab is selected so its controls can be edited.
                TabControl1.SelectedIndex = 1;
            }

            // Validating at load flags a reference already out of range before the user types
            // anything.
            this.validateReferenceTextBox();
        }
    }
}
