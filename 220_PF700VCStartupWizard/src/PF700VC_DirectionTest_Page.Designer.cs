using System;
using System.Windows.Forms;
using ZenmeTro;

namespace PF700VCStartupWizard {
    public partial class PF700VC_DirectionTest_Page : RADrvWizardControls.WizardPage {
        protected string originalJogReferenceText;

        private Button _AgainButton;

        internal virtual Button AgainButton {
            get {
                return _AgainButton;
            }
            set {
                EventHandler eventHandler = AgainButton_Click;
                if (_AgainButton != null) {
                    _AgainButton.Click -= eventHandler;
                }
                _AgainButton = value;
                if (_AgainButton != null) {
                    _AgainButton.Click += eventHandler;
                }
            }
        }

        private Label _AgainLabel;

        internal virtual Label AgainLabel {
            get {
                return _AgainLabel;
            }
            set {
                _AgainLabel = value;
            }
        }

        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;

        private TabControl _TabControl1;

        internal virtual TabControl TabControl1 {
            get {
                return _TabControl1;
            }
            set {
                _TabControl1 = value;
            }
        }

        private TabPage _Offline;

        internal virtual TabPage Offline {
            get {
                return _Offline;
            }
            set {
                _Offline = value;
            }
        }

        private TabPage _Online;

        internal virtual TabPage Online {
            get {
                return _Online;
            }
            set {
                _Online = value;
            }
        }

