/*
 * Runs the wizard's motor direction test page for a drive on the current port. OnLoad snapshots
 * the parameters that the test may change into STOREDVALUES. OnPageShow chooses the Online or
 * Offline tab, starts the drive control and, for the encoder-equipped family codes, starts a
 * background thread that polls the encoder count. The Start, Stop and Jog buttons send logic
 * commands while they are held. Before the first run they zero digital inputs 361–366 and write
 * the pending parameter values. The Yes/No answers record a result or flip a direction setting.
 * OnPageUnshow stops the thread and the drive, restores the inputs and builds the summary text
 * that GetAppliedChanges returns.
 */
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using global::PF700VCStartupWizard.My.Resources;

namespace PF700VCStartupWizard
{
    public partial class PF700VC_DirectionTest_Page : WizardPage
    {
        /// <summary>
        /// StoredValue snapshots, one per entry of parametersToWrite, taken once in
        /// CreatePendingChanges(true) and compared later to build the summary.
        /// </summary>
        protected Microsoft.VisualBasic.Collection STOREDVALUES;
        /// <summary>
        /// True until the first Start or Jog press writes the pending values; OnPageUnshow also
        /// uses it to pick which summary to build.
        /// </summary>
        protected bool needToWriteParameters;

        //REQUIRED BY THE WIZARD FOR THE SUMMARY PAGE

        protected string APPLIEDCHANGESTEXT;

        /// <summary>
        /// Summary body listing changed parameters, built by CreatePendingChanges(false) or
        /// CreatePendingChangesJog when the page is left.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES;

        /// <summary>
        /// Returns either an empty list or exactly two strings, a heading and the change list, for
        /// the summary page.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList rtnValues = new ArrayList();
            if (APPLIEDCHANGESTEXT.Length > 0)
            {
                rtnValues.Add(APPLIEDCHANGESTEXT);
                rtnValues.Add(APPLIEDCHANGESCHANGES);
            }
            else if (APPLIEDCHANGESCHANGES.Length > 0)
            {
                // No Yes/No answer was recorded but parameters changed, so a "not completed"
                // heading is paired with the change list; with both strings empty the list stays
                // empty.
                rtnValues.Add(PF700VC_DirectionTest_Page2.DirectionTestNotCompleted);
                rtnValues.Add(APPLIEDCHANGESCHANGES);
            }
            return rtnValues;
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        //REQUIRED BY THE WIZARD WE HAVE TO SAVE THE ORIGNAL VALUE ON LOAD
        protected override void OnLoad(EventArgs e)
        {
            // In the designer no device is available, so all device and wizard access is skipped.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            CautionText.Rtf = PF700VC_DirectionTest_Page2.CautionText;
            int tempFamilyCode= 0;
            DeviceAccessObj.GetFamilyCode(portNumber, out tempFamilyCode);
            // Family codes 103–106 and 111 get four extra parameters in the snapshot and show the
            // encoder count, and OnPageShow uses that visibility to decide whether to start the
            // polling thread.
            if (tempFamilyCode == 104 | tempFamilyCode == 105 | tempFamilyCode == 106 | tempFamilyCode == 103 | tempFamilyCode == 111)
            {
                parametersToWrite.Add(49);
                parametersToWrite.Add(412);
                parametersToWrite.Add(413);
                parametersToWrite.Add(88);
                encoderCountLabel.Visible = true;
                encoderCount.Visible = true;

            }
            Wizard.WizardToolTip.SetToolTip(jogBtn, PF700VC_DirectionTest_Page2.JogTooltip);
            Wizard.WizardToolTip.SetToolTip(stopBtn, PF700VC_DirectionTest_Page2.StopTooltip);
            Wizard.WizardToolTip.SetToolTip(startBtn, PF700VC_DirectionTest_Page2.StartTooltip);
            // The list must be complete before CreatePendingChanges(true) below, because the
            // snapshot iterates over it only once.
            parametersToWrite.Add(41);
            parametersToWrite.Add(42);
            parametersToWrite.Add(43);
            parametersToWrite.Add(44);
            parametersToWrite.Add(45);
            parametersToWrite.Add(46);
            parametersToWrite.Add(53);
            parametersToWrite.Add(54);
            parametersToWrite.Add(69);
            parametersToWrite.Add(70);
            parametersToWrite.Add(71);
            parametersToWrite.Add(72);
            parametersToWrite.Add(80);
            parametersToWrite.Add(90);
            parametersToWrite.Add(100);
            needToWriteParameters = true;
            // Takes the snapshot only when STOREDVALUES is still empty, so reloading the page does
            // not add duplicates.
            CreatePendingChanges(true);
            int connectedPort = 0;
            DeviceAccessObj.GetConnectedPortValue(out connectedPort);
            // A negative connected port shows the speed reference combo box. CheckForReference is
            // skipped whenever that box is visible.
            if (connectedPort < 0)
            {
                speedReferenceComboBox.Visible = true;
                speedReferenceComboBox.Enabled = true;
                motorcontrolLabel.Visible = true;
            }
            else
            {
                MotorDataTextBox.Text = PF700VC_DirectionTest_Page2.MotorDataText;
            }
            // Cleared after the snapshot, so loading alone does not mark the page as changed.
            Dirty = false;
            base.OnLoad(e);
        }

