/*
 * Runs a motor direction test from a wizard page. OnPageShow saves parameter 485 and decides from
 * the online, read-only, port and firmware state whether the control panel is usable. When it is,
 * it starts the drive control thread, and it then picks up to three speed feedback parameters to
 * check. Start writes 4 to 485 and commands the drive to start; End reads the chosen feedback
 * values, stops and restarts the control thread while restoring 485, then asks the user about the
 * rotation and may invert a feedback bit or toggle a bit in parameter 153. The saved 485 value and
 * the feedback parameter numbers are fields set on show, so OnPageShow has to run before the test
 * buttons are used.
 */
using System;
using System.Windows.Forms;
using My = PF700S_StartupWizard.My;

using ZenmeTro;

namespace PF700S_StartupWizard
{
    public partial class PF700S2_DirectionTestPage
    {
        /// <summary>
        /// Value of parameter 485 as read in OnPageShow before any test. DisableTuning writes it
        /// back, so each stop leaves 485 as it was when the page was shown.
        /// </summary>
        private int oldDriveControlMode;
        /// <summary>
        /// Speed feedback parameter numbers read by the End button, chosen in OnPageShow from
        /// cached parameters 222 and 223. Zero means the slot is skipped, both when reading and
        /// when checking for negative feedback.
        /// </summary>
        private int primarySpeedFeedbackParameterNumber;
        private int secondarySpeedFeedbackParameterNumber;
        /// <summary>
        /// Set to 253 only when the primary or secondary feedback is 251 and the masked motor mode
        /// equals 0x3000; otherwise zero.
        /// </summary>
        private int tertiarySpeedFeedbackParameterNumber;
        /// <summary>
        /// Counts status messages so the status text box is refreshed once per cycle rather than on
        /// every message; the status handler below shows the cycle length.
        /// </summary>
        private int count;

        #region "Direction Test Constructors, Sub New"
        /// <summary>
        /// Builds the designer controls only; no device access happens until OnPageShow.
        /// </summary>
        public PF700S2_DirectionTestPage() : base()
        {
            InitializeComponent();
        }
        #endregion

        #region "Direction Test Page Sub Routines"
        /// <summary>
        /// Works in three stages: it reads device state, then enables or disables the control
        /// panel, then chooses which feedback parameters the End button will read.
        /// </summary>
        public override void OnPageShow()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Initialize current parameters
            RefreshPageParameters();

            // Get safety instructions
            InstructionText.Rtf = My.Resources.PF700S2_DirectionTestPage2.BeginTest;

            // When this read fails, the method returns before the panel state, the cursor or the
            // feedback parameter numbers are set, so those keep their earlier values.
            if (DeviceAccessObj.GetParameterValue(0, 485, out this.oldDriveControlMode) != (int)RESULTCODE.SUCCESS)
            {
                return;
            }

            // Get connected port type
            int connectedPortType;
            DeviceAccessObj.GetConnectedPortValue(out connectedPortType);

            // Get the firmware version number.
            // Pack as (Major rev)*1000+(Minor Rev) ex: M008.003 = 8003
            int firmwareVersion;
            string versionText = null;
            int majorRev;
            int minorRev;

            DeviceAccessObj.GetProductRev(0, out majorRev, out minorRev, out versionText);
            // Example: major 4, minor 1 gives 4001, which is below 4002, so on port type 0 the
            // panel stays disabled; major 4, minor 2 gives exactly 4002 and passes.
            firmwareVersion = (majorRev * 1000) + minorRev;

            bool isOnline;
            DeviceAccessObj.IsDeviceOnline(out isOnline);
            // The checks run in the order offline, read-only, then port and firmware. The first
            // one that matches disables the panel and shows its message in infoLabel; only when
            // none match are faults cleared and the control thread started.
            if (isOnline == false)
            {
                controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_DirectionTestPage2.Offline;
                infoLabel.Visible = true;
            }
            else
            {
                if (DeviceAccessObj.ReadOnlyMode == true)
                {
                    controlPanel.Enabled = false;
                    infoLabel.Text = My.Resources.PF700S2_DirectionTestPage2.ReadOnlyMode;
                    infoLabel.Visible = true;
                }
                else
                {
                    if ((connectedPortType == 0) && (firmwareVersion < 4002))
                    {
                        controlPanel.Enabled = false;
                        infoLabel.Text = My.Resources.PF700S2_DirectionTestPage2.OldDriveLogix;
                        infoLabel.Visible = true;
                    }
                    else
                    {
                        controlPanel.Enabled = true;
                        infoLabel.Visible = false;

                        // Clear faults sets up the adapter
                        DeviceAccessObj.ClearDeviceFaultOrEvent(0);
                        // Start the Control Thread.
                        EnableDriveControl();
                    }
                }
            }
            Cursor.Current = Cursors.Default;

