/*
 * Runs a motor autotune on the drive from a wizard page and shows the measured motor values.
 * Showing the page starts drive control, subscribes to its status messages, writes 0 to port 10
 * parameter 910 and starts a 3-second timer that refreshes the command direction; hiding the page
 * undoes these steps in reverse. The Start button writes the chosen tune type to parameter 910 and
 * sets m_tuneStep to 1. After that, each status message runs one pass of ProcessTestStep, a state
 * machine that waits for the drive to go active, issues Start, waits for parameter 910 to change,
 * judges the result, stops the drive and returns to idle. FinishTest re-reads three result
 * parameters into labels and re-enables the controls; it runs on load, on Stop and at the end of a
 * tune.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    public class PF755HPC_MotorID : WizardPageHPC
    {
        // Operation enums
        private enum Tune_Type
        {
            /// <summary>
            /// These values are written to and read back from port 10 parameter 910. Ready (0)
            /// cancels a tune, and ProcessTestStep treats a readback of 1, which has no member
            /// here, as a failed tune.
            /// </summary>
            Ready = 0,
            Static = 2,
            Rotate = 3
        }

        /// <summary>
        /// Holds the selected tune type. Step 3 compares it with the parameter 910 readback to
        /// detect that the tune has moved on.
        /// </summary>
        private Tune_Type m_tuneType;
        /// <summary>
        /// 0 means idle, so status messages are ignored; 1 to 6 are the steps handled in
        /// ProcessTestStep.
        /// </summary>
        private int m_tuneStep;
        /// <summary>
        /// Counts status messages within a step, not time. Steps 1 and 5 give up after more than
        /// 200 messages, and step 3 after more than 1000.
        /// </summary>
        private int m_counter;
        /// <summary>
        /// Set in step 4 and shown by step 6 only when it is not empty.
        /// </summary>
        private string m_tuneResult;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so OnTimedEvent may update controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer m_monitorCommandDirTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Designer constructor
        /// </summary>
        public PF755HPC_MotorID()
        {
            InitializeComponent();

            // hide this wizard page when offline
            this.VisibleOffline = false;
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="t"></param>
        public PF755HPC_MotorID(TreeWizardFormHPC t)
            : base(t)
        {
            InitializeComponent();

            // hide this wizard page when offline
            this.VisibleOffline = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the mapping used by ButtonStart_Click and the combo handler, index 1 means
            // Rotate. Setting it here raises SelectedIndexChanged, which writes to the drive only
            // once WizardHPC.FormLoaded is true.
            ComboAutotuneType.SelectedIndex = 1; // rotate
            // The Tick handler is attached once per load, not per show, so showing the page again
            // and again does not stack duplicate handlers.
            m_monitorCommandDirTimer.Tick += new System.EventHandler(OnTimedEvent);
            m_monitorCommandDirTimer.Interval = 3000; // 3 seconds

            // when loaded, display defaults only
            FinishTest();
        }

        /// <summary>
        /// Start the timer thread.
        /// </summary>
        public override void OnPageShow()
        {
            // Attach to the control thread and start it.
            WizardHPC.ShowMovementWarning();
            // Attached on every show and detached in OnPageUnshow. Removing it with a new delegate
            // instance works because delegates compare equal by target and method.
            driveControl.ReceivedStatusMessage += new StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);
            m_tuneType = Tune_Type.Ready;
            // Writing 0 (Ready) clears any tune mode left on the drive before control starts.
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (int)0);
            driveControl.StartDriveControl(DeviceAccessObj, 5);
            int speedUnits;
            StructReferenceOrFeedBackInfo ri;
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out ri);
            driveControl.SetReferenceAndFeedbackInfo(ri);
            // Port 0 parameter 46: a value of 1 selects the RPM label text, and any other value
            // selects Hz.
            DeviceAccessObj.GetParameterValue(new ParameterID(0, 46, ParameterType.RealParameter), out speedUnits);
            SpeedUnitsLabel.Text = speedUnits == 1 ? PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.RPMText : PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.HZText;
            // Called once before the timer starts so the label is correct at once rather than
            // after the first 3-second tick.
            UpdateCommandDirection();
            m_monitorCommandDirTimer.Start();
            base.OnPageShow();
        }

        /// <summary>
        /// Stop the timer thread.
        /// </summary>
        public override void OnPageUnshow()
        {
            // Stops the timer first so no direction refresh runs after drive control has stopped.
            m_monitorCommandDirTimer.Stop();
            driveControl.ReceivedStatusMessage -= new StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);
            driveControl.StopDriveControl();
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (int)0);
            WizardHPC.HideMovementWarning();
            base.OnPageUnshow();
        }

        private void OnTimedEvent(System.Object source, EventArgs e)
        {
            UpdateCommandDirection();
        }

        private void UpdateCommandDirection()
        {
            // A set DRIVE_STS_REV_LOGIC bit shows the forward text and hides the warning icon; a
            // clear bit shows the reverse text and the icon. ButtonStart_Click uses the same bit
            // test to decide whether to warn.
            if ((driveControl.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_REV_LOGIC) == DriveLogicStatus.DRIVE_STS_REV_LOGIC)
            {
                CommandDirectionValue.Text = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.ForwardText;
                CommDirWarning.Visible = false;
            }
            else
            {
                CommandDirectionValue.Text = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.ReverseText;
                CommDirWarning.Visible = true;
            }
        }

        /// <summary>
        /// Is the timer thread running yet?
        /// </summary>
        /// <returns>True if the timer thread is running. False otherwise.</returns>
        public override bool IsControlling()
        {
            return driveControl.ControlThreadIsRunning;
        }

        /// <summary>
        /// Loads the appropriately localized help RTF when Help is pressed
        /// </summary>
        /// <returns>Returns RTF-formatted string</returns>
        public override String HelpInfo()
        {
            return PF755HPC_StartupWizard.Properties.Resources.MotorTestsRTF;
        }

        /// <summary>
        /// This method Starts the autotune functions after doing a bunch of safety checks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonStart_Click(object sender, EventArgs e)
        {
            int tuneStatus;

            // If the commanded direction is not forward, warn the
            // user and give the opportunity to cancel.


            if ((driveControl.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_REV_LOGIC) != DriveLogicStatus.DRIVE_STS_REV_LOGIC)
            {
                // Shown only when the bit is clear; any dialog result other than OK abandons the
                // start before any drive parameter is written.
                MotorIDWarning MIDW = new MotorIDWarning();
                if (MIDW.ShowDialog() != DialogResult.OK)
                    return;
                
                MIDW.Dispose();
            }

            TestRunning = true;
            
            // Cleared so that step 6 can only show a result produced by this run.
            m_tuneResult = string.Empty;
            // Arms the state machine. The rest of the sequence runs in ProcessTestStep as status
            // messages arrive.
            m_tuneStep = 1;
            // Index 0 selects Static and any other index selects Rotate; this value is then
            // written to parameter 910.
            m_tuneType = (ComboAutotuneType.SelectedIndex == 0) ? Tune_Type.Static : Tune_Type.Rotate;
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (int)m_tuneType);

            Cursor.Current = Cursors.WaitCursor;
            // Polls parameter 910 every 500 ms and blocks the UI thread meanwhile. It stops early
            // once the readback is Rotate or Static, otherwise after 10 reads (about 5 s). The
            // code then continues whether or not the drive accepted the mode.
            int counter = 0;
            do
            {
                Thread.Sleep(500);
                DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out tuneStatus);
                counter++;

            } while ((tuneStatus != (int)Tune_Type.Rotate) && 
                     (tuneStatus != (int)Tune_Type.Static) &&
                     (counter < 10));
            Cursor.Current = Cursors.Default;

            // These stay disabled until FinishTest re-enables them, at the end of a tune or on
            // Stop.
            ButtonStart.Enabled = false;
            ClearFaultsButton.Enabled = false;
            AutotuneTypeLabel.Enabled = false;
            ComboAutotuneType.Enabled = false;
            ParameterUnitsTorque.Enabled = false;

        }

        /// <summary>
        /// This method cancels any active autotune function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonStop_Click(object sender, EventArgs e)
        {
            // cancel any tune that is running
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);
            // Resetting m_tuneType keeps it consistent with the 0 just written to parameter 910.
            m_tuneType = Tune_Type.Ready;

            // make sure the drive is inactive
            driveControl.DriveLogicCommand = DriveLogicCommand.DRIVE_CMD_STOP;
            // Stop is sent before Inactive, the same order step 4 uses when a tune ends.
            driveControl.DriveLogicCommand = DriveLogicCommand.DRIVE_CMD_INACTIVE;

            // return the step sequence to idle so later status messages do nothing
            m_tuneStep = 0;
            // Setting m_tuneStep and m_counter to 0 means later status messages do nothing and the
            // next run starts counting from zero.
            m_counter = 0;
            FinishTest();

        }

        /// <summary>
        /// Handles each status message from the drive control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DriveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            // Update GUIs
            StatusValueLabel.Text = e.DriveLogicStatusText.Trim();
            LabelSpeedValue.Text = e.DriveFeedbackText;

            // Each message advances the sequence by at most one step, so the message rate sets how
            // long the counter limits last.
            ProcessTestStep(e);
        }

        /// <summary>
        /// Reads port 10 parameters 512, 515 and 518 as engineering-value strings into the stator,
        /// leakage and flux-current labels, then re-enables the controls ButtonStart_Click disabled
        /// and clears TestRunning.
        /// </summary>
        public void FinishTest()
        {
            // update the main values
            String imsr;
            DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(10, 512, ParameterType.RealParameter), out imsr);
            String imlsr;
            DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(10, 515, ParameterType.RealParameter), out imlsr);
            String dpc;
            DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(10, 518, ParameterType.RealParameter), out dpc);

            IMStatorValueLabel.Text = imsr;
            IMLeakageValueLabel.Text = imlsr;
            FluxCurrentValueLabel.Text = dpc;

            ButtonStart.Enabled = true;
            ClearFaultsButton.Enabled = true;
            AutotuneTypeLabel.Enabled = true;
            ComboAutotuneType.Enabled = true;
            ParameterUnitsTorque.Enabled = true;
            TestRunning = false;
        }

        /// <summary>
        /// Advances the autotune sequence by one step.
        /// </summary>
        /// <param name="e"></param>
        private void ProcessTestStep(StatusFeedbackEventArgs e)
        {
            // variables
            int tuneStatus = 0;

            // Idle: nothing happens until ButtonStart_Click sets the step to 1.
            if (m_tuneStep == 0) // do nothing
            {
                return;
            }
            else if (m_tuneStep == 1) // wait for autotune mode to start
            {
                // Moves on once the DRIVE_STS_CMD_INACTIVE bit is clear. If the bit is still set
                // after more than 200 messages, the sequence returns to idle.
                if ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_CMD_INACTIVE) == 0)
                {
                    m_tuneStep = 2;
                }
                else if (m_counter > 200)
                {
                    m_tuneStep = 0;
                    m_tuneType = Tune_Type.Ready;
                    m_counter = 0;
                }
                m_counter++;

            }
            else if (m_tuneStep == 2) // issue the start command
            {
                // The counter is reset so step 3 has its full limit. Start is sent once, because
                // the step changes to 3 at the same time.
                m_counter = 0;
                m_tuneStep = 3;
                driveControl.DriveLogicCommand = DriveLogicCommand.DRIVE_CMD_START;
            }
            else if (m_tuneStep == 3) // wait for Tune_Type to change
            {
                tuneStatus = (int)m_tuneType;
                DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out tuneStatus);
                // Stays in step 3 while the readback still equals the tune type, the counter is at
                // most 1000 and there is no drive fault. For example, with Rotate (3) still read
                // back after 1001 messages, step 4 runs and, with no fault, reports a timeout.
                if ((tuneStatus == (int)m_tuneType) && (m_counter <= 1000) && ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_DRV_FAULT) != DriveLogicStatus.DRIVE_STS_DRV_FAULT))
                {
                    m_counter++;
                }
                else
                {
                    m_tuneStep = 4;
                }
            }
            else if (m_tuneStep == 4) // check for tune completion
            {
                tuneStatus = (int)m_tuneType;
                DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out tuneStatus);
                // Results: a readback of 0 with no fault is success, and 1 is failure, with any
                // fault cleared first. Any other value gives the fault text if faulted, otherwise
                // the timeout text. A readback of 0 while faulted also takes that last branch.
                if ((tuneStatus == 0) && ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_DRV_FAULT) != DriveLogicStatus.DRIVE_STS_DRV_FAULT))
                {
                    m_tuneResult = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.TuneSuccessText;
                }
                else if (tuneStatus == 1)
                {
                    if ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_DRV_FAULT) == DriveLogicStatus.DRIVE_STS_DRV_FAULT)
                    {
                        // autotune returned error, clear any fault checked out of the drive if it is a fault
                        // This will allow the drive into the next state which includes alarms.
                       DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                    }
                    m_tuneResult = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.TuneFailText;
                }
                else
                {
                    if ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_DRV_FAULT) == DriveLogicStatus.DRIVE_STS_DRV_FAULT)
                    {
                        // fault
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        m_tuneResult = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.TuneFailFaultText;
                    }
                    else
                    {
                        m_tuneResult = PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.TuneFailTimeoutText;
                    }
                }
                // The counter is reset so step 5 has its full limit of 200 messages.
                m_tuneStep = 5;
                m_counter = 0;

                // This should clear an alarm bit but not a fault
                driveControl.DriveLogicCommand = DriveLogicCommand.DRIVE_CMD_STOP;
                // Stop and Inactive are each sent once here; step 5 then watches
                // DRIVE_STS_CMD_INACTIVE.
                driveControl.DriveLogicCommand = DriveLogicCommand.DRIVE_CMD_INACTIVE;
            }
            else if (m_tuneStep == 5) // clear fault with Inactive and wait for fault to clear
            {
                // Same test and 200-message limit as step 1. When the bit is clear, step 6 runs on
                // the next message.
                if ((e.DriveLogicStatus & DriveLogicStatus.DRIVE_STS_CMD_INACTIVE) == 0)
                {
                    m_tuneStep = 6;
                }
                else if (m_counter > 200)
                {
                    m_tuneStep = 0;
                    m_tuneType = Tune_Type.Ready;
                    m_counter = 0;
                }
                m_counter++;

            }
            else if (m_tuneStep == 6) // finish and display message
            {
                // FinishTest runs before the message box so the labels already show the new
                // measured values when the result appears.
                FinishTest();
                m_tuneStep = 0;
                m_tuneType = Tune_Type.Ready;
                m_counter = 0;

                // After step 4 the result is never empty, so this only guards against reaching
                // step 6 without a result.
                if (m_tuneResult != string.Empty)
                {
                    RtlAwareMessageBox.Show(this, m_tuneResult, PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.TuneResultHeader,
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0);
                }
            }
        }

        /// <summary>
        /// This method sets the autotune mode to match the combo box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboAutotuneType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same index mapping as ButtonStart_Click. The drive is written only after
            // WizardHPC.FormLoaded, so the index set in OnLoad does not reach the drive.
            m_tuneType = (ComboAutotuneType.SelectedIndex == 0) ? Tune_Type.Static : Tune_Type.Rotate;
            if (WizardHPC.FormLoaded)
                DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (int)m_tuneType);
        }

        /// <summary>
        /// This method sends a clear fault command to the drive.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearFaultsButton_Click(object sender, EventArgs e)
        {
            // Writes the raw command value 0x08 rather than a named DriveLogicCommand member.
            driveControl.DriveLogicCommand = 0x08;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ButtonStart;
        private System.Windows.Forms.Label LabelSpeedValue;
        private System.Windows.Forms.Label LabelSpeed;
        private System.Windows.Forms.Label StatusValueLabel;
        /// <summary>
        /// Raises the status messages and exposes DriveLogicStatus and DriveLogicCommand, which the
        /// handlers and ProcessTestStep read and write.
        /// </summary>
        private RADrvWizardControls.DriveControl driveControl;
        private RADrvWizardControls.ParameterDescUnits ParameterUnitsTorque;
        private RADrvWizardControls.ParameterTextBox ParameterATTorque;
        private System.Windows.Forms.Label LabelMotorMeasurements;
        private System.Windows.Forms.ComboBox ComboAutotuneType;
        private System.Windows.Forms.Label LabelHeader;
        private System.Windows.Forms.Label SpeedUnitsLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label AutotuneTypeLabel;
        private System.Windows.Forms.Label TestSettingsLabel;
        private System.Windows.Forms.Label PerformTestLabel;
        private System.Windows.Forms.Label MotorIDDescriptionLabel;
        private System.Windows.Forms.Label LineMeasurements;
        private System.Windows.Forms.Label LinePerform;
        private System.Windows.Forms.Label LineMotorTest;
        private System.Windows.Forms.Button ButtonStop;
        private System.Windows.Forms.Label IMStatorLabel;
        private System.Windows.Forms.Label IMLeakageLabel;
        private System.Windows.Forms.Label FluxCurrentLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label OhmsLabel;
        private System.Windows.Forms.Label mHLabel;
        private System.Windows.Forms.Label AmpsLabel;
        private System.Windows.Forms.Label IMStatorValueLabel;
        private System.Windows.Forms.Label IMLeakageValueLabel;
        private System.Windows.Forms.Label FluxCurrentValueLabel;
        private System.Windows.Forms.Button ClearFaultsButton;
        private System.Windows.Forms.Label CommandDirectionLabel;
        private System.Windows.Forms.Label CommandDirectionValue;
        private System.Windows.Forms.ToolTip CommDirToolTip;
        private System.Windows.Forms.PictureBox CommDirWarning;

        /// <summary>
        /// Builds the page layout from resources and binds ParameterUnitsTorque and
        /// ParameterATTorque to port 10 parameter 913. The code reads combo item index 0 as Static
        /// and index 1 as Rotate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_MotorID));
            this.AutotuneTypeLabel = new System.Windows.Forms.Label();
            this.ComboAutotuneType = new System.Windows.Forms.ComboBox();
            this.ParameterUnitsTorque = new RADrvWizardControls.ParameterDescUnits();
            this.ParameterATTorque = new RADrvWizardControls.ParameterTextBox();
            this.LabelMotorMeasurements = new System.Windows.Forms.Label();
            this.SpeedUnitsLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.LabelSpeedValue = new System.Windows.Forms.Label();
            this.LabelSpeed = new System.Windows.Forms.Label();
            this.StatusValueLabel = new System.Windows.Forms.Label();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.MotorIDDescriptionLabel = new System.Windows.Forms.Label();
            this.PerformTestLabel = new System.Windows.Forms.Label();
            this.TestSettingsLabel = new System.Windows.Forms.Label();
            this.LineMeasurements = new System.Windows.Forms.Label();
            this.LineMotorTest = new System.Windows.Forms.Label();
            this.LinePerform = new System.Windows.Forms.Label();
            this.ButtonStop = new System.Windows.Forms.Button();
            this.IMStatorLabel = new System.Windows.Forms.Label();
            this.IMLeakageLabel = new System.Windows.Forms.Label();
            this.FluxCurrentLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.OhmsLabel = new System.Windows.Forms.Label();
            this.mHLabel = new System.Windows.Forms.Label();
            this.AmpsLabel = new System.Windows.Forms.Label();
            this.IMStatorValueLabel = new System.Windows.Forms.Label();
            this.IMLeakageValueLabel = new System.Windows.Forms.Label();
            this.FluxCurrentValueLabel = new System.Windows.Forms.Label();
            this.ClearFaultsButton = new System.Windows.Forms.Button();
            this.CommandDirectionLabel = new System.Windows.Forms.Label();
            this.CommandDirectionValue = new System.Windows.Forms.Label();
            this.CommDirToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.CommDirWarning = new System.Windows.Forms.PictureBox();
            this.ParameterUnitsTorque.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommDirWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // AutotuneTypeLabel
            // 
            resources.ApplyResources(this.AutotuneTypeLabel, "AutotuneTypeLabel");
            this.AutotuneTypeLabel.Name = "AutotuneTypeLabel";
            // 
            // ComboAutotuneType
            // 
            this.ComboAutotuneType.BackColor = System.Drawing.SystemColors.Window;
            this.ComboAutotuneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboAutotuneType, "ComboAutotuneType");
            this.ComboAutotuneType.FormattingEnabled = true;
            this.ComboAutotuneType.Items.AddRange(new object[] {
            resources.GetString("ComboAutotuneType.Items"),
            resources.GetString("ComboAutotuneType.Items1")});
            this.ComboAutotuneType.Name = "ComboAutotuneType";
            this.ComboAutotuneType.SelectedIndexChanged += new System.EventHandler(this.ComboAutotuneType_SelectedIndexChanged);
            // 
            // ParameterUnitsTorque
            // 
            this.ParameterUnitsTorque.BackColor = System.Drawing.SystemColors.Window;
            this.ParameterUnitsTorque.Controls.Add(this.ParameterATTorque);
            resources.ApplyResources(this.ParameterUnitsTorque, "ParameterUnitsTorque");
            this.ParameterUnitsTorque.Name = "ParameterUnitsTorque";
            this.ParameterUnitsTorque.ParameterID = new ParameterID(10, 913, ParameterType.RealParameter);
            this.ParameterUnitsTorque.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ParameterATTorque
            // 
            resources.ApplyResources(this.ParameterATTorque, "ParameterATTorque");
            this.ParameterATTorque.KeepFocusWhenInvalid = false;
            this.ParameterATTorque.Name = "ParameterATTorque";
            this.ParameterATTorque.OverrideParameterBounds = false;
            this.ParameterATTorque.ParameterID = new ParameterID(10, 913, ParameterType.RealParameter);
            this.ParameterATTorque.ParameterNumber = 913;
            this.ParameterATTorque.PortNumber = 10;
            this.ParameterATTorque.UserEngMaxValue = "0";
            this.ParameterATTorque.UserEngMinValue = "0";
            this.ParameterATTorque.UserInternalMaxValue = 0;
            this.ParameterATTorque.UserInternalMinValue = 0;
            // 
            // LabelMotorMeasurements
            // 
            resources.ApplyResources(this.LabelMotorMeasurements, "LabelMotorMeasurements");
            this.LabelMotorMeasurements.Name = "LabelMotorMeasurements";
            // 
            // SpeedUnitsLabel
            // 
            resources.ApplyResources(this.SpeedUnitsLabel, "SpeedUnitsLabel");
            this.SpeedUnitsLabel.Name = "SpeedUnitsLabel";
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // LabelSpeedValue
            // 
            resources.ApplyResources(this.LabelSpeedValue, "LabelSpeedValue");
            this.LabelSpeedValue.Name = "LabelSpeedValue";
            // 
            // LabelSpeed
            // 
            resources.ApplyResources(this.LabelSpeed, "LabelSpeed");
            this.LabelSpeed.Name = "LabelSpeed";
            // 
            // StatusValueLabel
            // 
            resources.ApplyResources(this.StatusValueLabel, "StatusValueLabel");
            this.StatusValueLabel.Name = "StatusValueLabel";
            // 
            // ButtonStart
            // 
            this.ButtonStart.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButtonStart.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStart, "ButtonStart");
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.UseMnemonic = false;
            this.ButtonStart.UseVisualStyleBackColor = false;
            this.ButtonStart.Click += new System.EventHandler(this.ButtonStart_Click);
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // MotorIDDescriptionLabel
            // 
            resources.ApplyResources(this.MotorIDDescriptionLabel, "MotorIDDescriptionLabel");
            this.MotorIDDescriptionLabel.Name = "MotorIDDescriptionLabel";
            // 
            // PerformTestLabel
            // 
            resources.ApplyResources(this.PerformTestLabel, "PerformTestLabel");
            this.PerformTestLabel.Name = "PerformTestLabel";
            // 
            // TestSettingsLabel
            // 
            resources.ApplyResources(this.TestSettingsLabel, "TestSettingsLabel");
            this.TestSettingsLabel.Name = "TestSettingsLabel";
            // 
            // LineMeasurements
            // 
            resources.ApplyResources(this.LineMeasurements, "LineMeasurements");
            this.LineMeasurements.Cursor = System.Windows.Forms.Cursors.Default;
            this.LineMeasurements.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.LineMeasurements.Name = "LineMeasurements";
            // 
            // LineMotorTest
            // 
            resources.ApplyResources(this.LineMotorTest, "LineMotorTest");
            this.LineMotorTest.Cursor = System.Windows.Forms.Cursors.Default;
            this.LineMotorTest.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.LineMotorTest.Name = "LineMotorTest";
            // 
            // LinePerform
            // 
            resources.ApplyResources(this.LinePerform, "LinePerform");
            this.LinePerform.Cursor = System.Windows.Forms.Cursors.Default;
            this.LinePerform.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.LinePerform.Name = "LinePerform";
            // 
            // ButtonStop
            // 
            this.ButtonStop.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButtonStop.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStop, "ButtonStop");
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.UseMnemonic = false;
            this.ButtonStop.UseVisualStyleBackColor = false;
            this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // IMStatorLabel
            // 
            resources.ApplyResources(this.IMStatorLabel, "IMStatorLabel");
            this.IMStatorLabel.Name = "IMStatorLabel";
            // 
            // IMLeakageLabel
            // 
            resources.ApplyResources(this.IMLeakageLabel, "IMLeakageLabel");
            this.IMLeakageLabel.Name = "IMLeakageLabel";
            // 
            // FluxCurrentLabel
            // 
            resources.ApplyResources(this.FluxCurrentLabel, "FluxCurrentLabel");
            this.FluxCurrentLabel.Name = "FluxCurrentLabel";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // OhmsLabel
            // 
            resources.ApplyResources(this.OhmsLabel, "OhmsLabel");
            this.OhmsLabel.Name = "OhmsLabel";
            // 
            // mHLabel
            // 
            resources.ApplyResources(this.mHLabel, "mHLabel");
            this.mHLabel.Name = "mHLabel";
            // 
            // AmpsLabel
            // 
            resources.ApplyResources(this.AmpsLabel, "AmpsLabel");
            this.AmpsLabel.Name = "AmpsLabel";
            // 
            // IMStatorValueLabel
            // 
            resources.ApplyResources(this.IMStatorValueLabel, "IMStatorValueLabel");
            this.IMStatorValueLabel.Name = "IMStatorValueLabel";
            // 
            // IMLeakageValueLabel
            // 
            resources.ApplyResources(this.IMLeakageValueLabel, "IMLeakageValueLabel");
            this.IMLeakageValueLabel.Name = "IMLeakageValueLabel";
            // 
            // FluxCurrentValueLabel
            // 
            resources.ApplyResources(this.FluxCurrentValueLabel, "FluxCurrentValueLabel");
            this.FluxCurrentValueLabel.Name = "FluxCurrentValueLabel";
            // 
            // ClearFaultsButton
            // 
            this.ClearFaultsButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClearFaultsButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ClearFaultsButton, "ClearFaultsButton");
            this.ClearFaultsButton.Name = "ClearFaultsButton";
            this.ClearFaultsButton.UseMnemonic = false;
            this.ClearFaultsButton.UseVisualStyleBackColor = false;
            this.ClearFaultsButton.Click += new System.EventHandler(this.ClearFaultsButton_Click);
            // 
            // CommandDirectionLabel
            // 
            resources.ApplyResources(this.CommandDirectionLabel, "CommandDirectionLabel");
            this.CommandDirectionLabel.Name = "CommandDirectionLabel";
            // 
            // CommandDirectionValue
            // 
            resources.ApplyResources(this.CommandDirectionValue, "CommandDirectionValue");
            this.CommandDirectionValue.Name = "CommandDirectionValue";
            // 
            // CommDirWarning
            // 
            this.CommDirWarning.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.CommDirWarning, "CommDirWarning");
            this.CommDirWarning.Name = "CommDirWarning";
            this.CommDirWarning.TabStop = false;
            this.CommDirToolTip.SetToolTip(this.CommDirWarning, resources.GetString("CommDirWarning.ToolTip"));
            // 
            // PF755HPC_MotorID
            // 
            this.Controls.Add(this.CommDirWarning);
            this.Controls.Add(this.CommandDirectionLabel);
            this.Controls.Add(this.CommandDirectionValue);
            this.Controls.Add(this.ClearFaultsButton);
            this.Controls.Add(this.FluxCurrentValueLabel);
            this.Controls.Add(this.IMLeakageValueLabel);
            this.Controls.Add(this.IMStatorValueLabel);
            this.Controls.Add(this.AmpsLabel);
            this.Controls.Add(this.mHLabel);
            this.Controls.Add(this.OhmsLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.FluxCurrentLabel);
            this.Controls.Add(this.IMLeakageLabel);
            this.Controls.Add(this.IMStatorLabel);
            this.Controls.Add(this.ButtonStop);
            this.Controls.Add(this.LineMeasurements);
            this.Controls.Add(this.LineMotorTest);
            this.Controls.Add(this.LinePerform);
            this.Controls.Add(this.LabelMotorMeasurements);
            this.Controls.Add(this.TestSettingsLabel);
            this.Controls.Add(this.PerformTestLabel);
            this.Controls.Add(this.MotorIDDescriptionLabel);
            this.Controls.Add(this.AutotuneTypeLabel);
            this.Controls.Add(this.SpeedUnitsLabel);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ComboAutotuneType);
            this.Controls.Add(this.LabelSpeedValue);
            this.Controls.Add(this.ParameterUnitsTorque);
            this.Controls.Add(this.LabelSpeed);
            this.Controls.Add(this.StatusValueLabel);
            this.Controls.Add(this.ButtonStart);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.driveControl);
            this.Name = "PF755HPC_MotorID";
            resources.ApplyResources(this, "$this");
            this.ParameterUnitsTorque.ResumeLayout(false);
            this.ParameterUnitsTorque.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommDirWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
