/*
 * Runs a drive test from a wizard page and shows its progress, outcome and the drive's status.
 * OnPageShow checks that the drive is online, writable and new enough, then starts the drive
 * control, whose status events are the only thing that moves the test forward. Start sets a bit in
 * parameter 153 and sends logic command 2. Every eleventh status message reads parameter 150 and
 * advances the testState machine. Abort, page hide and lost-control errors clear the bit and stop
 * polling, so the start button only has an effect while the drive control is running.
 */
using System.Windows.Forms;
using System.Drawing;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700S_StartupWizard
{
    #region Power Circuit Diagnostic Page
    public class PF700S2_PowerCircuitDiagnosticPage : WizardPage
    {
        protected System.Windows.Forms.Label PageDescriptionLabel;
        internal System.Windows.Forms.Panel controlPanel;
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected System.Windows.Forms.Label completedLabel;
        internal System.Windows.Forms.TextBox feedbackTextBox;
        internal System.Windows.Forms.TextBox statusTextBox;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button testStartBtn;
        private System.Windows.Forms.Button abortTestBtn;
        private System.Windows.Forms.RichTextBox InstructionText;
        protected System.Windows.Forms.RichTextBox DangerText;
        protected System.Windows.Forms.Label dangerImageLabel;
        internal System.Windows.Forms.Label infoLabel;

        #region New Members

        /// <summary>
        /// Page-level test progress. NOT_BEGUN goes to EXECUTING on start, then to FAULTED or
        /// COMPLETE from the status handler, and back to NOT_BEGUN on reset or abort.
        /// </summary>
        private enum TestState
        {
            TEST_NOT_BEGUN  = 0,
            TEST_EXECUTING  = 1,
            TEST_FAULTED    = 2,
            TEST_COMPLETE   = 3,
        }

        /// <summary>
        /// Written by the buttons and the status handler; the handler's local int of the same name
        /// holds parameter 150, so this field is always reached as this.testState there.
        /// </summary>
        private TestState     testState;
        #endregion New Members

        public PF700S2_PowerCircuitDiagnosticPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout from localized resources and wires the drive control's status and
        /// error events, which drive everything after the page is shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_PowerCircuitDiagnosticPage));
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.InstructionText = new System.Windows.Forms.RichTextBox();
            this.abortTestBtn = new System.Windows.Forms.Button();
            this.testStartBtn = new System.Windows.Forms.Button();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.feedbackTextBox = new System.Windows.Forms.TextBox();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.completedLabel = new System.Windows.Forms.Label();
            this.DangerText = new System.Windows.Forms.RichTextBox();
            this.dangerImageLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            this.PageDescriptionLabel.AccessibleDescription = null;
            this.PageDescriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // controlPanel
            // 
            this.controlPanel.AccessibleDescription = null;
            this.controlPanel.AccessibleName = null;
            resources.ApplyResources(this.controlPanel, "controlPanel");
            this.controlPanel.BackgroundImage = null;
            this.controlPanel.Controls.Add(this.InstructionText);
            this.controlPanel.Controls.Add(this.abortTestBtn);
            this.controlPanel.Controls.Add(this.testStartBtn);
            this.controlPanel.Controls.Add(this.statusTextBox);
            this.controlPanel.Controls.Add(this.feedbackTextBox);
            this.controlPanel.Controls.Add(this.driveControl);
            this.controlPanel.Controls.Add(this.completedPicture);
            this.controlPanel.Controls.Add(this.completedLabel);
            this.controlPanel.Font = null;
            this.controlPanel.Name = "controlPanel";
            // 
            // InstructionText
            // 
            this.InstructionText.AccessibleDescription = null;
            this.InstructionText.AccessibleName = null;
            resources.ApplyResources(this.InstructionText, "InstructionText");
            this.InstructionText.BackColor = System.Drawing.SystemColors.Control;
            this.InstructionText.BackgroundImage = null;
            this.InstructionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InstructionText.Font = null;
            this.InstructionText.Name = "InstructionText";
            this.InstructionText.ReadOnly = true;
            // 
            // abortTestBtn
            // 
            this.abortTestBtn.AccessibleDescription = null;
            this.abortTestBtn.AccessibleName = null;
            resources.ApplyResources(this.abortTestBtn, "abortTestBtn");
            this.abortTestBtn.BackgroundImage = null;
            this.abortTestBtn.Font = null;
            this.abortTestBtn.Name = "abortTestBtn";
            this.abortTestBtn.Click += new System.EventHandler(this.abortTestBtn_Click);
            // 
            // testStartBtn
            // 
            this.testStartBtn.AccessibleDescription = null;
            this.testStartBtn.AccessibleName = null;
            resources.ApplyResources(this.testStartBtn, "testStartBtn");
            this.testStartBtn.BackgroundImage = null;
            this.testStartBtn.Font = null;
            this.testStartBtn.Name = "testStartBtn";
            this.testStartBtn.TabStop = false;
            this.testStartBtn.Click += new System.EventHandler(this.testStartBtn_Click);
            // 
            // statusTextBox
            // 
            this.statusTextBox.AccessibleDescription = null;
            this.statusTextBox.AccessibleName = null;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.BackgroundImage = null;
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statusTextBox.Font = null;
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.TabStop = false;
            // 
            // feedbackTextBox
            // 
            this.feedbackTextBox.AccessibleDescription = null;
            this.feedbackTextBox.AccessibleName = null;
            resources.ApplyResources(this.feedbackTextBox, "feedbackTextBox");
            this.feedbackTextBox.BackgroundImage = null;
            this.feedbackTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.feedbackTextBox.Font = null;
            this.feedbackTextBox.Name = "feedbackTextBox";
            this.feedbackTextBox.ReadOnly = true;
            this.feedbackTextBox.TabStop = false;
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
            this.driveControl.TabStop = false;
            this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
            this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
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
            // DangerText
            // 
            this.DangerText.AccessibleDescription = null;
            this.DangerText.AccessibleName = null;
            resources.ApplyResources(this.DangerText, "DangerText");
            this.DangerText.BackColor = System.Drawing.SystemColors.Control;
            this.DangerText.BackgroundImage = null;
            this.DangerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DangerText.Font = null;
            this.DangerText.Name = "DangerText";
            this.DangerText.ReadOnly = true;
            // 
            // dangerImageLabel
            // 
            this.dangerImageLabel.AccessibleDescription = null;
            this.dangerImageLabel.AccessibleName = null;
            resources.ApplyResources(this.dangerImageLabel, "dangerImageLabel");
            this.dangerImageLabel.Font = null;
            this.dangerImageLabel.Name = "dangerImageLabel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // PF700S2_PowerCircuitDiagnosticPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Controls.Add(this.dangerImageLabel);
            this.Controls.Add(this.DangerText);
            this.Font = null;
            this.Name = "PF700S2_PowerCircuitDiagnosticPage";
            this.controlPanel.ResumeLayout(false);
            this.controlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public override void OnPageShow()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshPageParameters();
            // Resets the instructions on every show, because a failed test earlier swaps in the
            // failure instructions.
            InstructionText.Rtf = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.BeginTest;

            int       portID;
            DeviceAccessObj.GetConnectedPortValue(out portID);
            int          productCode;
            int          drvLogicLatestRevision;
            string       revisionString;
            DeviceAccessObj.GetProductRev(0, out productCode, out drvLogicLatestRevision, out revisionString);
            // Packs product code and revision into one number, for example product code 4 and
            // revision 1 give 4001.
            drvLogicLatestRevision = (productCode * 1000) + drvLogicLatestRevision;

            bool online = false;
            DeviceAccessObj.IsDeviceOnline(out online);
            // Online status is checked first, so an offline drive shows the offline message even
            // when it would also be read-only or too old.
            if (online == false)
            {
                controlPanel.Enabled  = false;
                infoLabel.Text        = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.Offline;
                infoLabel.Visible     = true;
            }
            else if (DeviceAccessObj.ReadOnlyMode)
            {
                controlPanel.Enabled  = false;
                infoLabel.Text        = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.ReadOnlyMode;
                infoLabel.Visible     = true;
            }
            else if (  (portID == 0) && (drvLogicLatestRevision < 4002) )
            {
                controlPanel.Enabled  = false;
                infoLabel.Text        = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.OldDriveLogix;
                infoLabel.Visible     = true;
            }
            else
            {
                controlPanel.Enabled  = true;
                infoLabel.Visible     = false;
                // Clears any fault or event before polling starts, so an old fault bit does not
                // read as a failure of the new test.
                DeviceAccessObj.ClearDeviceFaultOrEvent(0);
                EnableDriveControl();
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Stops polling and clears the bit only when the control thread is running, so hiding
            // a page that never started it writes nothing to the drive.
            if (driveControl.ControlThreadIsRunning)
            {
                DisableDriveControl();
                DisableTuning();
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            Dirty = false;
        }

        /// <summary>
        /// Counts status messages in a cycle of eleven: message 5 refreshes the status text,
        /// message 11 resets the count and checks the test, and the others only update the feedback
        /// text.
        /// </summary>
        private int     count;
        private void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            feedbackTextBox.Text = e.DriveFeedbackText;

            count++;
            // The else-if means message 5 never also runs the test check.
            if (count == 5)
            {
                string statusText;

                // A non-zero return means the status read failed, so the page shows the
                // not-communicating text instead of the event's status text.
                if (DeviceAccessObj.GetDeviceStatusText(0, out statusText) != 0)
                    statusTextBox.Text = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.NotCommunicating;
                else
                    statusTextBox.Text = e.DriveLogicStatusText.Trim();
            }

            // just check the logic state to make sure the test is running and not faulted.
            else if (count > 10)
            {
                count = 0;
                int     testState;
                // The count is already zero here, so a failed read skips this check and the next
                // attempt comes eleven messages later.
                if (DeviceAccessObj.GetParameterValue(0, 150, out testState) != 0)
                    return;
                switch (this.testState)
                {
                    case TestState.TEST_NOT_BEGUN:
                    break;

                    case TestState.TEST_EXECUTING:
                        // Bit 128 of the drive logic status ends the test as failed. The return
                        // leaves the reset for the next check cycle, which is eleven messages
                        // later.
                        if ( (driveControl.DriveLogicStatus & 128) != 0 )
                        {
                            completedPicture.Visible   = false;
                            completedLabel.Text        = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.TestFailed;
                            InstructionText.Rtf        = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.TestFailedInstruction;
                            this.testState             = TestState.TEST_FAULTED;
                            return;
                        }
                        // Parameter 150 reading 6 counts as completion; command 1 replaces command
                        // 2 while the page waits for the parameter to return to 0.
                        if (testState == 6)
                        {
                            driveControl.DriveLogicCommand = 1;
                            completedPicture.Visible = true;
                            completedLabel.Text      = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.TestComplete;
                            this.testState           = TestState.TEST_COMPLETE;
                            return;
                        }
                    break;

                    case TestState.TEST_FAULTED:
                        // Reached one cycle after a fault is seen: it clears the command and the
                        // bit and re-arms the start button.
                        driveControl.DriveLogicCommand      = 0;
                        DisableTuning();
                        testStartBtn.Enabled            = true;
                        abortTestBtn.Enabled            = false;
                        this.testState              = TestState.TEST_NOT_BEGUN;
                    break;

                    case TestState.TEST_COMPLETE:
                        // The page stays in COMPLETE until parameter 150 reads 0, and only then
                        // clears the bit and allows a new run.
                        if (testState == 0)
                        {
                            driveControl.DriveLogicCommand      = 0;
                            DisableTuning();
                            testStartBtn.Enabled            = true;
                            abortTestBtn.Enabled            = false;
                            this.testState              = TestState.TEST_NOT_BEGUN;
                        }
                    break;
                }
            }
        }

        #region Drive Control Events
        //********************************************************
        //* Drive control events
            //********************************************************
        // the port access class has lost control of the drive - probably because
        // the user has disconnected from the drive.
        //
        // Display a message box.
        private void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            // Polling stops and the bit is cleared before the modal box opens, so the drive is
            // left without the test command while the message is shown.
            DisableDriveControl();
            DisableTuning();

            System.Windows.Forms.MessageBox.Show(
                My.Resources.PF700S2_PowerCircuitDiagnosticPage2.ControlErrorMessage,
                My.Resources.PF700S2_PowerCircuitDiagnosticPage2.ControlErrorTitle,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        #endregion Drive Control Events


        #region Button Events
        // Button events
        private void testStartBtn_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Start is disabled and abort enabled straight away, so a second click cannot set the
            // bit or send command 2 again.
            testStartBtn.Enabled        = false;
            abortTestBtn.Enabled        = true;
            completedLabel.Text         = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.TestinProcess;
            completedPicture.Visible    = false;
            // The bit is set before command 2 is sent. If the read of parameter 153 fails, nothing
            // is written and the command still goes out.
            EnableTuning();
            driveControl.DriveLogicCommand = 2;
            testState                   = TestState.TEST_EXECUTING;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        //* Abort Test button
        private void abortTestBtn_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            testStartBtn.Enabled        = true;
            abortTestBtn.Enabled        = false;
            completedLabel.Text         = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.TestAborted;
            testState                   = TestState.TEST_NOT_BEGUN;

            // After sending command 1, polling is stopped and then started again, so status
            // messages keep coming and a new test can be started without leaving the page.
            driveControl.DriveLogicCommand = 1;
            DisableDriveControl();
            DisableTuning();
            EnableDriveControl();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion Button Events

        #region Local Methods
        // Local methods

        private void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo info;
            // Reference and feedback info is copied into the control before it starts, so the
            // first status messages use it. The 5 is passed as-is to StartDriveControl.
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out info);
            driveControl.SetReferenceAndFeedbackInfo(info);
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        private void DisableDriveControl()
        {
            // Command 1 is set before stopping, so it is the last command the control holds.
            driveControl.DriveLogicCommand = 1;
            driveControl.StopDriveControl();
            statusTextBox.Text = My.Resources.PF700S2_PowerCircuitDiagnosticPage2.NotCommunicating;
        }

        private void EnableTuning()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int       controlCommands;
            // Read-modify-write keeps the other bits of parameter 153. A failed read returns at
            // once and resets the cursor without writing.
            if (DeviceAccessObj.GetParameterValue(0, 153, out controlCommands) != 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            int     autoTuneVBus = 0x08000000;
            // For example 0x00000010 becomes 0x08000010; a value that already has the bit set is
            // unchanged.
            controlCommands |= autoTuneVBus;
            DeviceAccessObj.SetParameterValue(0, 153, controlCommands);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void DisableTuning()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int       controlCommands;
            // Same read-modify-write as EnableTuning, so it can run when the bit is already clear
            // and the value stays the same.
            if (DeviceAccessObj.GetParameterValue(0, 153, out controlCommands) != 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            int     autoTuneVBus = 0x08000000;
            // For example 0x08000010 becomes 0x00000010; only that one bit is cleared.
            controlCommands &= ~autoTuneVBus;
            DeviceAccessObj.SetParameterValue(0, 153, controlCommands);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion Local Methods

        public void InitPage()
        {
            // In the designer no drive parameters are loaded, but the page is still marked as
            // loaded either way.
            if (! this.DesignMode)
                InitializePageParameters();

            wizardPageLoaded = true;
        }
    }
    #endregion Power Circuit Diagnostic Page

}
