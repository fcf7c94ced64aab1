/*
 * Runs a wizard page that lets the user start, jog and stop a PF4 drive from a live control panel
 * and confirm whether the motor turns the right way. On load it snapshots a fixed set of
 * parameters as StoredValue objects and queues them to be written; the first Start or Jog press
 * writes their cached values to the drive, and Start also saves and overrides three input and
 * start-source parameters, which page hide restores. The DriveControl raises status and error
 * events that refresh feedback, status text and button states. On hide the page compares the
 * snapshots against current values to build the change summary that GetAppliedChanges returns,
 * alongside the pass or fail text set by the Yes and No radio buttons.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using global::PF4StartupWizard.My.Resources;

namespace PF4StartupWizard{
    public class PF4_DirectionTest_Page : WizardPage {

        /// <summary>
        /// Reference and feedback description read from the device in EnableDriveControl and handed
        /// to driveControl; its strRefUnit fills the reference units label.
        /// </summary>
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
        /// <summary>
        /// Set by OnWizardCancel; once true, DisableDriveControl stops the drive but leaves the
        /// controls enabled, and OnPageUnshow builds no change summary.
        /// </summary>
        protected bool bCanceled;
        /// <summary>
        /// StoredValue snapshots, one per entry of parametersToWrite, created once by
        /// CreatePendingChanges(true) and later compared against current values.
        /// </summary>
        protected Collection STOREDVALUES;
        /// <summary>
        /// True while the queued parameters in parametersToWrite still have to be pushed to the
        /// drive; set on load and whenever the page becomes invisible, cleared by the first Start
        /// or Jog press.
        /// </summary>
        protected bool needToWriteParameters;
        /// <summary>
        /// Pass or fail heading written by the Yes and No handlers; empty means the question was
        /// never answered.
        /// </summary>
        protected string APPLIEDCHANGESTEXT = "";
        /// <summary>
        /// Summary text built on page hide by CreatePendingChanges(false) or
        /// CreatePendingChangesJog.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";
        /// <summary>
        /// Makes CheckForReference ask about the speed reference at most once per page show;
        /// OnPageShow resets it.
        /// </summary>
        protected bool DoNotBotherSpeedRef = false;
        /// <summary>
        /// Parameter numbers queued in OnLoad: 31, 32, 33, 78 and 38.
        /// </summary>
        protected Collection parametersToWrite;
        /// <summary>
        /// True when no Start or Jog press is active; the status handler only re-enables the speed
        /// reference combo when this is true and feedback is zero.
        /// </summary>
        protected bool currentlyStopping = true;
        /// <summary>
        /// Values of parameters 51, 52 and 36 saved by the first Start press, restored in
        /// OnPageUnshow.
        /// </summary>
        protected int DigIn1;
        protected int DigIn2;
        protected int StartSource;
        /// <summary>
        /// Set by a Start press and checked on page hide to decide whether the saved parameters
        /// must be restored; Jog never sets it.
        /// </summary>
        protected bool bMouseDown = false;
        /// <summary>
        /// Guards the save of DigIn1, DigIn2 and StartSource so repeated Start presses do not
        /// overwrite the saved originals with the overridden values.
        /// </summary>
        protected bool DigInsSet = false;

        private IContainer components;
        private Label _offlineLabel;
        private Label _referenceUnitsLabel;
        private Label _referenceLabel;
        private TextBox _referenceTextBox;
        private Button _stopBtn;
        private Button _startBtn;
        private TextBox _fdbckTextBox;
        private ParameterTextBox _jogRefTextBox;
        private RadioButton _noRadioButton;
        private RadioButton _yesRadioButton;
        private Label _motorDirectionQuestionLabel;
        private Label _jogReferenceUnitsLabel;
        private Label _completedLabel;
        private PictureBox _completedPicture;
        private Button _jogBtn;
        private DriveControl _driveControl;
        private Label _jogReferenceLabel;
        private TextBox _statusTextBox;
        private Panel _controlPanel;
        private TabControl _TabControl1;
        private TabPage _Offline;
        private Panel _offlinePanel;
        private TabPage _Online;
        private Label _titleLabel;
        private RichTextBox _explanationLabel;
        private Label _Label3;
        private RichTextBox _CautionText;
        private Label _Label2;
        private ParameterComboBox _speedReferenceComboBox;
        private Label _motorcontrolLabel;
        private RichTextBox _MotorDataTextBox;
        private Label _Label1;

        /// <summary>
        /// Signature used by SetLabelText to re-invoke itself on the UI thread.
        /// </summary>
        protected delegate void SetLabelText_Del(ref Label label, ref string Text);

        internal virtual Label offlineLabel {
            get {
                return _offlineLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _offlineLabel = value;
            }
        }
        protected virtual Label referenceUnitsLabel {
            get {
                return _referenceUnitsLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _referenceUnitsLabel = value;
            }
        }
        protected virtual Label referenceLabel {
            get {
                return _referenceLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _referenceLabel = value;
            }
        }
        internal virtual TextBox referenceTextBox {
            get {
                return _referenceTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Each event-wiring setter detaches its handler from the previous control before
                // storing the new one and attaching, so replacing a control never leaves the page
                // subscribed to both the old and the new instance.
                EventHandler handler = referenceTextBox_TextChanged;
                TextBox referenceTextBox = _referenceTextBox;
                if (referenceTextBox != null) {
                    referenceTextBox.TextChanged -= handler;
                }
                _referenceTextBox = value;
                referenceTextBox = _referenceTextBox;
                if (referenceTextBox != null) {
                    referenceTextBox.TextChanged += handler;
                }
            }
        }
        protected virtual Button stopBtn {
            get {
                return _stopBtn;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler downHandler = stopBtn_MouseDown;
                MouseEventHandler upHandler = stopBtn_MouseUp;
                Button stopBtn = _stopBtn;
                if (stopBtn != null) {
                    stopBtn.MouseDown -= downHandler;
                    stopBtn.MouseUp -= upHandler;
                }
                _stopBtn = value;
                stopBtn = _stopBtn;
                if (stopBtn != null) {
                    stopBtn.MouseDown += downHandler;
                    stopBtn.MouseUp += upHandler;
                }
            }
        }
        protected virtual Button startBtn {
            get {
                return _startBtn;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler downHandler = startBtn_MouseDown;
                MouseEventHandler upHandler = startBtn_MouseUp;
                Button startBtn = _startBtn;
                if (startBtn != null) {
                    startBtn.MouseDown -= downHandler;
                    startBtn.MouseUp -= upHandler;
                }
                _startBtn = value;
                startBtn = _startBtn;
                if (startBtn != null) {
                    startBtn.MouseDown += downHandler;
                    startBtn.MouseUp += upHandler;
                }
            }
        }
        protected virtual TextBox fdbckTextBox {
            get {
                return _fdbckTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _fdbckTextBox = value;
            }
        }
        protected virtual ParameterTextBox jogRefTextBox {
            get {
                return _jogRefTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler handler = jogRefTextBox_TextChanged;
                ParameterTextBox jogRefTextBox = _jogRefTextBox;
                if (jogRefTextBox != null) {
                    jogRefTextBox.TextChanged -= handler;
                }
                _jogRefTextBox = value;
                jogRefTextBox = _jogRefTextBox;
                if (jogRefTextBox != null) {
                    jogRefTextBox.TextChanged += handler;
                }
            }
        }
        protected virtual RadioButton noRadioButton {
            get {
                return _noRadioButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler handler = noRadioButton_CheckedChanged;
                RadioButton noRadioButton = _noRadioButton;
                if (noRadioButton != null) {
                    noRadioButton.CheckedChanged -= handler;
                }
                _noRadioButton = value;
                noRadioButton = _noRadioButton;
                if (noRadioButton != null) {
                    noRadioButton.CheckedChanged += handler;
                }
            }
        }
        protected virtual RadioButton yesRadioButton {
            get {
                return _yesRadioButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler handler = yesRadioButton_CheckedChanged;
                RadioButton yesRadioButton = _yesRadioButton;
                if (yesRadioButton != null) {
                    yesRadioButton.CheckedChanged -= handler;
                }
                _yesRadioButton = value;
                yesRadioButton = _yesRadioButton;
                if (yesRadioButton != null) {
                    yesRadioButton.CheckedChanged += handler;
                }
            }
        }
        protected virtual Label motorDirectionQuestionLabel {
            get {
                return _motorDirectionQuestionLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _motorDirectionQuestionLabel = value;
            }
        }
        protected virtual Label jogReferenceUnitsLabel {
            get {
                return _jogReferenceUnitsLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _jogReferenceUnitsLabel = value;
            }
        }
        protected virtual Label completedLabel {
            get {
                return _completedLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _completedLabel = value;
            }
        }
        protected virtual PictureBox completedPicture {
            get {
                return _completedPicture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _completedPicture = value;
            }
        }
        protected virtual Button jogBtn {
            get {
                return _jogBtn;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler downHandler = jogBtn_MouseDown;
                MouseEventHandler upHandler = jogBtn_MouseUp;
                Button jogBtn = _jogBtn;
                if (jogBtn != null) {
                    jogBtn.MouseDown -= downHandler;
                    jogBtn.MouseUp -= upHandler;
                }
                _jogBtn = value;
                jogBtn = _jogBtn;
                if (jogBtn != null) {
                    jogBtn.MouseDown += downHandler;
                    jogBtn.MouseUp += upHandler;
                }
            }
        }
        protected virtual DriveControl driveControl {
            get {
                return _driveControl;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Both drive events are routed to this page; the status event drives all live UI
                // refreshes while control runs, and the error event stops control.
                StatusFeedbackEventHandler statusHandler = driveControl_ReceivedStatusMessage;
                LostControlEventHandler errorHandler = driveControl_ReceivedErrorMessage;
                DriveControl driveControl = _driveControl;
                if (driveControl != null) {
                    driveControl.ReceivedStatusMessage -= statusHandler;
                    driveControl.ReceivedErrorMessage -= errorHandler;
                }
                _driveControl = value;
                driveControl = _driveControl;
                if (driveControl != null) {
                    driveControl.ReceivedStatusMessage += statusHandler;
                    driveControl.ReceivedErrorMessage += errorHandler;
                }
            }
        }
        protected virtual Label jogReferenceLabel {
            get {
                return _jogReferenceLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _jogReferenceLabel = value;
            }
        }
        protected virtual TextBox statusTextBox {
            get {
                return _statusTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _statusTextBox = value;
            }
        }
        internal virtual Panel controlPanel {
            get {
                return _controlPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _controlPanel = value;
            }
        }
        internal virtual TabControl TabControl1 {
            get {
                return _TabControl1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _TabControl1 = value;
            }
        }
        internal virtual TabPage Offline {
            get {
                return _Offline;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Offline = value;
            }
        }
        internal virtual Panel offlinePanel {
            get {
                return _offlinePanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _offlinePanel = value;
            }
        }
        internal virtual TabPage Online {
            get {
                return _Online;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Online = value;
            }
        }

        /// <summary>
        /// Parameterless constructor used by the designer; it leaves the parameter controls on
        /// their design-time port.
        /// </summary>
        public PF4_DirectionTest_Page() {
            this.Load += PF4_DirectionTest_Page_Load_1;
            bCanceled = false;
            STOREDVALUES = new Microsoft.VisualBasic.Collection();
            APPLIEDCHANGESTEXT = "";
            APPLIEDCHANGESCHANGES = "";
            parametersToWrite = new Microsoft.VisualBasic.Collection();
            currentlyStopping = true;
            bMouseDown = false;
            DigInsSet = false;
            InitializeComponent();
        }//New

        /// <summary>
        /// The parent must be the PF4StartupWizard form, since the cast to read m_Port throws for
        /// any other TreeWizardForm; the port is then copied into the two parameter-bound controls
        /// so they read and write the same drive port as the page.
        /// </summary>
        public PF4_DirectionTest_Page(TreeWizardForm parent) {
            this.Load += PF4_DirectionTest_Page_Load_1;
            bCanceled = false;
            STOREDVALUES = new Microsoft.VisualBasic.Collection();
            APPLIEDCHANGESTEXT = "";
            APPLIEDCHANGESCHANGES = "";
            parametersToWrite = new Microsoft.VisualBasic.Collection();
            currentlyStopping = true;
            bMouseDown = false;
            DigInsSet = false;
            InitializeComponent();
            portNumber = ((PF4StartupWizard)parent).m_Port;
            jogRefTextBox.PortNumber = portNumber;
            jogRefTextBox.PortNumber = portNumber;
            speedReferenceComboBox.PortNumber = portNumber;
        }//New

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base page
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual Label titleLabel {
            get {
                return _titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _titleLabel = value;
            }
        }

        protected virtual RichTextBox explanationLabel {
            get {
                return _explanationLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _explanationLabel = value;
            }
        }

        protected virtual Label Label3 {
            get {
                return _Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label3 = value;
            }
        }
        protected virtual RichTextBox CautionText {
            get {
                return _CautionText;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _CautionText = value;
            }
        }
        protected virtual Label Label2 {
            get {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label2 = value;
            }
        }

        protected virtual ParameterComboBox speedReferenceComboBox {
            get {
                return _speedReferenceComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler handler = speedReferenceComboBox_SelectedIndexChanged;
                ParameterComboBox speedReferenceComboBox = _speedReferenceComboBox;
                if (speedReferenceComboBox != null) {
                    speedReferenceComboBox.SelectedIndexChanged -= handler;
                }
                _speedReferenceComboBox = value;
                speedReferenceComboBox = _speedReferenceComboBox;
                if (speedReferenceComboBox != null) {
                    speedReferenceComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        protected virtual Label motorcontrolLabel {
            get {
                return _motorcontrolLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _motorcontrolLabel = value;
            }
        }
        protected virtual RichTextBox MotorDataTextBox {
            get {
                return _MotorDataTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _MotorDataTextBox = value;
            }
        }
        internal virtual Label Label1 {
            get {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label1 = value;
            }
        }
        /// <summary>
        /// Builds the layout: the drive controls live in controlPanel on the Online tab and the
        /// drive-offline message on the Offline tab, while the speed reference combo is bound to
        /// parameter 38 and the jog reference box to parameter 78, both on port 0 until the parent
        /// constructor sets the real port.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF4_DirectionTest_Page));
            this.titleLabel = new Label();
            this.explanationLabel = new RichTextBox();
            this.Label3 = new Label();
            this.CautionText = new RichTextBox();
            this.MotorDataTextBox = new RichTextBox();
            this.Label2 = new Label();
            this.speedReferenceComboBox = new ParameterComboBox();
            this.motorcontrolLabel = new Label();
            this.Label1 = new Label();
            this.offlineLabel = new Label();
            this.referenceUnitsLabel = new Label();
            this.referenceLabel = new Label();
            this.referenceTextBox = new TextBox();
            this.stopBtn = new Button();
            this.startBtn = new Button();
            this.fdbckTextBox = new TextBox();
            this.jogRefTextBox = new ParameterTextBox();
            this.noRadioButton = new RadioButton();
            this.yesRadioButton = new RadioButton();
            this.motorDirectionQuestionLabel = new Label();
            this.jogReferenceUnitsLabel = new Label();
            this.completedLabel = new Label();
            this.completedPicture = new PictureBox();
            this.jogBtn = new Button();
            this.driveControl = new DriveControl();
            this.jogReferenceLabel = new Label();
            this.statusTextBox = new TextBox();
            this.controlPanel = new Panel();
            this.TabControl1 = new TabControl();
            this.Offline = new TabPage();
            this.offlinePanel = new Panel();
            this.Online = new TabPage();
            ((System.ComponentModel.ISupportInitialize)this.completedPicture).BeginInit();
            this.controlPanel.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.Offline.SuspendLayout();
            this.offlinePanel.SuspendLayout();
            this.Online.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // explanationLabel
            // 
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.explanationLabel.BorderStyle = BorderStyle.None;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            this.explanationLabel.TabStop = false;
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // CautionText
            // 
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BorderStyle = BorderStyle.None;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // MotorDataTextBox
            // 
            resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
            this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MotorDataTextBox.BorderStyle = BorderStyle.None;
            this.MotorDataTextBox.Name = "MotorDataTextBox";
            this.MotorDataTextBox.ReadOnly = true;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // speedReferenceComboBox
            // 
            this.speedReferenceComboBox.AllowReserved = false;
            this.speedReferenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.speedReferenceComboBox, "speedReferenceComboBox");
            this.speedReferenceComboBox.HideReserved = true;
            this.speedReferenceComboBox.KeepFocusWhenInvalid = false;
            this.speedReferenceComboBox.Name = "speedReferenceComboBox";
            this.speedReferenceComboBox.ParameterID = new ParameterID(0, 38, ParameterType.RealParameter);
            this.speedReferenceComboBox.ParameterNumber = 38;
            this.speedReferenceComboBox.PortNumber = 0;
            this.speedReferenceComboBox.SelectedEnum = -1;
            // 
            // motorcontrolLabel
            // 
            resources.ApplyResources(this.motorcontrolLabel, "motorcontrolLabel");
            this.motorcontrolLabel.Name = "motorcontrolLabel";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // offlineLabel
            // 
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.offlineLabel.Name = "offlineLabel";
            // 
            // referenceUnitsLabel
            // 
            resources.ApplyResources(this.referenceUnitsLabel, "referenceUnitsLabel");
            this.referenceUnitsLabel.Name = "referenceUnitsLabel";
            // 
            // referenceLabel
            // 
            resources.ApplyResources(this.referenceLabel, "referenceLabel");
            this.referenceLabel.Name = "referenceLabel";
            // 
            // referenceTextBox
            // 
            resources.ApplyResources(this.referenceTextBox, "referenceTextBox");
            this.referenceTextBox.Name = "referenceTextBox";
            // 
            // stopBtn
            // 
            resources.ApplyResources(this.stopBtn, "stopBtn");
            this.stopBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.stopBtn.Name = "stopBtn";
            // 
            // startBtn
            // 
            resources.ApplyResources(this.startBtn, "startBtn");
            this.startBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.startBtn.Name = "startBtn";
            // 
            // fdbckTextBox
            // 
            this.fdbckTextBox.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.fdbckTextBox, "fdbckTextBox");
            this.fdbckTextBox.Name = "fdbckTextBox";
            this.fdbckTextBox.ReadOnly = true;
            // 
            // jogRefTextBox
            // 
            this.jogRefTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.jogRefTextBox, "jogRefTextBox");
            this.jogRefTextBox.Name = "jogRefTextBox";
            this.jogRefTextBox.OverrideParameterBounds = false;
            this.jogRefTextBox.ParameterID = new ParameterID(0, 78, ParameterType.RealParameter);
            this.jogRefTextBox.ParameterNumber = 78;
            this.jogRefTextBox.PortNumber = 0;
            this.jogRefTextBox.UserEngMaxValue = "0";
            this.jogRefTextBox.UserEngMinValue = "0";
            this.jogRefTextBox.UserInternalMaxValue = 0;
            this.jogRefTextBox.UserInternalMinValue = 0;
            // 
            // noRadioButton
            // 
            resources.ApplyResources(this.noRadioButton, "noRadioButton");
            this.noRadioButton.Name = "noRadioButton";
            // 
            // yesRadioButton
            // 
            resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
            this.yesRadioButton.Name = "yesRadioButton";
            // 
            // motorDirectionQuestionLabel
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // jogReferenceUnitsLabel
            // 
            resources.ApplyResources(this.jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
            this.jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
            // 
            // completedLabel
            // 
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Name = "completedLabel";
            // 
            // completedPicture
            // 
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // jogBtn
            // 
            resources.ApplyResources(this.jogBtn, "jogBtn");
            this.jogBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.jogBtn.Name = "jogBtn";
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = Command_PF4.None;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // jogReferenceLabel
            // 
            resources.ApplyResources(this.jogReferenceLabel, "jogReferenceLabel");
            this.jogReferenceLabel.Name = "jogReferenceLabel";
            // 
            // statusTextBox
            // 
            this.statusTextBox.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.statusTextBox);
            this.controlPanel.Controls.Add(this.jogReferenceLabel);
            this.controlPanel.Controls.Add(this.driveControl);
            this.controlPanel.Controls.Add(this.jogBtn);
            this.controlPanel.Controls.Add(this.completedPicture);
            this.controlPanel.Controls.Add(this.completedLabel);
            this.controlPanel.Controls.Add(this.jogReferenceUnitsLabel);
            this.controlPanel.Controls.Add(this.motorDirectionQuestionLabel);
            this.controlPanel.Controls.Add(this.yesRadioButton);
            this.controlPanel.Controls.Add(this.noRadioButton);
            this.controlPanel.Controls.Add(this.jogRefTextBox);
            this.controlPanel.Controls.Add(this.fdbckTextBox);
            this.controlPanel.Controls.Add(this.startBtn);
            this.controlPanel.Controls.Add(this.stopBtn);
            this.controlPanel.Controls.Add(this.referenceTextBox);
            this.controlPanel.Controls.Add(this.referenceLabel);
            this.controlPanel.Controls.Add(this.referenceUnitsLabel);
            resources.ApplyResources(this.controlPanel, "controlPanel");
            this.controlPanel.Name = "controlPanel";
            // 
            // TabControl1
            // 
            resources.ApplyResources(this.TabControl1, "TabControl1");
            this.TabControl1.Controls.Add(this.Offline);
            this.TabControl1.Controls.Add(this.Online);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.SizeMode = TabSizeMode.Fixed;
            // 
            // Offline
            // 
            this.Offline.Controls.Add(this.offlinePanel);
            resources.ApplyResources(this.Offline, "Offline");
            this.Offline.Name = "Offline";
            this.Offline.UseVisualStyleBackColor = true;
            // 
            // offlinePanel
            // 
            this.offlinePanel.Controls.Add(this.offlineLabel);
            resources.ApplyResources(this.offlinePanel, "offlinePanel");
            this.offlinePanel.Name = "offlinePanel";
            // 
            // Online
            // 
            this.Online.Controls.Add(this.controlPanel);
            resources.ApplyResources(this.Online, "Online");
            this.Online.Name = "Online";
            this.Online.UseVisualStyleBackColor = true;
            // 
            // PF4_DirectionTest_Page
            // 
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.speedReferenceComboBox);
            this.Controls.Add(this.motorcontrolLabel);
            this.Controls.Add(this.MotorDataTextBox);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.explanationLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.Label2);
            this.Name = "PF4_DirectionTest_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)this.completedPicture).EndInit();
            this.controlPanel.ResumeLayout((false));
            this.controlPanel.PerformLayout();
            this.TabControl1.ResumeLayout((false));
            this.Offline.ResumeLayout((false));
            this.offlinePanel.ResumeLayout((false));
            this.Online.ResumeLayout((false));
            this.ResumeLayout((false));
        }//InitializeComponent

        /// <summary>
        /// In design mode only the base load runs, because the resources and the wizard host the
        /// rest relies on are not available there.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if (DesignMode) {
                base.OnLoad(e);
                return;
            }
            CautionText.Rtf = My.Resources.PF4_DirectionTest_Page2.CautionText;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.jogBtn, My.Resources.PF4_DirectionTest_Page2.JogTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.stopBtn, My.Resources.PF4_DirectionTest_Page2.StopTooltip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.startBtn, My.Resources.PF4_DirectionTest_Page2.StartTooltip);
            // These five parameter numbers are the set that is snapshotted for the change summary
            // and written to the drive on the first Start or Jog press.
            parametersToWrite.Add(31, null, null, null);
            parametersToWrite.Add(32, null, null, null);
            parametersToWrite.Add(33, null, null, null);
            parametersToWrite.Add(78, null, null, null);
            parametersToWrite.Add(38, null, null, null);
            needToWriteParameters = true;
            // Takes the before-snapshot now, before any write from this page, so later comparisons
            // show what the page changed.
            CreatePendingChanges(true);
            int connectedPortValue = 0;
            DeviceAccessObj.GetConnectedPortValue(out connectedPortValue);
            // A negative connected port value shows the speed reference combo and its label; any
            // other value leaves them as built and shows the motor data text instead.
            if (connectedPortValue < 0) {
                speedReferenceComboBox.Visible = true;
                speedReferenceComboBox.Enabled = true;
                motorcontrolLabel.Visible = true;
            }
            else {
                MotorDataTextBox.Text = My.Resources.PF4_DirectionTest_Page2.MotorDataText;
            }
            // Clears the dirty flag after setup so loading the page alone does not count as a
            // change.
            Dirty = false;
            base.OnLoad(e);
        }//OnLoad

		/// <summary>
		/// Returns either nothing or a heading followed by the change summary: the pass or fail
		/// text when the direction question was answered, otherwise a not-completed heading when a
		/// summary exists, and an empty list when both strings are empty.
		/// </summary>
		public override ArrayList GetAppliedChanges() {
			ArrayList arrayList1 = new ArrayList();
			if (APPLIEDCHANGESTEXT.Length > 0) {
				arrayList1.Add(APPLIEDCHANGESTEXT);
				arrayList1.Add(APPLIEDCHANGESCHANGES);
			} else if (APPLIEDCHANGESCHANGES.Length > 0) {
				arrayList1.Add(My.Resources.PF4_DirectionTest_Page2.DirectionTestNotCompleted);
				arrayList1.Add(APPLIEDCHANGESCHANGES);
			}
			return arrayList1;
		}//GetAppliedChanges

		public override ArrayList GetPendingChanges() {
			//nothing to do.
			ArrayList arrayList1 = new ArrayList();
			return arrayList1;
		}//GetPendingChanges

		public override void InitializePageParameters() {
			base.InitializePageParameters();
		}//InitializePageParameters


        /// <summary>
        /// Safe to call from the drive-control thread: off the UI thread it marshals itself through
        /// Invoke, but only when the page handle exists, otherwise the text is not set at all.
        /// </summary>
        protected void SetLabelText(ref Label label, ref string Text) {
            if (label.InvokeRequired) {
                if (IsHandleCreated) {
                    Invoke(new SetLabelText_Del(SetLabelText), label, Text);
                }
            }
            else {
                label.Text = Text;
            }
        }//SetLabelText

        /// <summary>
        /// Three outcomes: an online writable drive selects the Online tab and starts drive
        /// control; an offline writable drive and any read-only session both select the Offline
        /// tab, differing only in the message shown.
        /// </summary>
        public override void OnPageShow() {
            bool IsDeviceOnlineResult = false;
            DeviceAccessObj.IsDeviceOnline(out IsDeviceOnlineResult);
            bool ReadOnlyMode = DeviceAccessObj.ReadOnlyMode;
            if (IsDeviceOnlineResult && !ReadOnlyMode) {
                TabControl1.SelectedIndex = 1;
                EnableDriveControl();
            }
            else if (!ReadOnlyMode) {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = My.Resources.PF4_DirectionTest_Page2.DriveOffline;
            }
            else {
                DisableDriveControl();
                TabControl1.SelectedIndex = 0;
                offlineLabel.Text = My.Resources.PF4_DirectionTest_Page2.ReadOnlyMode;
            }
            // Allows the speed reference question to be asked again on this visit.
            DoNotBotherSpeedRef = false;
        }//OnPageShow

        public override void OnWizardCancel() {
            bCanceled = true;
        }//OnWizardCancel

        /// <summary>
        /// Stops drive control first, then, if Start was pressed, waits for the drive before
        /// restoring the saved parameters, and finally builds the change summary unless the wizard
        /// was cancelled.
        /// </summary>
        public override void OnPageUnshow() {
            if (driveControl.ControlThreadIsRunning) {
                DisableDriveControl();
            }
            if (bMouseDown) {
                bMouseDown = false;
                int statusValue = 0;
                int count = 0;
                int err = -1;
                Cursor.Current = Cursors.WaitCursor;
                // Polls parameter 6 up to 45 times, 500 ms apart, so the UI can block for about
                // 22.5 seconds; the loop ends early once a read succeeds with bit 0 clear, which
                // leaves err at 0.
                while (count < 45) {
                    err = DeviceAccessObj.GetParameterValue(portNumber, 6, out statusValue);
                    if (err == 0 && (statusValue & 1) == 0) {
                        count = 45;
                        continue;
                    }
                    count++;
                    Thread.Sleep(500);
                    // Resetting err after a sleep means that if all 45 reads fail or keep bit 0
                    // set, err ends at -1 and the saved values are not written back.
                    err = -1;
                }
                Cursor.Current = Cursors.Default;
                // Restores parameters 51, 52 and 36 to what the first Start press found, then
                // clears DigInsSet so the next Start saves them afresh.
                if (err == 0 && DigInsSet) {
                    Wizard.WriteInternalValueToParameter(DigIn1, 51, portNumber, false);
                    Wizard.WriteInternalValueToParameter(DigIn2, 52, portNumber, false);
                    Wizard.WriteInternalValueToParameter(StartSource, 36, portNumber, false);
                    DigInsSet = false;
                }
            }
            if (!bCanceled) {
                // If Start or Jog already wrote the queued parameters, every snapshot is compared;
                // otherwise only the jog reference, which its text box writes directly, can have
                // changed.
                if (!needToWriteParameters) {
                    CreatePendingChanges(false);
                }
                else {
                    CreatePendingChangesJog();
                }
            }
        }//OnPageUnshow

		/// <summary>
		/// Enables the live controls, loads the reference and feedback description into
		/// driveControl and the units label, pushes the current reference text, and only then
		/// starts the control loop.
		/// </summary>
		protected void EnableDriveControl() {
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

			driveControl.SetDriveReferenceText(referenceTextBox.Text);  //make sure we catch any changes

			driveControl.StartDriveControl(DeviceAccessObj, 05);
		}//EnableDriveControl

		/// <summary>
		/// The stop command and a zero reference are set before StopDriveControl is called, and the
		/// wait cursor is restored on both exits.
		/// </summary>
		protected void DisableDriveControl() {
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			driveControl.DriveLogicCommand = Command_PF4.Stop;
			driveControl.DriveReference = 0;
			driveControl.StopDriveControl();
			// After a cancel the controls are left as they are, since the page is going away.
			if (bCanceled) {
				Cursor.Current = System.Windows.Forms.Cursors.Default;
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

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}//DisableDriveControl

		/// <summary>
		/// CheckedChanged fires for both the button that gains and the one that loses the check, so
		/// the handler runs only for the newly checked one.
		/// </summary>
		protected void yesRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (yesRadioButton.Checked) {
				yesRadioButtonHandler();
			}
		}//yesRadioButton_CheckedChanged

		/// <summary>
		/// Marks the test passed; the text becomes the heading of the applied changes list.
		/// </summary>
		protected virtual void yesRadioButtonHandler() {
			completedPicture.Visible = true;
			completedLabel.Text = My.Resources.PF4_DirectionTest_Page2.TestPassed;
			APPLIEDCHANGESTEXT = My.Resources.PF4_DirectionTest_Page2.DirectionTestCompleted + System.Environment.NewLine;
		}//yesRadioButtonHandler

		/// <summary>
		/// Same guard as the Yes handler: only the newly checked button acts.
		/// </summary>
		protected void noRadioButton_CheckedChanged(System.Object sender, System.EventArgs e) {
			if (noRadioButton.Checked) {
				noRadioButtonHandler();
			}
		}//noRadioButton_CheckedChanged

		/// <summary>
		/// Marks the test failed, shows the wiring message box, and stores the wiring heading for
		/// the applied changes list.
		/// </summary>
		protected virtual void noRadioButtonHandler() {
			completedPicture.Visible = false;
			completedLabel.Text = My.Resources.PF4_DirectionTest_Page2.TestFailed;
            MessageBox.Show(My.Resources.PF4_DirectionTest_Page2.WireMessage, My.Resources.PF4_DirectionTest_Page2.WireTitle);
			APPLIEDCHANGESTEXT = My.Resources.PF4_DirectionTest_Page2.DirectionTestWire + System.Environment.NewLine;
		}//noRadioButtonHandler

		/// <summary>
		/// While held, Start first saves and overrides parameters 51, 52 and 36, checks the speed
		/// reference, writes any queued parameters and refreshes the reference before issuing the
		/// Start command; releasing the button clears the command.
		/// </summary>
		protected void startBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			bMouseDown = true;
			this.Cursor = Cursors.WaitCursor;
			if (!DigInsSet) {
				DigIn1 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 51).InternalValue;
				DigIn2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 52).InternalValue;
				StartSource = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 36).InternalValue;
				// Each override is written only when the current value differs, e.g. a start
				// source already at 5 is left alone.
				if (DigIn1 != 0) {
					Wizard.WriteInternalValueToParameter(0L, 51, portNumber, false);
				}
				if (DigIn2 != 0) {
					Wizard.WriteInternalValueToParameter(0L, 52, portNumber, false);
				}
				if (StartSource != 5) {
					Wizard.WriteInternalValueToParameter(5L, 36, portNumber, false);
				}

				DigInsSet = true;
			}

			currentlyStopping = false;
			// Must run before the Start command so a changed speed reference is in place when the
			// drive starts.
			CheckForReference();

			//write any special orange colored parameters
			if (needToWriteParameters) {
				// Writes the wizard's cached internal value of each queued parameter to the drive,
				// so values edited on earlier pages reach the drive before it runs.
				foreach (object parameterID in parametersToWrite) {
					int parameterNumber = Conversions.ToInteger(parameterID);
					Wizard.WriteInternalValueToParameter((long)(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parameterNumber).pi.nValue), parameterNumber, portNumber, false);
				}

				// Cleared so the writes happen once per page visit; OnVisibleChanged sets it again
				// when the page is hidden.
				needToWriteParameters = false;
			}

			driveControl.SetDriveReferenceText(referenceTextBox.Text);  //make sure we catch any changes
			driveControl.DriveLogicCommand = Command_PF4.Start;
			// The direction question becomes answerable only after the motor has been run at least
			// once.
			noRadioButton.Enabled = true;
			yesRadioButton.Enabled = true;
			motorDirectionQuestionLabel.Enabled = true;
			Cursor = Cursors.Default;
		}//startBtn_MouseDown

		/// <summary>
		/// The Start command is only held while the mouse button is down.
		/// </summary>
		protected void startBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			driveControl.DriveLogicCommand = Command_PF4.None;
		}//startBtn_MouseUp

		protected void stopBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			// Stop and fault clear are sent together as one combined flag value.
			driveControl.DriveLogicCommand = Command_PF4.Stop | Command_PF4.ClearFault;
		}//stopBtn_MouseDown

		/// <summary>
		/// Releasing Stop clears the command and marks the drive as stopping, which lets the status
		/// handler re-enable the speed reference combo once feedback reads zero.
		/// </summary>
		protected void stopBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			driveControl.DriveLogicCommand = Command_PF4.None;
			currentlyStopping = true;
		}//stopBtn_MouseUp

		/// <summary>
		/// Unlike Start, Jog neither saves the input parameters nor checks the speed reference; it
		/// disables a visible speed reference combo, writes any queued parameters once, then sends
		/// Jog while held.
		/// </summary>
		protected void jogBtn_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			if (speedReferenceComboBox.Visible) {
				speedReferenceComboBox.Enabled = false;
			}
			//no parameters are set so don't enable the OK button
			if (needToWriteParameters) {
				foreach (object parameterID in parametersToWrite) {
					int parameterNumber = Conversions.ToInteger(parameterID);
					Wizard.WriteInternalValueToParameter((long)(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parameterNumber).pi.nValue), parameterNumber, portNumber, false);
				}

				needToWriteParameters = false;
			}
			driveControl.DriveLogicCommand = Command_PF4.Jog;
			noRadioButton.Enabled = true;
			yesRadioButton.Enabled = true;
			motorDirectionQuestionLabel.Enabled = true;
		}//jogBtn_MouseDown

		protected void jogBtn_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			driveControl.DriveLogicCommand = Command_PF4.None;
			currentlyStopping = true;
		}//jogBtn_MouseUp

		/// <summary>
		/// Called on each drive status message; it updates feedback text, start and jog
		/// availability and the status line from the latest drive values.
		/// </summary>
		protected void driveControl_ReceivedStatusMessage(System.Object sender, System.EventArgs e) {
			if (speedReferenceComboBox.Visible) {
				// The combo is only editable when feedback is exactly 0 and no Start or Jog press
				// is active; for example, feedback 0 during a held Start keeps it disabled.
				if (driveControl.DriveFeedback == 0 & currentlyStopping) {
					speedReferenceComboBox.Enabled = true;
				}
				else {
					speedReferenceComboBox.Enabled = false;
				}
			}

			fdbckTextBox.Text = driveControl.DriveFeedbackText;
			// Start and Jog are enabled only while both bits of mask 0x60 in the logic status are
			// clear; either bit set disables both buttons.
			if ((driveControl.DriveLogicStatus & 0x60) == 0) {
				jogBtn.Enabled = true;
				startBtn.Enabled = true;
			}
			else {
				jogBtn.Enabled = false;
				startBtn.Enabled = false;
			}

			string strDriveStatus = "";
			// A non-zero result from the status text read is shown as lost communication instead
			// of a stale status.
			if (DeviceAccessObj.GetDeviceStatusText(portNumber, out strDriveStatus) == 0) {
				statusTextBox.Text = strDriveStatus.Trim();
			}
			else {
				statusTextBox.Text = My.Resources.PF4_DirectionTest_Page2.LostComm;
			}
		}//driveControl_ReceivedStatusMessage

        /// <summary>
        /// Any loss-of-control event informs the user, then stops drive control and disables the
        /// panel.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e) {
            MessageBox.Show(My.Resources.PF4_DirectionTest_Page2.CommLossMessage, My.Resources.PF4_DirectionTest_Page2.CommLossTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            DisableDriveControl();
        }//driveControl_ReceivedErrorMessage

        /// <summary>
        /// Hiding the page re-arms the parameter writes, so the next visit writes the queued values
        /// again on its first Start or Jog.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            if (!Visible) {
                needToWriteParameters = true;
            }
        }//OnVisibleChanged

        /// <summary>
        /// With first true it snapshots each queued parameter once, skipping if snapshots already
        /// exist so a second load adds no duplicates; with first false it joins every snapshot's
        /// non-empty update string into the summary and sets Dirty from whether any exist.
        /// </summary>
        protected void CreatePendingChanges(bool first) {
            if ((first) & (STOREDVALUES.Count == 0)) {
                foreach (object parameterID in parametersToWrite) {
                    TreeWizardForm wizard = Wizard;
                    DeviceAccess deviceAccess = DeviceAccessObj;
                    // StoredValue takes the wizard and device access by ref, so locals are passed
                    // and the wizard is assigned back afterwards.
                    StoredValue storedValue = new StoredValue(Conversions.ToInteger(parameterID), portNumber, ref wizard, ref deviceAccess);
                    Wizard = wizard;
                    STOREDVALUES.Add(storedValue, null, null, null);
                }
            }
            else if ((first) == false) {
                APPLIEDCHANGESCHANGES = "";
                foreach (object storedItem in STOREDVALUES) {
                    if ((((StoredValue)(storedItem)).CreateUpdatedString().Length > 0)) {
                        APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + ((StoredValue)(storedItem)).CreateUpdatedString();
                    }
                }
                // No differences yields the no-changes text and a clean page; otherwise the
                // changes heading is prefixed, e.g. two changed parameters give the heading
                // followed by two indented lines.
                if (APPLIEDCHANGESCHANGES == "") {
                    Dirty = false;
                    APPLIEDCHANGESCHANGES = My.Resources.PF4_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
                }
                else {
                    Dirty = true;
                    APPLIEDCHANGESCHANGES = My.Resources.PF4_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
                }
            }
        }

        /// <summary>
        /// Same summary as CreatePendingChanges(false), but limited to the snapshot whose parameter
        /// matches the jog reference box.
        /// </summary>
        protected void CreatePendingChangesJog() {
            APPLIEDCHANGESCHANGES = "";
            foreach (object storedItem in STOREDVALUES) {
                if ((((StoredValue)(storedItem)).savedParameter == jogRefTextBox.ParameterNumber) && (((StoredValue)(storedItem)).CreateUpdatedString().Length > 0)) {
                    APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + ((StoredValue)(storedItem)).CreateUpdatedString();
                }
            }

            if (APPLIEDCHANGESCHANGES == "") {
                Dirty = false;
                APPLIEDCHANGESCHANGES = My.Resources.PF4_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
            } else {
                Dirty = true;
                APPLIEDCHANGESCHANGES = My.Resources.PF4_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
            }
        }

        /// <summary>
        /// Parent is null until InitializeComponent adds the combo to the page, so selections set
        /// while it is being built are not written to the drive.
        /// </summary>
        private void speedReferenceComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (Parent != null) {
                speedReferenceComboBox.WriteToParameter();
            }
        }

        /// <summary>
        /// Runs only when the speed reference combo is hidden and only once per page show: it reads
        /// the speed reference parameter and, if it is not 5 and the user agrees, writes 5 and
        /// refreshes the wizard's cached copy with the new display string.
        /// </summary>
        private void CheckForReference() {
            int val = 0;
            string NewValue = string.Empty;

            if (!DoNotBotherSpeedRef) {
                if (!speedReferenceComboBox.Visible) {
                    speedReferenceComboBox.Enabled = true;

                    DeviceAccessObj.GetParameterValue(portNumber, speedReferenceComboBox.ParameterNumber, out val);

                    if (5 != val && Interaction.MsgBox(string.Format(My.Resources.PF4_DirectionTest_Page2.SpeedReferenceMessage, 5), MsgBoxStyle.YesNo, My.Resources.PF4_DirectionTest_Page2.SpeedReferenceTitle) == MsgBoxResult.Yes) {

                        Wizard.WriteInternalValueToParameter(5L, speedReferenceComboBox.ParameterNumber, portNumber, false);

                        DeviceAccessObj.GetParameterEngineerValueString(portNumber, speedReferenceComboBox.ParameterNumber, out NewValue);

                        ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, speedReferenceComboBox.ParameterNumber, NewValue);
                    }

                    // The combo is re-disabled whether or not the user accepted, and the question
                    // is not asked again until the page is shown again.
                    speedReferenceComboBox.Enabled = false;

                    DoNotBotherSpeedRef = true;
                }
            }
        }

        /// <summary>
        /// Validation runs on every edit so the error marker tracks the text as it is typed.
        /// </summary>
        private void referenceTextBox_TextChanged(System.Object sender, System.EventArgs e) {
            validateReferenceTextBox();
        }

        /// <summary>
        /// Sets the error marker when the minimum frequency check fails or when
        /// SetDriveReferenceText returns true, and clears it only when neither happens; nothing
        /// runs before a wizard host exists.
        /// </summary>
        private void validateReferenceTextBox() {
            if (Wizard != null) {
                //check min frequency
                if (!CheckMinimumFrequency()) {
                    SetReferenceError();
                }
                else if (driveControl.SetDriveReferenceText(referenceTextBox.Text)) {
                    SetReferenceError();
                }
                else {
                    //everything is good to go
                    ResetReferenceError();
                }
            }
        }

        /// <summary>
        /// Returns false for text that does not parse as a number, so non-numeric text always shows
        /// the error.
        /// </summary>
        private bool CheckMinimumFrequency() {
            double refDbl = 0.0;
            
            //checks to see if its out of bounds at the Min freq
            //but, only checks this if it is online
            
            if (!double.TryParse(referenceTextBox.Text, out refDbl)) {
                return (false);
            }

            bool isOnline = false;
            
            DeviceAccessObj.IsDeviceOnline(out isOnline);
            
            if (isOnline) {
                int minFreqRaw = 0;
                DeviceAccessObj.GetParameterValue(portNumber, 34, out minFreqRaw);
                refDbl *= 10; // convert to 0.1Hz because min freq is in 0.1Hz raw value
                // Example: text 2.5 becomes 25, and with a raw minimum of 30 the check fails; with
                // a raw minimum of 20 it passes.
                if (refDbl < minFreqRaw) {
                    //if so disable next
                    SetReferenceError();
                    return (false);
                }
            }
            
            return (true);
        }

        /// <summary>
        /// Uses the wizard's shared error provider, so the marker appears next to the reference box
        /// in the host form.
        /// </summary>
        private void SetReferenceError() {
            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, My.Resources.PF4_DirectionTest_Page2.NonLegalRefValue);
        }

        private void ResetReferenceError() {
            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(referenceTextBox, string.Empty);
        }

        /// <summary>
        /// Writes the jog reference straight to the drive on each edit, but only once device access
        /// exists and the page has finished loading, so designer and load-time text changes are not
        /// written.
        /// </summary>
        private void jogRefTextBox_TextChanged(System.Object sender, System.EventArgs e) {
            if (DeviceAccessObj != null & WizardPageLoaded) {
                jogRefTextBox.WriteToParameter();
            }
        }

        /// <summary>
        /// Outside design mode the tab strip is shrunk to a one-pixel item height so the user
        /// cannot switch tabs, leaving OnPageShow to choose the tab; the reference is then
        /// validated so the error marker starts in the right state.
        /// </summary>
        private void PF4_DirectionTest_Page_Load_1(object sender, EventArgs e) {
            if (DesignMode) {
                //to see the tests
                TabControl1.SelectedIndex = 1;
            }
            else {
                //to get rid of the tabs
                TabControl1.ItemSize = new Size(0, 1);
            }
            validateReferenceTextBox();
        }
    }
}
