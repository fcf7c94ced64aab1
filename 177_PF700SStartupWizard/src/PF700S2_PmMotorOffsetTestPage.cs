/*
 * A wizard page that runs a test on the connected device through a DriveControl. OnPageShow checks
 * that the device is online and writable, and that a port 0 connection is at revision 4.002 or
 * later. Only then does it enable the controls and start the drive control's polling. Each status
 * message updates the feedback text, and every eleventh message reads parameter 150 and advances
 * testState. The start button sets bit 28 of parameter 153 and sends logic command 2; completion,
 * a fault, abort, lost control or leaving the page clears that bit again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700S_StartupWizard
{
	public class PF700S2_PmMotorOffsetTestPage : RADrvWizardControls.WizardPage
	{
		#region Private member variables
		/// <summary>
		/// A start moves the test from TEST_NOT_BEGUN to TEST_EXECUTING, then to TEST_COMPLETE or
		/// TEST_FAULTED; both of those return to TEST_NOT_BEGUN on a later poll.
		/// </summary>
		private enum TestState 
		{ TEST_NOT_BEGUN, TEST_EXECUTING, TEST_FAULTED, TEST_COMPLETE };

		/// <summary>
		/// Counts status messages since the last state poll; it runs from 1 to 11 and is reset to 0
		/// at 11.
		/// </summary>
		private int count;
		/// <summary>
		/// Changed only by the UI event handlers; it starts as TEST_NOT_BEGUN, the enum's default
		/// value.
		/// </summary>
		private PF700S2_PmMotorOffsetTestPage.TestState testState;
		#endregion

		#region Wizard page controls
		protected RADrvWizardControls.DriveControl driveControl;
		internal System.Windows.Forms.Panel controlPanel;
		private System.Windows.Forms.RichTextBox InstructionText;
		private System.Windows.Forms.Button abortTestBtn;
		private System.Windows.Forms.Button testStartBtn;
		internal System.Windows.Forms.TextBox statusTextBox;
		internal System.Windows.Forms.TextBox feedbackTextBox;
		protected System.Windows.Forms.PictureBox completedPicture;
		protected System.Windows.Forms.Label completedLabel;
        protected System.Windows.Forms.Label PageDescriptionLabel;
        protected System.Windows.Forms.RichTextBox DangerText;
        protected System.Windows.Forms.Label dangerImageLabel;
        internal System.Windows.Forms.Label infoLabel;
		#endregion

        private System.ComponentModel.IContainer components;


        public PF700S2_PmMotorOffsetTestPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			// Managed components are released only when disposing is true; the base class is
			// disposed in either case.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_PmMotorOffsetTestPage));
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
			// PF700S2_PmMotorOffsetTestPage
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.dangerImageLabel);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.DangerText);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Font = null;
			this.Name = "PF700S2_PmMotorOffsetTestPage";
			this.controlPanel.ResumeLayout(false);
			this.controlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Runs each time the wizard shows this page; only the last of the four branches enables
        /// the test controls and starts polling.
        /// </summary>
        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshPageParameters();

            InstructionText.Rtf = My.Resources.PF700S2_PmMotorOffsetTestPage2.BeginTest;

            int connectedPort;
            DeviceAccessObj.GetConnectedPortValue(out connectedPort);

            int majorRev, minorRev;
            string description;
            DeviceAccessObj.GetProductRev(0, out majorRev, out minorRev, out description);
            // Packs the revision into one number so a single comparison covers both parts, e.g.
            // major 4 and minor 1 give 4001, which is below 4002 and is refused on port 0.
            majorRev = majorRev * 1000 + minorRev;

            bool deviceIsOnline = true;
            // Starts as true, so the page treats the device as online unless the call sets it
            // false.
            DeviceAccessObj.IsDeviceOnline(out deviceIsOnline);
            if (!deviceIsOnline)             // not online, so no test
            {
                controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.Offline;
                infoLabel.Visible = true;
            }
            else if (DeviceAccessObj.ReadOnlyMode)  // read-only mode
            {
                controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.ReadOnlyMode;
                infoLabel.Visible = true;
            }
            else if (connectedPort == 0 && majorRev < 4002)
            {
                // A port 0 connection below revision 4002 is refused with its own message in
                // infoLabel.
                controlPanel.Enabled = false;
                infoLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.OldDriveLogix;
                infoLabel.Visible = true;
            }
            else                            // drive is online, all is OK, so start up
            {
                controlPanel.Enabled = true;
                infoLabel.Visible = false;

                // Any device fault or event is cleared before polling starts.
                DeviceAccessObj.ClearDeviceFaultOrEvent(0);
                this.EnableDriveControl();
            }
            Cursor.Current = Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The test is stopped only while polling runs; otherwise the tuning parameter is left
            // as it is.
            if (driveControl.ControlThreadIsRunning)
            {
                this.DisableDriveControl();
                this.DisableTuning();
            }

            Cursor.Current = Cursors.Default;
            // Leaving the page never leaves it marked as changed.
            Dirty = false;
        }

        /// <summary>
        /// Runs for each status message from driveControl; counting messages spreads the slower
        /// device reads over several messages.
        /// </summary>
        private void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            feedbackTextBox.Text = e.DriveFeedbackText;
            count++;

            // On the fifth message the status line is refreshed; if the status text cannot be
            // read, the not-communicating text is shown instead of the message's text.
            if (count == 5)
            {
                string driveStatusText;
                if (DeviceAccessObj.GetDeviceStatusText(0, out driveStatusText) != 0)
                {
                    statusTextBox.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.NotCommunicating;
                    return;
                }
                statusTextBox.Text = e.DriveLogicStatusText.Trim();
            }
            else if (count > 10)
            {
                // Resetting here means the state machine runs on every eleventh message, while
                // counts 6 to 10 only update the feedback text.
                count = 0;

                int testStatus;
                // A failed read skips this round; count is already reset, so the next try comes
                // eleven messages later.
                if (DeviceAccessObj.GetParameterValue(0, 150, out testStatus) != 0)
                    return;

                // TEST_NOT_BEGUN does nothing; TEST_EXECUTING checks bit 7 of the logic status
                // before parameter 150, so a fault wins even if the status also reads 6.
                switch (testState)
                {
                    case TestState.TEST_NOT_BEGUN:
                        break;
                    case TestState.TEST_EXECUTING:
                        if ((driveControl.DriveLogicStatus & 128) != 0)    // Check Fault Status Bit
                        {
                            completedPicture.Visible = false;
                            completedLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.TestFailed;
                            InstructionText.Rtf = My.Resources.PF700S2_PmMotorOffsetTestPage2.FailedDriveFaulted;

                            testState = TestState.TEST_FAULTED;
                        }
                        else if (testStatus == 6)
                        {
                            // Completion switches the command to 1 but keeps tuning enabled until
                            // parameter 150 reads 0 again.
                            driveControl.DriveLogicCommand = 1;

                            completedPicture.Visible = true;
                            completedLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.TestComplete;

                            testState = TestState.TEST_COMPLETE;
                        }
                        break;
                    case TestState.TEST_FAULTED:
                        // A fault stays on screen for one poll cycle, then the command is set to
                        // 0, tuning is cleared and the start button is available again.
                        driveControl.DriveLogicCommand = 0;
                        this.DisableTuning();

                        testStartBtn.Enabled = true;
                        abortTestBtn.Enabled = false;

                        testState = TestState.TEST_NOT_BEGUN;
                        break;
                    case TestState.TEST_COMPLETE:
                        // The page stays in TEST_COMPLETE until parameter 150 reads 0; only then
                        // is the test reset.
                        if (testStatus == 0)
                        {
                            driveControl.DriveLogicCommand = 0;
                            this.DisableTuning();

                            testStartBtn.Enabled = true;
                            abortTestBtn.Enabled = false;

                            testState = TestState.TEST_NOT_BEGUN;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Raised when drive control is lost; polling stops and the tuning bit is cleared before
        /// the error box is shown.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            this.DisableDriveControl();
            this.DisableTuning();

            MessageBox.Show(My.Resources.PF700S2_PmMotorOffsetTestPage2.ControlErrorMessage, My.Resources.PF700S2_PmMotorOffsetTestPage2.ControlErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Tuning is enabled before the command is set to 2; if reading parameter 153 fails,
        /// EnableTuning returns without writing, yet the command and state are still set.
        /// </summary>
        private void testStartBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStartBtn.Enabled = false;
            abortTestBtn.Enabled = true;

            completedLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.TestinProcess;
            completedPicture.Visible = false;

            this.EnableTuning();

            driveControl.DriveLogicCommand = 2;
            testState = TestState.TEST_EXECUTING;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Abort stops polling, clears the tuning bit and then restarts polling, so feedback keeps
        /// updating after the abort.
        /// </summary>
        private void abortTestBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStartBtn.Enabled = true;
            abortTestBtn.Enabled = false;

            completedLabel.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.TestAborted;
            completedPicture.Visible = false;

            this.DisableDriveControl();
            this.DisableTuning();
            this.EnableDriveControl();

            Cursor.Current = Cursors.Default;
        }

        #region Drive Control routines
        /// <summary>
        /// Hands the device's reference and feedback info to driveControl before starting it, then
        /// starts polling with DeviceAccessObj and the value 5.
        /// </summary>
        private void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo refFbkInfo;
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out refFbkInfo);
            driveControl.SetReferenceAndFeedbackInfo(refFbkInfo);
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Sets the command to 1 before stopping, and puts the not-communicating text in the status
        /// box.
        /// </summary>
        private void DisableDriveControl()
        {
            driveControl.DriveLogicCommand = 1;
            driveControl.StopDriveControl();
            statusTextBox.Text = My.Resources.PF700S2_PmMotorOffsetTestPage2.NotCommunicating;
        }

        /// <summary>
        /// Read-modify-write of parameter 153 that sets only bit 28 (0x10000000) and keeps every
        /// other bit; on a failed read nothing is written and the cursor is restored.
        /// </summary>
        private void EnableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;

            int enableTuningValue;
            if (DeviceAccessObj.GetParameterValue(0, 153, out enableTuningValue) != 0)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            int TNB_ENA = 0x10000000;
            enableTuningValue |= TNB_ENA;
            DeviceAccessObj.SetParameterValue(0, 153, enableTuningValue);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Mirror of EnableTuning that clears only bit 28 of parameter 153, e.g. 0x10000003 becomes
        /// 0x00000003.
        /// </summary>
        private void DisableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;

            int enableTuningValue;
            if (DeviceAccessObj.GetParameterValue(0, 153, out enableTuningValue) != 0)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            int TNB_ENA = 0x10000000;
            enableTuningValue &= ~TNB_ENA;
            DeviceAccessObj.SetParameterValue(0, 153, enableTuningValue);

            Cursor.Current = Cursors.Default;
        }
        #endregion


        /// <summary>
        /// On the initial page selection: Initialized parameters on the page.
        /// </summary>
        public void InitPage()
        {
            // In the designer no device parameters are read; wizardPageLoaded is set in both
            // cases.
            if (!DesignMode)
                InitializePageParameters();
            wizardPageLoaded = true;
        }
    }
}
