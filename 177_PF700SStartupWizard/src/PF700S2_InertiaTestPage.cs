/*
 * Drives an interactive test on the connected drive from a wizard page, after first checking the
 * device is online, writable and, when connected on port 0, of a high enough revision. Showing the
 * page starts the DriveControl polling loop, and each status message it raises feeds a
 * counter-paced handler that reads parameter 150 and steps the TestState machine. Start sets bit
 * 30 of parameter 0x99 and sends logic command 2; completion, fault handling, abort and a
 * lost-control error clear that bit again. Leaving the page stops polling only if the control
 * thread is running, and clears Dirty.
 */
namespace PF700S_StartupWizard
{
    using ZenmeTro;
    using RADrvWizardControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PF700S2_InertiaTestPage : WizardPage
    {
        /// <summary>
        /// Holds every test control, so OnPageShow can enable or disable them all at once through
        /// this panel.
        /// </summary>
        internal System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.RichTextBox InstructionText;
        private System.Windows.Forms.Button abortTestBtn;
        private System.Windows.Forms.Button testStartBtn;
        internal System.Windows.Forms.TextBox statusTextBox;
        internal System.Windows.Forms.TextBox feedbackTextBox;
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected System.Windows.Forms.Label completedLabel;
        protected System.Windows.Forms.Label PageDescriptionLabel;
        /// <summary>
        /// Designer container; Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button configureButton;
        /// <summary>
        /// Counts status messages between the status-text refresh at 5 and the state-machine pass
        /// after 10.
        /// </summary>
        private int count;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Bound to parameter 90 on port 0; RefreshPageParameters in OnPageShow loads it.
        /// </summary>
        protected RADrvWizardControls.ParameterTextBox speedRegBandwidthParameterTextBox;
        protected System.Windows.Forms.RichTextBox DangerText;
        protected System.Windows.Forms.Label dangerImageLabel;
        internal System.Windows.Forms.Label infoLabel;
        /// <summary>
        /// Starts at TEST_NOT_BEGUN; the start button sets it, and the status handler moves it on.
        /// </summary>
        private TestState testState;

        public PF700S2_InertiaTestPage()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from the resource file and wires the three button and two DriveControl
        /// event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_InertiaTestPage));
            this.controlPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.speedRegBandwidthParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.configureButton = new System.Windows.Forms.Button();
            this.InstructionText = new System.Windows.Forms.RichTextBox();
            this.abortTestBtn = new System.Windows.Forms.Button();
            this.testStartBtn = new System.Windows.Forms.Button();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.feedbackTextBox = new System.Windows.Forms.TextBox();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.completedLabel = new System.Windows.Forms.Label();
            this.DangerText = new System.Windows.Forms.RichTextBox();
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.dangerImageLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            base.SuspendLayout();
            this.controlPanel.AccessibleDescription = null;
            this.controlPanel.AccessibleName = null;
            resources.ApplyResources(this.controlPanel, "controlPanel");
            this.controlPanel.BackgroundImage = null;
            this.controlPanel.Controls.Add(this.label2);
            this.controlPanel.Controls.Add(this.label1);
            this.controlPanel.Controls.Add(this.speedRegBandwidthParameterTextBox);
            this.controlPanel.Controls.Add(this.configureButton);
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
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.speedRegBandwidthParameterTextBox.AccessibleDescription = null;
            this.speedRegBandwidthParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.speedRegBandwidthParameterTextBox, "speedRegBandwidthParameterTextBox");
            this.speedRegBandwidthParameterTextBox.BackgroundImage = null;
            this.speedRegBandwidthParameterTextBox.Font = null;
            this.speedRegBandwidthParameterTextBox.KeepFocusWhenInvalid = false;
            this.speedRegBandwidthParameterTextBox.Name = "speedRegBandwidthParameterTextBox";
            this.speedRegBandwidthParameterTextBox.OverrideParameterBounds = false;
            this.speedRegBandwidthParameterTextBox.ParameterNumber = 90;
            this.speedRegBandwidthParameterTextBox.PortNumber = 0;
            this.speedRegBandwidthParameterTextBox.UserEngMaxValue = "0";
            this.speedRegBandwidthParameterTextBox.UserEngMinValue = "0";
            this.speedRegBandwidthParameterTextBox.UserInternalMaxValue = 0;
            this.speedRegBandwidthParameterTextBox.UserInternalMinValue = 0;
            this.configureButton.AccessibleDescription = null;
            this.configureButton.AccessibleName = null;
            resources.ApplyResources(this.configureButton, "configureButton");
            this.configureButton.BackgroundImage = null;
            this.configureButton.Font = null;
            this.configureButton.Name = "configureButton";
            this.configureButton.Click += new System.EventHandler(this.configureButton_Click);
            this.InstructionText.AccessibleDescription = null;
            this.InstructionText.AccessibleName = null;
            resources.ApplyResources(this.InstructionText, "InstructionText");
            this.InstructionText.BackColor = System.Drawing.SystemColors.Control;
            this.InstructionText.BackgroundImage = null;
            this.InstructionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InstructionText.Font = null;
            this.InstructionText.Name = "InstructionText";
            this.InstructionText.ReadOnly = true;
            this.abortTestBtn.AccessibleDescription = null;
            this.abortTestBtn.AccessibleName = null;
            resources.ApplyResources(this.abortTestBtn, "abortTestBtn");
            this.abortTestBtn.BackgroundImage = null;
            this.abortTestBtn.Font = null;
            this.abortTestBtn.Name = "abortTestBtn";
            this.abortTestBtn.Click += new System.EventHandler(this.abortTestBtn_Click);
            this.testStartBtn.AccessibleDescription = null;
            this.testStartBtn.AccessibleName = null;
            resources.ApplyResources(this.testStartBtn, "testStartBtn");
            this.testStartBtn.BackgroundImage = null;
            this.testStartBtn.Font = null;
            this.testStartBtn.Name = "testStartBtn";
            this.testStartBtn.TabStop = false;
            this.testStartBtn.Click += new System.EventHandler(this.testStartBtn_Click);
            this.statusTextBox.AccessibleDescription = null;
            this.statusTextBox.AccessibleName = null;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.BackgroundImage = null;
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statusTextBox.Font = null;
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.TabStop = false;
            this.feedbackTextBox.AccessibleDescription = null;
            this.feedbackTextBox.AccessibleName = null;
            resources.ApplyResources(this.feedbackTextBox, "feedbackTextBox");
            this.feedbackTextBox.BackgroundImage = null;
            this.feedbackTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.feedbackTextBox.Font = null;
            this.feedbackTextBox.Name = "feedbackTextBox";
            this.feedbackTextBox.ReadOnly = true;
            this.feedbackTextBox.TabStop = false;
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
            this.completedPicture.AccessibleDescription = null;
            this.completedPicture.AccessibleName = null;
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.BackgroundImage = null;
            this.completedPicture.Font = null;
            this.completedPicture.ImageLocation = null;
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            this.completedLabel.AccessibleDescription = null;
            this.completedLabel.AccessibleName = null;
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Font = null;
            this.completedLabel.Name = "completedLabel";
            this.DangerText.AccessibleDescription = null;
            this.DangerText.AccessibleName = null;
            resources.ApplyResources(this.DangerText, "DangerText");
            this.DangerText.BackColor = System.Drawing.SystemColors.Control;
            this.DangerText.BackgroundImage = null;
            this.DangerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DangerText.Font = null;
            this.DangerText.Name = "DangerText";
            this.DangerText.ReadOnly = true;
            this.PageDescriptionLabel.AccessibleDescription = null;
            this.PageDescriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            this.dangerImageLabel.AccessibleDescription = null;
            this.dangerImageLabel.AccessibleName = null;
            resources.ApplyResources(this.dangerImageLabel, "dangerImageLabel");
            this.dangerImageLabel.Font = null;
            this.dangerImageLabel.Name = "dangerImageLabel";
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            base.AccessibleDescription = null;
            base.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            base.Controls.Add(this.infoLabel);
            base.Controls.Add(this.dangerImageLabel);
            base.Controls.Add(this.controlPanel);
            base.Controls.Add(this.DangerText);
            base.Controls.Add(this.PageDescriptionLabel);
            this.Font = null;
            base.Name = "PF700S2_InertiaTestPage";
            this.controlPanel.ResumeLayout(false);
            this.controlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();

