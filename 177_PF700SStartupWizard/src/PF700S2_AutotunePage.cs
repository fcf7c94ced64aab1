using System;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700S_StartupWizard
{
    public partial class PF700S2_AutotunePage : WizardPage
    {
        public PF700S2_AutotunePage()
        {
            InitializeComponent();
        }

        // Methods that implement the test state machine.
        enum TestState { TEST_NOT_BEGUN, TEST_EXECUTING, TEST_FAULTED, TEST_COMPLETE };
        enum TuningState { NotTuning, StatorResistanceTest, LeakageInductanceTest, MagnetizingInductanceTest, StatorInductanceTest, BackEmfTest }
        int count;
        TestState testState;
        TuningState tuningState;


        #region Page event handling code
        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;
                        
            // Initialize the feedback and status textboxes.
            this.RefreshPageParameters();

            // Update the instruction text
            this.InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.BeginTest;

            // Do not allow autotunne with just L1 test for AFE drives
            int mode = ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, 485).InternalValue;
            // When parameter 485 is 2, the test-type choice is forced off. The cleared state is
            // written to the drive before the control is locked, so the drive does not keep a
            // choice the operator can no longer change.
            if (mode == 2)
            {
                if (autotuneTestTypeRadioButtons.Checked == true)
                {
                    autotuneTestTypeRadioButtons.Checked = false;
                    autotuneTestTypeRadioButtons.WriteToParameter();
                }
                autotuneTestTypeRadioButtons.Enabled = false;
            }
            else
                autotuneTestTypeRadioButtons.Enabled = true;
            

            int port;
            this.DeviceAccessObj.GetConnectedPortValue(out port);

            // Store connected device info.
            int productRev;
            int majorRev;
            string devName;
            this.DeviceAccessObj.GetProductRev(0, out productRev, out majorRev, out devName);
            // The product and major revisions are packed into one number for comparison. For
            // example, revision 4 with major 2 gives 4002, which is the lowest allowed when
            // connected on port 0.
            productRev = productRev * 1000 + majorRev;

            bool onlineFlag;
            this.DeviceAccessObj.IsDeviceOnline(out onlineFlag);

            // Disable the control panel for old product revision.
            if (!onlineFlag)
            {
                this.controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_AutotunePage2.Offline;
                infoLabel.Visible = true; 
            }
            else if (this.DeviceAccessObj.ReadOnlyMode)
            {
                this.controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_AutotunePage2.ReadOnlyMode;
                infoLabel.Visible = true;

            }
            else if ((port == 0) && (productRev < 4002))
            {
                this.controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_AutotunePage2.OldDriveLogix;
                infoLabel.Visible = true;
            }
            else
            {
                // Drive control starts only in this branch, when the drive is online, writable and
                // new enough. Otherwise the panel stays disabled and the info label gives the
                // reason.
                this.controlPanel.Enabled = true;
                infoLabel.Visible = false;
                // A pending fault or event is cleared before control begins, so an old fault bit
                // is not read as a failure of the new test.
                this.DeviceAccessObj.ClearDeviceFaultOrEvent(0);
                this.EnableDriveControl();
            }
            Cursor.Current = Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            Cursor.Current = Cursors.WaitCursor;
            // Disable drive control thread
            if (driveControl.ControlThreadIsRunning == true)
            {
                this.DisableDriveControl();
                this.DisableTuning();
            }
            Cursor.Current = Cursors.Default;
            this.Dirty = false;
        }
        #endregion
        
        #region RADrvControl event handling code

        // Event handler for new product message.
        void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            feedbackTextBox.Text = e.DriveFeedbackText;
            
            count++;

            // The counter spreads the work over status messages. Message 3 refreshes status,
            // message 6 reads the test state and message 9 reads the tuning step, then the counter
            // restarts. So each job runs once every nine messages, with three messages between
            // jobs.
            switch (count)
            {
                case 3: // update offline status
                    string status;
                    if ((DeviceAccessObj.GetDeviceStatusText(0, out status)) == 0)
                        statusTextBox.Text = e.DriveLogicStatusText.Trim();
                    else
                        statusTextBox.Text = My.Resources.PF700S2_AutotunePage2.NotCommunicating;
                    break;
                case 6: // Update the test state
                    UpdateTestState();
                    break;
                case 9: // Update the tuning state
                    if (testState == TestState.TEST_EXECUTING)
                        UpdateTuningState();
                    // The counter is reset only here. The cycle restarts even when the test is not
                    // executing, so the status and test-state reads keep their spacing.
                    count = 0;
                    break;
                default: // Do nothing with other values of counter
                    break;
            }
        }

        // Event handler for the drive control error control message
        void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            // Losing control stops the command, clears the tuning bit and then informs the
            // operator. The test is not left running without supervision.
            this.DisableDriveControl();
            this.DisableTuning();
            MessageBox.Show(My.Resources.PF700S2_AutotunePage2.ControlErrorMessage, My.Resources.PF700S2_AutotunePage2.ControlErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        #endregion

        #region Event handling methods specific to thispage

        // Event handler for the Start Test button.
        private void testStartBtn_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStartBtn.Enabled = false;
            configureButton.Enabled = false;
            abortTestBtn.Enabled = true;

            testStatusLabel.Text = My.Resources.PF700S2_AutotunePage2.TestinProcess;
            this.completedPicture.Visible = false;
            
            // The tuning bit is set before the start command, so the drive has the test enabled
            // when the command arrives.
            this.EnableTuning();

            // Start the test
            driveControl.DriveLogicCommand = 2;
            // Marking the test as executing here means the next poll watches for the fault bit
            // (128) or for completion (parameter 150 equal to 6).
            testState = TestState.TEST_EXECUTING;

            Cursor.Current = Cursors.Default;

        }
        
        // Event handler for the abortTest button
        private void abortTestBtn_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStartBtn.Enabled = true;
            configureButton.Enabled = true;
            abortTestBtn.Enabled = false;

            testStatusLabel.Text = My.Resources.PF700S2_AutotunePage2.TestAborted;
            this.completedPicture.Visible = false;

            // Command value 1 is written before control is stopped and restarted. This matches the
            // command that DisableDriveControl forces, so the drive gets the same command on both
            // paths.
            driveControl.DriveLogicCommand = 1;

            // reset the workaround logic state machine
            this.DisableDriveControl();
            this.DisableTuning();
            testState = TestState.TEST_NOT_BEGUN;
            tuningState = TuningState.NotTuning;
            this.EnableDriveControl();

            // Finished
            Cursor.Current = Cursors.Default;

            // Show config form
            PF700S2_TestConfigForm form = new PF700S2_TestConfigForm();
            form.Wizard = this.Wizard;
            form.Text = My.Resources.PF700S2_AutotunePage2.AutotuneConfig;
            form.InstructionText = My.Resources.PF700S2_AutotunePage2.AbortInstruction;
            form.Param1Label = My.Resources.PF700S2_AutotunePage2.AutotuneSpeedRef;
            form.Param1Number = 74;
            form.Param2Label = My.Resources.PF700S2_AutotunePage2.AutotuneTorqueRef;
            form.Param2Number = 129;
            form.ShowDialog();

        }

        #endregion

        #region Drive control code
        // Enable drive control.
        private void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo info;
            this.DeviceAccessObj.GetReferenceOrFeedBackInfo(out info);
            driveControl.SetReferenceAndFeedbackInfo(info);
            // The reference and feedback info is given to the control before it starts, so the
            // first status messages are formatted with it.
            driveControl.StartDriveControl(this.DeviceAccessObj, 5);
        }

        // Disable drive control
        private void DisableDriveControl()
        {
            // Make absolutely sure that the command is off.
            driveControl.DriveLogicCommand = 1;
            driveControl.StopDriveControl();

            statusTextBox.Text = My.Resources.PF700S2_AutotunePage2.NotCommunicating;
        }

        // Event handler for the Autotune test type radio buttons
        private void autotuneTestTypeRadioButtons_BitStateChanged(object sender, EventArgs e)
        {
            // Write to device when used to change choice
            autotuneTestTypeRadioButtons.WriteToParameter();
        }
        #endregion

        // Event handler for the configure button
        private void configureButton_Click(object sender, EventArgs e)
        {
            PF700S2_TestConfigForm form = new PF700S2_TestConfigForm();
            form.Wizard = this.Wizard;
            form.Text = My.Resources.PF700S2_AutotunePage2.AutotuneConfig;
            form.InstructionText = My.Resources.PF700S2_AutotunePage2.ConfigInstruction;
            form.Param1Label = My.Resources.PF700S2_AutotunePage2.AutotuneSpeedRef;
            form.Param1Number = 74;
            form.Param2Label = My.Resources.PF700S2_AutotunePage2.AutotuneTorqueRef;
            form.Param2Number = 129;
            form.ShowDialog();
        }
        
        // Methods handling the enabling and disabling of tuning.
        private void EnableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;

            // set bit 25 (value=33554432) of Parameter 153 - InternalTesting_Custom3.
            // read value of Parameter 153 and then set that bit
            int paramValue;
            if (this.DeviceAccessObj.GetParameterValue(0, 153, out paramValue) != 0)
            {
                // If the read fails, nothing is written. This keeps the other bits of parameter
                // 153 from being overwritten with an unknown value.
                Cursor.Current = Cursors.Default;
                return;
            }
            int testValue = 33554432;
            // OR sets only bit 25. For example, a read value of 5 becomes 33554437, and the other
            // bits are kept.
            paramValue = paramValue | testValue;
            this.DeviceAccessObj.SetParameterValue(0, 153, paramValue);

            Cursor.Current = Cursors.Default;
        }

        private void DisableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            // clear bit 25 of Parameter 153 - InternalTesting_Custom3.
            // read value of Parameter 153 and then clear that bit
            int paramValue;
            if (this.DeviceAccessObj.GetParameterValue(0, 153, out paramValue) != 0)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            int testValue = 33554432;
            // AND with the complement clears only bit 25. For example, 33554437 becomes 5 again.
            paramValue = paramValue & ~testValue;
            this.DeviceAccessObj.SetParameterValue(0, 153, paramValue);

            Cursor.Current = Cursors.Default;
        }


        // Method to update the test state and the status label after each 
        // control message.
        private void UpdateTestState()
        {
            int paramValue;

            // If parameter 150 cannot be read, the state machine does not advance for this cycle.
            // It tries again on the next sixth message.
            if (DeviceAccessObj.GetParameterValue(0, 150, out paramValue) != 0)
                return;

            switch (testState)
            {
                case TestState.TEST_NOT_BEGUN: // do nothing
                    break;
                case TestState.TEST_EXECUTING:
                    // detect fault, i.e. bit value = 128
                    if ((driveControl.DriveLogicStatus & 128) != 0)
                    {
                        completedPicture.Visible = false;
                        testStatusLabel.Text = My.Resources.PF700S2_AutotunePage2.TestFailed;
                        InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.TestFailedInstruction;
                        testState = TestState.TEST_FAULTED;
                    }
                    // detect test complete, i.e. parameter 150 value = 6
                    else if (paramValue == 6)
                    {
                        // Stop the test
                        driveControl.DriveLogicCommand = 1;
                        completedPicture.Visible = true;
                        testStatusLabel.Text = My.Resources.PF700S2_AutotunePage2.TestComplete;
                        InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.BeginTest;
                        testState = TestState.TEST_COMPLETE;
                    }
                    // else do nothing: still in executing state
                    break;
                // The faulted state lasts one polling cycle. The next read resets the command and
                // tuning bit and returns to not begun, so the buttons come back one cycle after
                // the failure is shown.
                case TestState.TEST_FAULTED:
                    // reset the workaround logic state machine
                    driveControl.DriveLogicCommand = 0;
                    this.DisableTuning();

                    // Clean up the gui
                    testStartBtn.Enabled = true;
                    configureButton.Enabled = true;
                    abortTestBtn.Enabled = false;

                    testState = TestState.TEST_NOT_BEGUN;

                    break;
                // After completion, the page waits for parameter 150 to drop from 6 back to 0
                // before re-enabling Start. A new test therefore cannot begin while the drive
                // still reports the finished test.
                case TestState.TEST_COMPLETE:
                    // wait till parameter value changes to zero
                    if (paramValue == 0)
                    {
                        // reset the workaround logic state machine
                        driveControl.DriveLogicCommand = 0;
                        this.DisableTuning();

                        // Clean up the gui
                        testStartBtn.Enabled = true;
                        configureButton.Enabled = true;
                        abortTestBtn.Enabled = false;

                        testState = TestState.TEST_NOT_BEGUN;
                    }
                    break;
                default: // should not get here, do nothing
                    break;

            }
        }

        // Method to update the status text.
        private void UpdateStatusText()
        {
            string status;
            if (DeviceAccessObj.GetDeviceStatusText(0, out status) == 0)
                statusTextBox.Text = status.Trim();
            else
                statusTextBox.Text = My.Resources.PF700S2_AutotunePage2.NotCommunicating;

        }

        // Method to update tuning status.
        private void UpdateTuningState()
        {
            // UI indication to show which tuning state we are in and the type of parameter being set
            int paramValue;

            if (DeviceAccessObj.GetParameterValue(0, 519, out paramValue) != 0)
                return;

            // The mask 98304 is 32768 + 65536, so it keeps only bits 15 and 16 of parameter 519.
            // Case 0 means neither is set, 32768 means only bit 15, and 98304 means both. A value
            // with only bit 16 (65536) matches no case and leaves the tuning state and text
            // unchanged.
            switch(paramValue & 98304)
            {
                case 0:
                    // The text is rewritten only when the step changes. Repeated polls of the same
                    // step therefore do not reload the Rtf on every cycle.
                    if (tuningState != TuningState.StatorResistanceTest)
                    {
                        tuningState = TuningState.StatorResistanceTest;
                        InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.StatorResistanceTest;
                    }
                    break;
                case 32768:
                    // The same two bit patterns name different steps depending on cached parameter
                    // 485. When it is 2, they show stator inductance and back EMF. Otherwise they
                    // show leakage and magnetizing inductance.
                    if (((RADrvAPIForm)this.Wizard).GetCachedParameter(0, 485).InternalValue == 2)
                    {
                        if (tuningState != TuningState.StatorInductanceTest)
                        {
                            tuningState = TuningState.StatorInductanceTest;
                            InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.StatorInductanceTest;
                        }
                    }
                    else
                    {
                        if (tuningState != TuningState.LeakageInductanceTest)
                        {
                            tuningState = TuningState.LeakageInductanceTest;
                            InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.LeakageInductanceTest;
                        }
                    }
                    break;
                case 98304:
                    if (((RADrvAPIForm)this.Wizard).GetCachedParameter(0, 485).InternalValue == 2)
                    {
                        if (tuningState != TuningState.BackEmfTest)
                        {
                            tuningState = TuningState.BackEmfTest;
                            InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.BackEmfTest;
                        }
                    }
                    else
                    {
                        if (tuningState != TuningState.MagnetizingInductanceTest)
                        {
                            tuningState = TuningState.MagnetizingInductanceTest;
                            InstructionText.Rtf = My.Resources.PF700S2_AutotunePage2.MagnetizingInductanceTest;
                        }
                    }
                    break;
            }
        }
        #region WizardInitializedCode
        /// <summary>
        /// User written initialization code for the wizard code.
        /// </summary>
        public void InitPage()
        {
            // Don't initialize while you are in the Visual Studio editor.
            // It causes errors to be shown in the Page design window
            // Look at page.template in PF700_StartupWizard folder in the
            // Visual studio installation folder to understand how this is setup.
            if (!DesignMode)
                this.InitializePageParameters();

            wizardPageLoaded = true;
        }
        #endregion

    }
}