            // The cached value of parameter 222 or 223 is used as an index into this array. 0
            // gives 231, 1 gives 241 and 5 gives 251, while 2 to 4 give 0, meaning no feedback is
            // read for that slot.
            int[] SpeedFeedbackParameterNumber = new int[6] { 231, 241, 0, 0, 0, 251 };
            this.primarySpeedFeedbackParameterNumber = (int)(SpeedFeedbackParameterNumber[((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 222).InternalValue]);
            this.secondarySpeedFeedbackParameterNumber = (int)(SpeedFeedbackParameterNumber[((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 223).InternalValue]);

            //Determine if tertiarySpeedFeedbackParameterNumber (Standard Speed FB = P253) needs to be set for omega PM motor
            if ((this.primarySpeedFeedbackParameterNumber == 251) || (this.secondarySpeedFeedbackParameterNumber == 251))
            {
                // Masking with 0xF800 keeps bits 11 to 15 of the value. For example, 0x3123 masks
                // to 0x3000, which adds 253 as the third feedback to check.
                if ((((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 249).InternalValue & 0xF800) == 0x3000) //If motor mode is IM-SVC, use P253 as well.
                {
                    this.tertiarySpeedFeedbackParameterNumber = 253;
                }
                else
                {
                    this.tertiarySpeedFeedbackParameterNumber = 0;
                }
            }
            else
            {
                this.tertiarySpeedFeedbackParameterNumber = 0;
            }
        }

        /// <summary>
        /// Stops the drive and restores parameter 485 only when the control thread is running, then
        /// clears the page's Dirty flag in every case.
        /// </summary>
        public override void OnPageUnshow()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (driveControl.ControlThreadIsRunning)
            {
                //Set control command to stop.
                DisableDriveControl();
                DisableTuning();
            }
            Cursor.Current = Cursors.Default;
            this.Dirty = false;
        }


        /// <summary>
        /// Shows the feedback text on every message, but refreshes the status box only when count
        /// reaches 5. Count climbs to 11 and is reset to 0 on that message, so the refresh happens
        /// on the 5th, 16th, 27th message and so on.
        /// </summary>
        private void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            feedbackTextBox.Text = e.DriveFeedbackText;
            count += 1;
            if (count == 5)
            {
                // Get StatusText from drive
                string statusText;
                // The status text read here only serves as a communication check; on success the
                // box shows the trimmed logic status text from the event, not statusText.
                if (DeviceAccessObj.GetDeviceStatusText(portNumber, out statusText) != (int)RESULTCODE.SUCCESS)
                {
                    statusTextBox.Text = My.Resources.PF700S2_DirectionTestPage2.NotCommunicating;
                }
                else
                {
                    statusTextBox.Text = e.DriveLogicStatusText.Trim();
                }
            }
            else
            {
                if (count > 10)
                {
                    count = 0;
                }
            }
        }

        /// <summary>
        /// Stops the control thread and restores parameter 485 before the modal error box appears,
        /// so the Stop command is already set while the box waits for the user.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            //Assume drive has lost communications, so end test.
            DisableDriveControl();
            DisableTuning();

            MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ControlErrorMessage, My.Resources.PF700S2_DirectionTestPage2.ControlErrorTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens a modal dialog bound to the wizard that shows parameters 431 and 432 with the
        /// direction-test labels; the End handler reuses the same setup with different instruction
        /// text when the motor did not rotate.
        /// </summary>
        private void testConfigureBtn_Click(object sender, System.EventArgs e)
        {
            //Display popup box for reference selection.
            PF700S2_TestConfigForm Form = new PF700S2_TestConfigForm();
            Form.Wizard = this.Wizard;
            Form.Text = My.Resources.PF700S2_DirectionTestPage2.DirectionConfig;
            Form.InstructionText = My.Resources.PF700S2_DirectionTestPage2.DirectionInstruction;
            Form.Param1Label = My.Resources.PF700S2_DirectionTestPage2.CurrentRef;
            Form.Param1Number = 431;
            Form.Param2Label = My.Resources.PF700S2_DirectionTestPage2.FrequencyRef;
            Form.Param2Number = 432;
            Form.ShowDialog();
        }