        public PF700VC_DirectionTest_Page()
        {
            Load += PF700VC_DirectionTest_Page_Load;
            bCanceled = false;
            STOREDVALUES = new Microsoft.VisualBasic.Collection();
            APPLIEDCHANGESTEXT = "";
            APPLIEDCHANGESCHANGES = "";
            CONNECTEDTHROUGHPORT1_MINUS1 = 17;
            EncoderUpdater = null;
            IndicatorUpdate = false;
            parametersToWrite = new Microsoft.VisualBasic.Collection();
            currentlyStopping = true;
            DigInsSet = false;
            wMouseDown = false;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        protected bool bCanceled;

        private System.ComponentModel.IContainer components;

        private Label _titleLabel;

        protected virtual Label titleLabel {
            get {
                return _titleLabel;
            }
            set {
                _titleLabel = value;
            }
        }

        private Button _jogBtn;

        protected virtual Button jogBtn {
            get {
                return _jogBtn;
            }
            set {
                var wMouseDownEventHandler = new MouseEventHandler(jogBtn_MouseDown);
                var wMouseUpEventHandler = new MouseEventHandler(jogBtn_MouseUp);
                if (_jogBtn != null) {
                    _jogBtn.MouseDown -= wMouseDownEventHandler;
                    _jogBtn.MouseUp -= wMouseUpEventHandler;
                }
                _jogBtn = value;
                if (_jogBtn != null) {
                    _jogBtn.MouseDown += wMouseDownEventHandler;
                    _jogBtn.MouseUp += wMouseUpEventHandler;
                }
            }
        }

        private PictureBox _completedPicture;

        protected virtual PictureBox completedPicture {
            get {
                return _completedPicture;
            }
            set {
                _completedPicture = value;
            }
        }

        private Label _completedLabel;

        protected virtual Label completedLabel {
            get {
                return _completedLabel;
            }
            set {
                _completedLabel = value;
            }
        }

        private RichTextBox _explanationLabel;

        protected virtual RichTextBox explanationLabel {
            get {
                return _explanationLabel;
            }
            set {
                _explanationLabel = value;
            }
        }

        private Label _motorDirectionQuestionLabel;

        protected virtual Label motorDirectionQuestionLabel {
            get {
                return _motorDirectionQuestionLabel;
            }
            set {
                _motorDirectionQuestionLabel = value;
            }
        }

        private Label _jogReferenceLabel;

        protected virtual Label jogReferenceLabel {
            get {
                return _jogReferenceLabel;
            }
            set {
                _jogReferenceLabel = value;
            }
        }

        private RADrvWizardControls.DriveControl _driveControl;

        protected virtual RADrvWizardControls.DriveControl driveControl {
            get {
                return _driveControl;
            }
            set {
                ZenmeTro.StatusFeedbackEventHandler eventHandler = driveControl_ReceivedStatusMessage;
                ZenmeTro.LostControlEventHandler eventHandler1 = driveControl_ReceivedErrorMessage;
                if (_driveControl != null) {
                    _driveControl.ReceivedStatusMessage -= eventHandler;
                    _driveControl.ReceivedErrorMessage -= eventHandler1;
                }
                _driveControl = value;
                if (_driveControl != null) {
                    _driveControl.ReceivedStatusMessage += eventHandler;
                    _driveControl.ReceivedErrorMessage += eventHandler1;
                }
            }
        }

        private Label _jogReferenceUnitsLabel;

        protected virtual Label jogReferenceUnitsLabel {
            get {
                return _jogReferenceUnitsLabel;
            }
            set {
                _jogReferenceUnitsLabel = value;
            }
        }

        private Button _startBtn;

        protected virtual Button startBtn {
            get {
                return _startBtn;
            }
            set {
                var wMouseDownEventHandler = new MouseEventHandler(startBtn_MouseDown);
                var wMouseUpEventHandler = new MouseEventHandler(startBtn_MouseUp);
                if (_startBtn != null) {
                    _startBtn.MouseDown -= wMouseDownEventHandler;
                    _startBtn.MouseUp -= wMouseUpEventHandler;
                }
                _startBtn = value;
                if (_startBtn != null) {
                    _startBtn.MouseDown += wMouseDownEventHandler;
                    _startBtn.MouseUp += wMouseUpEventHandler;
                }
            }
        }

        private Button _stopBtn;

        protected virtual Button stopBtn {
            get {
                return _stopBtn;
            }
            set {
                var wMouseDownEventHandler1 = new MouseEventHandler(stopBtn_MouseDown);
                var wMouseUpEventHandler1 = new MouseEventHandler(stopBtn_MouseUp);
                if (_stopBtn != null) {
                    _stopBtn.MouseDown -= wMouseDownEventHandler1;
                    _stopBtn.MouseUp -= wMouseUpEventHandler1;
                }
                _stopBtn = value;
                if (_stopBtn != null) {
                    _stopBtn.MouseDown += wMouseDownEventHandler1;
                    _stopBtn.MouseUp += wMouseUpEventHandler1;
                }
            }
        }

        private TextBox _referenceTextBox;

        internal virtual TextBox referenceTextBox {
            get {
                return _referenceTextBox;
            }
            set {
                EventHandler thisEventHandler = referenceTextBox_TextChanged;
                if (_referenceTextBox != null) {
                    _referenceTextBox.TextChanged -= thisEventHandler;
                }
                _referenceTextBox = value;
                if (_referenceTextBox != null) {
                    _referenceTextBox.TextChanged += thisEventHandler;
                }
            }
        }

        private Label _referenceLabel;

        protected virtual Label referenceLabel {
            get {
                return _referenceLabel;
            }
            set {
                _referenceLabel = value;
            }
        }

        private Label _referenceUnitsLabel;

        protected virtual Label referenceUnitsLabel {
            get {
                return _referenceUnitsLabel;
            }
            set {
                _referenceUnitsLabel = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _jogRefTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox jogRefTextBox {
            get {
                return _jogRefTextBox;
            }
            set {
                EventHandler thisEventHandler1 = jogRefTextBox_TextChanged;
                if (_jogRefTextBox != null) {
                    ((Control)_jogRefTextBox).TextChanged -= thisEventHandler1;
                }
                _jogRefTextBox = value;
                if (_jogRefTextBox != null) {
                    ((Control)_jogRefTextBox).TextChanged += thisEventHandler1;
                }
            }
        }

        private RadioButton _yesRadioButton;

        protected virtual RadioButton yesRadioButton {
            get {
                return _yesRadioButton;
            }
            set {
                EventHandler eventHandler1 = yesRadioButton_CheckedChanged;
                if (_yesRadioButton != null) {
                    _yesRadioButton.CheckedChanged -= eventHandler1;
                }
                _yesRadioButton = value;
                if (_yesRadioButton != null) {
                    _yesRadioButton.CheckedChanged += eventHandler1;
                }
            }
        }

        private RadioButton _noRadioButton;

        protected virtual RadioButton noRadioButton {
            get {
                return _noRadioButton;
            }
            set {
                EventHandler eventHandler = noRadioButton_CheckedChanged;
                if (_noRadioButton != null) {
                    _noRadioButton.CheckedChanged -= eventHandler;
                }
                _noRadioButton = value;
                if (_noRadioButton != null) {
                    _noRadioButton.CheckedChanged += eventHandler;
                }
            }
        }

        private Label _Label3;

        protected virtual Label Label3 {
            get {
                return _Label3;
            }
            set {
                _Label3 = value;
            }
        }

        private RichTextBox _CautionText;

        protected virtual RichTextBox CautionText {
            get {
                return _CautionText;
            }
            set {
                _CautionText = value;
            }
        }

        private Panel _controlPanel;

        internal virtual Panel controlPanel {
            get {
                return _controlPanel;
            }
            set {
                _controlPanel = value;
            }
        }

        private Label _offlineLabel;

        internal virtual Label offlineLabel {
            get {
                return _offlineLabel;
            }
            set {
                _offlineLabel = value;
            }
        }

        private TextBox _statusTextBox;

        protected virtual TextBox statusTextBox {
            get {
                return _statusTextBox;
            }
            set {
                _statusTextBox = value;
            }
        }

        private TextBox _fdbckTextBox;

        protected virtual TextBox fdbckTextBox {
            get {
                return _fdbckTextBox;
            }
            set {
                _fdbckTextBox = value;
            }
        }

        private Label _Label2;

        protected virtual Label Label2 {
            get {
                return _Label2;
            }
            set {
                _Label2 = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _speedReferenceComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox speedReferenceComboBox {
            get {
                return _speedReferenceComboBox;
            }
            set {
                EventHandler eventHandler2 = speedReferenceComboBox_SelectedIndexChanged;
                if (_speedReferenceComboBox != null) {
                    ((ComboBox)_speedReferenceComboBox).SelectedIndexChanged -= eventHandler2;
                }
                _speedReferenceComboBox = value;
                if (_speedReferenceComboBox != null) {
                    ((ComboBox)_speedReferenceComboBox).SelectedIndexChanged += eventHandler2;
                }
            }
        }

        private Label _motorcontrolLabel;

        protected virtual Label motorcontrolLabel {
            get {
                return _motorcontrolLabel;
            }
            set {
                _motorcontrolLabel = value;
            }
        }

        private RichTextBox _MotorDataTextBox;

        protected virtual RichTextBox MotorDataTextBox {
            get {
                return _MotorDataTextBox;
            }
            set {
                _MotorDataTextBox = value;
            }
        }

        private Label _encoderCount;

        internal virtual Label encoderCount {
            get {
                return _encoderCount;
            }
            set {
                _encoderCount = value;
            }
        }

        private Label _encoderCountLabel;

        internal virtual Label encoderCountLabel {
            get {
                return _encoderCountLabel;
            }
            set {
                _encoderCountLabel = value;
            }
        }

        private Label _Label1;

        internal virtual Label Label1 {
            get {
                return _Label1;
            }
            set {
                _Label1 = value;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            var ResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_DirectionTest_Page));
            TabControl1 = new TabControl();
            Offline = new TabPage();
            offlineLabel = new Label();
            Online = new TabPage();
            controlPanel = new Panel();
            AgainButton = new Button();
            AgainLabel = new Label();
            statusTextBox = new TextBox();
            jogReferenceLabel = new Label();
            driveControl = new RADrvWizardControls.DriveControl();
            jogBtn = new Button();
            completedPicture = new PictureBox();
            completedLabel = new Label();
            jogReferenceUnitsLabel = new Label();
            motorDirectionQuestionLabel = new Label();
            yesRadioButton = new RadioButton();
            noRadioButton = new RadioButton();
            jogRefTextBox = new RADrvWizardControls.ParameterTextBox();
            fdbckTextBox = new TextBox();
            startBtn = new Button();
            stopBtn = new Button();
            referenceTextBox = new TextBox();
            referenceLabel = new Label();
            referenceUnitsLabel = new Label();
            Label1 = new Label();
            encoderCount = new Label();
            encoderCountLabel = new Label();
            speedReferenceComboBox = new RADrvWizardControls.ParameterComboBox();
            motorcontrolLabel = new Label();
            MotorDataTextBox = new RichTextBox();
            Label3 = new Label();
            CautionText = new RichTextBox();
            explanationLabel = new RichTextBox();
            titleLabel = new Label();
            Label2 = new Label();
            TabControl1.SuspendLayout();
            Offline.SuspendLayout();
            Online.SuspendLayout();
            controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)completedPicture).BeginInit();
            SuspendLayout();
            //
            //TabControl1
            //
            ResourceManager.ApplyResources(TabControl1, "TabControl1");
            TabControl1.Controls.Add(Offline);
            TabControl1.Controls.Add(Online);
            TabControl1.Name = "TabControl1";
            TabControl1.SelectedIndex = 0;
            TabControl1.SizeMode = TabSizeMode.Fixed;
            //
            //Offline
            //
            Offline.Controls.Add(offlineLabel);
            ResourceManager.ApplyResources(Offline, "Offline");
            Offline.Name = "Offline";
            Offline.UseVisualStyleBackColor = true;
            //
            //offlineLabel
            //
            ResourceManager.ApplyResources(offlineLabel, "offlineLabel");
            offlineLabel.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            offlineLabel.Name = "offlineLabel";
            //
            //Online
            //
            Online.Controls.Add(controlPanel);
            ResourceManager.ApplyResources(Online, "Online");
            Online.Name = "Online";
            Online.UseVisualStyleBackColor = true;
            //
            //controlPanel
            //
            controlPanel.Controls.Add(AgainButton);
            controlPanel.Controls.Add(AgainLabel);
            controlPanel.Controls.Add(statusTextBox);
            controlPanel.Controls.Add(jogReferenceLabel);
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
            ResourceManager.ApplyResources(controlPanel, "controlPanel");
            controlPanel.Name = "controlPanel";
            //
            //AgainButton
            //
            ResourceManager.ApplyResources(AgainButton, "AgainButton");
            AgainButton.Name = "AgainButton";
            //
            //AgainLabel
            //
            ResourceManager.ApplyResources(AgainLabel, "AgainLabel");
            AgainLabel.Name = "AgainLabel";
            //
            //statusTextBox
            //
            statusTextBox.BorderStyle = BorderStyle.None;
            ResourceManager.ApplyResources(statusTextBox, "statusTextBox");
            statusTextBox.Name = "statusTextBox";
            statusTextBox.ReadOnly = true;
            //
            //jogReferenceLabel
            //
            ResourceManager.ApplyResources(jogReferenceLabel, "jogReferenceLabel");
            jogReferenceLabel.Name = "jogReferenceLabel";
            //
            //driveControl
            //
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            ResourceManager.ApplyResources(driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            //
            //jogBtn
            //
            ResourceManager.ApplyResources(jogBtn, "jogBtn");
            jogBtn.ForeColor = System.Drawing.SystemColors.Control;
            jogBtn.Name = "jogBtn";
            //
            //completedPicture
            //
            ResourceManager.ApplyResources(completedPicture, "completedPicture");
            completedPicture.Name = "completedPicture";
            completedPicture.TabStop = false;
            //
            //completedLabel
            //
            ResourceManager.ApplyResources(completedLabel, "completedLabel");
            completedLabel.Name = "completedLabel";
            //
            //jogReferenceUnitsLabel
            //
            ResourceManager.ApplyResources(jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
            jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
            //
            //motorDirectionQuestionLabel
            //
            ResourceManager.ApplyResources(motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            //
            //yesRadioButton
            //
            ResourceManager.ApplyResources(yesRadioButton, "yesRadioButton");
            yesRadioButton.Name = "yesRadioButton";
            //
            //noRadioButton
            //
            ResourceManager.ApplyResources(noRadioButton, "noRadioButton");
            noRadioButton.Name = "noRadioButton";
            //
            //jogRefTextBox
            //
            jogRefTextBox.KeepFocusWhenInvalid = false;
            ResourceManager.ApplyResources(jogRefTextBox, "jogRefTextBox");
            this.jogRefTextBox.Name = "jogRefTextBox";
            this.jogRefTextBox.OverrideParameterBounds = false;
            this.jogRefTextBox.ParameterID = new ParameterID(0, 100, ParameterType.RealParameter);
            this.jogRefTextBox.ParameterNumber = (short)100;
            this.jogRefTextBox.PortNumber = (short)0;
            this.jogRefTextBox.UserEngMaxValue = "0";
            this.jogRefTextBox.UserEngMinValue = "0";
            this.jogRefTextBox.UserInternalMaxValue = 0;
            this.jogRefTextBox.UserInternalMinValue = 0;
            //
            //fdbckTextBox
            //
            fdbckTextBox.BorderStyle = BorderStyle.None;
            ResourceManager.ApplyResources(fdbckTextBox, "fdbckTextBox");
            fdbckTextBox.Name = "fdbckTextBox";
            fdbckTextBox.ReadOnly = true;
            //
            //startBtn
            //
            ResourceManager.ApplyResources(startBtn, "startBtn");
            startBtn.ForeColor = System.Drawing.SystemColors.Control;
            startBtn.Name = "startBtn";
            //
            //stopBtn
            //
            ResourceManager.ApplyResources(stopBtn, "stopBtn");
            stopBtn.ForeColor = System.Drawing.SystemColors.Control;
            stopBtn.Name = "stopBtn";
            //
            //referenceTextBox
            //
            ResourceManager.ApplyResources(referenceTextBox, "referenceTextBox");
            referenceTextBox.Name = "referenceTextBox";
            //
            //referenceLabel
            //
            ResourceManager.ApplyResources(referenceLabel, "referenceLabel");
            referenceLabel.Name = "referenceLabel";
            //
            //referenceUnitsLabel
            //
            ResourceManager.ApplyResources(referenceUnitsLabel, "referenceUnitsLabel");
            referenceUnitsLabel.Name = "referenceUnitsLabel";
            //
            //Label1
            //
            ResourceManager.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            //
            //encoderCount
            //
            ResourceManager.ApplyResources(encoderCount, "encoderCount");
            encoderCount.Name = "encoderCount";
            //
            //encoderCountLabel
            //
            ResourceManager.ApplyResources(encoderCountLabel, "encoderCountLabel");
            encoderCountLabel.Name = "encoderCountLabel";
            //
            //speedReferenceComboBox
            //
            speedReferenceComboBox.AllowReserved = false;
            this.speedReferenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ResourceManager.ApplyResources(speedReferenceComboBox, "speedReferenceComboBox");
            this.speedReferenceComboBox.HideReserved = true;
            this.speedReferenceComboBox.KeepFocusWhenInvalid = false;
            this.speedReferenceComboBox.Name = "speedReferenceComboBox";
            this.speedReferenceComboBox.ParameterID = new ParameterID(0, 90, ParameterType.RealParameter);
            this.speedReferenceComboBox.ParameterNumber = (short)90;
            this.speedReferenceComboBox.PortNumber = (short)0;
            this.speedReferenceComboBox.SelectedEnum = -1;
            //
            //motorcontrolLabel
            //
            ResourceManager.ApplyResources(motorcontrolLabel, "motorcontrolLabel");
            motorcontrolLabel.Name = "motorcontrolLabel";
            motorcontrolLabel.UseMnemonic = false;
            //
            //MotorDataTextBox
            //
            ResourceManager.ApplyResources(MotorDataTextBox, "MotorDataTextBox");
            MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            MotorDataTextBox.BorderStyle = BorderStyle.None;
            MotorDataTextBox.Name = "MotorDataTextBox";
            MotorDataTextBox.ReadOnly = true;
            //
            //Label3
            //
            ResourceManager.ApplyResources(Label3, "Label3");
            Label3.Name = "Label3";
            //
            //CautionText
            //
            ResourceManager.ApplyResources(CautionText, "CautionText");
            CautionText.BackColor = System.Drawing.SystemColors.Control;
            CautionText.BorderStyle = BorderStyle.None;
            CautionText.Name = "CautionText";
            CautionText.ReadOnly = true;
            //
            //explanationLabel
            //
            ResourceManager.ApplyResources(explanationLabel, "explanationLabel");
            explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            explanationLabel.BorderStyle = BorderStyle.None;
            explanationLabel.Name = "explanationLabel";
            explanationLabel.ReadOnly = true;
            explanationLabel.TabStop = false;
            //
            //titleLabel
            //
            ResourceManager.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            //
            //Label2
            //
            ResourceManager.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            //
            //PF700VC_DirectionTest_Page
            //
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
            Name = "PF700VC_DirectionTest_Page";
            ResourceManager.ApplyResources(this, "$this");
            TabControl1.ResumeLayout(false);
            Offline.ResumeLayout(false);
            Online.ResumeLayout(false);
            controlPanel.ResumeLayout(false);
            controlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)completedPicture).EndInit();
            ResumeLayout(false);
        }
    }
}
