using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    /// <summary>
    /// Tune motor dialog page.
    /// This dialog gives the user the chance to rely on motor nameplate and physical load
    /// inertia values for torque compensation or perform an autotune test to directly measure
    /// motor inertia and full system inertia.
    /// </summary>
    public partial class PF755HPC_TuneMotor : WizardPageHPC
    {
        /// <summary>
        /// These values are written directly to parameter 910. Ready (0) means no test, and 0 also
        /// stops a running test.
        /// </summary>
        private enum Tune_Type
        {
            // Defining the type of tune to be performed
            Ready = 0,
            InertiaMotor = 4,
            InertiaTotal = 5
        }

        /// <summary>
        /// Storage for feedback param value.
        /// </summary>
        ParameterID m_feedbackParam = new ParameterID(10, 1800, ParameterType.RealParameter);

        /// <summary>
        /// Saved speed reference A select value.
        /// </summary>
        int m_speedRefASelectValue;

        /// <summary>
        /// Storage for extended parameter values used for autotune
        /// </summary>
        ParameterID m_paramAuxVelFdbk = new ParameterID(10, 1834, ParameterType.RealParameter);

        /// <summary>
        /// For test initiate.
        /// </summary>
        private Tune_Type m_tuneType;

        /// <summary>
        /// For process test.
        /// </summary>
        private int m_tuneStep;

        /// <summary>
        /// For test timeout.
        /// </summary>
        private int m_counter;

        // For timing updates
        private const int m_UpdateMS = 1002;

        private IContainer components;
        private DriveControl driveControl;
        private Label LabelHeader;
        private Label PerformTestLabel;
        private Label AutotuneTypeLabel;
        private Label SpeedUnitsLabel;
        private Label AutotuneTestLabel;
        private Button ButtonStart;
        private Button ButtonStop;
        private Label StatusLabel;
        private Label LabelSpeedValue;
        private ComboBox ComboInertiaType;
        private ParameterTextBox ParameterATTorque;
        private ParameterDescUnits ParameterUnitsTorque;
        private Label LabelSpeed;
        private Label LabelStatus;
        private Label AutotuneSettingsLabel;
        private ParameterDescUnits TotalInertiaValue;
        private ParameterTextBox InertiaTextBox;
        private Label MeasurementsLabel;
        private Label LineMeasurements;
        private Label LineAutotune;
        private Label LinePerform;
        private ParameterDescUnits LoadRatioDescUnits;
        private ParameterTextBox LoadRatioTextBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="PF755HPC_TuneMotor"/> class.
        /// </summary>
        public PF755HPC_TuneMotor()
        {
            InitializeComponent();

            // The page needs a live drive connection, so it is not offered offline.
            VisibleOffline = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PF755HPC_TuneMotor"/> class.
        /// </summary>
        /// <param name="t">Treewizardform.</param>
        public PF755HPC_TuneMotor(TreeWizardFormHPC t)
            : base(t)
        {
            InitializeComponent();

            // Same rule as the default constructor: the page is not offered offline.
            VisibleOffline = false;
        }

        #region Event Handlers
        /// <summary>
        /// On load.
        /// </summary>
        /// <param name="e">event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Direct measure is the default test

            ComboInertiaType.SelectedIndex = 1;
        }

        /// <summary>
        /// On page show.
        /// </summary>
        public override void OnPageShow()
        {
            // The motor can move during this page, so the warning is shown before any drive
            // setting changes.
            WizardHPC.ShowMovementWarning();

            // Register status feedback event
            driveControl.ReceivedStatusMessage += new StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);

            // [BugFix:33416] In order to get accurate results from the 
            // autotune test, we have to make sure that the running 
            // drive gets its speed feedback from the internal resolver
            // [BugFix:34316] For next gen HPC we don't ave a resolver so the
            // change of feedback is actually from FB3

            // Change the feedback to internal resolver while we store off the current value
            DeviceAccessObj.GetParameterValue(m_feedbackParam, out m_speedRefASelectValue);
            // Only ports 1 to 6 and 13 change the feedback. Any other port leaves it as read, and
            // OnPageUnshow writes the saved value back either way.
            int portNumber;
            DeviceAccessObj.GetConnectedPortValue(out portNumber);
            if ((portNumber > 0) && (portNumber <= 6))
            {            
                // Ports 1 to 6 map to feedback values 214 to 219; for example, port 3 writes 216.
                DeviceAccessObj.SetParameterValue(m_feedbackParam, 213 + portNumber);              
            }
            else if (portNumber == 13)
            {
                DeviceAccessObj.SetParameterValue(m_feedbackParam, 211);    // Fedback3
            }

            // Initialize state and turn off drive control        
            m_tuneType = Tune_Type.Ready;
            // Writing 0 to parameter 910 before drive control starts means no test request is left
            // active from an earlier visit.
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);        
            driveControl.StartDriveControl(DeviceAccessObj, 5);

            // Grab the reference and feedback info from another page
            StructReferenceOrFeedBackInfo sRefOrFbInfo;
            // The reference and feedback info comes from data gathered elsewhere in the wizard and
            // is passed on to driveControl unchanged.
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out sRefOrFbInfo);

            // Pass that data to the drive control
            driveControl.SetReferenceAndFeedbackInfo(sRefOrFbInfo);

            // determine speed units to display
            int unitsMode;
            DeviceAccessObj.GetParameterValue(new ParameterID(0, 46, ParameterType.RealParameter), out unitsMode);
            // A units mode of 1 shows RPM; any other value shows Hz.
            SpeedUnitsLabel.Text = (unitsMode == 1 ? 
                PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.RPMText :
                PF755HPC_StartupWizard.Resources.PF755HPC_MotorTestsPage.HZText);

            // Make sure we call the base class handler
            base.OnPageShow();
        }

        /// <summary>
        /// On page un-show.
        /// </summary>
        public override void OnPageUnshow()
        {
            // Restore feedback
            DeviceAccessObj.SetParameterValue(m_feedbackParam, m_speedRefASelectValue);

            // Unregister status feedback event
            driveControl.ReceivedStatusMessage -= new StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);

            // The handler is removed before drive control stops, so no state step runs while the
            // page is being torn down.
            driveControl.StopDriveControl();

            // Stop test by setting PF755HPC_extended.ParameterATDescControl to 0
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);

            // Hide the wizard's movement warning
            WizardHPC.HideMovementWarning();

            // Make sure to call the base class handler
            base.OnPageUnshow();
        }

        /// <summary>
        /// If this dialog is actively controlling the drive.
        /// This is used to determine if the 'stop controlling' button needs to be shown.
        /// </summary>
        /// <returns>
        /// true if controlling, otherwise false.
        /// </returns>
        public override bool IsControlling()
        {
            // The wizard shows its stop-controlling option while the drive control thread runs.
            return driveControl.ControlThreadIsRunning;
        }

        /// <summary>
        /// This function return help file name for this page
        /// </summary>
        /// <returns>HTML file name</returns>
        public override string HelpInfo()
        {
            return PF755HPC_StartupWizard.Properties.Resources.TuneMotorRTF;
        }

        /// <summary>
        /// Start button was pressed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event args.</param>
        private void ButtonStart_Click(object sender, EventArgs e)
        {
            // Start the state machine.
            m_tuneStep = 1;

            // Set state to STARTING tune of motor. PF755HPC_extended.ParameterATDescControl = 4 motor
            // or 5 system.
            if (ComboInertiaType.SelectedIndex == 0)
            {
                m_tuneType = Tune_Type.InertiaMotor;
            }
            else if (ComboInertiaType.SelectedIndex == 1)
            {
                m_tuneType = Tune_Type.InertiaTotal;
            }

            // Parameter 910 takes the Tune_Type value (4 or 5). The state machine then drives the
            // sequence as status messages arrive.
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (int)m_tuneType);

            // Start stays disabled until step 6 finishes or Stop is pressed.
            ButtonStart.Enabled = false;         
        }

        /// <summary>
        /// Stop button was pressed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event args.</param>
        private void ButtonStop_Click(object sender, EventArgs e)
        {
            // Stop test by setting PF755HPC_extended.ParameterATDescControl to 0
            DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);

            // Set state to Ready
            m_tuneType = Tune_Type.Ready;
            m_tuneStep = 0;
            m_counter = 0;

            // Pulses command 9 and returns to 0, the same pattern the state machine uses for its
            // commands.
            driveControl.DriveLogicCommand = 9;

            driveControl.DriveLogicCommand = 0;

            // Get new Parameter values from drive.
            string strInertia;
            // Reads the results even after a manual stop, so whatever values the drive holds at
            // that point are shown.
            DeviceAccessObj.GetParameterEngineerValueString(InertiaTextBox.ParameterID, out strInertia);
            string strLoadRatio;
            DeviceAccessObj.GetParameterEngineerValueString(LoadRatioTextBox.ParameterID, out strLoadRatio);

            InertiaTextBox.Text = strInertia;
            LoadRatioTextBox.Text = strLoadRatio;

            ButtonStart.Enabled = true;
        }

        /// <summary>
        /// Drive control sent a new status message.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">Event args also containing the status info.</param>
        protected void DriveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
        {
            // Feedback to display
            LabelStatus.Text = e.DriveLogicStatusText.Trim();
            LabelSpeedValue.Text = e.DriveFeedbackText;

            // State machine
            ProcessTestStep(e);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Runs one step of the autotune state machine per status message from driveControl.
        /// m_counter counts messages, not milliseconds, so each timeout depends on how often status
        /// arrives. Steps run 1 to 6 and then return to 0 (idle).
        /// </summary>
        private void ProcessTestStep(StatusFeedbackEventArgs e)
        {
            int tempValue = 0;

            // Idle: status messages still update the labels but drive no steps.
            if (m_tuneStep == 0)
            {
                // 0 = STEP 0 No test, do nothing
                return;
            }

            if (m_tuneStep == 1)
            {
                // 1 = STEP_1 Wait for the drive to be ready after turning on drive control.
                if ((e.DriveLogicStatus & 2) == 0)
                {
                    // Status bit 2 clear lets the sequence proceed. If it stays set for more than
                    // 200 messages, the sequence drops back to idle.
                    m_tuneStep = 2;
                }
                else if (m_counter > 200)
                {
                    // Gives up the sequence and resets to Ready, so a later status message does
                    // nothing.
                    m_tuneStep = 0;
                    m_tuneType = Tune_Type.Ready;
                    m_counter = 0;
                }

                m_counter++;
                return;
            }
            else if (m_tuneStep == 2)
            {
                // 2 = STEP_2 Drive is ready, issue velocity enable command.
                m_counter = 0;
                // Moves to step 3 before the enable command is sent, so the next message starts
                // watching the test.
                m_tuneStep = 3;
                driveControl.DriveLogicCommand = 2;
                return;
            }
            else if (m_tuneStep == 3)
            {
                // 3 = STEP_3 Velocity mode enabled, start test and wait for it to finish.
                tempValue = (int)m_tuneType;

                DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out tempValue);

                // Stays in step 3 while parameter 910 still holds the requested tune type, the
                // count is at most 1000 and status bit 128 is clear. A change of 910 by the drive,
                // a timeout or bit 128 all move on to step 4. No return follows, so step 4 runs on
                // the next message.
                if (tempValue == (int)m_tuneType && m_counter <= 1000 && (e.DriveLogicStatus & 128) != 128)
                {
                    m_counter++;
                    return;
                }
                else
                {
                    m_tuneStep = 4;
                }
            }
            else if (m_tuneStep == 4)
            {
                // 4 = STEP_4 Test complete (or fault), turn motor control off.
                tempValue = (int)m_tuneType;

                DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out tempValue);

                if (tempValue != 0 || (e.DriveLogicStatus & 128) == 128)
                {
                    // This is a work-around for a drive firmware bug in EFW v3.0.x
                    // The desired behavior is that when the load ratio/torque
                    // descriptor fault is raised, the tune is still to complete,
                    // thus the load ratio can be seen on the next Drive Params
                    // screen view following the tune. Instead, unless the first
                    // NoProgress fault is cleared here (with next two else-ifs),
                    // the tune itself aborts prematurely and you'll see a high
                    // torque descriptor number (9999.99) instead of a reasonable
                    // Load Ratio (e.g. 22.75).
                    if (tempValue == 1)
                    {
                        if ((e.DriveLogicStatus & 128) == 128)
                        {
                            DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        }
                    }
                    else if ((e.DriveLogicStatus & 128) == 128)
                    {
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                    }
                }

                m_tuneStep = 5;

                // The counter is reset so step 5 gets its own full message budget.
                m_counter = 0;

                // Writes the command and puts it straight back to 0, so it acts as a pulse rather
                // than a held command.
                driveControl.DriveLogicCommand = 1;
                driveControl.DriveLogicCommand = 0;
            }
            else if (m_tuneStep == 5)
            {
                // 5 = STEP_5 Wait for the drive to no longer be ready.
                if ((e.DriveLogicStatus & 2) == 0)
                {
                    m_tuneStep = 6;
                }
                else if (m_counter > m_UpdateMS / 5)
                {
                    // Reached after more than 200 messages. 1002 / 5 is 200 in integer division,
                    // so this is the same limit as step 1.
                    m_tuneStep = 0;
                    m_tuneType = Tune_Type.Ready;
                    m_counter = 0;
                }

                m_counter++;
                return;
            }
            else if (m_tuneStep == 6)
            {
                // 6 = STEP_6 Drive not ready, update labels and enable start
                // test button.
                m_tuneStep = 0;
                // Back to Ready, so a stray status message cannot restart the test.
                m_tuneType = Tune_Type.Ready;
                m_counter = 0;
                // Re-enables Start only at the end of a completed sequence.
                ButtonStart.Enabled = true;

                // Get new Parameter values from drive.
                string strInertia;
                // Results are read only after the drive has reported not ready, so the displayed
                // inertia and load ratio are from the finished test.
                DeviceAccessObj.GetParameterEngineerValueString(InertiaTextBox.ParameterID, out strInertia);
                string strLoadRatio;
                DeviceAccessObj.GetParameterEngineerValueString(LoadRatioTextBox.ParameterID, out strLoadRatio);

                InertiaTextBox.Text = strInertia;
                LoadRatioTextBox.Text = strLoadRatio;
            }
        }

        #endregion

        /// <summary>
        /// Keeps m_tuneType in step with the combo. Index 0 is the motor-only test and index 1 is
        /// the full-system test, which OnLoad selects by default.
        /// </summary>
        private void ComboInertiaType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboInertiaType.SelectedIndex == 0)
            {
                m_tuneType = Tune_Type.InertiaMotor;
            }
            else if (ComboInertiaType.SelectedIndex == 1)
            {
                m_tuneType = Tune_Type.InertiaTotal;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF755HPC_TuneMotor));
            this.LineMeasurements = new Label();
            this.LineAutotune = new Label();
            this.LinePerform = new Label();
            this.MeasurementsLabel = new Label();
            this.AutotuneSettingsLabel = new Label();
            this.PerformTestLabel = new Label();
            this.AutotuneTestLabel = new Label();
            this.ButtonStop = new Button();
            this.AutotuneTypeLabel = new Label();
            this.SpeedUnitsLabel = new Label();
            this.StatusLabel = new Label();
            this.ComboInertiaType = new ComboBox();
            this.LabelHeader = new Label();
            this.ButtonStart = new Button();
            this.LabelSpeedValue = new Label();
            this.LabelSpeed = new Label();
            this.LabelStatus = new Label();
            this.TotalInertiaValue = new ParameterDescUnits();
            this.InertiaTextBox = new ParameterTextBox();
            this.driveControl = new DriveControl();
            this.ParameterATTorque = new ParameterTextBox();
            this.ParameterUnitsTorque = new ParameterDescUnits();
            this.LoadRatioDescUnits = new ParameterDescUnits();
            this.LoadRatioTextBox = new ParameterTextBox();
            this.TotalInertiaValue.SuspendLayout();
            this.ParameterUnitsTorque.SuspendLayout();
            this.LoadRatioDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // LineMeasurements
            // 
            resources.ApplyResources(this.LineMeasurements, "LineMeasurements");
            this.LineMeasurements.Cursor = Cursors.Default;
            this.LineMeasurements.ForeColor = SystemColors.ActiveBorder;
            this.LineMeasurements.Name = "LineMeasurements";
            // 
            // LineAutotune
            // 
            resources.ApplyResources(this.LineAutotune, "LineAutotune");
            this.LineAutotune.Cursor = Cursors.Default;
            this.LineAutotune.ForeColor = SystemColors.ActiveBorder;
            this.LineAutotune.Name = "LineAutotune";
            // 
            // LinePerform
            // 
            resources.ApplyResources(this.LinePerform, "LinePerform");
            this.LinePerform.Cursor = Cursors.Default;
            this.LinePerform.ForeColor = SystemColors.ActiveBorder;
            this.LinePerform.Name = "LinePerform";
            // 
            // MeasurementsLabel
            // 
            resources.ApplyResources(this.MeasurementsLabel, "MeasurementsLabel");
            this.MeasurementsLabel.Name = "MeasurementsLabel";
            // 
            // AutotuneSettingsLabel
            // 
            resources.ApplyResources(this.AutotuneSettingsLabel, "AutotuneSettingsLabel");
            this.AutotuneSettingsLabel.Name = "AutotuneSettingsLabel";
            // 
            // PerformTestLabel
            // 
            resources.ApplyResources(this.PerformTestLabel, "PerformTestLabel");
            this.PerformTestLabel.Name = "PerformTestLabel";
            // 
            // AutotuneTestLabel
            // 
            resources.ApplyResources(this.AutotuneTestLabel, "AutotuneTestLabel");
            this.AutotuneTestLabel.Name = "AutotuneTestLabel";
            // 
            // ButtonStop
            // 
            this.ButtonStop.BackColor = SystemColors.ControlLight;
            this.ButtonStop.FlatAppearance.MouseDownBackColor = SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStop, "ButtonStop");
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.UseMnemonic = false;
            this.ButtonStop.UseVisualStyleBackColor = false;
            this.ButtonStop.Click += new EventHandler(this.ButtonStop_Click);
            // 
            // AutotuneTypeLabel
            // 
            resources.ApplyResources(this.AutotuneTypeLabel, "AutotuneTypeLabel");
            this.AutotuneTypeLabel.Name = "AutotuneTypeLabel";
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
            // ComboInertiaType
            // 
            this.ComboInertiaType.BackColor = SystemColors.Window;
            this.ComboInertiaType.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboInertiaType, "ComboInertiaType");
            this.ComboInertiaType.FormattingEnabled = true;
            this.ComboInertiaType.Items.AddRange(new object[] {
                resources.GetString("ComboInertiaType.Items"),
                resources.GetString("ComboInertiaType.Items1")});
            this.ComboInertiaType.Name = "ComboInertiaType";
            this.ComboInertiaType.SelectedIndexChanged += new EventHandler(this.ComboInertiaType_SelectedIndexChanged);
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = Color.FromArgb(0, 51, 153);
            this.LabelHeader.Name = "LabelHeader";
            // 
            // ButtonStart
            // 
            this.ButtonStart.BackColor = SystemColors.ControlLight;
            this.ButtonStart.FlatAppearance.MouseDownBackColor = SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStart, "ButtonStart");
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.UseMnemonic = false;
            this.ButtonStart.UseVisualStyleBackColor = false;
            this.ButtonStart.Click += new EventHandler(this.ButtonStart_Click);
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
            // LabelStatus
            // 
            resources.ApplyResources(this.LabelStatus, "LabelStatus");
            this.LabelStatus.Name = "LabelStatus";
            // 
            // TotalInertiaValue
            // 
            this.TotalInertiaValue.BackColor = SystemColors.Window;
            this.TotalInertiaValue.Controls.Add(this.InertiaTextBox);
            resources.ApplyResources(this.TotalInertiaValue, "TotalInertiaValue");
            this.TotalInertiaValue.Name = "TotalInertiaValue";
            this.TotalInertiaValue.ParameterID = new ParameterID(10, 900, ParameterType.RealParameter);
            this.TotalInertiaValue.UnitsFont = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // InertiaTextBox
            // 
            resources.ApplyResources(this.InertiaTextBox, "InertiaTextBox");
            this.InertiaTextBox.BackColor = SystemColors.Window;
            this.InertiaTextBox.BorderStyle = BorderStyle.None;
            this.InertiaTextBox.KeepFocusWhenInvalid = false;
            this.InertiaTextBox.Name = "InertiaTextBox";
            this.InertiaTextBox.OverrideParameterBounds = false;
            this.InertiaTextBox.ParameterID = new ParameterID(10, 900, ParameterType.RealParameter);
            this.InertiaTextBox.ParameterNumber = 900;
            this.InertiaTextBox.PortNumber = 10;
            this.InertiaTextBox.ReadOnly = true;
            this.InertiaTextBox.UserEngMaxValue = "0";
            this.InertiaTextBox.UserEngMinValue = "0";
            this.InertiaTextBox.UserInternalMaxValue = 0;
            this.InertiaTextBox.UserInternalMinValue = 0;
            // 
            // driveControl
            // 
            this.driveControl.BackColor = SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // ParameterATTorque
            // 
            resources.ApplyResources(this.ParameterATTorque, "ParameterATTorque");
            this.ParameterATTorque.BackColor = SystemColors.Window;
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
            // ParameterUnitsTorque
            // 
            this.ParameterUnitsTorque.BackColor = SystemColors.Window;
            this.ParameterUnitsTorque.Controls.Add(this.ParameterATTorque);
            resources.ApplyResources(this.ParameterUnitsTorque, "ParameterUnitsTorque");
            this.ParameterUnitsTorque.Name = "ParameterUnitsTorque";
            this.ParameterUnitsTorque.ParameterID = new ParameterID(10, 913, ParameterType.RealParameter);
            this.ParameterUnitsTorque.UnitsFont = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // LoadRatioDescUnits
            // 
            this.LoadRatioDescUnits.BackColor = SystemColors.Window;
            this.LoadRatioDescUnits.Controls.Add(this.LoadRatioTextBox);
            resources.ApplyResources(this.LoadRatioDescUnits, "LoadRatioDescUnits");
            this.LoadRatioDescUnits.Name = "LoadRatioDescUnits";
            this.LoadRatioDescUnits.ParameterID = new ParameterID(10, 901, ParameterType.RealParameter);
            this.LoadRatioDescUnits.UnitsFont = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // LoadRatioTextBox
            // 
            resources.ApplyResources(this.LoadRatioTextBox, "LoadRatioTextBox");
            this.LoadRatioTextBox.BackColor = SystemColors.Window;
            this.LoadRatioTextBox.BorderStyle = BorderStyle.None;
            this.LoadRatioTextBox.KeepFocusWhenInvalid = false;
            this.LoadRatioTextBox.Name = "LoadRatioTextBox";
            this.LoadRatioTextBox.OverrideParameterBounds = false;
            this.LoadRatioTextBox.ParameterID = new ParameterID(10, 901, ParameterType.RealParameter);
            this.LoadRatioTextBox.ParameterNumber = 901;
            this.LoadRatioTextBox.PortNumber = 10;
            this.LoadRatioTextBox.ReadOnly = true;
            this.LoadRatioTextBox.UserEngMaxValue = "0";
            this.LoadRatioTextBox.UserEngMinValue = "0";
            this.LoadRatioTextBox.UserInternalMaxValue = 0;
            this.LoadRatioTextBox.UserInternalMinValue = 0;
            // 
            // PF755HPC_TuneMotor
            // 
            this.Controls.Add(this.LoadRatioDescUnits);
            this.Controls.Add(this.ButtonStop);
            this.Controls.Add(this.LineMeasurements);
            this.Controls.Add(this.LineAutotune);
            this.Controls.Add(this.LinePerform);
            this.Controls.Add(this.TotalInertiaValue);
            this.Controls.Add(this.MeasurementsLabel);
            this.Controls.Add(this.AutotuneSettingsLabel);
            this.Controls.Add(this.PerformTestLabel);
            this.Controls.Add(this.AutotuneTestLabel);
            this.Controls.Add(this.AutotuneTypeLabel);
            this.Controls.Add(this.SpeedUnitsLabel);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ComboInertiaType);
            this.Controls.Add(this.ParameterUnitsTorque);
            this.Controls.Add(this.LabelSpeedValue);
            this.Controls.Add(this.LabelSpeed);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.LabelStatus);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.ButtonStart);
            this.Name = "PF755HPC_TuneMotor";
            resources.ApplyResources(this, "$this");
            this.TotalInertiaValue.ResumeLayout(false);
            this.TotalInertiaValue.PerformLayout();
            this.ParameterUnitsTorque.ResumeLayout(false);
            this.ParameterUnitsTorque.PerformLayout();
            this.LoadRatioDescUnits.ResumeLayout(false);
            this.LoadRatioDescUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