        /// <summary>
        /// Start and Configure stay disabled until End is pressed, so these buttons cannot start a
        /// second run. EnableTuning runs before the start command, so parameter 485 is already
        /// written when the command is set.
        /// </summary>
        private void testStartBtn_Click(object sender, System.EventArgs e)
        {

            // Disable the Start, Enable the Stop buttons
            this.testStartBtn.Enabled = false;
            this.testConfigureBtn.Enabled = false;
            this.testEndBtn.Enabled = true;

            completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestinProcess;
            completedPicture.Visible = false;

            // Set parameter 485 (Drive Logic Rslt) to 4 ("Speed Ref") to allow speed control from the tuning command
            EnableTuning();

            //Start the test
            driveControl.DriveLogicCommand = ZenmeTro.DriveControl_Commands.Start;
        }

        /// <summary>
        /// Reads the speed feedback values first, before DisableDriveControl sets the Stop command,
        /// then stops, restores 485 and restarts the control thread, and only after that walks the
        /// user through the rotation dialogs.
        /// </summary>
        private void testEndBtn_Click(object sender, System.EventArgs e)
        {
            // Disable the Stop, Enable the Start buttons
            this.testEndBtn.Enabled = false;
            this.testStartBtn.Enabled = true;
            this.testConfigureBtn.Enabled = true;

            // Get speed feedback value to check direction.
            double feedback1 = -1;
            double feedback2 = -1;
            double feedback3 = -1;
            // Starts true and is AND-ed with each TryParse result, so one failed parse among the
            // configured parameters makes it false; with no configured parameters it stays true.
            bool feedbackRead = true;

            if (this.primarySpeedFeedbackParameterNumber != 0)
            {
                string engStr;
                DeviceAccessObj.GetParameterEngineerValueString(0, (int)(this.primarySpeedFeedbackParameterNumber), out engStr);
                feedbackRead &= double.TryParse(engStr, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out feedback1);
            }

            if (this.secondarySpeedFeedbackParameterNumber != 0)
            {
                string engStr;
                DeviceAccessObj.GetParameterEngineerValueString(0, (int)(this.secondarySpeedFeedbackParameterNumber), out engStr);
                feedbackRead &= double.TryParse(engStr, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out feedback2);
            }

            if (this.tertiarySpeedFeedbackParameterNumber != 0)
            {
                string engStr;
                DeviceAccessObj.GetParameterEngineerValueString(0, (int)(this.tertiarySpeedFeedbackParameterNumber), out engStr);
                feedbackRead &= double.TryParse(engStr, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out feedback3);
            }

            // Check if alarms were generated.
            if ((driveControl.DriveLogicStatus & 0x0080) == 0 ) 
            {
                // Deactivate Control thread to release old adapter object
                DisableDriveControl();
                // In this branch the command is left as DisableDriveControl set it, Stop. Only the
                // alarm branch below, taken when bit 0x0080 of the logic status is set, resets it
                // to None and ends without asking about the rotation.
                DisableTuning();

                // Start control thread to attach to new adapter
                EnableDriveControl();
            }
            else
            {
                //Alarms were detected, Test unsuccessful.
                // Deactivate Control thread to release old adapter object
                DisableDriveControl();
                DisableTuning();
                // Start control thread to attach to new adapter
                EnableDriveControl();

                driveControl.DriveLogicCommand = ZenmeTro.DriveControl_Commands.None;
                completedPicture.Visible = false;
                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                InstructionText.Rtf = My.Resources.PF700S2_DirectionTestPage2.FailedInstruction;
                return;
            }

            // Prompt is motor has rotated in the correct direction
            DialogResult dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.RotationMessage, My.Resources.PF700S2_DirectionTestPage2.RotationTitle, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            // Each of the three negative-feedback checks offers to invert that feedback. Accepting
            // returns at once and leaves the label at the failed text even when the inversion
            // succeeds. Declining moves on to the next check and can still reach the completed
            // state.
            if (dialogresult == DialogResult.Yes)
            {
                // Example: if the primary parameter reads -12.5, feedback1 is negative and the
                // user is asked whether to invert it; a reading of 0 or more skips the question.
                if ((this.primarySpeedFeedbackParameterNumber != 0) && (feedback1 < 0))
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                    dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.TestFailedMessage, My.Resources.PF700S2_DirectionTestPage2.TestFailedTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (dialogresult == DialogResult.Yes)
                    {
                        // Toggle the feedback status
                        if (InvertFeedback(this.primarySpeedFeedbackParameterNumber))
                        {
                            MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.FeedbackChangedMessage, My.Resources.PF700S2_DirectionTestPage2.FeedbackChangedTitle, MessageBoxButtons.OK);
                        }
                        return;
                    }
                }