        //START WORKING WITH REAL TIME THREADS
        protected int CONNECTEDTHROUGHPORT1_MINUS1;
        /// <summary>
        /// Worker thread running UpdateEncoder. It is null while stopped, and OnPageShow creates a
        /// new one only when it is null.
        /// </summary>
        protected Thread EncoderUpdater;

        /// <summary>
        /// Loop flag shared by the UI thread and UpdateEncoder. Clearing it makes the worker exit
        /// within about one 500 ms sleep.
        /// </summary>
        protected bool IndicatorUpdate;

        /// <summary>
        /// Parameter numbers to snapshot and to write from the wizard cache on the first Start or
        /// Jog press.
        /// </summary>
        protected Microsoft.VisualBasic.Collection parametersToWrite;
        /// <summary>
        /// True while no Start or Jog press is active. The status handler re-enables the speed
        /// reference box only when this is true and feedback is zero.
        /// </summary>
        protected bool currentlyStopping;

        /// <summary>
        /// Runs on EncoderUpdater, reading parameter 414 as an engineering string every 500 ms and
        /// pushing it into encoderCount through SetLabelText.
        /// </summary>
        protected void UpdateEncoder()
        {
            var THEDATA = "";
            while (IndicatorUpdate)
            {
                if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 414, out THEDATA) == 0)
                {
                    // A property cannot be passed by ref, so the label goes through a local and is
                    // assigned back afterwards.
                    Label encoderLabel = encoderCount;
                    SetLabelText(ref encoderLabel, ref THEDATA);
                    encoderCount = encoderLabel;
                    Thread.Sleep(500);
                }
                else
                {
                    // A failed read ends polling for this showing of the page, and any device
                    // error text is shown from the worker thread.
                    IndicatorUpdate = false;
                    if (DeviceAccessObj.LastError.Length > 0)
                    {
                        Microsoft.VisualBasic.Interaction.MsgBox(DeviceAccessObj.LastError);
                    }
                }
            }
        }

        /// <summary>
        /// Delegate matching SetLabelText so that Invoke can re-enter it on the UI thread.
        /// </summary>
        protected delegate void SetLabelText_Del(ref Label label, ref string Text);

        /// <summary>
        /// Sets label text from any thread. Off the UI thread it marshals through Invoke, which
        /// blocks the worker until the UI applies the text.
        /// </summary>
        protected void SetLabelText(ref Label label, ref string Text)
        {
            if (label.InvokeRequired)
            {
                // With no window handle yet, or after it is destroyed, Invoke cannot run, so the
                // update is dropped.
                if (IsHandleCreated)
                {
                    Invoke(new SetLabelText_Del(SetLabelText), label, Text);
                }
            }
            else
            {
                label.Text = Text;
            }
        }

        /// <summary>
        /// Stops the polling thread: clears the flag, waits up to one second for the loop to
        /// finish, then aborts.
        /// </summary>
        public void CloseThread()
        {
            IndicatorUpdate = false;
            if (EncoderUpdater != null)
            {
                if (EncoderUpdater.IsAlive)
                {
                    // Join can time out when the worker is blocked inside Invoke or a device read.
                    if (!EncoderUpdater.Join(1000))
                    {
                        try
                        {
                            // Any exception from Abort is swallowed so that leaving the page
                            // continues.
                            EncoderUpdater.Abort();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Clearing the field lets the next OnPageShow create a fresh thread.
                EncoderUpdater = null;
            }
        }
        //END THREADS

        public override void OnPageShow()
        {
            // Chooses Hz or RPM units from cached parameter 79. Families outside 103–106 and 111
            // use 0 and get Hz.
            int tempFamilyCode;
            DeviceAccessObj.GetFamilyCode(portNumber, out tempFamilyCode);
            int tempSpeed_Reference;
            if (tempFamilyCode == 104 | tempFamilyCode == 105 | tempFamilyCode == 106 | tempFamilyCode == 103 | tempFamilyCode == 111)
            {
                // Outside the CopyCat and ConfigCat client types, the pending cache value is used
                // and written to the drive when it differs from the drive's value.
                if (!(Wizard.DeviceAccessObj.ClientAppType == eClientApp.CopyCat ||
                      Wizard.DeviceAccessObj.ClientAppType == eClientApp.ConfigCat))
                {
                    tempSpeed_Reference = Wizard.GetCachedParameter(portNumber, 79).pi.nValue;
                    if (tempSpeed_Reference != Wizard.GetCachedParameter(portNumber, 79).DriveInternalValue)
                    {
                        Wizard.WriteInternalValueToParameter(Wizard.GetCachedParameter(portNumber, 79).pi.nValue, 79, portNumber);
                    }
                }
                else
                {
                    // CopyCat and ConfigCat read the drive's current value and write nothing.
                    tempSpeed_Reference = Wizard.GetCachedParameter(portNumber, 79).DriveInternalValue;
                }
            }
            else
            {
                tempSpeed_Reference = 0;
            }
            // Values 0 and 2 show Hz. Any other value, such as 1, shows RPM on both unit labels.
            if (tempSpeed_Reference == 0 | tempSpeed_Reference == 2)
            {
                referenceUnitsLabel.Text = PF700VC_DirectionTest_Page2.Hz;
                jogReferenceUnitsLabel.Text = PF700VC_DirectionTest_Page2.Hz;
            }
            else
            {
                referenceUnitsLabel.Text = PF700VC_DirectionTest_Page2.RPM;
                jogReferenceUnitsLabel.Text = PF700VC_DirectionTest_Page2.RPM;
            }
            bool tempIsDeviceOnline;
            DeviceAccessObj.IsDeviceOnline(out tempIsDeviceOnline);
            bool tempReadOnlyMode = DeviceAccessObj.ReadOnlyMode;
            originalJogReferenceText = jogRefTextBox.Text;
            // Tab index 1 is Online and 0 is Offline. Drive control starts only when the device is
            // online and not read-only, and the label text tells offline from read-only.
            if (tempIsDeviceOnline & !tempReadOnlyMode)
            {
                TabControl1.SelectedIndex = 1;
                EnableDriveControl();
            }
            else if (!tempReadOnlyMode)
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text  = PF700VC_DirectionTest_Page2.DriveOffline;
            }
            else
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text  = PF700VC_DirectionTest_Page2.ReadOnlyMode;
            }
            // Reset so that CheckForReference asks about the speed reference again once per
            // showing.
            DoNotBotherSpeedRef = false;
            if (encoderCount.Visible == true)
            {
                IndicatorUpdate = true;
                // A thread still alive from an earlier showing is reused rather than doubled; the
                // loop flag set above keeps it polling.
                if (EncoderUpdater == null)
                {
                    EncoderUpdater = new Thread(UpdateEncoder);
                    EncoderUpdater.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    EncoderUpdater.Start();
                }
            }
        }

        /// <summary>
        /// The flag makes DisableDriveControl skip UI updates and OnPageUnshow skip building the
        /// summary.
        /// </summary>
        public override void OnWizardCancel()
        {
            bCanceled = true;
        }

        public override void OnPageUnshow()
        {
            // The worker is stopped first so it no longer writes to the label while the page tears
            // down.
            CloseThread();
            if (driveControl.ControlThreadIsRunning)
            {
                // If the Drive is Enabled it has to be disabled befor leaving this page
                DisableDriveControl();
            }
            // wMouseDown is set by the start and jog buttons, so any session that ran the drive
            // waits here before the saved inputs are restored.
            if (wMouseDown == true)
            {
                wMouseDown = false;
                int output_bits;
                // Polls parameter 210 up to 15 times, 1.5 s apart (about 22.5 s at most). The loop
                // exits early once a read succeeds with the value-2 bit clear.
                var counter = 0;
                var status = -1;
                Cursor.Current = Cursors.WaitCursor;
                // Wait for the run bit to change 
                while (counter < 15)
                {
                    status = DeviceAccessObj.GetParameterValue(portNumber, 210, out output_bits);
                    if (status == 0 & (output_bits & 2) == 0)
                    {
                        counter = 15;
                    }
                    else
                    {
                        counter += 1;
                        Thread.Sleep(1500);
                        // Reset so that a timeout leaves status at -1, which skips the input
                        // restore below.
                        status = -1;
                    }
                }

                Cursor.Current = Cursors.Default;
                // The saved inputs are written back only after a confirmed read. On timeout
                // DigInsSet stays true, so the next Start or Jog does not overwrite the saved
                // originals with the zeroed values.
                if (status == 0 & DigInsSet == true)
                {
                    Wizard.WriteInternalValueToParameter(DigIn1, 361, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn2, 362, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn3, 363, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn4, 364, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn5, 365, portNumber);
                    Wizard.WriteInternalValueToParameter(DigIn6, 366, portNumber);
                    DigInsSet = false;
                }
            }
            if (!bCanceled)
            {
                // When Start or Jog wrote the pending values, the full snapshot is compared.
                // Otherwise only the jog reference, which its text box writes directly, is
                // reported.
                if (!needToWriteParameters)
                {
                    CreatePendingChanges(false);
                }
                else
                {
                    CreatePendingChangesJog();
                }
            }
        }

        /// <summary>
        /// Enables the online controls and starts the drive control. Reference and feedback info
        /// must be set before StartDriveControl is called.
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
            jogRefTextBox.Enabled = true;
            jogReferenceLabel.Enabled = true;
            jogReferenceUnitsLabel.Enabled = true;
            fdbckTextBox.Enabled = true;
            statusTextBox.Enabled = true;
            // Initialize the Drive Control
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo, true);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            // Hands the device access object to the control with an argument of 5. Status and
            // error events then arrive through the handlers wired in the designer file.
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Sends logic command 1 with a zero reference before stopping the control loop, so the
        /// last command the drive gets is not a run command.
        /// </summary>
        protected void DisableDriveControl()
        {
            driveControl.DriveLogicCommand = 1;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();
            // After a cancel the UI is not updated, only the drive control is stopped.
            if (!bCanceled)
            {
                Cursor.Current = Cursors.WaitCursor;
                explanationLabel.Enabled = false;
                startBtn.Enabled = false;
                stopBtn.Enabled = false;
                referenceTextBox.Enabled = false;
                referenceLabel.Enabled = false;
                referenceUnitsLabel.Enabled = false;
                jogBtn.Enabled = false;
                jogRefTextBox.Enabled = false;
                jogReferenceLabel.Enabled = false;
                jogReferenceUnitsLabel.Enabled = false;
                fdbckTextBox.Enabled = false;
                statusTextBox.Enabled = false;
                Cursor.Current = Cursors.Default;
            }
        }

        protected void yesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on uncheck, so the handler acts only when the button
            // becomes checked.
            if (yesRadioButton.Checked)
            {
                yesRadioButtonHandler();
            }
        }

        /// <summary>
        /// Records a passed test. Setting APPLIEDCHANGESTEXT selects the completed heading in
        /// GetAppliedChanges.
        /// </summary>
        protected virtual void yesRadioButtonHandler()
        {
            completedPicture.Visible = true;
            completedLabel.Text = PF700VC_DirectionTest_Page2.TestPassed;
            APPLIEDCHANGESTEXT = PF700VC_DirectionTest_Page2.DirectionTestCompleted + Environment.NewLine;
            AgainLabel.Visible = true;
            AgainButton.Visible = true;
        }

        /// <summary>
        /// Reacts only when No becomes checked. Unchecking, for example when Yes is chosen, does
        /// nothing.
        /// </summary>
        protected void noRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (noRadioButton.Checked)
            {
                swapDirection();
            }
        }

        /// <summary>
        /// Handles a wrong direction by flipping a direction setting in parameter 56 where the
        /// product allows it, and otherwise tells the user to change the wiring.
        /// </summary>
        protected virtual void swapDirection()
        {
            int tempFamilyCode;
            DeviceAccessObj.GetFamilyCode(portNumber, out tempFamilyCode);
            int productRev1;
            int productRev2;
            string productString;
            DeviceAccessObj.GetProductRev(portNumber, out productRev1, out productRev2, out productString);
            // The & operators bind tighter than |, so families 103 and 111 always qualify.
            // Families 104–106 qualify only with productRev1 >= 2 and productRev2 > -3. For
            // example, family 105 with productRev1 1 takes the wiring branch.
            if ((tempFamilyCode == 104 | tempFamilyCode == 105 | tempFamilyCode == 106) & productRev1 >= 2 &
                productRev2 > -3 | tempFamilyCode == 103 | tempFamilyCode == 111)
            {
                // Logic command 1 is sent first. The loop then waits until the status value-2 bit
                // clears, a read of parameter 209 fails, or 120 half-second waits pass.
                driveControl.DriveLogicCommand = 1;
                int counter = 0;
                int output_bits;
                //wait for speed to get down to 0 for max of 60s
                DeviceAccessObj.GetParameterValue(new ParameterID(0, 209, ParameterType.RealParameter), out output_bits);
                while ((driveControl.DriveLogicStatus & 2) == 2 &
                       counter < 60 * 2)
                {
                    Thread.Sleep(500);
                    // A failed read forces the counter past the limit, so the loop ends at once.
                    if (DeviceAccessObj.GetParameterValue(new ParameterID(0, 209, ParameterType.RealParameter), out output_bits) != 0)
                    {
                        counter = 60 * 2;
                    }
                    counter += 1;
                }
                // Toggles the character sixth from the end of the engineering string. For
                // "0000000000000000" (16 characters), index 10 becomes "1" and the rest is kept.
                // This assumes the string has at least six characters.
                var THEDATA = Wizard.GetCachedParameter(portNumber, 56).piEng.strEngValue;
                if (THEDATA.Substring(THEDATA.Length - 6, 1) == "0")
                {
                    THEDATA = THEDATA.Substring(0, THEDATA.Length - 6) + "1" +
                              THEDATA.Substring(THEDATA.Length - 5, 5);
                }
                else
                {
                    THEDATA = THEDATA.Substring(0, THEDATA.Length - 6) + "0" +
                              THEDATA.Substring(THEDATA.Length - 5, 5);
                }
                // The summary heading and the picture reflect whether the write reported major
                // errors.
                if (!Wizard.WriteStringValueToParameter(THEDATA, 56, portNumber).HasMajorErrors)
                {
                    completedPicture.Visible = true;
                    completedLabel.Text = PF700VC_DirectionTest_Page2.TestPassed;
                    MessageBox.Show(PF700VC_DirectionTest_Page2.SucessSwapMessage,
                                    PF700VC_DirectionTest_Page2.SucessSwapTitle);
                    APPLIEDCHANGESTEXT = PF700VC_DirectionTest_Page2.SucessSwap + Environment.NewLine;
                }
                else
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = PF700VC_DirectionTest_Page2.TestFailed;
                    MessageBox.Show(PF700VC_DirectionTest_Page2.FailedSwapMessage,
                                    PF700VC_DirectionTest_Page2.FailedSwapTitle);
                    APPLIEDCHANGESTEXT = PF700VC_DirectionTest_Page2.FailedSwap + Environment.NewLine;
                }
            }
            else
            {
                // Without a supported family and revision nothing is written, and the test is
                // recorded as needing a wiring change.
                completedPicture.Visible = false;
                completedLabel.Text = PF700VC_DirectionTest_Page2.TestFailed;
                MessageBox.Show(PF700VC_DirectionTest_Page2.WireMessage,
                                PF700VC_DirectionTest_Page2.WireTitle);
                APPLIEDCHANGESTEXT = PF700VC_DirectionTest_Page2.DirectionTestWire + Environment.NewLine;
            }
            AgainLabel.Visible = true;
            AgainButton.Visible = true;
        }

        protected bool wMouseDown;

        /// <summary>
        /// Digital input values 361–366 saved before they are zeroed. DigInsSet marks them as saved
        /// until OnPageUnshow restores them.
        /// </summary>
        protected int DigIn1, DigIn2, DigIn3, DigIn4, DigIn5, DigIn6;
        protected bool DigInsSet;

        /// <summary>
        /// Held-button run: the drive runs while the mouse is down, and startBtn_MouseUp sends
        /// command 0.
        /// </summary>
        protected void startBtn_MouseDown(object sender, MouseEventArgs e)
        {
            wMouseDown = true;
            Cursor = Cursors.WaitCursor;
            //Change the Digital Inputs that may have been allocated to RUN commands
            if (!DigInsSet)
            {
                // Reads from the wizard cache, then writes 0 only to inputs that are not already
                // 0.
                DigIn1 = Wizard.GetCachedParameter(portNumber, 361).InternalValue;
                DigIn2 = Wizard.GetCachedParameter(portNumber, 362).InternalValue;
                DigIn3 = Wizard.GetCachedParameter(portNumber, 363).InternalValue;
                DigIn4 = Wizard.GetCachedParameter(portNumber, 364).InternalValue;
                DigIn5 = Wizard.GetCachedParameter(portNumber, 365).InternalValue;
                DigIn6 = Wizard.GetCachedParameter(portNumber, 366).InternalValue;
                if (DigIn1 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 361, portNumber);
                }
                if (DigIn2 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 362, portNumber);
                }
                if (DigIn3 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 363, portNumber);
                }
                if (DigIn4 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 364, portNumber);
                }
                if (DigIn5 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 365, portNumber);
                }
                if (DigIn6 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 366, portNumber);
                }
                // Guards against a second press saving the zeroed values as the originals.
                DigInsSet = true;
            }
            currentlyStopping = false;
            // May ask once per showing to set parameter 90 before the first run.
            CheckForReference();
            // The cached pending values of every snapshotted parameter are written once per page
            // load, before the first run.
            if (needToWriteParameters)
            {
                foreach (int parameterToWrite in parametersToWrite)
                {
                    Wizard.WriteInternalValueToParameter(
                        Wizard.GetCachedParameter(portNumber, parameterToWrite).pi.nValue, parameterToWrite, portNumber);
                }
                needToWriteParameters = false;
            }
            // The reference is sent again just before logic command 18, so the run uses the text
            // box's current value.
            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            //start using the correct value of the fieldbox instead of depending on the propert window for updates
            driveControl.DriveLogicCommand = 18;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Releasing the button sends command 0, ending the held command.
        /// </summary>
        protected void startBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// Stop is also held: command 9 while pressed, command 0 on release.
        /// </summary>
        protected void stopBtn_MouseDown(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 9;
        }

        /// <summary>
        /// Marks the stop as finished so the status handler can re-enable the speed reference box
        /// once feedback reaches zero.
        /// </summary>
        protected void stopBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            currentlyStopping = true;
        }

        /// <summary>
        /// Same preparation as Start but without the reference check, and it sends logic command 20
        /// while held. The speed reference box is locked during the jog.
        /// </summary>
        protected void jogBtn_MouseDown(object sender, MouseEventArgs e)
        {
            wMouseDown = true;
            if (speedReferenceComboBox.Visible == true)
            {
                speedReferenceComboBox.Enabled = false;
            }
            //Change the Digital Inputs that may have been allocated to JOG commands
            if (!DigInsSet)
            {
                // Shares the DigInsSet guard with Start, so whichever button is pressed first
                // saves the inputs.
                DigIn1 = Wizard.GetCachedParameter(portNumber, 361).InternalValue;
                DigIn2 = Wizard.GetCachedParameter(portNumber, 362).InternalValue;
                DigIn3 = Wizard.GetCachedParameter(portNumber, 363).InternalValue;
                DigIn4 = Wizard.GetCachedParameter(portNumber, 364).InternalValue;
                DigIn5 = Wizard.GetCachedParameter(portNumber, 365).InternalValue;
                DigIn6 = Wizard.GetCachedParameter(portNumber, 366).InternalValue;
                if (DigIn1 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 361, portNumber);
                }
                if (DigIn2 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 362, portNumber);
                }
                if (DigIn3 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 363, portNumber);
                }
                if (DigIn4 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 364, portNumber);
                }
                if (DigIn5 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 365, portNumber);
                }
                if (DigIn6 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 366, portNumber);
                }
                DigInsSet = true;
            }
            if (needToWriteParameters)
            {
                foreach (int parameterToWrite in parametersToWrite)
                {
                    Wizard.WriteInternalValueToParameter(
                        Wizard.GetCachedParameter(portNumber, parameterToWrite).pi.nValue, parameterToWrite, portNumber);
                }
                needToWriteParameters = false;
            }
            //start using the correct value of the fieldbox instead of depending on the propert window for updates
            driveControl.DriveLogicCommand = 20;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
        }

        /// <summary>
        /// Releasing Jog sends command 0 and marks stopping, as Stop does.
        /// </summary>
        protected void jogBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            currentlyStopping = true;
        }

        /// <summary>
        /// Refreshes feedback, button and status displays each time the drive control reports
        /// status.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, EventArgs e)
        {
            if (speedReferenceComboBox.Visible == true)
            {
                // The speed reference box stays locked while the drive moves or a button is held.
                // For example, feedback 0 during a held Start keeps it disabled.
                if (driveControl.DriveFeedback == 0 & currentlyStopping)
                {
                    speedReferenceComboBox.Enabled = true;
                }
                else
                {
                    speedReferenceComboBox.Enabled = false;
                }
            }
            fdbckTextBox.Text = driveControl.DriveFeedbackText;
            // While the DriveLogicStatus value-128 bit is set, Jog and Start are disabled.
            if ((driveControl.DriveLogicStatus & 128) == 0)
            {
                jogBtn.Enabled = true;
                startBtn.Enabled = true;
            }
            else
            {
                jogBtn.Enabled = false;
                startBtn.Enabled = false;
            }
            string DeviceText = "";
            // A non-zero return from the status text call is shown as a communication loss.
            if (DeviceAccessObj.GetDeviceStatusText(portNumber, out DeviceText) == 0)
            {
                statusTextBox.Text = DeviceText.Trim();
            }
            else
            {
                statusTextBox.Text = PF700VC_DirectionTest_Page2.LostComm;
            }
        }

        /// <summary>
        /// Shows the communication-loss message, then disables drive control. The disable sends the
        /// stop command and reference 0 before stopping the loop.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            MessageBox.Show(PF700VC_DirectionTest_Page2.CommLossMessage, PF700VC_DirectionTest_Page2.CommLossTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
            DisableDriveControl();
        }

        /// <summary>
        /// Writes the combo box value to its parameter whenever visibility changes while the page
        /// has a parent.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if ((Parent != null))
            {
                speedReferenceComboBox.WriteToParameter();
            }
        }

        /// <summary>
        /// With first true, it snapshots parameters once, and only into an empty STOREDVALUES. With
        /// first false, it builds the summary from every stored value and sets Dirty. A call with
        /// first true and a non-empty list does nothing.
        /// </summary>
        protected void CreatePendingChanges(bool first)
        {
            if (first & STOREDVALUES.Count == 0)
            {
                foreach (int parameterToWrite in parametersToWrite)
                {
                    // Properties cannot be passed by ref, so Wizard and DeviceAccessObj go through
                    // locals, and Wizard is assigned back afterwards.
                    TreeWizardForm wizardForm = Wizard;
                    DeviceAccess deviceAccess = DeviceAccessObj;
                    STOREDVALUES.Add(new StoredValue(parameterToWrite, portNumber, ref wizardForm, ref deviceAccess));
                    Wizard = wizardForm;
                }
            }
            else if (!first)
            {
                // For example, two stored values with update strings A and B give the ChangesMade
                // heading, a newline, then "   A   B".
                APPLIEDCHANGESCHANGES = "";
                foreach (StoredValue TheItem in STOREDVALUES)
                {
                    if (TheItem.CreateUpdatedString().Length > 0)
                    {
                        APPLIEDCHANGESCHANGES += "   " + TheItem.CreateUpdatedString();
                    }
                }
                // An empty result clears Dirty and stores the NoChangesMade text instead.
                if (APPLIEDCHANGESCHANGES == "")
                {
                    Dirty = false;
                    APPLIEDCHANGESCHANGES = PF700VC_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
                }
                else
                {
                    Dirty = true;
                    APPLIEDCHANGESCHANGES = PF700VC_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Like CreatePendingChanges(false) but limited to parameter 100, used when Start and Jog
        /// never wrote the pending list.
        /// </summary>
        protected void CreatePendingChangesJog()
        {
            APPLIEDCHANGESCHANGES = "";
            foreach (StoredValue TheItem in STOREDVALUES)
            {
                if ((TheItem.savedParameter == 100) && TheItem.CreateUpdatedString().Length > 0)
                {
                    APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + TheItem.CreateUpdatedString();
                }
            }
            if (APPLIEDCHANGESCHANGES == "")
            {
                Dirty = false;
                APPLIEDCHANGESCHANGES = PF700VC_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
            }
            else
            {
                Dirty = true;
                APPLIEDCHANGESCHANGES = PF700VC_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
            }
        }

        /// <summary>
        /// Set once CheckForReference has run its check, so the prompt appears at most once per
        /// page showing.
        /// </summary>
        protected bool DoNotBotherSpeedRef;

        /// <summary>
        /// Runs the swap again, flipping the direction setting back or repeating the wiring
        /// message.
        /// </summary>
        private void AgainButton_Click(object sender, EventArgs e)
        {
            swapDirection();
        }

        private void speedReferenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes only while the page is visible, so index changes made while it is hidden are
            // not sent.
            if (Visible)
            {
                speedReferenceComboBox.WriteToParameter();
            }
        }

        /// <summary>
        /// Checks that parameter 90 equals the connected port plus CONNECTEDTHROUGHPORT1_MINUS1
        /// (17, set in the constructor). For example, port 2 expects 19, and a read of 5 triggers
        /// the prompt.
        /// </summary>
        private void CheckForReference()
        {
            // The check is skipped when the combo box is visible, which OnLoad sets for a negative
            // connected port.
            if ((DoNotBotherSpeedRef == false & !speedReferenceComboBox.Visible))
            {
                int tmp;
                DeviceAccessObj.GetConnectedPortValue(out tmp);
                int tmp1;
                DeviceAccessObj.GetParameterValue(portNumber, 90, out tmp1);
                if (tmp + CONNECTEDTHROUGHPORT1_MINUS1 != tmp1)
                {
                    if (
                        Microsoft.VisualBasic.Interaction.MsgBox(string.Format(PF700VC_DirectionTest_Page2.SpeedReferenceMessage, tmp.ToString()),
                                         Microsoft.VisualBasic.MsgBoxStyle.YesNo,
                                         PF700VC_DirectionTest_Page2.SpeedReferenceTitle) == Microsoft.VisualBasic.MsgBoxResult.Yes)
                    {
                        // On Yes it writes the expected value and reloads its engineering string
                        // into the wizard cache, so cached reads and the snapshot comparison see
                        // the new value.
                        Wizard.WriteInternalValueToParameter(tmp + CONNECTEDTHROUGHPORT1_MINUS1, 90, portNumber);
                        //SPEED SELECTION should be set to the new value after this to remain synced...
                        string THEDATA = "";
                        DeviceAccessObj.GetParameterEngineerValueString(portNumber, 90, out THEDATA);
                        Wizard.SetCachedParameter(portNumber, 90, THEDATA);
                    }
                }
                // The flag is set whether or not the user agreed, so a No is not asked again until
                // the next showing.
                DoNotBotherSpeedRef = true;
            }
        }

        /// <summary>
        /// Rechecks the reference setting, then passes the new text to the drive control.
        /// </summary>
        private void referenceTextBox_TextChanged(object sender, EventArgs e)
        {
            // The handler is skipped until Wizard is set, because it needs the wizard's error
            // provider.
            if (Wizard != null)
            {
                CheckForReference();
                // A true result from SetDriveReferenceText shows the illegal-value error, and
                // false clears it.
                if (driveControl.SetDriveReferenceText(referenceTextBox.Text))
                {
                    Wizard.WizardErrorProvider.SetError(referenceTextBox,
                                                        PF700VC_DirectionTest_Page2.NonLegalRefValue);
                }
                else
                {
                    Wizard.WizardErrorProvider.SetError(referenceTextBox, "");
                }
            }
        }

        private void jogRefTextBox_TextChanged(object sender, EventArgs e)
        {
            // Writes the jog reference straight to its parameter only after the page has loaded
            // with device access. CreatePendingChangesJog reports that parameter.
            if (DeviceAccessObj != null & WizardPageLoaded)
            {
                jogRefTextBox.WriteToParameter();
            }
        }

        /// <summary>
        /// Runs when base.OnLoad raises Load, which happens at the end of the OnLoad override.
        /// </summary>
        private void PF700VC_DirectionTest_Page_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                // With Fixed size mode, this item size shrinks the tab headers to a sliver, so the
                // Offline and Online views are switched only through SelectedIndex.
                TabControl1.ItemSize = new Size(0,1);
            }
            else
            {
                TabControl1.SelectedIndex = 1;
            }
        }
    }

}
