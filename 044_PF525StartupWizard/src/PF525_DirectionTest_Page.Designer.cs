using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using StoredValue = PF700HStartupWizard.StoredValue;

namespace PF525StartupWizard
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class PF525_DirectionTest_Page : WizardPage
	{

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_DirectionTest_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.speedReferenceComboBox = new RADrvWizardControls.ParameterComboBox();
			this.motorcontrolLabel = new System.Windows.Forms.Label();
			this.MotorDataTextBox = new System.Windows.Forms.RichTextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.CautionText = new System.Windows.Forms.RichTextBox();
			this.explanationLabel = new System.Windows.Forms.RichTextBox();
			this.titleLabel = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.statusTextBox = new System.Windows.Forms.TextBox();
			this.jogReferenceLabel = new System.Windows.Forms.Label();
			this.driveControl = new RADrvWizardControls.DriveControl();
			this.jogBtn = new System.Windows.Forms.Button();
			this.completedPicture = new System.Windows.Forms.PictureBox();
			this.completedLabel = new System.Windows.Forms.Label();
			this.jogReferenceUnitsLabel = new System.Windows.Forms.Label();
			this.motorDirectionQuestionLabel = new System.Windows.Forms.Label();
			this.yesRadioButton = new System.Windows.Forms.RadioButton();
			this.noRadioButton = new System.Windows.Forms.RadioButton();
			this.jogRefTextBox = new RADrvWizardControls.ParameterTextBox();
			this.fdbckTextBox = new System.Windows.Forms.TextBox();
			this.startBtn = new System.Windows.Forms.Button();
			this.stopBtn = new System.Windows.Forms.Button();
			this.referenceTextBox = new System.Windows.Forms.TextBox();
			this.referenceLabel = new System.Windows.Forms.Label();
			this.referenceUnitsLabel = new System.Windows.Forms.Label();
			this.offlineLabel = new System.Windows.Forms.Label();
			this.encoderCount = new System.Windows.Forms.Label();
			this.encoderCountLabel = new System.Windows.Forms.Label();
			this.TabControl1 = new System.Windows.Forms.TabControl();
			this.Offline = new System.Windows.Forms.TabPage();
			this.Online = new System.Windows.Forms.TabPage();
			this.controlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.completedPicture).BeginInit();
			this.TabControl1.SuspendLayout();
			this.Offline.SuspendLayout();
			this.Online.SuspendLayout();
			this.SuspendLayout();
			//
			//Label1
			//
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//speedReferenceComboBox
			//
			resources.ApplyResources(this.speedReferenceComboBox, "speedReferenceComboBox");
			this.speedReferenceComboBox.AllowReserved = false;
			this.speedReferenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.speedReferenceComboBox.HideReserved = true;
			this.speedReferenceComboBox.KeepFocusWhenInvalid = false;
			this.speedReferenceComboBox.Name = "speedReferenceComboBox";
			this.speedReferenceComboBox.ParameterID = new ParameterID(0, 47, ParameterType.RealParameter);
			this.speedReferenceComboBox.ParameterNumber = 47;
			this.speedReferenceComboBox.PortNumber = 0;
			this.speedReferenceComboBox.SelectedEnum = -1;
			//
			//motorcontrolLabel
			//
			resources.ApplyResources(this.motorcontrolLabel, "motorcontrolLabel");
			this.motorcontrolLabel.Name = "motorcontrolLabel";
			//
			//MotorDataTextBox
			//
			resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
			this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.MotorDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.MotorDataTextBox.Name = "MotorDataTextBox";
			this.MotorDataTextBox.ReadOnly = true;
			//
			//Label3
			//
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			//
			//CautionText
			//
			resources.ApplyResources(this.CautionText, "CautionText");
			this.CautionText.BackColor = System.Drawing.SystemColors.Control;
			this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CautionText.Name = "CautionText";
			this.CautionText.ReadOnly = true;
			//
			//explanationLabel
			//
			resources.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
			this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.ReadOnly = true;
			this.explanationLabel.TabStop = false;
			//
			//titleLabel
			//
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//Label2
			//
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			//
			//controlPanel
			//
			resources.ApplyResources(this.controlPanel, "controlPanel");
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
			this.controlPanel.Name = "controlPanel";
			//
			//statusTextBox
			//
			resources.ApplyResources(this.statusTextBox, "statusTextBox");
			this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.statusTextBox.Name = "statusTextBox";
			this.statusTextBox.ReadOnly = true;
			//
			//jogReferenceLabel
			//
			resources.ApplyResources(this.jogReferenceLabel, "jogReferenceLabel");
			this.jogReferenceLabel.Name = "jogReferenceLabel";
			//
			//driveControl
			//
			resources.ApplyResources(this.driveControl, "driveControl");
			this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.driveControl.DriveLogicCommand = 0;
			this.driveControl.Name = "driveControl";
			//
			//jogBtn
			//
			resources.ApplyResources(this.jogBtn, "jogBtn");
			this.jogBtn.ForeColor = System.Drawing.SystemColors.Control;
			this.jogBtn.Name = "jogBtn";
			//
			//completedPicture
			//
			resources.ApplyResources(this.completedPicture, "completedPicture");
			this.completedPicture.Name = "completedPicture";
			this.completedPicture.TabStop = false;
			//
			//completedLabel
			//
			resources.ApplyResources(this.completedLabel, "completedLabel");
			this.completedLabel.Name = "completedLabel";
			//
			//jogReferenceUnitsLabel
			//
			resources.ApplyResources(this.jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
			this.jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
			//
			//motorDirectionQuestionLabel
			//
			resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
			this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
			//
			//yesRadioButton
			//
			resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
			this.yesRadioButton.Name = "yesRadioButton";
			//
			//noRadioButton
			//
			resources.ApplyResources(this.noRadioButton, "noRadioButton");
			this.noRadioButton.Name = "noRadioButton";
			//
			//jogRefTextBox
			//
			resources.ApplyResources(this.jogRefTextBox, "jogRefTextBox");
			this.jogRefTextBox.KeepFocusWhenInvalid = false;
			this.jogRefTextBox.Name = "jogRefTextBox";
			this.jogRefTextBox.OverrideParameterBounds = false;
			this.jogRefTextBox.ParameterID = new ParameterID(0, 431, ParameterType.RealParameter);
			this.jogRefTextBox.ParameterNumber = 431;
			this.jogRefTextBox.PortNumber = 0;
			this.jogRefTextBox.UserEngMaxValue = "0";
			this.jogRefTextBox.UserEngMinValue = "0";
			this.jogRefTextBox.UserInternalMaxValue = 0;
			this.jogRefTextBox.UserInternalMinValue = 0;
			//
			//fdbckTextBox
			//
			resources.ApplyResources(this.fdbckTextBox, "fdbckTextBox");
			this.fdbckTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fdbckTextBox.Name = "fdbckTextBox";
			this.fdbckTextBox.ReadOnly = true;
			//
			//startBtn
			//
			resources.ApplyResources(this.startBtn, "startBtn");
			this.startBtn.ForeColor = System.Drawing.SystemColors.Control;
			this.startBtn.Name = "startBtn";
			//
			//stopBtn
			//
			resources.ApplyResources(this.stopBtn, "stopBtn");
			this.stopBtn.ForeColor = System.Drawing.SystemColors.Control;
			this.stopBtn.Name = "stopBtn";
			//
			//referenceTextBox
			//
			resources.ApplyResources(this.referenceTextBox, "referenceTextBox");
			this.referenceTextBox.Name = "referenceTextBox";
			//
			//referenceLabel
			//
			resources.ApplyResources(this.referenceLabel, "referenceLabel");
			this.referenceLabel.Name = "referenceLabel";
			//
			//referenceUnitsLabel
			//
			resources.ApplyResources(this.referenceUnitsLabel, "referenceUnitsLabel");
			this.referenceUnitsLabel.Name = "referenceUnitsLabel";
			//
			//offlineLabel
			//
			resources.ApplyResources(this.offlineLabel, "offlineLabel");
			this.offlineLabel.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.offlineLabel.Name = "offlineLabel";
			//
			//encoderCount
			//
			resources.ApplyResources(this.encoderCount, "encoderCount");
			this.encoderCount.Name = "encoderCount";
			//
			//encoderCountLabel
			//
			resources.ApplyResources(this.encoderCountLabel, "encoderCountLabel");
			this.encoderCountLabel.Name = "encoderCountLabel";
			//
			//TabControl1
			//
			resources.ApplyResources(this.TabControl1, "TabControl1");
			this.TabControl1.Controls.Add(this.Offline);
			this.TabControl1.Controls.Add(this.Online);
			this.TabControl1.Name = "TabControl1";
			this.TabControl1.SelectedIndex = 0;
			this.TabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			//
			//Offline
			//
			resources.ApplyResources(this.Offline, "Offline");
			this.Offline.Controls.Add(this.offlineLabel);
			this.Offline.Name = "Offline";
			this.Offline.UseVisualStyleBackColor = true;
			//
			//Online
			//
			resources.ApplyResources(this.Online, "Online");
			this.Online.Controls.Add(this.controlPanel);
			this.Online.Name = "Online";
			this.Online.UseVisualStyleBackColor = true;
			//
			//PF525_DirectionTest_Page
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.TabControl1);
			this.Controls.Add(this.encoderCount);
			this.Controls.Add(this.encoderCountLabel);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.speedReferenceComboBox);
			this.Controls.Add(this.motorcontrolLabel);
			this.Controls.Add(this.MotorDataTextBox);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.CautionText);
			this.Controls.Add(this.explanationLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.Label2);
			this.Name = "PF525_DirectionTest_Page";
			this.controlPanel.ResumeLayout(false);
			this.controlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.completedPicture).EndInit();
			this.TabControl1.ResumeLayout(false);
			this.Offline.ResumeLayout(false);
			this.Online.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private Label _Label1;
		internal virtual Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}
		
		private ParameterComboBox _speedReferenceComboBox;
		protected virtual ParameterComboBox speedReferenceComboBox {
			get { return _speedReferenceComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.speedReferenceComboBox_SelectedIndexChanged;
				if (_speedReferenceComboBox != null) {
					_speedReferenceComboBox.SelectedIndexChanged -= eventHandler;
				}

				_speedReferenceComboBox = value;
				if (_speedReferenceComboBox != null) {
					_speedReferenceComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}
		
		private Label _motorcontrolLabel;
		protected virtual Label motorcontrolLabel {
			get { return _motorcontrolLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_motorcontrolLabel = value;
			}
		}
		
		private RichTextBox _MotorDataTextBox;
		protected virtual RichTextBox MotorDataTextBox {
			get { return _MotorDataTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _MotorDataTextBox = value; }
		}

		private Label _Label3;
		protected virtual Label Label3 {
			get { return _Label3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label3 = value; }
		}
		
		private RichTextBox _CautionText;
		protected virtual RichTextBox CautionText {
			get { return _CautionText; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_CautionText = value;
			}
		}
		
		private RichTextBox _explanationLabel;
		protected virtual RichTextBox explanationLabel {
			get { return _explanationLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_explanationLabel = value;
			}
		}
		
		private Label _titleLabel;
		protected virtual Label titleLabel {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_titleLabel = value;
			}
		}

		private Label _Label2;
		protected virtual Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}

		private Panel _controlPanel;
		internal virtual Panel controlPanel {
			get { return _controlPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _controlPanel = value; }
		}

		private Label _offlineLabel;
		internal virtual Label offlineLabel {
			get { return _offlineLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _offlineLabel = value; }
		}
		
		private TextBox _statusTextBox;
		protected virtual TextBox statusTextBox {
			get { return _statusTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _statusTextBox = value; }
		}
		
		private Label _jogReferenceLabel;
		protected virtual Label jogReferenceLabel {
			get { return _jogReferenceLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_jogReferenceLabel = value;
			}
		}
		
		private DriveControl _driveControl;
		protected virtual DriveControl driveControl {
			get { return _driveControl; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				ZenmeTro.StatusFeedbackEventHandler statusFeedbackEventHandler = this.driveControl_ReceivedStatusMessage;
				ZenmeTro.LostControlEventHandler lostControlFeedbackEventHandler = this.driveControl_ReceivedErrorMessage;
				if (_driveControl != null) {
					_driveControl.ReceivedStatusMessage -= statusFeedbackEventHandler;
					_driveControl.ReceivedErrorMessage -= lostControlFeedbackEventHandler;
				}

				_driveControl = value;
				if (_driveControl != null) {
					_driveControl.ReceivedStatusMessage += statusFeedbackEventHandler;
					_driveControl.ReceivedErrorMessage += lostControlFeedbackEventHandler;
				}
			}
		}
		
		private Button _jogBtn;
		protected virtual Button jogBtn {
			get { return _jogBtn; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				MouseEventHandler mouseEventHandler = this.jogBtn_MouseDown;
				MouseEventHandler mouseEventHandler1 = this.jogBtn_MouseUp;
				if (_jogBtn != null) {
					_jogBtn.MouseDown -= mouseEventHandler;
					_jogBtn.MouseUp -= mouseEventHandler1;
				}

				_jogBtn = value;
				if (_jogBtn != null) {
					_jogBtn.MouseDown += mouseEventHandler;
					_jogBtn.MouseUp += mouseEventHandler1;
				}
			}
		}
		
		private PictureBox _completedPicture;
		protected virtual PictureBox completedPicture {
			get { return _completedPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_completedPicture = value;
			}
		}
		
		private Label _completedLabel;
		protected virtual Label completedLabel {
			get { return _completedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_completedLabel = value;
			}
		}
		
		private Label _jogReferenceUnitsLabel;
		protected virtual Label jogReferenceUnitsLabel {
			get { return _jogReferenceUnitsLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_jogReferenceUnitsLabel = value;
			}
		}
		
		private Label _motorDirectionQuestionLabel;
		protected virtual Label motorDirectionQuestionLabel {
			get { return _motorDirectionQuestionLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_motorDirectionQuestionLabel = value;
			}
		}
		
		private RadioButton _yesRadioButton;
		protected virtual RadioButton yesRadioButton {
			get { return _yesRadioButton; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.yesRadioButton_CheckedChanged;
				if (_yesRadioButton != null) {
					_yesRadioButton.CheckedChanged -= eventHandler;
				}

				_yesRadioButton = value;
				if (_yesRadioButton != null) {
					_yesRadioButton.CheckedChanged += eventHandler;
				}
			}
		}
		
		private RadioButton _noRadioButton;
		protected virtual RadioButton noRadioButton {
			get { return _noRadioButton; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.noRadioButton_CheckedChanged;
				if (_noRadioButton != null) {
					_noRadioButton.CheckedChanged -= eventHandler;
				}

				_noRadioButton = value;
				if (_noRadioButton != null) {
					_noRadioButton.CheckedChanged += eventHandler;
				}
			}
		}
		
		private ParameterTextBox _jogRefTextBox;
		protected virtual ParameterTextBox jogRefTextBox {
			get { return _jogRefTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.jogRefTextBox_TextChanged;
				if (_jogRefTextBox != null) {
					_jogRefTextBox.TextChanged -= eventHandler;
				}

				_jogRefTextBox = value;
				if (_jogRefTextBox != null) {
					_jogRefTextBox.TextChanged += eventHandler;
				}
			}
		}
		
		private TextBox _fdbckTextBox;
		protected virtual TextBox fdbckTextBox {
			get { return _fdbckTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fdbckTextBox = value;
			}
		}
		
		private Button _startBtn;
		protected virtual Button startBtn {
			get { return _startBtn; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				MouseEventHandler mouseEventHandler = this.startBtn_MouseDown;
				MouseEventHandler mouseEventHandler1 = this.startBtn_MouseUp;
				if (_startBtn != null) {
					_startBtn.MouseDown -= mouseEventHandler;
					_startBtn.MouseUp -= mouseEventHandler1;
				}

				_startBtn = value;
				if (_startBtn != null) {
					_startBtn.MouseDown += mouseEventHandler;
					_startBtn.MouseUp += mouseEventHandler1;
				}
			}
		}
		
		private Button _stopBtn;
		protected virtual Button stopBtn {
			get { return _stopBtn; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				MouseEventHandler mouseEventHandler = this.stopBtn_MouseDown;
				MouseEventHandler mouseEventHandler1 = this.stopBtn_MouseUp;
				if (_stopBtn != null) {
					_stopBtn.MouseDown -= mouseEventHandler;
					_stopBtn.MouseUp -= mouseEventHandler1;
				}

				_stopBtn = value;
				if (_stopBtn != null) {
					_stopBtn.MouseDown += mouseEventHandler;
					_stopBtn.MouseUp += mouseEventHandler1;
				}
			}
		}
		
		private TextBox _referenceTextBox;
		internal virtual TextBox referenceTextBox {
			get { return _referenceTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.referenceTextBox_TextChanged;
				if (_referenceTextBox != null) {
					_referenceTextBox.TextChanged -= eventHandler;
				}

				_referenceTextBox = value;
				if (_referenceTextBox != null) {
					_referenceTextBox.TextChanged += eventHandler;
				}
			}
		}
		
		private Label _referenceLabel;
		protected virtual Label referenceLabel {
			get { return _referenceLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_referenceLabel = value;
			}
		}
		
		private Label _referenceUnitsLabel;
		protected virtual Label referenceUnitsLabel {
			get { return _referenceUnitsLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_referenceUnitsLabel = value;
			}
		}
		internal virtual TabControl TabControl1 {
			get { return _TabControl1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TabControl1 = value; }
		}
		internal virtual TabPage Offline {
			get { return _Offline; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Offline = value; }
		}
		internal virtual TabPage Online {
			get { return _Online; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Online = value; }
		}
		internal virtual Label encoderCount {
			get { return _encoderCount; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _encoderCount = value; }
		}
		internal virtual Label encoderCountLabel {
			get { return _encoderCountLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _encoderCountLabel = value; }
		}
		protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
		protected bool bCanceled = false;
		protected Collection STOREDVALUES = new Collection();
		protected bool needToWriteParameters = false;
		protected string APPLIEDCHANGESTEXT = "";
		protected string APPLIEDCHANGESCHANGES = "";
		protected bool DoNotBotherSpeedRef;
		protected Thread EncoderUpdater = null;
		protected bool IndicatorUpdate = false;
		protected System.Collections.ArrayList StoredValueAppliedStrings = new System.Collections.ArrayList();
		protected Microsoft.VisualBasic.Collection parametersToWrite = new Microsoft.VisualBasic.Collection();
		protected bool currentlyStopping = true;
		protected int DigIn2;
		protected int DigIn3;
		protected int DigIn5;
		protected int DigIn6;
		protected int DigIn7;
		protected int DigIn8;
		protected int StartSource;
		protected bool bMouseDown = false;
		protected bool DigInsSet = false;
		protected bool StartSourceSet = false;

		private Label _encoderCount;
		private Label _encoderCountLabel;
		private TabControl _TabControl1;
		private TabPage _Offline;
		private TabPage _Online;
		public static readonly int ETHERNET_SPEED_REF = 15;
		public static readonly int DSI_SPEED_REF = 3;
		public static readonly int NETWORK_OPTION_SPEED_REF = 4;
		public static readonly int ETHERNET_START_SOURCE = 5;
		public static readonly int DSI_START_SOURCE = 3;
		public static readonly int NETWORK_OPTION_START_SOURCE = 4;

		public PF525_DirectionTest_Page(TreeWizardForm parent) {
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			this.portNumber = ((RADrvAPIForm)parent).PortNumber;
			this.Load += PF525_DirectionTest_Page_Load;
			//Link the reference value textboxes to write down with the current port number
			jogRefTextBox.PortNumber = this.portNumber;
			speedReferenceComboBox.PortNumber = this.portNumber;
		}
		protected override void OnLoad(EventArgs e)
		{
			if (this.DesignMode) {
				base.OnLoad(e);
				return;
			}
			CautionText.Rtf = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.CautionText;

			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(jogBtn, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.JogTooltip);
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(stopBtn, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.StopTooltip);
			((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(startBtn, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.StartTooltip);

			//Parameter 39 is [Direction Mode]
			this.parametersToWrite.Add(39, null, null, null);

			this.parametersToWrite.Add(530, null, null, null);
			this.parametersToWrite.Add(531, null, null, null);
			this.parametersToWrite.Add(532, null, null, null);
			this.parametersToWrite.Add(533, null, null, null);
			this.parametersToWrite.Add(534, null, null, null);

			this.parametersToWrite.Add(31, null, null, null);
			this.parametersToWrite.Add(32, null, null, null);
			this.parametersToWrite.Add(33, null, null, null);
			this.parametersToWrite.Add(34, null, null, null);
			this.parametersToWrite.Add(35, null, null, null);
			this.parametersToWrite.Add(36, null, null, null);
			this.parametersToWrite.Add(37, null, null, null);

			this.parametersToWrite.Add(431, null, null, null);
			this.parametersToWrite.Add(47, null, null, null);

			int connectedPort = ((RADrvAPIForm)this.Wizard).PortNumber;
			int familyCode;
			DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
			int majorVersion;
			int minorVersion;
			string hardwareString = "";
			DeviceAccessObj.GetProductRev(connectedPort, out majorVersion, out minorVersion, out hardwareString);
			if (familyCode != 8) {
				this.parametersToWrite.Add(535, null, null, null);

				this.parametersToWrite.Add(536, null, null, null);
			}
			else if (majorVersion >= 3) {
				this.parametersToWrite.Add(535, null, null, null);
			}

			needToWriteParameters = true;

			this.CreatePendingChanges(true);

			int lastConntected = 0;
			this.DeviceAccessObj.GetConnectedPortValue(out lastConntected);

			if (lastConntected < 0) {
				speedReferenceComboBox.Visible = true;
				speedReferenceComboBox.Enabled = true;
				motorcontrolLabel.Visible = true;
			}
			else {
				MotorDataTextBox.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.MotorDataText;
			}

			//Hide the encoder count if parameter 378 is hidden on this drive
			if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 378).DescriptorAttributes.bParameterHiddenType) {
				this.encoderCount.Visible = false;
				this.encoderCountLabel.Visible = false;
			}

			this.Dirty = false;

			base.OnLoad(e);
		}

		public override System.Collections.ArrayList GetAppliedChanges()
		{
			System.Collections.ArrayList strChangesToApply = new System.Collections.ArrayList();
			if (APPLIEDCHANGESTEXT.Length > 0) {
				strChangesToApply.Add(APPLIEDCHANGESTEXT);
				strChangesToApply.Add(APPLIEDCHANGESCHANGES);
			}
			else if (APPLIEDCHANGESCHANGES.Length > 0) {
				strChangesToApply.Add(global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.DirectionTestNotCompleted);
				strChangesToApply.Add(APPLIEDCHANGESCHANGES);
			}
			return strChangesToApply;
		}

		public override System.Collections.ArrayList GetPendingChanges()
		{
			return new System.Collections.ArrayList();
		}

		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
		}

		protected delegate void SetLabelText_Del(ref Label label, ref string Text);
		protected void UpdateEncoder()
		{
			string strParamValue = "";
			while (IndicatorUpdate) {
				if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 378, out strParamValue) == 0) {
					Label label = encoderCount;
					SetLabelText(ref label, ref strParamValue);
					encoderCount = label;
					//It's better to have a pause here. Otherwise we might get invalidoperationexception on the Label, not yet detected why.
					//I think, that accessing the label is too fast
					System.Threading.Thread.Sleep(500);
				}
				else {
					IndicatorUpdate = false;
					if (DeviceAccessObj.LastError.Length > 0) {
						Interaction.MsgBox(DeviceAccessObj.LastError);
					}
				}
			}
		}
		protected void SetLabelText(ref Label label, ref string Text)
		{
			if (label.InvokeRequired) {
				if (this.IsHandleCreated) {
					this.Invoke(new SetLabelText_Del(SetLabelText), label, Text);
				}
			}
			else
				label.Text = Text;
		}

		public override void OnPageShow()
		{
			bool IsOnline;
			DeviceAccessObj.IsDeviceOnline(out IsOnline);
			bool IsReadOnlyMode = DeviceAccessObj.ReadOnlyMode;

			if ((IsOnline) && ((!IsReadOnlyMode))) {
				TabControl1.SelectedIndex = 1;
				EnableDriveControl();
			}
			else if ((!IsReadOnlyMode)) {
				DisableDriveControl();
				TabControl1.SelectedIndex = 0;
				offlineLabel.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.DriveOffline;
			}
			else {
				DisableDriveControl();
				TabControl1.SelectedIndex = 0;
				offlineLabel.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.ReadOnlyMode;
			}

			//We need to check for the reference in the combo box
			DoNotBotherSpeedRef = false;
			if ((this.encoderCount.Visible)) {
				IndicatorUpdate = true;
				if (EncoderUpdater == null) {
					EncoderUpdater = new Thread(UpdateEncoder);
					EncoderUpdater.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
					EncoderUpdater.Start();
				}
			}
		}
		public override void OnWizardCancel()
		{
			bCanceled = true;
		}

		/// <summary>
		/// Stops the encoder update thread.
		/// </summary>
		/// <remarks></remarks>
		public void CloseThread()
		{
			IndicatorUpdate = false;
			if ((EncoderUpdater != null)) {
				if ((EncoderUpdater.IsAlive)) {
					if (!EncoderUpdater.Join(1000)) {
						try {
							EncoderUpdater.Abort();
						}
						catch (Exception ex) {
							ProjectData.SetProjectError(ex);
							Exception exp = ex;
							ProjectData.ClearProjectError();
						}
					}
				}
				EncoderUpdater = null;
			}
		}

		public override void OnPageUnshow()
		{
			CloseThread();

			if (driveControl.ControlThreadIsRunning) {
				DisableDriveControl();
			}
			//Check for the mouse button state
			//Reset the MouseDown indicator
			if (bMouseDown) {
				//When we're still running, the drive may not accept a write parameter yet.
				bMouseDown = false;
				int Status = 0;
				int Count = 0;
				int Ret = -1;
				Cursor.Current = Cursors.WaitCursor;
				while (Count < 45) {
					Ret = DeviceAccessObj.GetParameterValue(portNumber, 6, out Status);
					if (Ret == 0 && (Status & 1) == 0) {
						//The Drive is stopped already
						Count = 45;
					}
					else {
						//The Drive is still moving, wait for stop
						Count = Count + 1;
						System.Threading.Thread.Sleep(500);
						Ret = -1;
					}
				}
				Cursor.Current = Cursors.Default;
				if (Ret == 0) {
					//Set back the parameters as we've set them
					if (DigInsSet) {
						Wizard.WriteInternalValueToParameter(DigIn2, 62, portNumber, false);
						Wizard.WriteInternalValueToParameter(DigIn3, 63, portNumber, false);
						Wizard.WriteInternalValueToParameter(DigIn5, 65, portNumber, false);
						Wizard.WriteInternalValueToParameter(DigIn6, 66, portNumber, false);
						Wizard.WriteInternalValueToParameter(DigIn7, 67, portNumber, false);
						Wizard.WriteInternalValueToParameter(DigIn8, 68, portNumber, false);
						DigInsSet = false;
					}
					if (StartSourceSet) {
						Wizard.WriteInternalValueToParameter(StartSource, 46, portNumber, false);
						StartSourceSet = false;
					}
				}
			}

			if (!bCanceled) {
				if (!needToWriteParameters) {
					this.CreatePendingChanges(false);
				}
				else {
					this.CreatePendingChangesJog();
				}
			}
		}

		protected void EnableDriveControl()
		{
			Cursor.Current = Cursors.WaitCursor;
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
			//We need to update the label and the drive reference because the
			//    drive reference is independant
			
			DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
			driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
			referenceUnitsLabel.Text = referenceAndFeedbackInfo.strRefUnit;
			
			driveControl.SetDriveReferenceText(referenceTextBox.Text);
			driveControl.StartDriveControl(DeviceAccessObj, 5);
			Cursor.Current = Cursors.WaitCursor;
		}
		
		protected void DisableDriveControl()
		{
			Cursor.Current = Cursors.WaitCursor;

			driveControl.DriveLogicCommand = 1;
			driveControl.DriveReference = 0;

			//  Must be certain that reference change thread is disconnected and closed
			driveControl.StopDriveControl();

			if (bCanceled) {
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

		protected virtual void yesRadioButtonHandler()
		{
			completedPicture.Visible = true;
			completedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.TestPassed;
			APPLIEDCHANGESTEXT = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.DirectionTestCompleted + Environment.NewLine;
		}

		protected virtual void noRadioButtonHandler()
		{
			completedPicture.Visible = false;
			completedLabel.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.TestFailed;
			MessageBox.Show(global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.WireMessage, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.WireTitle);
			APPLIEDCHANGESTEXT = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.DirectionTestWire + Environment.NewLine;
		}

		protected void startBtn_MouseDown(object sender, MouseEventArgs e)
		{
			bMouseDown = true;
			this.Cursor = Cursors.WaitCursor;
			if (!DigInsSet) {
				//Clear the digital inputs while the test runs; they are restored when the page is left
				DigIn2 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 62).InternalValue;
				DigIn3 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 63).InternalValue;
				DigIn5 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 65).InternalValue;
				DigIn6 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 66).InternalValue;
				DigIn7 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 67).InternalValue;
				DigIn8 = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 68).InternalValue;
				if (DigIn2 != 0)
					Wizard.WriteInternalValueToParameter(0, 62, portNumber, false);
				if (DigIn3 != 0)
					Wizard.WriteInternalValueToParameter(0, 63, portNumber, false);
				if (DigIn5 != 0)
					Wizard.WriteInternalValueToParameter(0, 65, portNumber, false);
				if (DigIn6 != 0)
					Wizard.WriteInternalValueToParameter(0, 66, portNumber, false);
				if (DigIn7 != 0)
					Wizard.WriteInternalValueToParameter(0, 67, portNumber, false);
				if (DigIn8 != 0)
					Wizard.WriteInternalValueToParameter(0, 68, portNumber, false);
				DigInsSet = true;
			}

			//1363579 - The Start source might have been different for non-PF-5x3 controls
			checkStartSource();

			CheckForReference();

			currentlyStopping = false;
			if (needToWriteParameters) {
				foreach (object parameter in parametersToWrite) {
					int nParameterNumber = Conversions.ToInteger(parameter);
					Wizard.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, nParameterNumber).pi.nValue, nParameterNumber, portNumber, false);
				}
				needToWriteParameters = false;
				//Give the drive some time to setup these parameters
				System.Threading.Thread.Sleep(250);
			}
			driveControl.SetDriveReferenceText(referenceTextBox.Text);
			driveControl.DriveLogicCommand = 18;

			noRadioButton.Enabled = true;
			yesRadioButton.Enabled = true;
			motorDirectionQuestionLabel.Enabled = true;

			this.Cursor = Cursors.Default;
		}
		protected void startBtn_MouseUp(object sender, MouseEventArgs e)
		{
			driveControl.DriveLogicCommand = 0;
		}
		protected void stopBtn_MouseDown(object sender, MouseEventArgs e)
		{
			driveControl.DriveLogicCommand = 9;
		}
		protected void stopBtn_MouseUp(object sender, MouseEventArgs e)
		{
			driveControl.DriveLogicCommand = 0;
			currentlyStopping = true;
		}
		protected void jogBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (speedReferenceComboBox.Visible) {
				speedReferenceComboBox.Enabled = false;
			}

			if (needToWriteParameters) {
				foreach (object parameter in parametersToWrite) {
					int nParameterNumber = Conversions.ToInteger(parameter);
					Wizard.WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, nParameterNumber).pi.nValue, nParameterNumber, portNumber, false);
				}
				needToWriteParameters = false;
				//Give the drive some time to setup these parameters
				System.Threading.Thread.Sleep(250);
			}
			bMouseDown = true;
			checkStartSource();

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

		protected void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
		{
			//38828: Unable to switch the direction if the direction selection is via key pad
			//Enable speed reference box just when the motor has stopped
			if (speedReferenceComboBox.Visible) {
				if ((driveControl.DriveFeedback == 0 & currentlyStopping)) {
					speedReferenceComboBox.Enabled = true;
				}
				else {
					speedReferenceComboBox.Enabled = false;
				}
			}
			//If the power structure screen is shown on startup, we don't know, if the hardware ENABLE Is Connected.
			//So we want check this with this page
			bool HWEnable = (driveControl.DriveLogicStatus & 2) != 0;
			bool DriveRunning = (driveControl.DriveLogicStatus & 512) != 0;
			bool DriveFaulted = (driveControl.DriveLogicStatus & 128) != 0;
			bool ControlThreadIsRunning = driveControl.ControlThreadIsRunning;

			//check if the start source is correct in relation to the connected port
			bool CorrectStartSource = false;
			int connectedPortValue;
			this.DeviceAccessObj.GetConnectedPortValue(out connectedPortValue);
			int connectedPort = this.GetStartSourceEnumForConnectedPort();
			StartSource = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 46).InternalValue;

			if (StartSource != connectedPort) {
				CorrectStartSource = false;
			}
			else {
				CorrectStartSource = true;
			}

			fdbckTextBox.Text = driveControl.DriveFeedbackText;

			//As long as a fault is present, the drive will not be started from this page
			if (ControlThreadIsRunning & !DriveFaulted) {
				//In case the start source parameter is not set
				//    the drive should not be controlled from this test page
				if ((!HWEnable | (HWEnable & !DriveRunning & CorrectStartSource))) {
					jogBtn.Enabled = true;
					startBtn.Enabled = true;
				}
				else {
					jogBtn.Enabled = false;
					startBtn.Enabled = false;
				}
			}
			else {
				jogBtn.Enabled = false;
				startBtn.Enabled = false;
			}

			string LogicStatus = "";
			int nRet = DeviceAccessObj.GetDeviceStatusText(portNumber, out LogicStatus);
			if (nRet == 0) {
				statusTextBox.Text = LogicStatus.Trim();
			}
			else {
				statusTextBox.Text = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.LostComm;
			}
		}

		protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
		{
			MessageBox.Show(global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.CommLossMessage, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.CommLossTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			DisableDriveControl();
		}
		// form functions
		protected override void OnVisibleChanged(EventArgs e)
		{
			if ((!this.Visible)) {
				needToWriteParameters = true;
			}
		}
		protected void CreatePendingChanges(bool first)
		{
			// this subroutine stores off all parameter changes that the user changes
			// this is done because there is no undo function powerflex drives so all
			// changes must be stored off in order to be supported by the firmware
			short i;
			if ((first & STOREDVALUES.Count == 0)) {
				foreach (object parameter in parametersToWrite) {
					int nParameterNumber = Conversions.ToInteger(parameter);
					TreeWizardForm wizard = this.Wizard;
					DeviceAccess deviceAccess = this.DeviceAccessObj;
					StoredValue storedValue = new StoredValue(nParameterNumber, portNumber, ref wizard, ref deviceAccess);
					this.Wizard = wizard;
					STOREDVALUES.Add(storedValue, null, null, null);
					StoredValueAppliedStrings.Add("");
				}
			}
			else if (!first) {
				APPLIEDCHANGESCHANGES = "";
				//Track the index for the StoredValueAppliedStrings
				i = 0;
				foreach (StoredValue storedValue in STOREDVALUES) {
					if (storedValue.CreateUpdatedString().Length > 0) {
						StoredValueAppliedStrings[i] = "   " + storedValue.CreateUpdatedString();
						APPLIEDCHANGESCHANGES = Conversions.ToString(StringType.FromObject(Operators.AddObject(APPLIEDCHANGESCHANGES, StoredValueAppliedStrings[i])));
					}
					i = (short)(i + 1);
				}
				if (((string)APPLIEDCHANGESCHANGES == "")) {
					this.Dirty = false;
					APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
				}
				else {
					this.Dirty = true;
					APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
				}
			}
		}
		protected void CreatePendingChangesJog()
		{
			// this subroutine stores off all parameter changes that the user changes
			// this is done because there is no undo function powerflex drives so all
			// changes must be stored off in order to be supported by the firmware
			short i;
			APPLIEDCHANGESCHANGES = "";
			//Track the index for the StoredValueAppliedStrings
			i = 0;
			foreach (StoredValue storedValue in STOREDVALUES) {
				if (storedValue.savedParameter == 431 | storedValue.savedParameter == 47) {
					if (storedValue.CreateUpdatedString().Length > 0) {
						StoredValueAppliedStrings[i] = "   " + storedValue.CreateUpdatedString();
						APPLIEDCHANGESCHANGES = Conversions.ToString(StringType.FromObject(Operators.AddObject(APPLIEDCHANGESCHANGES, StoredValueAppliedStrings[i])));
					}
				}
				else
					APPLIEDCHANGESCHANGES = Conversions.ToString(StringType.FromObject(Operators.AddObject(APPLIEDCHANGESCHANGES, StoredValueAppliedStrings[i])));
				i = (short)(i + 1);
			}
			if (((string)APPLIEDCHANGESCHANGES == "")) {
				this.Dirty = false;
				APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.NoChangesMade + Environment.NewLine;
			}
			else {
				this.Dirty = true;
				APPLIEDCHANGESCHANGES = global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
			}
		}

		// Writes the selected speed reference to the drive
		private void speedReferenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.Parent != null) {
				speedReferenceComboBox.WriteToParameter();
			}
		}
		protected void checkStartSource()
		{
			int connectedPort = -1;
			//Get the port enum for the connected port
			this.DeviceAccessObj.GetConnectedPortValue(out connectedPort);

			int enumForConnectedPort = this.GetStartSourceEnumForConnectedPort();

			//Now we can set it to the connected port as the startsource
			if (!this.StartSourceSet) {
				this.StartSource = ((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 46).InternalValue;
				if (this.StartSource != enumForConnectedPort) {
					this.Wizard.WriteInternalValueToParameter(enumForConnectedPort, 46, portNumber, false);
					this.StartSourceSet = true;
				}
			}
		}
		protected int GetStartSourceEnumForConnectedPort()
		{
			int connectedPort = -1;
			//Get the port enum for the connected port
			this.DeviceAccessObj.GetConnectedPortValue(out connectedPort);
			int startSourceEnumConnectedPortValue = 0;

			if (connectedPort == 0) {
				//If we're connected to the ethernet port directly this is a constant enum
				if (((RADrvAPIForm)this.Wizard).PortNumber == 0)
					startSourceEnumConnectedPortValue = ETHERNET_START_SOURCE;
				//Otherwise, we're on a cable, so this is a constant enum
				else
					startSourceEnumConnectedPortValue = DSI_START_SOURCE;
			}
			else {
				int familyCode = 0;
				this.DeviceAccessObj.GetFamilyCode(connectedPort, out familyCode);
				if (familyCode == 0) {
					startSourceEnumConnectedPortValue = DSI_START_SOURCE;
				}
				else if (familyCode == 30) {

					//Connect directly to main control board
					if (((RADrvAPIForm)this.Wizard).PortNumber == 0)
						startSourceEnumConnectedPortValue = NETWORK_OPTION_START_SOURCE;
					else
						//connect to PF525Option port
						startSourceEnumConnectedPortValue = DSI_START_SOURCE;
				}
			}
			return startSourceEnumConnectedPortValue;
		}

		private void CheckForReference()
		{
			if (!DoNotBotherSpeedRef & !speedReferenceComboBox.Visible) {
				speedReferenceComboBox.Enabled = true;
				int LOGICREFCOMMANDWORD = 0;
				//Get the current value
				this.DeviceAccessObj.GetParameterValue(portNumber, speedReferenceComboBox.ParameterNumber, out LOGICREFCOMMANDWORD);
				int connectedPort = -1;
				this.DeviceAccessObj.GetConnectedPortValue(out connectedPort);

				int SpeedRefEnum = 0;
				if (connectedPort == 0) {
					if (((RADrvAPIForm)this.Wizard).PortNumber == 0)
						SpeedRefEnum = ETHERNET_SPEED_REF;
					else
						SpeedRefEnum = DSI_SPEED_REF;
				}
				else {
					int familyCode = 0;
					this.DeviceAccessObj.GetFamilyCode(connectedPort, out familyCode);
					if (familyCode == 0) {
						SpeedRefEnum = DSI_SPEED_REF;
					}
					else if (familyCode == 30) {
						//Connect directly to main control board
						if (((RADrvAPIForm)this.Wizard).PortNumber == 0)
							SpeedRefEnum = NETWORK_OPTION_SPEED_REF;
						else
							SpeedRefEnum = DSI_SPEED_REF;
					}
				}
				if (SpeedRefEnum > 0 && LOGICREFCOMMANDWORD != SpeedRefEnum) {
					string warningString = "";
					warningString = string.Format(global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.SpeedReferenceMessage, SpeedRefEnum);
					if (Interaction.MsgBox(warningString, MsgBoxStyle.YesNo, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.SpeedReferenceTitle) == MsgBoxResult.Yes) {
						this.Wizard.WriteInternalValueToParameter(SpeedRefEnum, speedReferenceComboBox.ParameterNumber, portNumber, false);
						string engValue = "";
						this.DeviceAccessObj.GetParameterEngineerValueString(portNumber, speedReferenceComboBox.ParameterNumber, out engValue);
						((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, speedReferenceComboBox.ParameterNumber, engValue);
					}
				}
				speedReferenceComboBox.Enabled = false;
				DoNotBotherSpeedRef = true;
			}
		}

		private void yesRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (yesRadioButton.Checked) {
				this.yesRadioButtonHandler();
			}
		}

		private void noRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (noRadioButton.Checked) {
				this.noRadioButtonHandler();
			}
		}

		private void referenceTextBox_TextChanged(object sender, EventArgs e)
		{
			//wird beim Laden feuern
			if (this.Wizard != null) {
				//If the function returns true an invalid reference parameter is inserted
				if (driveControl.SetDriveReferenceText(referenceTextBox.Text)) {
					((RADrvAPIForm)this.Wizard).WizardErrorProvider.SetError(referenceTextBox, global::PF525StartupWizard.My.Resources.PF525_DirectionTest_Page2.NonLegalRefValue);
				}
				else {
					((RADrvAPIForm)this.Wizard).WizardErrorProvider.SetError(referenceTextBox, "");
				}
			}
		}

		private void PF525_DirectionTest_Page_Load(object sender, EventArgs e)
		{
			if (!this.DesignMode) {
				this.TabControl1.ItemSize = new System.Drawing.Size(0,1);
			}
			else
				this.TabControl1.SelectedIndex = 1;
		}

		private void jogRefTextBox_TextChanged(object sender, EventArgs e)
		{
			//wird beim Laden feuern
			if ((!(DeviceAccessObj == null) & WizardPageLoaded)) {
				jogRefTextBox.WriteToParameter();
			}
		}
	}
}