                if ((this.secondarySpeedFeedbackParameterNumber != 0) && (feedback2 < 0))
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                    dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.SecondaryTestFailedMessage, My.Resources.PF700S2_DirectionTestPage2.TestFailedTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (dialogresult == DialogResult.Yes)
                    {
                        // Toggle the feedback status
                        if (InvertFeedback(this.secondarySpeedFeedbackParameterNumber))
                        {
                            MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.SecondaryFeedbackChangedMessage, My.Resources.PF700S2_DirectionTestPage2.FeedbackChangedTitle, MessageBoxButtons.OK);
                        }
                        return;
                    }
                }

                if ((this.tertiarySpeedFeedbackParameterNumber != 0) && (feedback3 < 0))
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                    dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.TertiaryTestFailedMessage, My.Resources.PF700S2_DirectionTestPage2.TestFailedTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    //Invert feedback on success of problem is corrected.
                    if (dialogresult == DialogResult.Yes)
                    {
                        // Toggle the feedback status
                        if (InvertFeedback(this.tertiarySpeedFeedbackParameterNumber))
                        {
                            MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.TertiaryFeedbackChangedMessage, My.Resources.PF700S2_DirectionTestPage2.FeedbackChangedTitle, MessageBoxButtons.OK);
                        }
                        return;
                    }
                }

                // Reached only when no inversion was accepted. A parse failure on any configured
                // feedback blocks the completed state here, even though the user confirmed the
                // direction.
                if (!feedbackRead)
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                    return;
                }

                //Otherwise test was successful
                completedPicture.Visible = true;
                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestComplete;
            }
            else // The motor didn't rotate in the correct direction.
            {

                //Should we see if the motor is now rotating correctly
                dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.MotorRotatingMessage, My.Resources.PF700S2_DirectionTestPage2.MotorRotatingTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                // No fails the test and reopens the configuration dialog for parameters 431 and
                // 432, this time with the NoRotation instruction text.
                if (dialogresult == DialogResult.No)
                {
                    completedPicture.Visible = false;
                    completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;

                    //Display popup box with report on configuration setting.
                    PF700S2_TestConfigForm Form = new PF700S2_TestConfigForm();
                    Form.Wizard = this.Wizard;
                    Form.Text = My.Resources.PF700S2_DirectionTestPage2.DirectionConfig;
                    Form.InstructionText = My.Resources.PF700S2_DirectionTestPage2.NoRotation;
                    Form.Param1Label = My.Resources.PF700S2_DirectionTestPage2.CurrentRef;
                    Form.Param1Number = 431;
                    Form.Param2Label = My.Resources.PF700S2_DirectionTestPage2.FrequencyRef;
                    Form.Param2Number = 432;
                    Form.ShowDialog();
                }
                else // Motor is now rotating in the correct direction
                {
                    dialogresult = MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ChangeRotationDirection, My.Resources.PF700S2_DirectionTestPage2.TestFailedTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    // Yes reads parameter 153 and flips one bit with XOR, so a second pass through
                    // this path undoes the first: 0x0401 becomes 0x0001, then 0x0401 again. The
                    // label keeps the failed text even after a successful write, because only the
                    // confirmed-direction path shows the completed state.
                    if (dialogresult == DialogResult.Yes)
                    {
                        int reverseCfg;
                        // Read current configuration.
                        if (DeviceAccessObj.GetParameterValue(0, 153, out reverseCfg) != (int)RESULTCODE.SUCCESS)
                        {
                            MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ErrorWhenChangingDirection);
                            completedPicture.Visible = false;
                            completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                            return;
                        }
                        else
                        {
                            reverseCfg ^= 0x0400; // Toggle reverse bit

                            // Write new configuration.
                            if (DeviceAccessObj.SetParameterValue(0, 153, reverseCfg) != (int)RESULTCODE.SUCCESS)
                            {
                                MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ErrorWhenChangingDirection);
                                completedPicture.Visible = false;
                                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                                return;
                            }
                            else
                            {
                                MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.DirectionNowCorrect, My.Resources.PF700S2_DirectionTestPage2.DirectionNowCorrectTitle, MessageBoxButtons.OK);
                                completedPicture.Visible = false;
                                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                            }
                        }
                    }
                    else
                    {
                        // Motor Rotation direction not corrected, halt the test.
                        MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.SwapMessage, My.Resources.PF700S2_DirectionTestPage2.SwapTitle);
                        completedPicture.Visible = false;
                        completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the reference and feedback slot info from the device and hands it to the drive
        /// control before communication starts. The End handler calls this after every stop, so a
        /// new control thread is started after each test.
        /// </summary>
        private void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo rfInfo;
            //Get Reference and Feedback slot info
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out rfInfo);
            //Set the info into the Drive Control
            driveControl.SetReferenceAndFeedbackInfo(rfInfo);
            //Start communicating with Drive
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Sets Stop as the command before stopping the thread. Callers pair this with
        /// DisableTuning so that parameter 485 is restored as well.
        /// </summary>
        private void DisableDriveControl()
        {
            driveControl.DriveLogicCommand = ZenmeTro.DriveControl_Commands.Stop;
            driveControl.StopDriveControl();
            statusTextBox.Text = My.Resources.PF700S2_DirectionTestPage2.NotCommunicating;
        }

        /// <summary>
        /// Writes the value 4 to parameter 485 on port 0; DisableTuning later writes back
        /// oldDriveControlMode.
        /// </summary>
        private void EnableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (DeviceAccessObj.SetParameterValue(0, 485, 4) != (int)RESULTCODE.SUCCESS)
            {
                return;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called after each stop in the End, error and unshow paths, so each of those paths ends
        /// with a write of the value saved in OnPageShow.
        /// </summary>
        private void DisableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (DeviceAccessObj.SetParameterValue(0, 485, this.oldDriveControlMode) != (int)RESULTCODE.SUCCESS)
            {
                return;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Maps a feedback parameter to the parameter and bit that invert it, reads the value,
        /// flips the bit with XOR and writes it back. It returns false without touching the device
        /// for unknown numbers or unmatched motor modes, and after an error box and the failed
        /// label when the read or write fails. Example: 241 flips 0x00400000 of parameter 233, so
        /// 0x00400040 becomes 0x00000040 and the 231 bit 0x0040 is kept.
        /// </summary>
        private bool InvertFeedback(int FeedbackParameterNumber)
        {
            int invertParameterNumber;
            int invertParameterBit;
            int invertParameterValue;
            switch (FeedbackParameterNumber)
            {
                case 231:  //Encoder Speed (P231)
                    {
                        invertParameterNumber = 233;
                        invertParameterBit = 0x0040;
                        break;
                    }
                case 241:  //Track Speed (P241)
                    {
                        invertParameterNumber = 233;
                        invertParameterBit = 0x00400000;
                        break;
                    }
                case 251:  //Estimated Speed (P251)
                    {
                        // Takes pi.nValue of cached parameter 249, while OnPageShow uses
                        // InternalValue of the same parameter; both are masked with 0xF800 to pick
                        // the mode.
                        int MotorMode = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 249).pi.nValue;
                        switch (MotorMode & 0xF800)  //Set soft-select bit to "Control Mode" of "Standard speed FB" (bit 5)
                        {
                            case 0x1000: //IM-FOC
                                {
                                    invertParameterNumber = 268;
                                    invertParameterBit = 0x0020;
                                    break;
                                }
                            case 0x2000: //IM-ASYNC
                                {
                                    invertParameterNumber = 259;
                                    invertParameterBit = 0x0020;
                                    break;
                                }
                            case 0x3000: //IM-SVC
                                {
                                    invertParameterNumber = 259;
                                    invertParameterBit = 0x0020;
                                    break;
                                }
                            case 0x4000: //PM
                                {
                                    invertParameterNumber = 263;
                                    invertParameterBit = 0x0020;
                                    break;
                                }
                            default:
                                {
                                    return false;
                                }
                        }
                        break;
                    }
                case 253: //Estimated Speed Standard (P253)
                    {
                        invertParameterNumber = 285;
                        invertParameterBit = 0x0020;
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }
            //Read current Invert Parameter value
            if (DeviceAccessObj.GetParameterValue(0, invertParameterNumber, out invertParameterValue) != (int)RESULTCODE.SUCCESS)
            {
                MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ErrorWhileInvertingMessage + My.Resources.PF700S2_DirectionTestPage2.ErrorWhileInvertingTitle);
                completedPicture.Visible = false;
                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                return false;
            }
            //Toggle invert bit and write it to the parameter value
            invertParameterValue ^= invertParameterBit;
            if (DeviceAccessObj.SetParameterValue(0, invertParameterNumber, invertParameterValue) != (int)RESULTCODE.SUCCESS)
            {
                MessageBox.Show(My.Resources.PF700S2_DirectionTestPage2.ErrorWhileInvertingMessage + My.Resources.PF700S2_DirectionTestPage2.ErrorWhileInvertingTitle);
                completedPicture.Visible = false;
                completedLabel.Text = My.Resources.PF700S2_DirectionTestPage2.TestFailed;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the page parameters only outside the designer, but marks the page as loaded in
        /// both cases.
        /// </summary>
        public void InitPage()
        {
            if (!this.DesignMode)
            {
                InitializePageParameters();
            }
            wizardPageLoaded = true;
        }
        #endregion
    }
}
