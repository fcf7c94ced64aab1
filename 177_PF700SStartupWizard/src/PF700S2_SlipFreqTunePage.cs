/*
 * Runs a slip-frequency tuning test on a connected drive from a wizard page, using a DriveControl
 * and a small state machine. OnPageShow decides whether the control panel is usable: the device
 * must be online and writable, and it must not be a product below revision 4002 with a
 * connected-port value of 0. When it is usable, the page clears faults and starts the control
 * thread. The start button sets bit 29 of parameter 153, writes command 2 and enters
 * TEST_EXECUTING. The status handler, fed by the control thread, then polls parameter 150 and the
 * logic status to move the test to faulted or complete and back to not begun. Abort, a
 * lost-control error and leaving the page with the thread running each clear the tuning bit, and
 * abort restarts the control thread afterwards.
 */
using System;
using System.Windows.Forms;

using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
    /// <summary>
    /// Summary description for PF700S2_SlipFreqTunePage.
    /// </summary>
    public class PF700S2_SlipFreqTunePage : RADrvWizardControls.WizardPage
    {
        internal System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.RichTextBox InstructionText;
        private System.Windows.Forms.Button testStartBtn;
        internal System.Windows.Forms.TextBox statusTextBox;
        internal System.Windows.Forms.TextBox feedbackTextBox;
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected System.Windows.Forms.Label completedLabel;
        protected System.Windows.Forms.Label PageDescriptionLabel; 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Counts status messages so the handler can spread its slower checks out; it is reset to 0
        /// once it passes 10.
        /// </summary>
        private int count = 0;
        private System.Windows.Forms.Button abortTestBtn;
        protected System.Windows.Forms.RichTextBox DangerText;
        protected System.Windows.Forms.Label dangerImageLabel;
        internal System.Windows.Forms.Label infoLabel;

        /// <summary>
        /// Test progress. The status handler changes it only once every eleven status messages, so
        /// each step takes at least one such cycle.
        /// </summary>
        enum TestState
        {
            TEST_NOT_BEGUN = 0,
            TEST_EXECUTING = 1,
            TEST_FAULTED = 2,
            TEST_COMPLETE = 3,
        }

        /// <summary>
        /// Defaults to TEST_NOT_BEGUN. The start button sets TEST_EXECUTING, and only the status
        /// handler moves it on from there.
        /// </summary>
        TestState testState;

        public PF700S2_SlipFreqTunePage()
        {
            InitializeComponent();
        }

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

		 private void InitializeComponent()
		 {
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_SlipFreqTunePage));
             this.controlPanel = new System.Windows.Forms.Panel();
             this.abortTestBtn = new System.Windows.Forms.Button();
             this.InstructionText = new System.Windows.Forms.RichTextBox();
             this.testStartBtn = new System.Windows.Forms.Button();
             this.statusTextBox = new System.Windows.Forms.TextBox();
             this.feedbackTextBox = new System.Windows.Forms.TextBox();
             this.driveControl = new RADrvWizardControls.DriveControl();
             this.completedPicture = new System.Windows.Forms.PictureBox();
             this.completedLabel = new System.Windows.Forms.Label();
             this.PageDescriptionLabel = new System.Windows.Forms.Label();
             this.DangerText = new System.Windows.Forms.RichTextBox();
             this.dangerImageLabel = new System.Windows.Forms.Label();
             this.infoLabel = new System.Windows.Forms.Label();
             this.controlPanel.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
             this.SuspendLayout();
             // 
             // controlPanel
             // 
             this.controlPanel.AccessibleDescription = null;
             this.controlPanel.AccessibleName = null;
             resources.ApplyResources(this.controlPanel, "controlPanel");
             this.controlPanel.BackgroundImage = null;
             this.controlPanel.Controls.Add(this.abortTestBtn);
             this.controlPanel.Controls.Add(this.InstructionText);
             this.controlPanel.Controls.Add(this.testStartBtn);
             this.controlPanel.Controls.Add(this.statusTextBox);
             this.controlPanel.Controls.Add(this.feedbackTextBox);
             this.controlPanel.Controls.Add(this.driveControl);
             this.controlPanel.Controls.Add(this.completedPicture);
             this.controlPanel.Controls.Add(this.completedLabel);
             this.controlPanel.Font = null;
             this.controlPanel.Name = "controlPanel";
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
             this.driveControl.DriveLogicCommand = ((short)(0));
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
             // PageDescriptionLabel
             // 
             this.PageDescriptionLabel.AccessibleDescription = null;
             this.PageDescriptionLabel.AccessibleName = null;
             resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
             this.PageDescriptionLabel.Name = "PageDescriptionLabel";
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
             // PF700S2_SlipFreqTunePage
             // 
             this.AccessibleDescription = null;
             this.AccessibleName = null;
             resources.ApplyResources(this, "$this");
             this.BackgroundImage = null;
             this.Controls.Add(this.infoLabel);
             this.Controls.Add(this.dangerImageLabel);
             this.Controls.Add(this.controlPanel);
             this.Controls.Add(this.PageDescriptionLabel);
             this.Controls.Add(this.DangerText);
             this.Font = null;
             this.Name = "PF700S2_SlipFreqTunePage";
             this.controlPanel.ResumeLayout(false);
             this.controlPanel.PerformLayout();
             ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
             this.ResumeLayout(false);

		 }

        /// <summary>
        /// Runs on every page show. It resets the instructions and then checks in a fixed order
        /// whether the test can run: offline takes precedence over read-only, which takes
        /// precedence over the product-revision check.
        /// </summary>
        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshPageParameters();

            this.InstructionText.Rtf = Properties.PF700S2_SlipFreqTunePage2.BeginTest;

            int enc;
            DeviceAccessObj.GetConnectedPortValue(out enc);

            // DriveLogix is not available for ProductRev values less than 4.002

            int ProductRev;
            int ProductCode;
            String DesignationString;
            DeviceAccessObj.GetProductRev(0, out ProductCode, out ProductRev, out DesignationString);
            // Packs code and revision into one number for a single comparison. For example, code 4
            // with revision 1 gives 4001, which is below 4002 and disables the panel when the port
            // value is 0.
            ProductRev = (ProductCode * 1000) + ProductRev;

            bool isOnline;
            DeviceAccessObj.IsDeviceOnline(out isOnline);             


            if( !isOnline )
            {
                this.controlPanel.Enabled = false;
                infoLabel.Text = Properties.PF700S2_SlipFreqTunePage2.Offline;
                infoLabel.Visible = true;
            }
            else if (DeviceAccessObj.ReadOnlyMode)
            {
                //If read only, grey-out page and display label that says so
                this.controlPanel.Enabled = false;
                infoLabel.Text = Properties.PF700S2_SlipFreqTunePage2.ReadOnlyMode;
                infoLabel.Visible = true;
            }
            else if( (enc == 0) && (ProductRev < 4002))
            {
                this.controlPanel.Enabled = false;
                infoLabel.Text = Properties.PF700S2_SlipFreqTunePage2.OldDriveLogix;
                infoLabel.Visible = true;
            }
            else
            {
                this.controlPanel.Enabled = true;
                infoLabel.Visible = false;

                // Only this branch clears the fault and starts drive control; the disabled
                // branches do neither.
                DeviceAccessObj.ClearDeviceFaultOrEvent( 0 );

                EnableDriveControl();
            }

            Cursor.Current = Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Stops control and clears the tuning bit only when the control thread is running;
            // otherwise no command is sent.
            if( driveControl.ControlThreadIsRunning )
            {
                DisableDriveControl();
                DisableTuning();
            }
            Cursor.Current = Cursors.Default;

            Dirty = false;
        }

        /// <summary>
        /// Raised for each feedback message from the control thread. The feedback text updates
        /// every time, the status text only on the fifth message of each cycle, and the test state
        /// machine only when count passes 10.
        /// </summary>
        private void driveControl_ReceivedStatusMessage(object sender,StatusFeedbackEventArgs e)
        {
            this.feedbackTextBox.Text = e.DriveFeedbackText;

            count++;

            if (count ==5)
            {
                string retText;

                // When the status read returns nonzero, the page shows the not-communicating text
                // instead of the logic status.
                if (DeviceAccessObj.GetDeviceStatusText(0, out retText) != 0)
                {
                    this.statusTextBox.Text = Properties.PF700S2_SlipFreqTunePage2.NotCommunicating;
                    return;
                }
                
                this.statusTextBox.Text = e.DriveLogicStatusText.Trim();
            }
            else if (count > 10)				// Check the Drivelogic product status, and props
            {				// the slower, less vital checks up to here
                // Count is reset before the read. If reading parameter 150 fails, this cycle's
                // state check is skipped and the next one comes eleven messages later.
                count =0;				
                int logicStatus;
                if (DeviceAccessObj.GetParameterValue(0, 150, out logicStatus) != 0)
                    return;
                
                switch(testState)
                {
                    case TestState.TEST_NOT_BEGUN:
                        break;
                    case TestState.TEST_EXECUTING:
                        // Bit 7 of the logic status is checked before parameter 150, so when both
                        // conditions hold the test is marked failed, not complete.
                        if( (driveControl.DriveLogicStatus & 0x80) != 0 )
                        {
                            completedPicture.Visible = false;
                            completedLabel.Text = Properties.PF700S2_SlipFreqTunePage2.TestFailed;
                            this.InstructionText.Rtf = Properties.PF700S2_SlipFreqTunePage2.TestFailedInstruction;
                            testState = TestState.TEST_FAULTED;
                        }
                        else if(logicStatus == 6)	// 6 = Tuning Completed with success
                        {
                            driveControl.DriveLogicCommand = 1;
                            completedPicture.Visible = true;
                            completedLabel.Text = Properties.PF700S2_SlipFreqTunePage2.TestComplete;
                            testState = TestState.TEST_COMPLETE;
                        }
                        break;
                    // A fault is cleaned up on the following cycle, not at once: command 0 is
                    // written, the tuning bit is cleared and the start button is re-enabled.
                    case TestState.TEST_FAULTED:
                        driveControl.DriveLogicCommand = 0;
                        DisableTuning();
                        testStartBtn.Enabled = true;
                        abortTestBtn.Enabled = false;
                        testState = TestState.TEST_NOT_BEGUN;
                        break;
                    case TestState.TEST_COMPLETE:
                        // After a success the page waits for parameter 150 to read 0 before it
                        // releases the tuning bit and allows another run.
                        if (logicStatus == 0)
                        {
                            driveControl.DriveLogicCommand = 0;
                            DisableTuning();
                            testStartBtn.Enabled = true;
                            abortTestBtn.Enabled = false;
                            testState = TestState.TEST_NOT_BEGUN;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// On lost control, stops the control thread and clears the tuning bit before the blocking
        /// message box, so the thread is already stopped while the box is open.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            this.DisableDriveControl();
            this.DisableTuning();
            //Display error message to user
            MessageBox.Show(Properties.PF700S2_SlipFreqTunePage2.ControlErrorMessage,
                Properties.PF700S2_SlipFreqTunePage2.ControlErrorTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// The tuning bit in parameter 153 is set before command 2 is written. testState is set
        /// last, so the status handler starts checking for a fault or completion on its next cycle.
        /// </summary>
        private void testStartBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStartBtn.Enabled = false;
            this.abortTestBtn.Enabled = true;
            this.completedLabel.Text = Properties.PF700S2_SlipFreqTunePage2.TestinProcess;
            completedPicture.Visible = false;
            this.EnableTuning();
            this.driveControl.DriveLogicCommand = 2;
            testState = TestState.TEST_EXECUTING;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes command 1, then stops and restarts drive control with the tuning bit cleared in
        /// between, so live feedback keeps running after the abort.
        /// </summary>
        private void abortTestBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.testStartBtn.Enabled = true;
            this.abortTestBtn.Enabled = false;
            this.completedLabel.Text = Properties.PF700S2_SlipFreqTunePage2.TestAborted;
            completedPicture.Visible = false;
            this.driveControl.DriveLogicCommand = 1;
            this.DisableDriveControl();
            this.DisableTuning();
            this.EnableDriveControl();
            Cursor.Current = Cursors.Default;
        }

        //Turn drive control and live feeback from drive on and off
        void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo rInfo;
            this.DeviceAccessObj.GetReferenceOrFeedBackInfo(out rInfo);

            this.driveControl.SetReferenceAndFeedbackInfo(rInfo);
                
            driveControl.StartDriveControl(DeviceAccessObj, 5);		
        }

        /// <summary>
        /// Command 1 is written before the thread is stopped, while the control can still send it.
        /// </summary>
        void DisableDriveControl()
        {
            driveControl.DriveLogicCommand = 1;
            driveControl.StopDriveControl();
            this.statusTextBox.Text = Properties.PF700S2_SlipFreqTunePage2.NotCommunicating;
        }

        /// <summary>
        /// Read-modify-write of parameter 153 that sets only bit 29 (0x20000000) and keeps every
        /// other bit. If the read returns nonzero, nothing is written.
        /// </summary>
        void EnableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            int tempInt;
            if (this.DeviceAccessObj.GetParameterValue(0, 153, out tempInt) != 0)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            int prodCfgSet = 0x20000000;

            tempInt |= prodCfgSet;
            DeviceAccessObj.SetParameterValue(0, 153, tempInt);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Counterpart of EnableTuning that clears only bit 29 of parameter 153; for example,
        /// 0x20000005 becomes 0x00000005. A failed read leaves the parameter as it is.
        /// </summary>
        void DisableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            int tempInt;
            if (this.DeviceAccessObj.GetParameterValue(0, 153, out tempInt) != 0)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            int clearMask = 0x20000000;

            tempInt &= ~clearMask;
            DeviceAccessObj.SetParameterValue(0, 153, tempInt);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Parameter setup is skipped in the designer, but the page is marked as loaded in either
        /// case.
        /// </summary>
        public void InitPage()
        {
            if (!DesignMode)
            {
                InitializePageParameters();
            }

            wizardPageLoaded = true;
        }
    }
}
