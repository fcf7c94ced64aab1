/*
 * Runs an interactive check of motor direction from a wizard page and reports which drive
 * parameters changed while the page was shown. OnLoad builds the list of parameter numbers in
 * parametersToWrite and snapshots each one into STOREDVALUES. OnPageShow then picks the Online or
 * Offline tab, starts DriveControl polling and, when the encoder labels are visible, starts a
 * background thread that refreshes them. While the page is shown, the start, stop and jog buttons
 * set DriveLogicCommand while the mouse is held and set it back to 0 on release, and the first
 * start or jog press writes the cached parameter values to the drive. OnPageUnshow stops the
 * thread and the drive control, restores the DigIn parameters that a start press zeroed, and
 * builds the change summary that GetAppliedChanges returns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZenmeTro;
using RADrvWizardControls;
using PF70ECStartupWizard.My.Resources;
using StoredValue = PF700VCStartupWizard.StoredValue;

namespace PF70ECStartupWizard
{
    /// <summary>
    /// Controls that need event wiring sit behind properties with backing fields; the page state
    /// lives in the protected fields after InitializeComponent, and the yes/no handlers are virtual
    /// so a derived page can replace what a direction answer records.
    /// </summary>
    public class PF70_PF70EC_DirectionTest_Page : WizardPage
    {

        /// <summary>
        /// Load is subscribed before InitializeComponent. Because OnLoad calls base.OnLoad last,
        /// the Load handler runs only after the parameter list and snapshot are built.
        /// </summary>
        public PF70_PF70EC_DirectionTest_Page()
        {
            Load += PF70_PF70EC_DirectionTest_Page_Load;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        private IContainer components;

        /// <summary>
        /// Backing fields for the controls whose property setters move event handlers. Assigning a
        /// new control through the property detaches the handlers from the old instance and
        /// attaches them to the new one.
        /// </summary>
        private Button _jogBtn;
        private DriveControl _driveControl;
        private Button _startBtn;
        private Button _stopBtn;
        private TextBox _referenceTextBox;
        private ParameterTextBox _jogRefTextBox;
        private RadioButton _yesRadioButton;
        private RadioButton _noRadioButton;
        private ParameterComboBox _speedReferenceComboBox;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        internal virtual TabControl TabControl1 { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual TabPage Offline { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual TabPage Online { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label titleLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        /// <summary>
        /// The setter is used once by InitializeComponent. Any later assignment moves both mouse
        /// handlers so that only one button at a time drives the jog command.
        /// </summary>
        protected virtual Button jogBtn
        {
            get
            {
                return _jogBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A freshly built delegate still removes the earlier subscription, because
                // delegates with the same target and method compare equal.
                MouseEventHandler withEventsField_MouseDown = new MouseEventHandler(jogBtn_MouseDown);
                MouseEventHandler withEventsField_MouseUp = new MouseEventHandler(jogBtn_MouseUp);
                if (_jogBtn is object)
                {
                    _jogBtn.MouseDown -= withEventsField_MouseDown;
                    _jogBtn.MouseUp -= withEventsField_MouseUp;
                }
                _jogBtn = value;
                if (_jogBtn is object)
                {
                    _jogBtn.MouseDown += withEventsField_MouseDown;
                    _jogBtn.MouseUp += withEventsField_MouseUp;
                }
            }
        }

        protected virtual Label jogReferenceLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        /// <summary>
        /// Wires the status and error events. Status messages refresh the feedback, button and
        /// status text, and an error message shuts drive control down.
        /// </summary>
        protected virtual DriveControl driveControl
        {
            get
            {
                return _driveControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                ZenmeTro.StatusFeedbackEventHandler StatusFeedbackEventHandler1 = new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
                ZenmeTro.LostControlEventHandler LostControlEventHandler1 = new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
                if (_driveControl is object)
                {
                    _driveControl.ReceivedStatusMessage -= StatusFeedbackEventHandler1;
                    _driveControl.ReceivedErrorMessage -= LostControlEventHandler1;
                }

                _driveControl = value;
                if (_driveControl is object)
                {
                    _driveControl.ReceivedStatusMessage += StatusFeedbackEventHandler1;
                    _driveControl.ReceivedErrorMessage += LostControlEventHandler1;
                }
            }
        }

        protected virtual PictureBox completedPicture { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label completedLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual RichTextBox explanationLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label motorDirectionQuestionLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label jogReferenceUnitsLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        /// <summary>
        /// Same wiring pattern as jogBtn. MouseDown starts the run command and MouseUp sets
        /// DriveLogicCommand back to 0.
        /// </summary>
        protected virtual Button startBtn
        {
            get
            {
                return _startBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler withEventsField_MouseDown = new MouseEventHandler(startBtn_MouseDown);
                MouseEventHandler withEventsField_MouseUp = new MouseEventHandler(startBtn_MouseUp);
                if (_startBtn is object)
                {
                    _startBtn.MouseDown -= withEventsField_MouseDown;
                    _startBtn.MouseUp -= withEventsField_MouseUp;
                }

                _startBtn = value;
                if (_startBtn is object)
                {
                    _startBtn.MouseDown += withEventsField_MouseDown;
                    _startBtn.MouseUp += withEventsField_MouseUp;
                }
            }
        }

        /// <summary>
        /// Same wiring pattern. Pressing writes the stop value to DriveLogicCommand, and releasing
        /// writes 0 and marks the page as stopping.
        /// </summary>
        protected virtual Button stopBtn
        {
            get
            {
                return _stopBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler withEventsField_MouseDown = new MouseEventHandler(stopBtn_MouseDown);
                MouseEventHandler withEventsField_MouseUp = new MouseEventHandler(stopBtn_MouseUp);
                if (_stopBtn is object)
                {
                    _stopBtn.MouseDown -= withEventsField_MouseDown;
                    _stopBtn.MouseUp -= withEventsField_MouseUp;
                }

                _stopBtn = value;
                if (_stopBtn is object)
                {
                    _stopBtn.MouseDown += withEventsField_MouseDown;
                    _stopBtn.MouseUp += withEventsField_MouseUp;
                }
            }
        }

        /// <summary>
        /// Validates each text edit against the drive control and shows an error marker next to the
        /// box.
        /// </summary>
        internal virtual TextBox referenceTextBox
        {
            get
            {
                return _referenceTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler withEventsField_TextChanged = referenceTextBox_TextChanged;
                if (_referenceTextBox is object)
                {
                    _referenceTextBox.TextChanged -= withEventsField_TextChanged;
                }

                _referenceTextBox = value;
                if (_referenceTextBox is object)
                {
                    _referenceTextBox.TextChanged += withEventsField_TextChanged;
                }
            }
        }

        protected virtual Label referenceLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label referenceUnitsLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        /// <summary>
        /// Each text change writes the jog value straight to its parameter once the page has
        /// loaded.
        /// </summary>
        protected virtual ParameterTextBox jogRefTextBox
        {
            get
            {
                return _jogRefTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler withEventsField_TextChanged = jogRefTextBox_TextChanged;
                if (_jogRefTextBox is object)
                {
                    ((Control)_jogRefTextBox).TextChanged -= withEventsField_TextChanged;
                }

                _jogRefTextBox = value;
                if (_jogRefTextBox is object)
                {
                    ((Control)_jogRefTextBox).TextChanged += withEventsField_TextChanged;
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires for both the checked and the unchecked button, so the handler
        /// filters on Checked.
        /// </summary>
        protected virtual RadioButton yesRadioButton
        {
            get
            {
                return _yesRadioButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler withEventsField_CheckedChanged = yesRadioButton_CheckedChanged;
                if (_yesRadioButton is object)
                {
                    _yesRadioButton.CheckedChanged -= withEventsField_CheckedChanged;
                }

                _yesRadioButton = value;
                if (_yesRadioButton is object)
                {
                    _yesRadioButton.CheckedChanged += withEventsField_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Mirror of yesRadioButton. Only the transition to checked runs the No handler.
        /// </summary>
        protected virtual RadioButton noRadioButton
        {
            get
            {
                return _noRadioButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler withEventsField_CheckedChanged = noRadioButton_CheckedChanged;
                if (_noRadioButton is object)
                {
                    _noRadioButton.CheckedChanged -= withEventsField_CheckedChanged;
                }

                _noRadioButton = value;
                if (_noRadioButton is object)
                {
                    _noRadioButton.CheckedChanged += withEventsField_CheckedChanged;
                }
            }
        }

        protected virtual Label Label3 { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual RichTextBox CautionText { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual Panel controlPanel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual Label offlineLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual TextBox statusTextBox { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual TextBox fdbckTextBox { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual Label Label2 { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        /// <summary>
        /// A selection change writes the chosen value to parameter 90 through the combo box itself.
        /// </summary>
        protected virtual ParameterComboBox speedReferenceComboBox
        {
            get
            {
                return _speedReferenceComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler withEventsField_SelectedIndexChanged = speedReferenceComboBox_SelectedIndexChanged;
                if (_speedReferenceComboBox is object)
                {
                    ((ComboBox)_speedReferenceComboBox).SelectedIndexChanged -= withEventsField_SelectedIndexChanged;
                }

                _speedReferenceComboBox = value;
                if (_speedReferenceComboBox is object)
                {
                    ((ComboBox)_speedReferenceComboBox).SelectedIndexChanged += withEventsField_SelectedIndexChanged;
                }
            }
        }

        protected virtual Label motorcontrolLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        protected virtual RichTextBox MotorDataTextBox { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual Label encoderCount { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual Label encoderCountLabel { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }
        internal virtual Label Label1 { get; [MethodImpl(MethodImplOptions.Synchronized)]
        set; }

        /// <summary>
        /// Assigning through the properties here is what hooks every event handler. jogRefTextBox
        /// is bound to parameter 100 and speedReferenceComboBox to parameter 90, both on port 0.
        /// The combo box gets its values before it is added to a parent, which its
        /// SelectedIndexChanged handler relies on.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PF70_PF70EC_DirectionTest_Page));
            titleLabel = new Label();
            jogReferenceLabel = new Label();
            driveControl = new DriveControl();
            jogBtn = new Button();
            completedPicture = new PictureBox();
            completedLabel = new Label();
            jogReferenceUnitsLabel = new Label();
            explanationLabel = new RichTextBox();
            motorDirectionQuestionLabel = new Label();
            yesRadioButton = new RadioButton();
            noRadioButton = new RadioButton();
            jogRefTextBox = new ParameterTextBox();
            fdbckTextBox = new TextBox();
            startBtn = new Button();
            stopBtn = new Button();
            referenceTextBox = new TextBox();
            referenceLabel = new Label();
            referenceUnitsLabel = new Label();
            Label3 = new Label();
            CautionText = new RichTextBox();
            controlPanel = new Panel();
            statusTextBox = new TextBox();
            offlineLabel = new Label();
            MotorDataTextBox = new RichTextBox();
            Label2 = new Label();
            speedReferenceComboBox = new ParameterComboBox();
            motorcontrolLabel = new Label();
            encoderCount = new Label();
            encoderCountLabel = new Label();
            Label1 = new Label();
            TabControl1 = new TabControl();
            Offline = new TabPage();
            Online = new TabPage();
            ((System.ComponentModel.ISupportInitialize)completedPicture).BeginInit();
            controlPanel.SuspendLayout();
            TabControl1.SuspendLayout();
            Offline.SuspendLayout();
            Online.SuspendLayout();
            SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // jogReferenceLabel
            // 
            resources.ApplyResources(jogReferenceLabel, "jogReferenceLabel");
            jogReferenceLabel.Name = "jogReferenceLabel";
            // 
            // driveControl
            // 
            resources.ApplyResources(driveControl, "driveControl");
            driveControl.BackColor = SystemColors.ControlText;
            driveControl.DriveLogicCommand = 0;
            driveControl.Name = "driveControl";
            // 
            // jogBtn
            // 
            resources.ApplyResources(jogBtn, "jogBtn");
            jogBtn.ForeColor = SystemColors.Control;
            jogBtn.Name = "jogBtn";
            // 
            // completedPicture
            // 
            resources.ApplyResources(completedPicture, "completedPicture");
            completedPicture.Name = "completedPicture";
            completedPicture.TabStop = false;
            // 
            // completedLabel
            // 
            resources.ApplyResources(completedLabel, "completedLabel");
            completedLabel.Name = "completedLabel";
            // 
            // jogReferenceUnitsLabel
            // 
            resources.ApplyResources(jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
            jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
            // 
            // explanationLabel
            // 
            resources.ApplyResources(explanationLabel, "explanationLabel");
            explanationLabel.BackColor = SystemColors.Control;
            explanationLabel.BorderStyle = BorderStyle.None;
            explanationLabel.Name = "explanationLabel";
            explanationLabel.ReadOnly = true;
            explanationLabel.TabStop = false;
            // 
            // motorDirectionQuestionLabel
            // 
            resources.ApplyResources(motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // yesRadioButton
            // 
            resources.ApplyResources(yesRadioButton, "yesRadioButton");
            yesRadioButton.Name = "yesRadioButton";
            // 
            // noRadioButton
            // 
            resources.ApplyResources(noRadioButton, "noRadioButton");
            noRadioButton.Name = "noRadioButton";
            // 
            // jogRefTextBox
            // 
            resources.ApplyResources(jogRefTextBox, "jogRefTextBox");
            jogRefTextBox.KeepFocusWhenInvalid = false;
            jogRefTextBox.Name = "jogRefTextBox";
            jogRefTextBox.OverrideParameterBounds = false;
            jogRefTextBox.ParameterID = new ParameterID(0, 100, ParameterType.RealParameter);
            jogRefTextBox.ParameterNumber = 100;
            jogRefTextBox.PortNumber = 0;
            jogRefTextBox.UserEngMaxValue = "0";
            jogRefTextBox.UserEngMinValue = "0";
            jogRefTextBox.UserInternalMaxValue = 0;
            jogRefTextBox.UserInternalMinValue = 0;
            // 
            // fdbckTextBox
            // 
            resources.ApplyResources(fdbckTextBox, "fdbckTextBox");
            fdbckTextBox.BorderStyle = BorderStyle.None;
            fdbckTextBox.Name = "fdbckTextBox";
            fdbckTextBox.ReadOnly = true;
            // 
            // startBtn
            // 
            resources.ApplyResources(startBtn, "startBtn");
            startBtn.ForeColor = SystemColors.Control;
            startBtn.Name = "startBtn";
            // 
            // stopBtn
            // 
            resources.ApplyResources(stopBtn, "stopBtn");
            stopBtn.ForeColor = SystemColors.Control;
            stopBtn.Name = "stopBtn";
            // 
            // referenceTextBox
            // 
            resources.ApplyResources(referenceTextBox, "referenceTextBox");
            referenceTextBox.Name = "referenceTextBox";
            // 
            // referenceLabel
            // 
            resources.ApplyResources(referenceLabel, "referenceLabel");
            referenceLabel.Name = "referenceLabel";
            // 
            // referenceUnitsLabel
            // 
            resources.ApplyResources(referenceUnitsLabel, "referenceUnitsLabel");
            referenceUnitsLabel.Name = "referenceUnitsLabel";
            // 
            // Label3
            // 
            resources.ApplyResources(Label3, "Label3");
            Label3.Name = "Label3";
            // 
            // CautionText
            // 
            resources.ApplyResources(CautionText, "CautionText");
            CautionText.BackColor = SystemColors.Control;
            CautionText.BorderStyle = BorderStyle.None;
            CautionText.Name = "CautionText";
            CautionText.ReadOnly = true;
            // 
            // controlPanel
            // 
            resources.ApplyResources(controlPanel, "controlPanel");
            controlPanel.Controls.Add(jogReferenceLabel);
            controlPanel.Controls.Add(statusTextBox);
            controlPanel.Controls.Add(driveControl);
            controlPanel.Controls.Add(jogBtn);
            controlPanel.Controls.Add(completedPicture);
            controlPanel.Controls.Add(completedLabel);
            controlPanel.Controls.Add(jogReferenceUnitsLabel);
            controlPanel.Controls.Add(motorDirectionQuestionLabel);
            controlPanel.Controls.Add(yesRadioButton);
            controlPanel.Controls.Add(noRadioButton);
            controlPanel.Controls.Add(jogRefTextBox);
            controlPanel.Controls.Add(fdbckTextBox);
            controlPanel.Controls.Add(startBtn);
            controlPanel.Controls.Add(stopBtn);
            controlPanel.Controls.Add(referenceTextBox);
            controlPanel.Controls.Add(referenceLabel);
            controlPanel.Controls.Add(referenceUnitsLabel);
            controlPanel.Name = "controlPanel";
            // 
            // statusTextBox
            // 
            resources.ApplyResources(statusTextBox, "statusTextBox");
            statusTextBox.BorderStyle = BorderStyle.None;
            statusTextBox.Name = "statusTextBox";
            statusTextBox.ReadOnly = true;
            // 
            // offlineLabel
            // 
            resources.ApplyResources(offlineLabel, "offlineLabel");
            offlineLabel.ForeColor = SystemColors.ActiveBorder;
            offlineLabel.Name = "offlineLabel";
            // 
            // MotorDataTextBox
            // 
            resources.ApplyResources(MotorDataTextBox, "MotorDataTextBox");
            MotorDataTextBox.BackColor = SystemColors.Control;
            MotorDataTextBox.BorderStyle = BorderStyle.None;
            MotorDataTextBox.Name = "MotorDataTextBox";
            MotorDataTextBox.ReadOnly = true;
            // 
            // Label2
            // 
            resources.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            // 
            // speedReferenceComboBox
            // 
            resources.ApplyResources(speedReferenceComboBox, "speedReferenceComboBox");
            speedReferenceComboBox.AllowReserved = false;
            speedReferenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            speedReferenceComboBox.HideReserved = true;
            speedReferenceComboBox.KeepFocusWhenInvalid = false;
            speedReferenceComboBox.Name = "speedReferenceComboBox";
            speedReferenceComboBox.ParameterID = new ParameterID(0, 90, ParameterType.RealParameter);
            speedReferenceComboBox.ParameterNumber = 90;
            speedReferenceComboBox.PortNumber = 0;
            speedReferenceComboBox.SelectedEnum = -1;
            // 
            // motorcontrolLabel
            // 
            resources.ApplyResources(motorcontrolLabel, "motorcontrolLabel");
            motorcontrolLabel.Name = "motorcontrolLabel";
            // 
            // encoderCount
            // 
            resources.ApplyResources(encoderCount, "encoderCount");
            encoderCount.Name = "encoderCount";
            // 
            // encoderCountLabel
            // 
            resources.ApplyResources(encoderCountLabel, "encoderCountLabel");
            encoderCountLabel.Name = "encoderCountLabel";
            // 
            // Label1
            // 
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            // 
            // TabControl1
            // 
            resources.ApplyResources(TabControl1, "TabControl1");
            TabControl1.Controls.Add(Offline);
            TabControl1.Controls.Add(Online);
            TabControl1.Name = "TabControl1";
            TabControl1.SelectedIndex = 0;
            TabControl1.SizeMode = TabSizeMode.Fixed;
            // 
            // Offline
            // 
            resources.ApplyResources(Offline, "Offline");
            Offline.Controls.Add(offlineLabel);
            Offline.Name = "Offline";
            Offline.UseVisualStyleBackColor = true;
            // 
            // Online
            // 
            resources.ApplyResources(Online, "Online");
            Online.Controls.Add(controlPanel);
            Online.Name = "Online";
            Online.UseVisualStyleBackColor = true;
            // 
            // PF70_PF70EC_DirectionTest_Page
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(TabControl1);
            Controls.Add(Label1);
            Controls.Add(encoderCount);
            Controls.Add(encoderCountLabel);
            Controls.Add(speedReferenceComboBox);
            Controls.Add(motorcontrolLabel);
            Controls.Add(MotorDataTextBox);
            Controls.Add(Label3);
            Controls.Add(CautionText);
            Controls.Add(explanationLabel);
            Controls.Add(titleLabel);
            Controls.Add(Label2);
            Name = "PF70_PF70EC_DirectionTest_Page";
            ((System.ComponentModel.ISupportInitialize)completedPicture).EndInit();
            controlPanel.ResumeLayout(false);
            controlPanel.PerformLayout();
            TabControl1.ResumeLayout(false);
            Offline.ResumeLayout(false);
            Online.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Set by OnWizardCancel. It makes DisableDriveControl return before disabling controls and
        /// stops OnPageUnshow from building a change summary.
        /// </summary>
        protected bool bCanceled;
        /// <summary>
        /// Snapshots of the listed parameters, taken once on first load. CreatePendingChanges and
        /// CreatePendingChangesJog compare against them to build the change text.
        /// </summary>
        protected Microsoft.VisualBasic.Collection STOREDVALUES = new Microsoft.VisualBasic.Collection();
        /// <summary>
        /// True means the cached values must be written to the drive before the next start or jog.
        /// OnLoad and OnVisibleChanged set it, and the first press after that clears it.
        /// </summary>
        protected bool needToWriteParameters;
        /// <summary>
        /// The direction-test result line. It stays empty until Yes or No is chosen, and
        /// GetAppliedChanges uses that emptiness to tell a finished test from an unfinished one.
        /// </summary>
        protected string APPLIEDCHANGESTEXT = "";
        /// <summary>
        /// The parameter change summary. After any non-cancelled OnPageUnshow it is never empty,
        /// because the no-changes text is stored when nothing changed.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";
        /// <summary>
        /// Offset added to the connected port value to get the expected value of parameter 90. For
        /// example, port 2 gives 2 + 17 = 19.
        /// </summary>
        protected int CONNECTEDTHROUGHPORT1_MINUS1 = 17;
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
        /// <summary>
        /// Limits the parameter 90 prompt in CheckForReference to one per showing. OnPageShow
        /// resets it.
        /// </summary>
        protected bool DoNotBotherSpeedRef;
        /// <summary>
        /// Thread that runs UpdateEncoder. It is null whenever no thread has been started, so
        /// OnPageShow knows to create one.
        /// </summary>
        protected Thread EncoderUpdater;
        /// <summary>
        /// Loop flag for UpdateEncoder. CloseThread clears it, and so does a failed read.
        /// </summary>
        protected bool IndicatorUpdate;
        /// <summary>
        /// True while parameters 361–366 have been zeroed by a start press and their earlier values
        /// are held in DigIn1–DigIn6.
        /// </summary>
        protected bool DigInsSet;
        protected Microsoft.VisualBasic.Collection parametersToWrite = new Microsoft.VisualBasic.Collection();
        /// <summary>
        /// True unless start has been pressed and no stop or jog release has followed. The status
        /// handler uses it to decide whether the speed reference combo box may be enabled.
        /// </summary>
        protected bool currentlyStopping = true;
        protected int DigIn1;
        protected int DigIn2;
        protected int DigIn3;
        protected int DigIn4;
        protected int DigIn5;
        protected int DigIn6;
        /// <summary>
        /// Set by a start press so that OnPageUnshow knows it must restore parameters 361–366.
        /// </summary>
        protected bool bMouseDown = false;

        /// <summary>
        /// In design mode only the base load runs, because the device and wizard objects are not
        /// available there.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            CautionText.Rtf = My.Resources.PF70_PF70EC_DirectionTest_Page2.CautionText;

            int family;
            // Family code 50 adds parameter 49, and the product revision may add more parameters.
            DeviceAccessObj.GetFamilyCode(portNumber, out family);
            if (family == 50)
            {
                var argunit = (string)null;
                var argnum = (string)null;
                // Microsoft.VisualBasic.Collection.Add takes item, key, before and after. With
                // key, before and after all null, each number is appended without a key, so
                // enumeration follows insertion order and duplicates are not rejected.
                parametersToWrite.Add(49, argnum, null, argunit);
                int parts;
                int rev = 0;
                string xrev = "0";
                DeviceAccessObj.GetProductRev(portNumber, out parts, out rev, out xrev);
                // When parts exceeds 1, the encoder labels are shown, which later makes OnPageShow
                // start the encoder thread, and parameters 88, 412 and 413 are added.
                if (parts > 1)
                {
                    encoderCount.Visible = true;
                    encoderCountLabel.Visible = true;
                    var argunit1 = (string)null;
                    var argnum1 = (string)null;
                    parametersToWrite.Add(88, argnum1, null, argunit1);
                    var argunit2 = (string)null;
                    var argnum2 = (string)null;
                    parametersToWrite.Add(412, argnum2, null, argunit2);
                    var argunit3 = (string)null;
                    var argnum3 = (string)null;
                    parametersToWrite.Add(413, argnum3, null, argunit3);
                }
            }

            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(jogBtn, My.Resources.PF70_PF70EC_DirectionTest_Page2.JogTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(stopBtn, My.Resources.PF70_PF70EC_DirectionTest_Page2.StopTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(startBtn, My.Resources.PF70_PF70EC_DirectionTest_Page2.StartTooltip);
            // These parameters are listed for every family. Parameter 90 goes last, after 100.
            var argunit4 = (string)null;
            var argnum4 = (string)null;
            parametersToWrite.Add(41, argnum4, null, argunit4);
            var argunit5 = (string)null;
            var argnum5 = (string)null;
            parametersToWrite.Add(42, argnum5, null, argunit5);
            var argunit6 = (string)null;
            var argnum6 = (string)null;
            parametersToWrite.Add(43, argnum6, null, argunit6);
            var argunit7 = (string)null;
            var argnum7 = (string)null;
            parametersToWrite.Add(44, argnum7, null, argunit7);
            var argunit8 = (string)null;
            var argnum8 = (string)null;
            parametersToWrite.Add(45, argnum8, null, argunit8);
            var argunit9 = (string)null;
            var argnum9 = (string)null;
            parametersToWrite.Add(46, argnum9, null, argunit9);
            var argunit10 = (string)null;
            var argnum10 = (string)null;
            parametersToWrite.Add(53, argnum10, null, argunit10);
            var argunit11 = (string)null;
            var argnum11 = (string)null;
            parametersToWrite.Add(54, argnum11, null, argunit11);
            var argunit12 = (string)null;
            var argnum12 = (string)null;
            parametersToWrite.Add(69, argnum12, null, argunit12);
            var argunit13 = (string)null;
            var argnum13 = (string)null;
            parametersToWrite.Add(70, argnum13, null, argunit13);
            var argunit14 = (string)null;
            var argnum14 = (string)null;
            parametersToWrite.Add(71, argnum14, null, argunit14);
            var argunit15 = (string)null;
            var argnum15 = (string)null;
            parametersToWrite.Add(72, argnum15, null, argunit15);
            var argunit16 = (string)null;
            var argnum16 = (string)null;
            parametersToWrite.Add(80, argnum16, null, argunit16);
            var argunit17 = (string)null;
            var argnum17 = (string)null;
            parametersToWrite.Add(100, argnum17, null, argunit17);
            var argunit18 = (string)null;
            var argnum18 = (string)null;
            parametersToWrite.Add(90, argnum18, null, argunit18);
            // Forces the first start or jog press to write the cached values of every listed
            // parameter.
            needToWriteParameters = true;
            // The snapshot must come after all the Add calls, because parameters added later would
            // never be compared.
            CreatePendingChanges(true);
            int connectedtoport = 0;
            DeviceAccessObj.GetConnectedPortValue(out connectedtoport);
            // A negative connected-port value shows and enables the combo box for parameter 90.
            // Because the combo box is then visible, CheckForReference skips its automatic prompt.
            if (connectedtoport < 0)
            {
                speedReferenceComboBox.Visible = true;
                speedReferenceComboBox.Enabled = true;
                motorcontrolLabel.Visible = true;
            }
            else
                MotorDataTextBox.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.MotorDataText;

            // Cleared so that loading and snapshotting are not counted as a change on this page.
            Dirty = false;
            base.OnLoad(e);
        }

        /// <summary>
        /// Returns either nothing or a pair: a result line followed by the change summary. With a
        /// result chosen, the pair is the result and the summary. With changes but no result, it is
        /// the "not completed" text and the summary. With neither, the list is empty.
        /// </summary>
        public override System.Collections.ArrayList GetAppliedChanges()
        {
            var arrappliedchanges = new System.Collections.ArrayList();
            if (APPLIEDCHANGESTEXT.Length > 0)
            {
                arrappliedchanges.Add(APPLIEDCHANGESTEXT);
                arrappliedchanges.Add(APPLIEDCHANGESCHANGES);
            }
            else if (APPLIEDCHANGESCHANGES.Length > 0)
            {
                arrappliedchanges.Add(My.Resources.PF70_PF70EC_DirectionTest_Page2.DirectionTestNotCompleted);
                arrappliedchanges.Add(APPLIEDCHANGESCHANGES);
            }

            return arrappliedchanges;
        }


        /// <summary>
        /// This page reports nothing as pending; its changes show up only through
        /// GetAppliedChanges.
        /// </summary>
        public override System.Collections.ArrayList GetPendingChanges()
        {
            var arrpendingchanges = new System.Collections.ArrayList();
            return arrpendingchanges;
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        /// <summary>
        /// Runs on EncoderUpdater and reads parameter 414 about every 500 ms until IndicatorUpdate
        /// is cleared. On a failed read it clears the flag, which ends the loop without sleeping,
        /// and shows LastError only if there is one.
        /// </summary>
        protected void UpdateEncoder()
        {
            string sEncoder = "";
            while (IndicatorUpdate)
            {
                if ((DeviceAccessObj.GetParameterEngineerValueString(portNumber, 414, out sEncoder)) == 0)
                {
                    // SetLabelText takes both arguments by ref, so the label and the text pass
                    // through locals.
                    Label encoderLabel = encoderCount;
                    SetLabelText(ref encoderLabel, ref sEncoder);
                    encoderCount = encoderLabel;
                    Thread.Sleep(500);
                }
                else
                {
                    IndicatorUpdate = false;
                    if ((DeviceAccessObj.LastError.Length > 0))
                        Interaction.MsgBox(DeviceAccessObj.LastError, MsgBoxStyle.OkOnly);
                }
            }
        }

        /// <summary>
        /// Delegate with SetLabelText's signature, used to marshal the call onto the UI thread.
        /// </summary>
        protected delegate void SetLabelText_Del( ref Label label, ref string Text);

        /// <summary>
        /// When called from another thread, it re-invokes itself on the page's thread, where
        /// InvokeRequired is false and the text is set. Invoke blocks the caller until that
        /// finishes. If the page has no window handle yet, the update is dropped.
        /// </summary>
        protected void SetLabelText(ref Label label, ref string Text)
        {
            if (label.InvokeRequired)
            {
                if ((IsHandleCreated))
                {
                    Invoke(new SetLabelText_Del(SetLabelText), new object[] { label, Text });
                }
            }
            else
            {
                label.Text = Text;
            }
        }

        /// <summary>
        /// There are three cases. Online and writable selects tab 1 and starts drive control.
        /// Offline and writable shows the offline text on tab 0. Read-only mode shows its own text
        /// on tab 0 whether or not the drive is online.
        /// </summary>
        public override void OnPageShow()
        {
            bool online;
            bool readonlymode;
            DeviceAccessObj.IsDeviceOnline(out online);
            readonlymode = DeviceAccessObj.ReadOnlyMode;
            if (online && !readonlymode)
            {
                TabControl1.SelectedIndex = 1;
                EnableDriveControl();
            }
            else if (!readonlymode)
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.DriveOffline;
            }
            else
            {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.ReadOnlyMode;
            }

            // Lets CheckForReference ask about parameter 90 again on each showing.
            DoNotBotherSpeedRef = false;
            if ((encoderCount.Visible == true))
            {
                IndicatorUpdate = true;
                // Only one updater runs at a time. CloseThread nulls the field, so the next
                // showing starts a new thread.
                if (EncoderUpdater is null)
                {
                    EncoderUpdater = new Thread(UpdateEncoder);
                    // Copies the UI culture so that culture-dependent text produced on the thread
                    // matches the page.
                    EncoderUpdater.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    EncoderUpdater.Start();
                }
            }

        }

        /// <summary>
        /// Only records the cancel. OnPageUnshow and DisableDriveControl read the flag later.
        /// </summary>
        public override void OnWizardCancel()
        {
            bCanceled = true;
        }

        /// <summary>
        /// Clears the loop flag, then waits up to 1000 ms for the thread to leave its 500 ms sleep
        /// and finish. If it is still alive it calls Abort, ignoring any exception. The field is
        /// nulled in every case so a new thread can be started.
        /// </summary>
        public void CloseThread()
        {
            IndicatorUpdate = false;
            if ((EncoderUpdater is object))
            {
                if ((EncoderUpdater.IsAlive))
                {
                    if ((!EncoderUpdater.Join(1000)))
                    {
                        try
                        {
                            EncoderUpdater.Abort();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                EncoderUpdater = null;
            }
        }

        /// <summary>
        /// The order matters. The encoder thread and drive control stop first, then the zeroed
        /// parameters are restored, then the change summary is built.
        /// </summary>
        public override void OnPageUnshow()
        {
            CloseThread();
            if (driveControl.ControlThreadIsRunning)
            {
                DisableDriveControl();
            }

            // Restores only when a start press happened since the page was last shown.
            if (bMouseDown)
            {
                bMouseDown = false;
                int sts;
                int errorcode = 0;
                int err = -1;
                Cursor.Current = Cursors.WaitCursor;
                // Polls parameter 210 up to 15 times, 1.5 s apart, until a read succeeds with bit
                // value 2 clear. If the first read gives sts 4, then 4 & 2 is 0, so errorcode
                // jumps to 15 and err stays 0. If all 15 tries fail, about 22.5 s pass and err
                // ends at -1, which skips the restore.
                while (errorcode < 15)
                {
                    err = DeviceAccessObj.GetParameterValue(portNumber, 210, out sts);
                    if ((err == 0 & (sts & 2) == 0))
                    {
                        errorcode = 15;
                    }
                    else
                    {
                        errorcode += 1;
                        Thread.Sleep(1500);
                        err = -1;
                    }
                }

                Cursor.Current = Cursors.Default;
                // Writes the saved DigIn1–DigIn6 values back only when the poll ended on a good
                // read and the values had been zeroed, then clears DigInsSet so the next start
                // press saves fresh values.
                if ((err == 0 & DigInsSet == true))
                {
                    Wizard.WriteInternalValueToParameter(DigIn1, 361, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn2, 362, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn3, 363, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn4, 364, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn5, 365, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn6, 366, portNumber, false);
                    DigInsSet = false;
                }

            }

            // If a press wrote the cached values since the page last became visible, every
            // snapshot is compared. Otherwise only parameter 100, which jogRefTextBox writes on
            // each edit, is checked.
            if (!bCanceled)
            {
                if (needToWriteParameters == false)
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
        /// Enables the drive panel, hands the drive control the reference and feedback info from
        /// the device, shows the reference units, and seeds the reference from the text box before
        /// starting the drive control's polling with argument 5.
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
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
            referenceUnitsLabel.Text = referenceAndFeedbackInfo.strRefUnit;
            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            driveControl.StartDriveControl(DeviceAccessObj, 5);
        }

        /// <summary>
        /// Writes logic command 1 and reference 0 before stopping control. On cancel it returns
        /// right after stopping and leaves the panel controls as they are.
        /// </summary>
        protected void DisableDriveControl()
        {
            Cursor.Current = Cursors.WaitCursor;
            driveControl.DriveLogicCommand = 1;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();
            if (bCanceled)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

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

        /// <summary>
        /// Ignores the unchecking event, so exactly one handler runs when the choice switches.
        /// </summary>
        protected void yesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((yesRadioButton.Checked == true))
            {
                yesRadioButtonHandler();
            }
        }

        /// <summary>
        /// Marks the test passed. The text stored here becomes the first item that
        /// GetAppliedChanges returns.
        /// </summary>
        protected virtual void yesRadioButtonHandler()
        {
            completedPicture.Visible = true;
            completedLabel.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.TestPassed;
            APPLIEDCHANGESTEXT = My.Resources.PF70_PF70EC_DirectionTest_Page2.DirectionTestCompleted + Environment.NewLine;
        }

        protected void noRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((noRadioButton.Checked == true))
            {
                noRadioButtonHandler();
            }
        }

        /// <summary>
        /// Marks the test failed and shows the wiring message each time No becomes checked. The
        /// stored text replaces any earlier Yes result.
        /// </summary>
        protected virtual void noRadioButtonHandler()
        {
            completedPicture.Visible = false;
            completedLabel.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.TestFailed;
            MessageBox.Show(My.Resources.PF70_PF70EC_DirectionTest_Page2.WireMessage, My.Resources.PF70_PF70EC_DirectionTest_Page2.WireTitle);
            APPLIEDCHANGESTEXT = My.Resources.PF70_PF70EC_DirectionTest_Page2.DirectionTestWire + Environment.NewLine;
        }

        /// <summary>
        /// The first press saves parameters 361–366 from the cache and writes 0 to each nonzero
        /// one. It then checks parameter 90, writes the cached values once if needed, and holds
        /// logic command 18 until the button is released. The yes/no question is enabled only after
        /// a press.
        /// </summary>
        protected void startBtn_MouseDown(object sender, MouseEventArgs e)
        {
            bMouseDown = true;
            Cursor = Cursors.WaitCursor;
            // The guard keeps the values saved by the first press until OnPageUnshow restores
            // them; without it a second press could save the zeros instead.
            if (DigInsSet == false)
            {
                DigIn1 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 361).InternalValue;
                DigIn2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 362).InternalValue;
                DigIn3 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 363).InternalValue;
                DigIn4 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 364).InternalValue;
                DigIn5 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 365).InternalValue;
                DigIn6 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 366).InternalValue;
                if (DigIn1 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 361, portNumber, false);
                }
                if (DigIn2 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 362, portNumber, false);
                }
                if (DigIn3 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 363, portNumber, false);
                }
                if (DigIn4 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 364, portNumber, false);
                }
                if (DigIn5 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 365, portNumber, false);
                }
                if (DigIn6 != 0)
                {
                    Wizard.WriteInternalValueToParameter(0, 366, portNumber, false);
                }
                DigInsSet = true;
            }

            currentlyStopping = false;
            // Runs before the cached values are written, so a value written here to parameter 90
            // is also put into the cache that the loop below reads.
            CheckForReference();
            if (needToWriteParameters == true)
            {
                {
                    var withBlock = Wizard;
                    // write the cached value of each parameter back to the drive
                    foreach (int parm in parametersToWrite)
                        withBlock.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parm).pi.nValue, parm, portNumber, false);
                }
                needToWriteParameters = false;
            }

            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            // Held only while the mouse button is down. startBtn_MouseUp sets it back to 0.
            driveControl.DriveLogicCommand = 18;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
            Cursor = Cursors.Default;
        }

        protected void startBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
        }

        protected void stopBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Logic command 9 is sent while the button is held.
            driveControl.DriveLogicCommand = 9;
        }

        protected void stopBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            // Marks the drive as stopping, so a feedback of 0 in the next status message can
            // re-enable the speed reference combo box.
            currentlyStopping = true;
        }

        /// <summary>
        /// Jog writes the cached values like start does, but skips the parameter 90 check and
        /// leaves parameters 361–366 untouched. The combo box is locked while jogging.
        /// </summary>
        protected void jogBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if ((speedReferenceComboBox.Visible == true))
            {
                speedReferenceComboBox.Enabled = false;
            }

            if (needToWriteParameters == true)
            {
                {
                    var withBlock = Wizard;
                    // write the cached value of each parameter back to the drive
                    foreach (int parm in parametersToWrite)
                        withBlock.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parm).pi.nValue, parm, portNumber, false);
                }
                needToWriteParameters = false;
            }

            // Logic command 20 is held until release, and jogBtn_MouseUp sets it back to 0.
            driveControl.DriveLogicCommand = 20;
            noRadioButton.Enabled = true;
            yesRadioButton.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
        }

        protected void jogBtn_MouseUp(object sender, MouseEventArgs e)
        {
            driveControl.DriveLogicCommand = 0;
            currentlyStopping = true;
        }

        /// <summary>
        /// The combo box is enabled only when feedback is exactly 0 and the page is stopping. Jog
        /// and start are disabled while bit value 128 of the logic status is set: a status of 132
        /// gives 132 &amp; 128 = 128, which disables them, while a status of 4 gives 0, which
        /// enables them.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            if ((speedReferenceComboBox.Visible == true))
            {
                if ((driveControl.DriveFeedback == 0 & currentlyStopping == true))
                {
                    speedReferenceComboBox.Enabled = true;
                }
                else
                {
                    speedReferenceComboBox.Enabled = false;
                }
            }

            fdbckTextBox.Text = driveControl.DriveFeedbackText;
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

            string sMs = "";
            // A failed status read shows the lost-communication text instead of the device status.
            if ((DeviceAccessObj.GetDeviceStatusText(portNumber, out sMs) == 0))
                statusTextBox.Text = sMs.Trim();
            else
                statusTextBox.Text = My.Resources.PF70_PF70EC_DirectionTest_Page2.LostComm;
        }

        /// <summary>
        /// After the user dismisses the error, drive control is stopped and the panel is disabled,
        /// unless the wizard was cancelled.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            MessageBox.Show(My.Resources.PF70_PF70EC_DirectionTest_Page2.CommLossMessage, My.Resources.PF70_PF70EC_DirectionTest_Page2.CommLossTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DisableDriveControl();
        }

        /// <summary>
        /// Every time the page becomes hidden, the next start or jog press must write the cached
        /// values again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if ((!Visible))
            {
                needToWriteParameters = true;
            }
        }

        /// <summary>
        /// With first true and an empty store, one StoredValue is taken per listed parameter. With
        /// first true and a filled store, nothing happens, so the original values survive a reload.
        /// With first false, the summary is rebuilt. For example, two changed parameters give the
        /// ChangesMade text, a newline, then "   " before each of the two updated strings.
        /// </summary>
        protected void CreatePendingChanges(bool first)
        {
            TreeWizardForm withBlock;
            ZenmeTro.DeviceAccess withBlock1;
            if (first & STOREDVALUES.Count == 0)
            {
                // remember the current value of each parameter
                foreach (int parm in parametersToWrite)
                {
                    withBlock = Wizard;
                    withBlock1 = DeviceAccessObj;
                    // StoredValue takes the wizard and device access by ref, so they go in through
                    // locals and Wizard is reassigned from the local afterwards.
                    var storedValue = new StoredValue(parm, portNumber, ref withBlock, ref withBlock1);
                    Wizard = withBlock;
                    STOREDVALUES.Add(storedValue);
                }
            }
            else if (first == false)
            {
                APPLIEDCHANGESCHANGES = "";
                foreach (StoredValue parm in STOREDVALUES)
                {
                    if ((parm.CreateUpdatedString().Length > 0))
                    {
                        APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + parm.CreateUpdatedString();
                    }
                }

                // An empty summary means no snapshot differs, so the page is not dirty and the
                // no-changes text is stored instead.
                if ((APPLIEDCHANGESCHANGES ?? "") == "")
                {
                    Dirty = false;
                    APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
                }
                else
                {
                    Dirty = true;
                    APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Same summary format as CreatePendingChanges, restricted to the snapshot whose
        /// savedParameter is 100.
        /// </summary>
        protected void CreatePendingChangesJog()
        {
            APPLIEDCHANGESCHANGES = "";
            foreach (StoredValue parm in STOREDVALUES)
            {
                if (parm.savedParameter == 100 && parm.CreateUpdatedString().Length > 0)
                {
                    APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + parm.CreateUpdatedString();
                }
            }

            if ((APPLIEDCHANGESCHANGES ?? "") == "")
            {
                Dirty = false;
                APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
            }
            else
            {
                Dirty = true;
                APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
            }
        }

        /// <summary>
        /// Writes only once the combo box has a parent, so the SelectedEnum value set in
        /// InitializeComponent is not written.
        /// </summary>
        private void speedReferenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((Parent is object))
            {
                speedReferenceComboBox.WriteToParameter();
            }
        }

        /// <summary>
        /// Runs only when the combo box is hidden and the user has not been asked during this
        /// showing. The expected value is the connected port plus 17: for port 3, a parameter 90
        /// value of 20 means no prompt, and any other value asks the user. On Yes it writes 20,
        /// reads the engineering text back and stores that in the cache. The flag is set whatever
        /// the answer.
        /// </summary>
        private void CheckForReference()
        {
            int connectedtoport;
            int reference;
            int newref;
            if ((DoNotBotherSpeedRef == false & speedReferenceComboBox.Visible == false))
            {
                DeviceAccessObj.GetConnectedPortValue(out connectedtoport);
                DeviceAccessObj.GetParameterValue(portNumber, 90, out reference);
                newref = connectedtoport + CONNECTEDTHROUGHPORT1_MINUS1;
                if ((newref != reference))
                {
                    if ((Interaction.MsgBox(string.Format(My.Resources.PF70_PF70EC_DirectionTest_Page2.SpeedReferenceMessage, connectedtoport.ToString()), MsgBoxStyle.YesNo, My.Resources.PF70_PF70EC_DirectionTest_Page2.SpeedReferenceTitle) == MsgBoxResult.Yes))
                    {
                        Wizard.WriteInternalValueToParameter(newref, 90, portNumber, false);
                        string ds = "";
                        DeviceAccessObj.GetParameterEngineerValueString(portNumber, 90, out ds);
                        ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, 90, ds);
                    }
                }

                DoNotBotherSpeedRef = true;
            }

        }

        /// <summary>
        /// A true return from SetDriveReferenceText sets the illegal-value error, and false clears
        /// it. The Wizard check skips edits made before the page is attached to a wizard.
        /// </summary>
        private void referenceTextBox_TextChanged(object sender, EventArgs e)
        {
            if ((Wizard is object))
            {
                if (driveControl.SetDriveReferenceText(referenceTextBox.Text))
                {
                    ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, My.Resources.PF70_PF70EC_DirectionTest_Page2.NonLegalRefValue);
                }
                else
                {
                    ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, "");
                }
            }
        }

        /// <summary>
        /// Writes parameter 100 only after the page has loaded and has a device, so text set during
        /// construction is not written.
        /// </summary>
        private void jogRefTextBox_TextChanged(object sender, EventArgs e)
        {
            if ((DeviceAccessObj is object & WizardPageLoaded))
            {
                jogRefTextBox.WriteToParameter();
            }
        }

        /// <summary>
        /// At run time, tab items 1 pixel high effectively hide the tab headers, so only OnPageShow
        /// switches tabs. In design mode the Online tab is selected so its controls can be seen.
        /// </summary>
        private void PF70_PF70EC_DirectionTest_Page_Load(object sender, EventArgs e)
        {
            if ((DesignMode == false))
            {
                TabControl1.ItemSize = new Size(0, 1);
            }
            else
            {
                TabControl1.SelectedIndex = 1;
            }
        }
    }
}
