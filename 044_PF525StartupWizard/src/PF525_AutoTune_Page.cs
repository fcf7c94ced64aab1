/*
 * Runs a motor autotune from a wizard page and reports how it went. OnLoad records which
 * parameters the tune may change. OnPageShow saves the digital-input and start-source parameters,
 * writes 0 to the inputs and a start source chosen by getStartEnum, then starts the DriveControl;
 * OnPageUnshow writes the saved values back and stops it. A Static or Rotate click takes a
 * snapshot of parameter values and sets TuneStep to 1, and each later status message from the
 * DriveControl moves the tune one step further. TuneType, TuneStep and Counter are the state
 * shared by the click, status and error handlers.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using StoredValue = PF700HStartupWizard.StoredValue;

namespace PF525StartupWizard
{
    /// <summary>
    /// Wizard page whose controls come from InitializeComponent and its resources. Every control is
    /// reached through a property; the setters of driveControl, the two tune buttons and the two
    /// parameter text boxes also move this page's event handlers from the old instance to the new
    /// one.
    /// </summary>
    [DesignerGenerated()]
    public class PF525_AutoTune_Page : WizardPage
    {
        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;
        [AccessedThroughProperty("RichTextBox1")]
        private RichTextBox _RichTextBox1;

        [AccessedThroughProperty("CautionText")]
        private RichTextBox _CautionText;

        [AccessedThroughProperty("driveControl")]
        private DriveControl _driveControl;

        [AccessedThroughProperty("Label6")]
        private Label _Label6;

        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;

        [AccessedThroughProperty("testPanel")]
        private Panel _testPanel;

        [AccessedThroughProperty("infoLabel")]
        private Label _infoLabel;

        [AccessedThroughProperty("Panel1")]
        private Panel _Panel1;

        [AccessedThroughProperty("rotatecompletedLabel")]
        private Label _rotatecompletedLabel;

        [AccessedThroughProperty("rotatecompletedPicture")]
        private PictureBox _rotatecompletedPicture;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [AccessedThroughProperty("checkPanel")]
        private Panel _checkPanel;

        [AccessedThroughProperty("staticcompletedLabel")]
        private Label _staticcompletedLabel;

        [AccessedThroughProperty("staticcompletedPicture")]
        private PictureBox _staticcompletedPicture;

        [AccessedThroughProperty("StaticTuneButton")]
        private Button _StaticTuneButton;

        [AccessedThroughProperty("RotateTuneButton")]
        private Button _RotateTuneButton;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        [AccessedThroughProperty("calculatePanel")]
        private Panel _calculatePanel;

        [AccessedThroughProperty("fluxcurrentrefLabel2")]
        private Label _fluxcurrentrefLabel2;

        [AccessedThroughProperty("irvoltagedropLabel2")]
        private Label _irvoltagedropLabel2;

        [AccessedThroughProperty("fluxcurrentrefLabel")]
        private Label _fluxcurrentrefLabel;

        [AccessedThroughProperty("irvoltagedropLabel")]
        private Label _irvoltagedropLabel;

        [AccessedThroughProperty("fluxcurrentrefTextBox")]
        private ParameterTextBox _fluxcurrentrefTextBox;

        [AccessedThroughProperty("irvoltagedropTextBox")]
        private ParameterTextBox _irvoltagedropTextBox;

        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        [AccessedThroughProperty("faultPanel")]
        private Panel _faultPanel;

        [AccessedThroughProperty("Label8")]
        private Label _Label8;

        /// <summary>
        /// Reference and feedback settings read from the device in OnPageShow and passed to
        /// driveControl there and again in EnableDriveControl.
        /// </summary>
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
        /// <summary>
        /// Values of the digital-input parameters saved by OnPageShow before the page writes 0 to
        /// them; OnPageUnshow writes these back.
        /// </summary>
        protected int DigIn2;
        protected int DigIn3;
        protected int DigIn5;
        protected int DigIn6;
        protected int DigIn7;
        protected int DigIn8;
        /// <summary>
        /// Start source value saved by OnPageShow and written back by OnPageUnshow.
        /// </summary>
        protected int StartSource;
        /// <summary>
        /// Drive parameter numbers, set in the constructor and used for cache lookups and device
        /// reads and writes.
        /// </summary>
        private int Param_Autotune;
        private int Param_IRVoltageDrop;
        private int Param_FluxCurrentRef;
        private int Param_DigIn2;
        private int Param_DigIn3;
        private int Param_DigIn5;
        private int Param_DigIn6;
        private int Param_DigIn7;
        private int Param_DigIn8;
        private int Param_StartSource;
        private int Param_MotorNPVolts;
        private int Param_MotorNPHertz;
        private int Param_MotorOLCurrent;
        private int Param_MotorNPFLA;
        private int Param_MotorNPPoles;
        private int Param_MotorNPRPM;
        private int Param_MotorNPPower;
        private int Param_TorquePerfMode;
        private int Param_BoostSelect;
        private int Param_StartBoost;
        private int Param_BreakVoltage;
        private int Param_BreakFreq;
        private int Param_MaximumVoltage;
        private int Param_MotorFeedbackType;
        private int Param_EncoderPulseRev;
        private int Param_DriveStatus;
        /// <summary>
        /// StoredValue snapshots taken on the first tune click: one per entry of parametersToWrite
        /// plus the IR voltage drop and flux current parameters. They stay for the life of the
        /// page.
        /// </summary>
        protected Collection STOREDVALUES;
        /// <summary>
        /// Result line for the last tune. A success appends to it, while a fault or timeout
        /// replaces it. Each entry ends with Environment.NewLine, which GetAppliedChanges trims.
        /// </summary>
        protected string APPLIEDCHANGESTESTS;
        /// <summary>
        /// Change summary built by CreatePendingChanges when the tune finishes, ending with
        /// Environment.NewLine.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES;
        protected TreeWizardForm myWizard;
        /// <summary>
        /// Boxed parameter numbers filled in OnLoad. Step 2 of the tune writes their cached values
        /// to the drive, and the first tune click takes a snapshot of each.
        /// </summary>
        protected Collection parametersToWrite;
        /// <summary>
        /// 0 when idle, 1 for a static tune and 2 for a rotate tune. Step 2 writes this number to
        /// Param_Autotune, and step 4 compares that parameter with it.
        /// </summary>
        protected int TuneType;
        /// <summary>
        /// Current step of the tune state machine in driveControl_ReceivedStatusMessage. At 0 the
        /// handler does nothing and the tune buttons accept clicks; 1 to 7 are the tune steps.
        /// </summary>
        protected int TuneStep;
        /// <summary>
        /// Counts status messages while a step waits. Steps 1 and 6 give up after more than 200,
        /// and step 4 moves on once it is past 1000.
        /// </summary>
        protected int Counter;

        /// <summary>
        /// Sets the parameter numbers and empty collections before InitializeComponent builds the
        /// controls, then takes the port number from parent.
        /// </summary>
        public PF525_AutoTune_Page(TreeWizardForm parent)
        {
            Param_Autotune = 40;
            Param_IRVoltageDrop = 496;
            Param_FluxCurrentRef = 497;
            Param_DigIn2 = 62;
            Param_DigIn3 = 63;
            Param_DigIn5 = 65;
            Param_DigIn6 = 66;
            Param_DigIn7 = 67;
            Param_DigIn8 = 68;
            Param_StartSource = 46;
            Param_MotorNPVolts = 31;
            Param_MotorNPHertz = 32;
            Param_MotorOLCurrent = 33;
            Param_MotorNPFLA = 34;
            Param_MotorNPPoles = 35;
            Param_MotorNPRPM = 36;
            Param_MotorNPPower = 37;
            Param_TorquePerfMode = 39;
            Param_BoostSelect = 530;
            Param_StartBoost = 531;
            Param_BreakVoltage = 532;
            Param_BreakFreq = 533;
            Param_MaximumVoltage = 534;
            Param_MotorFeedbackType = 535;
            Param_EncoderPulseRev = 536;
            Param_DriveStatus = 6;
            STOREDVALUES = new Collection();
            APPLIEDCHANGESTESTS = "";
            APPLIEDCHANGESCHANGES = "";
            // Takes the value base.Wizard holds at construction; the rest of the page reads Wizard
            // directly.
            myWizard = base.Wizard;
            parametersToWrite = new Collection();
            InitializeComponent();
            // parent must be a RADrvAPIForm or the cast throws InvalidCastException.
            portNumber = ((RADrvAPIForm)parent).PortNumber;
            // Must follow InitializeComponent, which sets both text boxes to port 0.
            irvoltagedropTextBox.PortNumber = portNumber;
            fluxcurrentrefTextBox.PortNumber = portNumber;
        }

        /// <summary>
        /// Disposes the designer components when disposing. The finally block makes sure the base
        /// Dispose still runs if that throws.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Suspends layout, creates the controls, applies localized resources, nests them into
        /// testPanel, checkPanel, Panel1, calculatePanel and faultPanel, and then resumes layout.
        /// Both parameter text boxes are set here to real parameters 497 and 496 on port 0; the
        /// constructor later sets the real port.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_AutoTune_Page));
            RichTextBox1 = new RichTextBox();
            CautionText = new RichTextBox();
            driveControl = new DriveControl();
            Label6 = new Label();
            titleLabel = new Label();
            testPanel = new Panel();
            infoLabel = new Label();
            Panel1 = new Panel();
            rotatecompletedLabel = new Label();
            rotatecompletedPicture = new PictureBox();
            Label1 = new Label();
            checkPanel = new Panel();
            staticcompletedLabel = new Label();
            staticcompletedPicture = new PictureBox();
            StaticTuneButton = new Button();
            RotateTuneButton = new Button();
            Label2 = new Label();
            calculatePanel = new Panel();
            fluxcurrentrefLabel2 = new Label();
            irvoltagedropLabel2 = new Label();
            fluxcurrentrefLabel = new Label();
            irvoltagedropLabel = new Label();
            fluxcurrentrefTextBox = new ParameterTextBox();
            irvoltagedropTextBox = new ParameterTextBox();
            Label4 = new Label();
            faultPanel = new Panel();
            Label8 = new Label();
            testPanel.SuspendLayout();
            Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rotatecompletedPicture).BeginInit();
            checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)staticcompletedPicture).BeginInit();
            calculatePanel.SuspendLayout();
            faultPanel.SuspendLayout();
            SuspendLayout();
            // 
            // RichTextBox1
            // 
            RichTextBox1.AccessibleDescription = null;
            RichTextBox1.AccessibleName = null;
            resources.ApplyResources(RichTextBox1, "RichTextBox1");
            RichTextBox1.BackColor = SystemColors.Control;
            RichTextBox1.BackgroundImage = null;
            RichTextBox1.BorderStyle = BorderStyle.None;
            RichTextBox1.Font = null;
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.ReadOnly = true;
            // 
            // CautionText
            // 
            CautionText.AccessibleDescription = null;
            CautionText.AccessibleName = null;
            resources.ApplyResources(CautionText, "CautionText");
            CautionText.BackColor = SystemColors.Control;
            CautionText.BackgroundImage = null;
            CautionText.BorderStyle = BorderStyle.None;
            CautionText.Font = null;
            CautionText.Name = "CautionText";
            CautionText.ReadOnly = true;
            // 
            // driveControl
            // 
            this.driveControl.AccessibleDescription = null;
            this.driveControl.AccessibleName = null;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.BackColor = SystemColors.ControlText;
            this.driveControl.BackgroundImage = null;
            this.driveControl.DriveLogicCommand = 0;
            this.driveControl.Font = null;
            this.driveControl.Name = "driveControl";
            // 
            // Label6
            // 
            Label6.AccessibleDescription = null;
            Label6.AccessibleName = null;
            resources.ApplyResources(Label6, "Label6");
            Label6.Font = null;
            Label6.Name = "Label6";
            // 
            // titleLabel
            // 
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // testPanel
            // 
            testPanel.AccessibleDescription = null;
            testPanel.AccessibleName = null;
            resources.ApplyResources(testPanel, "testPanel");
            testPanel.BackgroundImage = null;
            testPanel.Controls.Add(infoLabel);
            testPanel.Controls.Add(Panel1);
            testPanel.Controls.Add(Label1);
            testPanel.Controls.Add(checkPanel);
            testPanel.Controls.Add(StaticTuneButton);
            testPanel.Controls.Add(RotateTuneButton);
            testPanel.Font = null;
            testPanel.Name = "testPanel";
            // 
            // infoLabel
            // 
            infoLabel.AccessibleDescription = null;
            infoLabel.AccessibleName = null;
            resources.ApplyResources(infoLabel, "infoLabel");
            infoLabel.ForeColor = SystemColors.ControlText;
            infoLabel.Name = "infoLabel";
            // 
            // Panel1
            // 
            Panel1.AccessibleDescription = null;
            Panel1.AccessibleName = null;
            resources.ApplyResources(Panel1, "Panel1");
            Panel1.BackgroundImage = null;
            Panel1.Controls.Add(rotatecompletedLabel);
            Panel1.Controls.Add(rotatecompletedPicture);
            Panel1.Font = null;
            Panel1.Name = "Panel1";
            // 
            // rotatecompletedLabel
            // 
            rotatecompletedLabel.AccessibleDescription = null;
            rotatecompletedLabel.AccessibleName = null;
            resources.ApplyResources(rotatecompletedLabel, "rotatecompletedLabel");
            rotatecompletedLabel.Font = null;
            rotatecompletedLabel.Name = "rotatecompletedLabel";
            // 
            // rotatecompletedPicture
            // 
            rotatecompletedPicture.AccessibleDescription = null;
            rotatecompletedPicture.AccessibleName = null;
            resources.ApplyResources(rotatecompletedPicture, "rotatecompletedPicture");
            rotatecompletedPicture.BackgroundImage = null;
            rotatecompletedPicture.Font = null;
            rotatecompletedPicture.ImageLocation = null;
            rotatecompletedPicture.Name = "rotatecompletedPicture";
            rotatecompletedPicture.TabStop = false;
            // 
            // Label1
            // 
            Label1.AccessibleDescription = null;
            Label1.AccessibleName = null;
            resources.ApplyResources(Label1, "Label1");
            Label1.Font = null;
            Label1.Name = "Label1";
            // 
            // checkPanel
            // 
            checkPanel.AccessibleDescription = null;
            checkPanel.AccessibleName = null;
            resources.ApplyResources(checkPanel, "checkPanel");
            checkPanel.BackgroundImage = null;
            checkPanel.Controls.Add(staticcompletedLabel);
            checkPanel.Controls.Add(staticcompletedPicture);
            checkPanel.Font = null;
            checkPanel.Name = "checkPanel";
            // 
            // staticcompletedLabel
            // 
            staticcompletedLabel.AccessibleDescription = null;
            staticcompletedLabel.AccessibleName = null;
            resources.ApplyResources(staticcompletedLabel, "staticcompletedLabel");
            staticcompletedLabel.Font = null;
            staticcompletedLabel.Name = "staticcompletedLabel";
            // 
            // staticcompletedPicture
            // 
            staticcompletedPicture.AccessibleDescription = null;
            staticcompletedPicture.AccessibleName = null;
            resources.ApplyResources(staticcompletedPicture, "staticcompletedPicture");
            staticcompletedPicture.BackgroundImage = null;
            staticcompletedPicture.Font = null;
            staticcompletedPicture.ImageLocation = null;
            staticcompletedPicture.Name = "staticcompletedPicture";
            staticcompletedPicture.TabStop = false;
            // 
            // StaticTuneButton
            // 
            StaticTuneButton.AccessibleDescription = null;
            StaticTuneButton.AccessibleName = null;
            resources.ApplyResources(StaticTuneButton, "StaticTuneButton");
            StaticTuneButton.BackgroundImage = null;
            StaticTuneButton.Font = null;
            StaticTuneButton.Name = "StaticTuneButton";
            // 
            // RotateTuneButton
            // 
            RotateTuneButton.AccessibleDescription = null;
            RotateTuneButton.AccessibleName = null;
            resources.ApplyResources(RotateTuneButton, "RotateTuneButton");
            RotateTuneButton.BackgroundImage = null;
            RotateTuneButton.Font = null;
            RotateTuneButton.Name = "RotateTuneButton";
            // 
            // Label2
            // 
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Font = null;
            Label2.Name = "Label2";
            // 
            // calculatePanel
            // 
            calculatePanel.AccessibleDescription = null;
            calculatePanel.AccessibleName = null;
            resources.ApplyResources(calculatePanel, "calculatePanel");
            calculatePanel.BackgroundImage = null;
            calculatePanel.Controls.Add(fluxcurrentrefLabel2);
            calculatePanel.Controls.Add(irvoltagedropLabel2);
            calculatePanel.Controls.Add(fluxcurrentrefLabel);
            calculatePanel.Controls.Add(irvoltagedropLabel);
            calculatePanel.Controls.Add(fluxcurrentrefTextBox);
            calculatePanel.Controls.Add(irvoltagedropTextBox);
            calculatePanel.Controls.Add(Label4);
            calculatePanel.Font = null;
            calculatePanel.Name = "calculatePanel";
            // 
            // fluxcurrentrefLabel2
            // 
            fluxcurrentrefLabel2.AccessibleDescription = null;
            fluxcurrentrefLabel2.AccessibleName = null;
            resources.ApplyResources(fluxcurrentrefLabel2, "fluxcurrentrefLabel2");
            fluxcurrentrefLabel2.Font = null;
            fluxcurrentrefLabel2.Name = "fluxcurrentrefLabel2";
            // 
            // irvoltagedropLabel2
            // 
            irvoltagedropLabel2.AccessibleDescription = null;
            irvoltagedropLabel2.AccessibleName = null;
            resources.ApplyResources(irvoltagedropLabel2, "irvoltagedropLabel2");
            irvoltagedropLabel2.Font = null;
            irvoltagedropLabel2.Name = "irvoltagedropLabel2";
            // 
            // fluxcurrentrefLabel
            // 
            fluxcurrentrefLabel.AccessibleDescription = null;
            fluxcurrentrefLabel.AccessibleName = null;
            resources.ApplyResources(fluxcurrentrefLabel, "fluxcurrentrefLabel");
            fluxcurrentrefLabel.Font = null;
            fluxcurrentrefLabel.Name = "fluxcurrentrefLabel";
            // 
            // irvoltagedropLabel
            // 
            irvoltagedropLabel.AccessibleDescription = null;
            irvoltagedropLabel.AccessibleName = null;
            resources.ApplyResources(irvoltagedropLabel, "irvoltagedropLabel");
            irvoltagedropLabel.Font = null;
            irvoltagedropLabel.Name = "irvoltagedropLabel";
            // 
            // fluxcurrentrefTextBox
            // 
            this.fluxcurrentrefTextBox.AccessibleDescription = null;
            this.fluxcurrentrefTextBox.AccessibleName = null;
            resources.ApplyResources(this.fluxcurrentrefTextBox, "fluxcurrentrefTextBox");
            this.fluxcurrentrefTextBox.BackgroundImage = null;
            this.fluxcurrentrefTextBox.Font = null;
            this.fluxcurrentrefTextBox.KeepFocusWhenInvalid = false;
            this.fluxcurrentrefTextBox.Name = "fluxcurrentrefTextBox";
            this.fluxcurrentrefTextBox.OverrideParameterBounds = false;
            this.fluxcurrentrefTextBox.ParameterID = new ParameterID(0, 497, ParameterType.RealParameter);
            this.fluxcurrentrefTextBox.ParameterNumber = 497;
            this.fluxcurrentrefTextBox.PortNumber = 0;
            this.fluxcurrentrefTextBox.UserEngMaxValue = "0";
            this.fluxcurrentrefTextBox.UserEngMinValue = "0";
            this.fluxcurrentrefTextBox.UserInternalMaxValue = 0;
            this.fluxcurrentrefTextBox.UserInternalMinValue = 0;
            // 
            // irvoltagedropTextBox
            // 
            this.irvoltagedropTextBox.AccessibleDescription = null;
            this.irvoltagedropTextBox.AccessibleName = null;
            resources.ApplyResources(this.irvoltagedropTextBox, "irvoltagedropTextBox");
            this.irvoltagedropTextBox.BackgroundImage = null;
            this.irvoltagedropTextBox.Font = null;
            this.irvoltagedropTextBox.KeepFocusWhenInvalid = false;
            this.irvoltagedropTextBox.Name = "irvoltagedropTextBox";
            this.irvoltagedropTextBox.OverrideParameterBounds = false;
            this.irvoltagedropTextBox.ParameterID = new ParameterID(0, 496, ParameterType.RealParameter);
            this.irvoltagedropTextBox.ParameterNumber = 496;
            this.irvoltagedropTextBox.PortNumber = 0;
            this.irvoltagedropTextBox.UserEngMaxValue = "0";
            this.irvoltagedropTextBox.UserEngMinValue = "0";
            this.irvoltagedropTextBox.UserInternalMaxValue = 0;
            this.irvoltagedropTextBox.UserInternalMinValue = 0;
            // 
            // Label4
            // 
            Label4.AccessibleDescription = null;
            Label4.AccessibleName = null;
            resources.ApplyResources(Label4, "Label4");
            Label4.Font = null;
            Label4.Name = "Label4";
            // 
            // faultPanel
            // 
            faultPanel.AccessibleDescription = null;
            faultPanel.AccessibleName = null;
            resources.ApplyResources(faultPanel, "faultPanel");
            faultPanel.BackgroundImage = null;
            faultPanel.Controls.Add(Label8);
            faultPanel.Font = null;
            faultPanel.Name = "faultPanel";
            // 
            // Label8
            // 
            Label8.AccessibleDescription = null;
            Label8.AccessibleName = null;
            resources.ApplyResources(Label8, "Label8");
            Label8.Font = null;
            Label8.Name = "Label8";
            // 
            // PF525_AutoTune_Page
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(RichTextBox1);
            Controls.Add(CautionText);
            Controls.Add(driveControl);
            Controls.Add(Label6);
            Controls.Add(titleLabel);
            Controls.Add(testPanel);
            Controls.Add(Label2);
            Controls.Add(calculatePanel);
            Controls.Add(faultPanel);
            Font = null;
            Name = "PF525_AutoTune_Page";
            testPanel.ResumeLayout(false);
            Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rotatecompletedPicture).EndInit();
            checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)staticcompletedPicture).EndInit();
            calculatePanel.ResumeLayout(false);
            calculatePanel.PerformLayout();
            faultPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Property pattern used by every control on this page: a plain getter and a setter marked
        /// Synchronized, so that two assignments to the same property cannot interleave.
        /// </summary>
        protected virtual RichTextBox RichTextBox1
        {
            get
            {
                return _RichTextBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _RichTextBox1 = value;
            }
        }

        protected virtual RichTextBox CautionText
        {
            get
            {
                return _CautionText;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _CautionText = value;
            }
        }

        protected virtual DriveControl driveControl
        {
            get
            {
                return _driveControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Builds new delegates for this page's own methods. Removing a delegate that is
                // equal to one added earlier detaches it, so replacing the control leaves no
                // handler on the old instance.
                ZenmeTro.LostControlEventHandler LostControlEventHandler = new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
                ZenmeTro.StatusFeedbackEventHandler StatusFeedbackEventHandler = new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
                // The old control is null on the first assignment from InitializeComponent, so
                // nothing is detached then.
                if (_driveControl != null)
                {
                    _driveControl.ReceivedErrorMessage -= LostControlEventHandler;
                    _driveControl.ReceivedStatusMessage -= StatusFeedbackEventHandler;
                }

                _driveControl = value;
                if (_driveControl != null)
                {
                    // From here on, lost-control errors go to driveControl_ReceivedErrorMessage,
                    // and every status message runs the tune state machine.
                    _driveControl.ReceivedErrorMessage += LostControlEventHandler;
                    _driveControl.ReceivedStatusMessage += StatusFeedbackEventHandler;
                }
            }
        }

        protected virtual Label Label6
        {
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        protected virtual Label titleLabel
        {
            get
            {
                return _titleLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

        protected virtual Panel testPanel
        {
            get
            {
                return _testPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _testPanel = value;
            }
        }

        internal virtual Label infoLabel
        {
            get
            {
                return _infoLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _infoLabel = value;
            }
        }

        protected virtual Panel Panel1
        {
            get
            {
                return _Panel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Panel1 = value;
            }
        }

        protected virtual Label rotatecompletedLabel
        {
            get
            {
                return _rotatecompletedLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rotatecompletedLabel = value;
            }
        }

        protected virtual PictureBox rotatecompletedPicture
        {
            get
            {
                return _rotatecompletedPicture;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rotatecompletedPicture = value;
            }
        }

        protected virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        protected virtual Panel checkPanel
        {
            get
            {
                return _checkPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _checkPanel = value;
            }
        }

        protected virtual Label staticcompletedLabel
        {
            get
            {
                return _staticcompletedLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _staticcompletedLabel = value;
            }
        }

        protected virtual PictureBox staticcompletedPicture
        {
            get
            {
                return _staticcompletedPicture;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _staticcompletedPicture = value;
            }
        }

        protected virtual Button StaticTuneButton
        {
            get
            {
                return _StaticTuneButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Attaches StaticTuneButton_Click to the new button, after taking it off the one
                // being replaced.
                EventHandler EventHandler = new EventHandler(StaticTuneButton_Click);
                if (_StaticTuneButton != null)
                {
                    _StaticTuneButton.Click -= EventHandler;
                }

                _StaticTuneButton = value;
                if (_StaticTuneButton != null)
                {
                    _StaticTuneButton.Click += EventHandler;
                }
            }
        }

        protected virtual Button RotateTuneButton
        {
            get
            {
                return _RotateTuneButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Attaches RotateTuneButton_Click to the new button, after taking it off the one
                // being replaced.
                EventHandler EventHandler = new EventHandler(RotateTuneButton_Click);
                if (_RotateTuneButton != null)
                {
                    _RotateTuneButton.Click -= EventHandler;
                }

                _RotateTuneButton = value;
                if (_RotateTuneButton != null)
                {
                    _RotateTuneButton.Click += EventHandler;
                }
            }
        }

        protected virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        protected virtual Panel calculatePanel
        {
            get
            {
                return _calculatePanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _calculatePanel = value;
            }
        }

        protected virtual Label fluxcurrentrefLabel2
        {
            get
            {
                return _fluxcurrentrefLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fluxcurrentrefLabel2 = value;
            }
        }

        protected virtual Label irvoltagedropLabel2
        {
            get
            {
                return _irvoltagedropLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _irvoltagedropLabel2 = value;
            }
        }

        protected virtual Label fluxcurrentrefLabel
        {
            get
            {
                return _fluxcurrentrefLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fluxcurrentrefLabel = value;
            }
        }

        protected virtual Label irvoltagedropLabel
        {
            get
            {
                return _irvoltagedropLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _irvoltagedropLabel = value;
            }
        }

        protected virtual ParameterTextBox fluxcurrentrefTextBox
        {
            get
            {
                return _fluxcurrentrefTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Each edit of the text box clears the error icon that SetMinMax may have placed
                // on it.
                EventHandler EventHandler = new EventHandler(UnsetInfoDueToTextChanged);
                if (_fluxcurrentrefTextBox != null)
                {
                    _fluxcurrentrefTextBox.TextChanged -= EventHandler;
                }

                _fluxcurrentrefTextBox = value;
                if (_fluxcurrentrefTextBox != null)
                {
                    _fluxcurrentrefTextBox.TextChanged += EventHandler;
                }
            }
        }

        protected virtual ParameterTextBox irvoltagedropTextBox
        {
            get
            {
                return _irvoltagedropTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same wiring as the flux current box: any edit clears this box's error icon.
                EventHandler EventHandler = new EventHandler(UnsetInfoDueToTextChanged);
                if (_irvoltagedropTextBox != null)
                {
                    _irvoltagedropTextBox.TextChanged -= EventHandler;
                }

                _irvoltagedropTextBox = value;
                if (_irvoltagedropTextBox != null)
                {
                    _irvoltagedropTextBox.TextChanged += EventHandler;
                }
            }
        }

        protected virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        protected virtual Panel faultPanel
        {
            get
            {
                return _faultPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _faultPanel = value;
            }
        }

        protected virtual Label Label8
        {
            get
            {
                return _Label8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        // Load method
        protected override void OnLoad(EventArgs e)
        {
            // In the designer, only the base load runs, because the code below casts Wizard and
            // reaches the device.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Resets the state machine so that the buttons accept a click after loading.
            TuneType = 0;
            TuneStep = 0;
            CautionText.Rtf = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.Caution;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(irvoltagedropLabel, "[P" + irvoltagedropTextBox.ParameterNumber.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, irvoltagedropTextBox.ParameterNumber).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(fluxcurrentrefLabel, "[P" + fluxcurrentrefTextBox.ParameterNumber.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, fluxcurrentrefTextBox.ParameterNumber).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(StaticTuneButton, global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.InitStatic);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(RotateTuneButton, global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.InitRotate);
            // Marks the page unchanged until a finished tune finds changed values.
            Dirty = false;
            // Lets this page set its own bounds on the flux current box; ModifyMinMax then caps it
            // at the cached motor nameplate FLA.
            fluxcurrentrefTextBox.OverrideParameterBounds = true;
            ModifyMinMax();

            // Add parameters which may need to change to update Autotune
            // Since these parameters will change without the knowledge of the rest of the application,
            //    store their values before we modify it, and restore it CreatePendingChanges sub routine
            parametersToWrite.Add(Param_TorquePerfMode);
            parametersToWrite.Add(Param_BoostSelect);
            parametersToWrite.Add(Param_StartBoost);
            parametersToWrite.Add(Param_BreakVoltage);
            parametersToWrite.Add(Param_BreakFreq);
            parametersToWrite.Add(Param_MaximumVoltage);
            parametersToWrite.Add(Param_MotorNPVolts);
            parametersToWrite.Add(Param_MotorNPHertz);
            parametersToWrite.Add(Param_MotorOLCurrent);
            parametersToWrite.Add(Param_MotorNPFLA);
            parametersToWrite.Add(Param_MotorNPPoles);
            parametersToWrite.Add(Param_MotorNPRPM);
            parametersToWrite.Add(Param_MotorNPPower);
            // PowerFlex 527 Family Code = 8
            int portNum = ((RADrvAPIForm)Wizard).PortNumber;
            int familyCode;
            int firmwareRevMajor;
            int firmwareRevMinor;
            string productName = "";
            // The family code is read for portNumber, while the product revision is read for the
            // wizard's PortNumber held in portNum.
            DeviceAccessObj.GetFamilyCode(portNumber, out familyCode);
            DeviceAccessObj.GetProductRev(portNum, out firmwareRevMajor, out firmwareRevMinor, out productName);
            // Any family other than 8 adds both feedback parameters. Family 8 adds only the
            // feedback type, and only when the major firmware revision is 3 or higher. For
            // example, family 8 at revision 2 adds neither.
            if (familyCode != 8)
            {
                parametersToWrite.Add(Param_EncoderPulseRev);
                parametersToWrite.Add(Param_MotorFeedbackType);
            }
            else if (firmwareRevMajor >= 3)
                parametersToWrite.Add(Param_MotorFeedbackType);
            // The base load runs last, after the parameter list is complete.
            base.OnLoad(e);
        }

        /// <summary>
        /// Re-applies the FLA-based bounds before the base check, so a nameplate change made on
        /// another page is seen.
        /// </summary>
        public override bool IsPageLegal()
        {
            ModifyMinMax();
            return base.IsPageLegal();
        }

        /// <summary>
        /// Returns up to two entries: the test result, then the change summary, each without its
        /// trailing newline. A field that is still empty is skipped, so before any tune the list is
        /// empty.
        /// </summary>
        public override System.Collections.ArrayList GetAppliedChanges()
        {
            System.Collections.ArrayList newList = new ArrayList();
            if (APPLIEDCHANGESTESTS != "")
            {
                // Strips the trailing Environment.NewLine from the returned text only; the field
                // keeps it, so a later test result is appended on a line of its own.
                newList.Add(APPLIEDCHANGESTESTS.Substring(0, (APPLIEDCHANGESTESTS.Length - Environment.NewLine.Length)));
            }

            if (APPLIEDCHANGESCHANGES != "")
            {
                // Every non-empty APPLIEDCHANGESCHANGES set by CreatePendingChanges ends with
                // Environment.NewLine, so this cut stays within the string.
                newList.Add(APPLIEDCHANGESCHANGES.Substring(0, (APPLIEDCHANGESCHANGES.Length - Environment.NewLine.Length)));
            }
            return newList;
        }

        /// <summary>
        /// Nothing is added to the base initialization.
        /// </summary>
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        // Sets a new number of max and min for a textbox (mostly used when a new motor nameplate is provided)
        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // Boxes with no parameter number (0 or less) are left as they are. Otherwise the
            // cached value is pulled into [newMin, newMax] in both the box and the cache, and the
            // user bounds are replaced. For example, with a cached value of 12, newMax "10" and
            // newMin "0", the box shows an error, its text and the cache become "10", and the
            // bounds become 0 to 10.
            if (myTextBox.ParameterNumber > 0)
            {
                if (System.Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.NewMaxChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (System.Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.NewMinChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }

                // The bounds are set even when the value was already in range.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        // Calls seperate stub functions to check specific parameters needing a new maximum
        protected void ModifyMinMax()
        {
            {
                // A property cannot be passed by ref, so the box goes through a local and is
                // assigned back. Assigning it back runs the property setter again, which moves the
                // TextChanged handler from the box to the same box.
                var withBlock = fluxcurrentrefTextBox;
                // The maximum is the cached motor nameplate FLA as engineering text; the minimum
                // is always "0".
                SetMinMax(ref withBlock, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MotorNPFLA).piEng.strEngValue, "0");
                fluxcurrentrefTextBox = withBlock;
            }
        }

        /// <summary>
        /// Chooses the start source written in OnPageShow. A connected-port value of 0 picks
        /// Ethernet on wizard port 0 and DSI on any other port. Otherwise the connected device's
        /// family code decides: 0 gives DSI, and 30 gives the network option source on wizard port
        /// 0 and DSI elsewhere. Any other family code returns 0, and the caller then writes
        /// nothing.
        /// </summary>
        public int getStartEnum()
        {
            int test;
            DeviceAccessObj.GetConnectedPortValue(out test);

            int ret = 0;
            if (test == 0)
            {
                if (((RADrvAPIForm)Wizard).PortNumber == 0)
                {
                    ret = PF525_DirectionTest_Page.ETHERNET_START_SOURCE;
                }
                else
                {
                    ret = PF525_DirectionTest_Page.DSI_START_SOURCE;
                }
            }
            else
            {
                // The family code is read for the connected port value, not for portNumber.
                int propertyValue = 0;
                DeviceAccessObj.GetFamilyCode(test, out propertyValue);
                if (propertyValue == 0) //PowerFlex 525 embedded EtherNet/IP
                {
                    ret = PF525_DirectionTest_Page.DSI_START_SOURCE;
                }
                else if (propertyValue == 30)   //PowerFlex 525 option card
                {
                    if (((RADrvAPIForm)Wizard).PortNumber == 0)  // Option Card
                    {
                        ret = PF525_DirectionTest_Page.NETWORK_OPTION_START_SOURCE;
                    }
                    else
                    {
                        ret = PF525_DirectionTest_Page.DSI_START_SOURCE;
                    }
                }
            }
            return ret;
        }

        // DriveControl and Plane Events
        public override void OnPageShow()
        {
            // Starts each visit with the fault panel hidden and the test panel shown.
            faultPanel.Visible = false;
            testPanel.Visible = true;
            // Saves the cached values before they are overwritten below, so that OnPageUnshow can
            // write them back.
            DigIn2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn2).InternalValue;
            DigIn3 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn3).InternalValue;
            DigIn5 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn5).InternalValue;
            DigIn6 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn6).InternalValue;
            DigIn7 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn7).InternalValue;
            DigIn8 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DigIn8).InternalValue;
            StartSource = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_StartSource).InternalValue;
            bool connected;
            DeviceAccessObj.IsDeviceOnline(out connected);
            // In read-only mode nothing is written to the drive, and the test panel stays
            // disabled.
            bool ReadOnly = DeviceAccessObj.ReadOnlyMode;
            if (!ReadOnly)
            {    // turn off the digital inputs
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn2), portNumber, false);
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn3), portNumber, false);
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn5), portNumber, false);
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn6), portNumber, false);
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn7), portNumber, false);
                Wizard.WriteInternalValueToParameter(0, (Param_DigIn8), portNumber, false);

                int startEnum = getStartEnum();
                // A start source of 0 from getStartEnum means no known case matched, so the
                // parameter is left alone.
                if (startEnum > 0)
                    Wizard.WriteInternalValueToParameter(startEnum, (Param_StartSource), portNumber, false);
            }

            // Non-short-circuit &, so both flags are read. Only an online drive outside read-only
            // mode starts control; the other two cases show a message explaining why the tests are
            // disabled.
            if ((connected & !ReadOnly))
            {
                testPanel.Enabled = true;
                infoLabel.Visible = false;
                // The device's reference and feedback info is stored in the field before
                // EnableDriveControl uses it.
                DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
                driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
                EnableDriveControl();
            }
            else if (!ReadOnly)
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.DriveOffline;
            }
            else
            {
                testPanel.Enabled = false;
                infoLabel.Visible = true;
                infoLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.ReadOnlyMode;
            }
        }

        /// <summary>
        /// Runs when the page is left. It re-enables both tune buttons, stops drive control if its
        /// thread runs, and writes back the digital-input and start-source values saved in
        /// OnPageShow. Those writes are skipped in read-only mode, which matches OnPageShow not
        /// writing to them then.
        /// </summary>
        public override void OnPageUnshow()
        {
            StaticTuneButton.Enabled = true;
            RotateTuneButton.Enabled = true;
            // Stopping only a running control thread avoids sending STOP when control never
            // started, such as when the drive was offline.
            if (driveControl.ControlThreadIsRunning)
                DisableDriveControl();
            if (!DeviceAccessObj.ReadOnlyMode)
            {
                Wizard.WriteInternalValueToParameter(DigIn2, (Param_DigIn2), portNumber, false);
                Wizard.WriteInternalValueToParameter(DigIn3, (Param_DigIn3), portNumber, false);
                Wizard.WriteInternalValueToParameter(DigIn5, (Param_DigIn5), portNumber, false);
                Wizard.WriteInternalValueToParameter(DigIn6, (Param_DigIn6), portNumber, false);
                Wizard.WriteInternalValueToParameter(DigIn7, (Param_DigIn7), portNumber, false);
                Wizard.WriteInternalValueToParameter(DigIn8, (Param_DigIn8), portNumber, false);
                Wizard.WriteInternalValueToParameter(StartSource, (Param_StartSource), portNumber, false);
            }
        }

        /// <summary>
        /// Passes the saved reference and feedback info, sets the reference text to "5", and starts
        /// the control thread on the device with 5.
        /// </summary>
        protected void EnableDriveControl()
        {
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
            driveControl.SetDriveReferenceText("5");
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Shows a wait cursor while STOP and a zero reference are set and the control thread is
        /// stopped.
        /// </summary>
        protected void DisableDriveControl()
        {
            Cursor.Current = Cursors.WaitCursor;
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.STOP;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sends START and then NULL at once, so the start is a single pulse rather than a held
        /// command.
        /// </summary>
        protected void StartDrive()
        {
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.START;
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.NULL;
        }

        protected void StopDrive()
        {
            // Pulses STOP with RESET_FAULT and then NULL. The steps that call this poll the drive
            // status afterwards to see the drive stop.
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.STOP | DriveControl.DriveControlLogicCommand.RESET_FAULT;
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.NULL;
        }

        #region Events

        /// <summary>
        /// After a lost-control error, the running button's caption is put back, the state machine
        /// goes idle and drive control stops. Both tune buttons stay disabled until OnPageUnshow
        /// enables them again.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            MessageBox.Show(global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.ControlErrorMessage, global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            if (TuneType == 1)
                StaticTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticTune;
            else if (TuneType == 2)
                RotateTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateTune;
            TuneStep = 0;
            TuneType = 0;
            StaticTuneButton.Enabled = false;
            RotateTuneButton.Enabled = false;
            DisableDriveControl();
        }

        /// <summary>
        /// State machine for a tune, run on each status message from driveControl. Each call does
        /// at most one step: 1 waits for the drive to stop, 2 writes the parameters and the tune
        /// type, 3 pauses and starts the drive, 4 waits for Param_Autotune to change, 5 records the
        /// result and stops the drive, 6 waits for the stop, and 7 builds the summary and goes
        /// idle. It runs on whatever thread raises the event.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            int drivestatus;
            if (TuneStep == 0)
            {
                // We do nothing because state machine has been inactivated.
            }

            // Phase 1 - Check if the drive has stopped
            else if (TuneStep == 1)
            {
                DeviceAccessObj.GetParameterValue(portNumber, Param_DriveStatus, out drivestatus);
                // Bit 0 clear in the drive status counts as stopped.
                if ((drivestatus & 0x01) == 0)
                    TuneStep = 2;
                else if (Counter > 200)
                {
                    if (TuneType == 1)
                    {
                        StaticTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticTune;
                        RotateTuneButton.Enabled = true;
                    }
                    else if (TuneType == 2)
                    {
                        RotateTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateTune;
                        StaticTuneButton.Enabled = true;
                    }

                    TuneStep = 0;
                    TuneType = 0;
                    Counter = 0;
                    Cursor.Current = Cursors.Default;
                    Interaction.MsgBox(global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
                }

                Counter = checked(Counter + 1);
            }
            // Phase 2 - Clean up parameters, write new values
            else if (TuneStep == 2)
            {
                // Writes each listed parameter's cached internal value to the drive, so the values
                // the wizard holds are in place before the tune starts.
                var enumerator = (IEnumerator) parametersToWrite.GetEnumerator();

                {
                    while (enumerator.MoveNext())
                    {
                        int paramA = Conversions.ToInteger(enumerator.Current);

                        Wizard.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, paramA).pi.nValue, paramA, portNumber, false);
                    }
                }

                // Writing 1 or 2 to Param_Autotune selects the tune that runs when the drive
                // starts in step 3.
                DeviceAccessObj.SetParameterValue(portNumber, Param_Autotune, TuneType);
                TuneStep = 3;
            }
            // Phase 3 - Wait.
            else if (TuneStep == 3)
            {
                // Blocks the thread raising the status event for 250 ms before the start. Counter
                // is zeroed here for the wait in step 4.
                Thread.Sleep(250);
                Counter = 0;
                TuneStep = 4;
                StartDrive();
            }

            // Phase 4 - Wait until p40 rolls to another value.
            else if ((TuneStep == 4))
            {
                // j is overwritten by the read; its starting value is only used if the read does
                // not set it.
                int j = TuneType;
                DeviceAccessObj.GetParameterValue(portNumber, Param_Autotune, out j);
                // Non-short-circuit &. It keeps waiting while Param_Autotune still equals TuneType
                // and Counter is 1000 or less. Counter starts at 0, so at most 1001 messages wait;
                // when Counter reaches 1001, the step moves to 5 even if the parameter never
                // changed.
                if (j == TuneType & Counter <= 1000)
                    Counter = checked(Counter + 1);
                else // Go to next stage
                    TuneStep = 5;
            }
            else if (TuneStep == 5)
            {
                // The value read here decides the result below: 0 after the wait counts as a
                // finished tune.
                int tempTunetype;
                DeviceAccessObj.GetParameterValue(portNumber, Param_Autotune, out tempTunetype);

                // Bit value 128 in DriveLogicStatus is checked first; if it is set, a fault is
                // reported even if Param_AutoTune reads 0.
                int Fault = 128;
                if ((driveControl.DriveLogicStatus & Fault) == Fault)
                {
                    // Clears the device fault before reporting. The result line replaces
                    // APPLIEDCHANGESTESTS instead of appending to it, and the calculate panel is
                    // hidden in favor of the fault panel.
                    DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                    if (TuneType == 1)
                    {
                        staticcompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteFault;
                        APPLIEDCHANGESTESTS = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticFaulted + Environment.NewLine;
                    }
                    else if (TuneType == 2)
                    {
                        rotatecompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteFault;
                        APPLIEDCHANGESTESTS = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateFaulted + Environment.NewLine;
                    }

                    faultPanel.Visible = true;
                    calculatePanel.Visible = false;
                    calculatePanel.Enabled = false;
                }
                else if (tempTunetype == 0)
                {
                    if (TuneType == 1)
                    {
                        staticcompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteYes;
                        staticcompletedPicture.Visible = true;
                        APPLIEDCHANGESTESTS += global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticSuccess + Environment.NewLine;
                    }
                    else if (TuneType == 2)
                    {
                        rotatecompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteYes;
                        rotatecompletedPicture.Visible = true;
                        APPLIEDCHANGESTESTS += global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateSuccess + Environment.NewLine;
                    }
                }
                else
                {
                    if (TuneType == 1)
                    {
                        staticcompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteTimeout;
                        APPLIEDCHANGESTESTS = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticTimeout + Environment.NewLine;
                    }
                    else if (TuneType == 2)
                    {
                        rotatecompletedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.TestCompleteTimeout;
                        APPLIEDCHANGESTESTS = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateTimeout + Environment.NewLine;
                    }
                    faultPanel.Visible = false;
                    calculatePanel.Visible = true;
                    calculatePanel.Enabled = true;
                }
                // In every case the drive is told to stop, and step 6 waits for it with a fresh
                // counter.
                TuneStep = 6;
                Counter = 0;
                StopDrive();
            }
            // Phase 6 - Check if the drive has stopped
            else if (TuneStep == 6)
            {
                // Same wait and same 200-message limit as step 1, run after the tune ends. Giving
                // up here skips step 7, so no change summary is built.
                DeviceAccessObj.GetParameterValue(portNumber, Param_DriveStatus, out drivestatus);
                if ((drivestatus & 0x01) == 0)
                    TuneStep = 7;
                else if (Counter > 200)
                {
                    if (TuneType == 1)
                    {
                        StaticTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticTune;
                        RotateTuneButton.Enabled = true;
                    }
                    else if (TuneType == 2)
                    {
                        RotateTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateTune;
                        StaticTuneButton.Enabled = true;
                    }

                    TuneStep = 0;
                    TuneType = 0;
                    Counter = 0;
                    Cursor.Current = Cursors.Default;
                    Interaction.MsgBox(global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
                }

                Counter = checked(Counter + 1);
            }
            // Phase 7 - Get new values, reset parameters
            else if (TuneStep == 7)
            {
                // Compares the current values with the snapshot from the first click and builds
                // the change summary, which also sets Dirty.
                if (TuneType == 1)
                    CreatePendingChanges(false, false);
                else if (TuneType == 2)
                    CreatePendingChanges(false, true);

                // Reloads both text boxes from the wizard cache after the tune.
                irvoltagedropTextBox.Text = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_IRVoltageDrop).Value.ToString();
                fluxcurrentrefTextBox.Text = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_FluxCurrentRef).Value.ToString();
                // Puts back the running button's caption and enables the other button, then goes
                // idle so that a new tune can start.
                if (TuneType == 1)
                {
                    StaticTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.StaticTune;
                    RotateTuneButton.Enabled = true;
                }
                else if (TuneType == 2)
                {
                    RotateTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.RotateTune;
                    StaticTuneButton.Enabled = true;
                }

                TuneStep = 0;
                TuneType = 0;
                Counter = 0;
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Starts a static tune (TuneType 1). The click is ignored unless the state machine is
        /// idle.
        /// </summary>
        protected void StaticTuneButton_Click(object sender, EventArgs e)
        {
            if (TuneStep == 0)
            {
                TuneType = 1;
                // Refresh repaints the caption at once, before the work below keeps the UI thread
                // busy.
                StaticTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.PleaseWait;
                StaticTuneButton.Refresh();
                RotateTuneButton.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                // Takes the snapshot only on the first tune of the page, because
                // CreatePendingChanges skips it once STOREDVALUES has entries.
                CreatePendingChanges(true, false);
                Counter = 0;
                TuneStep = 1;
                // Sends the stop pulse whose effect step 1 then waits for, starting from a zeroed
                // Counter.
                StopDrive();
            }
        }

        /// <summary>
        /// Starts a rotate tune (TuneType 2) in the same way as the static button, with the roles
        /// of the two buttons swapped.
        /// </summary>
        protected void RotateTuneButton_Click(object sender, EventArgs e)
        {
            if (TuneStep == 0)
            {
                TuneType = 2;
                RotateTuneButton.Text = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.PleaseWait;
                RotateTuneButton.Refresh();
                StaticTuneButton.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                // Passes the same arguments as the static tune; the snapshot is shared by both
                // tune types.
                CreatePendingChanges(true, false);
                Counter = 0;
                TuneStep = 1;
                StopDrive();
            }
        }

        /// <summary>
        /// With first true and no snapshot yet, this records a StoredValue for each entry of
        /// parametersToWrite and for both text box parameters. With first false, it rebuilds
        /// APPLIEDCHANGESCHANGES from each snapshot's update text and sets Dirty. With first true
        /// and a snapshot already taken, it does nothing. Later tunes are therefore compared with
        /// the values from before the first tune.
        /// </summary>
        protected void CreatePendingChanges(bool first, bool rotate)
        {
            {
                var enumerator = (IEnumerator)parametersToWrite.GetEnumerator();
                int paramValue;
                TreeWizardForm _wizard;
                ZenmeTro.DeviceAccess deviceAccess;
                // Non-short-circuit &, so the count is read even when first is false.
                if (first & STOREDVALUES.Count == 0)
                {
                    while (enumerator.MoveNext())
                    {
                        paramValue = Conversions.ToInteger(enumerator.Current);
                        _wizard = (TreeWizardForm)Wizard;
                        deviceAccess = (DeviceAccess)DeviceAccessObj;
                        // StoredValue takes the wizard and device access by ref, so the wizard
                        // comes back through _wizard and is assigned to Wizard afterwards.
                        StoredValue parameterStoredValue = new StoredValue(paramValue, portNumber, ref _wizard, ref deviceAccess);
                        Wizard = _wizard;
                        STOREDVALUES.Add(parameterStoredValue);
                    }

                    _wizard = (TreeWizardForm)Wizard;
                    deviceAccess = (DeviceAccess)DeviceAccessObj;
                    // The text box parameters are snapshotted too, because the tune can change
                    // them even though they are not in parametersToWrite.
                    StoredValue irVoltageDropStoredValue = new StoredValue(irvoltagedropTextBox.ParameterNumber, portNumber, ref _wizard, ref deviceAccess);
                    Wizard = _wizard;
                    STOREDVALUES.Add(irVoltageDropStoredValue);
                    _wizard = (TreeWizardForm)Wizard;
                    deviceAccess = (DeviceAccess)DeviceAccessObj;
                    StoredValue fluxCurrentRefStoredValue = new StoredValue(fluxcurrentrefTextBox.ParameterNumber, portNumber, ref _wizard, ref deviceAccess);
                    Wizard = _wizard;
                    STOREDVALUES.Add(fluxCurrentRefStoredValue);
                }
                else if (first == false)
                {
                    // Starts from empty so that an earlier summary is not kept.
                    APPLIEDCHANGESCHANGES = "";
                    IEnumerator enumerator2 = default(IEnumerator);
                    {
                        enumerator2 = STOREDVALUES.GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            StoredValue storedvalue = (StoredValue)enumerator2.Current;
                            // Snapshots with an empty update text add nothing. Each changed value
                            // adds an indented line ending in a newline.
                            if (storedvalue.CreateUpdatedString().Length > 0)
                                APPLIEDCHANGESCHANGES += "   " + storedvalue.CreateUpdatedString() + Environment.NewLine;
                        }
                    }

                    // An empty summary means nothing changed: the page is marked clean and reports
                    // the no-changes text. Otherwise it is marked dirty, and a heading is put
                    // before the lines.
                    if (APPLIEDCHANGESCHANGES == "")
                    {
                        Dirty = false;
                        APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.NoChanges + Environment.NewLine;
                    }
                    else
                    {
                        Dirty = true;
                        APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_AutoTune_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Clears the error icon on whichever box raised TextChanged, undoing an error set by
        /// SetMinMax.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError((Control)sender, "");
        }
    }
}