            base.ResumeLayout(false);
        }

        /// <summary>
        /// The checks run in order, so an offline device shows the Offline text even if it is also
        /// read-only or old.
        /// </summary>
        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshPageParameters();
            this.InstructionText.Rtf = My.Resources.PF700S2_InertiaTestPage2.BeginTest;

            int connectedPort;
            // A port of 0 is required for the revision check below to apply.
            base.DeviceAccessObj.GetConnectedPortValue(out connectedPort);
            int hwRev;
            int fwRev;
            string fwRevExtension;
            base.DeviceAccessObj.GetProductRev(0, out hwRev, out fwRev, out fwRevExtension);
            // Folds both revisions into one number: hwRev 4 and fwRev 1 give 4001, below 0x0fa2
            // (4002), so the panel is disabled.
            fwRev = ((hwRev * 1000) + fwRev);
            bool connected;
            base.DeviceAccessObj.IsDeviceOnline(out connected);
            if (!connected)
            {
                this.controlPanel.Enabled = false;
                this.infoLabel.Text = My.Resources.PF700S2_InertiaTestPage2.Offline;
                this.infoLabel.Visible = true;
            }
            else if (base.DeviceAccessObj.ReadOnlyMode)
            {
                this.controlPanel.Enabled = false;
                this.infoLabel.Text = My.Resources.PF700S2_InertiaTestPage2.ReadOnlyMode;
                this.infoLabel.Visible = true;
            }
            else if ((connectedPort == 0) && (fwRev < 0x0fa2))
            {
                this.controlPanel.Enabled = false;
                this.infoLabel.Text = My.Resources.PF700S2_InertiaTestPage2.OldDriveLogix;
                this.infoLabel.Visible = true;
            }
            else
            {
                this.controlPanel.Enabled = true;
                this.infoLabel.Visible = false;
                // Clears any fault or event on port 0 before polling starts.
                base.DeviceAccessObj.ClearDeviceFaultOrEvent(0);
                this.EnableDriveControl();
            }
            Cursor.Current = Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Stops polling and turns tuning off only while the control thread runs, so leaving an
            // idle or disabled page sends nothing.
            if (this.driveControl.ControlThreadIsRunning)
            {
                this.DisableDriveControl();
                this.DisableTuning();
            }

            Cursor.Current = Cursors.Default;
            base.Dirty = false;
        }

        /// <summary>
        /// Runs once per DriveControl status message. Messages 1 to 4 only update the feedback
        /// text. The 5th also refreshes the status line. The 11th resets the counter and runs one
        /// state-machine pass, so that pass happens every 11 messages.
        /// </summary>
        private void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            this.feedbackTextBox.Text = e.DriveFeedbackText;
            this.count++;

            if (this.count == 5)
            {
                string statusText;
                // A nonzero return from GetDeviceStatusText is taken as lost communication.
                if (base.DeviceAccessObj.GetDeviceStatusText(0, out statusText) != 0)
                {
                    this.statusTextBox.Text = My.Resources.PF700S2_InertiaTestPage2.NotCommunicating;
                }
                else
                {
                    this.statusTextBox.Text = e.DriveLogicStatusText.Trim();
                }
            }
            else if (this.count > 10)
            {
                this.count = 0;
                int actualTuningStatus;
                // The whole state machine is skipped when parameter 150 cannot be read, and the
                // state is left unchanged.
                if (base.DeviceAccessObj.GetParameterValue(0, 150, out actualTuningStatus) == 0)
                {
                    switch (this.testState)
                    {
                        case TestState.TEST_NOT_BEGUN:
                            break;

                        case TestState.TEST_EXECUTING:
                            // While executing, bit 0x80 of the logic status wins over a tuning
                            // status of 6 read in the same pass.
                            if ((this.driveControl.DriveLogicStatus & 0x80) != 0)
                            {
                                this.completedPicture.Visible = false;
                                this.completedLabel.Text = My.Resources.PF700S2_InertiaTestPage2.TestFailed;
                                this.InstructionText.Rtf = My.Resources.PF700S2_InertiaTestPage2.TestFailedInstruction;
                                this.testState = TestState.TEST_FAULTED;
                                break;
                            }
                            // A tuning status of 6 marks success. Command 1 is sent, and the next
                            // step waits for the status to return to 0.
                            if (actualTuningStatus == 6)
                            {
                                this.driveControl.DriveLogicCommand = 1;
                                this.completedPicture.Visible = true;
                                this.completedLabel.Text = My.Resources.PF700S2_InertiaTestPage2.TestComplete;
                                this.testState = TestState.TEST_COMPLETE;
                            }
                            break;

                        // A fault is cleaned up one pass (11 messages) after it is detected, so
                        // the failure text stays visible meanwhile.
                        case TestState.TEST_FAULTED:
                            this.driveControl.DriveLogicCommand = 0;
                            this.DisableTuning();
                            this.testStartBtn.Enabled = true;
                            this.configureButton.Enabled = true;
                            this.abortTestBtn.Enabled = false;
                            this.testState = TestState.TEST_NOT_BEGUN;
                            break;

                        case TestState.TEST_COMPLETE:
                            // The buttons return only once parameter 150 reads 0; any other value
                            // keeps the page waiting in TEST_COMPLETE.
                            if (actualTuningStatus == 0)
                            {
                                this.driveControl.DriveLogicCommand = 0;
                                this.DisableTuning();
                                this.testStartBtn.Enabled = true;
                                this.configureButton.Enabled = true;
                                this.abortTestBtn.Enabled = false;
                                this.testState = TestState.TEST_NOT_BEGUN;
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// On lost control, polling stops and tuning is turned off before the modal error box
        /// appears.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
        {
            this.DisableDriveControl();
            this.DisableTuning();

            MessageBox.Show(My.Resources.PF700S2_InertiaTestPage2.ControlErrorMessage, My.Resources.PF700S2_InertiaTestPage2.ControlErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Tuning is enabled before command 2 is sent, so the drive sees the bit set when the test
        /// begins.
        /// </summary>
        private void testStartBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.testStartBtn.Enabled = false;
            this.configureButton.Enabled = false;
            this.abortTestBtn.Enabled = true;
            this.completedLabel.Text = My.Resources.PF700S2_InertiaTestPage2.TestinProcess;
            this.completedPicture.Visible = false;
            this.EnableTuning();
            this.driveControl.DriveLogicCommand = 2; // Begin tuning test
            this.testState = TestState.TEST_EXECUTING;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sends command 1, stops polling, turns tuning off, restarts polling, then opens the
        /// configuration dialog modally with the abort instruction.
        /// </summary>
        private void abortTestBtn_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.testStartBtn.Enabled = true;
            this.configureButton.Enabled = true;
            this.abortTestBtn.Enabled = false;
            this.completedLabel.Text = My.Resources.PF700S2_InertiaTestPage2.TestAborted;
            this.completedPicture.Visible = false;
            this.driveControl.DriveLogicCommand = 1;
            this.DisableDriveControl();
            this.DisableTuning();
            this.EnableDriveControl();
            Cursor.Current = Cursors.Default;

            PF700S2_TestConfigForm configForm = new PF700S2_TestConfigForm();
            configForm.Wizard = base.Wizard;
            configForm.Text = My.Resources.PF700S2_InertiaTestPage2.AutotuneConfig;
            configForm.InstructionText = My.Resources.PF700S2_InertiaTestPage2.AbortInstruction;
            configForm.Param1Label = My.Resources.PF700S2_InertiaTestPage2.SpeedRef;
            configForm.Param1Number = 74;
            configForm.Param2Label = My.Resources.PF700S2_InertiaTestPage2.TorqueRef;
            configForm.Param2Number = 129;
            configForm.ShowDialog();
        }

        /// <summary>
        /// Opens the same dialog as abort, showing parameters 74 and 129 on the configure
        /// instruction.
        /// </summary>
        private void configureButton_Click(object sender, System.EventArgs e)
        {
            PF700S2_TestConfigForm configForm = new PF700S2_TestConfigForm();
            configForm.Wizard = base.Wizard;
            configForm.Text = My.Resources.PF700S2_InertiaTestPage2.AutotuneConfig;
            configForm.InstructionText = My.Resources.PF700S2_InertiaTestPage2.ConfigInstruction;
            configForm.Param1Label = My.Resources.PF700S2_InertiaTestPage2.SpeedRef;
            configForm.Param1Number = 74;
            configForm.Param2Label = My.Resources.PF700S2_InertiaTestPage2.TorqueRef;
            configForm.Param2Number = 129;
            configForm.ShowDialog();
        }

        /// <summary>
        /// Reference and feedback info must be set on the control before StartDriveControl begins
        /// polling.
        /// </summary>
        private void EnableDriveControl()
        {
            StructReferenceOrFeedBackInfo refFdbkInfo;
            base.DeviceAccessObj.GetReferenceOrFeedBackInfo(out refFdbkInfo);
            this.driveControl.SetReferenceAndFeedbackInfo(refFdbkInfo);
            this.driveControl.StartDriveControl(base.DeviceAccessObj, 5);
        }

        /// <summary>
        /// Sends command 1 before stopping the control thread, then marks the status line as not
        /// communicating.
        /// </summary>
        private void DisableDriveControl()
        {
            this.driveControl.DriveLogicCommand = 1;
            this.driveControl.StopDriveControl();
            this.statusTextBox.Text = My.Resources.PF700S2_InertiaTestPage2.NotCommunicating;
        }

        /// <summary>
        /// Sets bit 30 of parameter 0x99 and keeps the other bits, so 0x00000005 is written back as
        /// 0x40000005. If the read returns nonzero, nothing is written.
        /// </summary>
        private void EnableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            int tuningCommand;
            if (base.DeviceAccessObj.GetParameterValue(0, 0x99, out tuningCommand) != 0)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                int tuningEnable = 0x40000000;
                tuningCommand |= tuningEnable;
                base.DeviceAccessObj.SetParameterValue(0, 0x99, tuningCommand);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Mirror of EnableTuning: clears only bit 30, so 0x40000005 becomes 0x00000005. A failed
        /// read skips the write.
        /// </summary>
        private void DisableTuning()
        {
            Cursor.Current = Cursors.WaitCursor;
            int tuningCommand;
            if (base.DeviceAccessObj.GetParameterValue(0, 0x99, out tuningCommand) != 0)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                int tuningEnable = 0x40000000;
                tuningCommand &= ~tuningEnable;
                base.DeviceAccessObj.SetParameterValue(0, 0x99, tuningCommand);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads parameters only at run time, but marks the page loaded in both cases.
        /// </summary>
        public void InitPage()
        {
            if (!DesignMode)
            {
                InitializePageParameters();
            }
            //All initalization complete
            wizardPageLoaded = true;
        }

        /// <summary>
        /// Flow: NOT_BEGUN goes to EXECUTING on start. EXECUTING goes to FAULTED on status bit
        /// 0x80, or to COMPLETE when parameter 150 is 6. FAULTED returns to NOT_BEGUN on the next
        /// pass. COMPLETE returns to NOT_BEGUN when parameter 150 reads 0.
        /// </summary>
        private enum TestState
        {
            TEST_NOT_BEGUN = 0,
            TEST_EXECUTING = 1,
            TEST_FAULTED = 2,
            TEST_COMPLETE = 3,
        }
    }
}
