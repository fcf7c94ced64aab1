using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using ZenmeTro;
using RADrvWizardControls;

namespace PF400StartupWizard
{
    public partial class PF400_DirectionTest_Page : WizardPage
    {
        
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
        internal virtual TabControl TabControl1 { get; set; }
        internal virtual TabPage Offline { get; set; }
        internal virtual TabPage Online { get; set; }
        protected bool bCanceled = false;
        private System.ComponentModel.IContainer components = null;

        private Button _jogBtn;
        private DriveControl _driveControl;
        private Button _startBtn;
        private Button _stopBtn;
        private TextBox _referenceTextBox;
        private ParameterTextBox _jogRefTextBox;
        private RadioButton _yesRadioButton;
        private RadioButton _noRadioButton;
        private ParameterComboBox _speedReferenceComboBox;
        private Label _motorcontrolLabel;

        public PF400_DirectionTest_Page()
        {
            Load += PF400_DirectionTest_Page_Load;

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            
        }

        public PF400_DirectionTest_Page(TreeWizardForm parent)
        {
            Load += PF400_DirectionTest_Page_Load;

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            
            portNumber = ((PF400StartupWizard)parent).m_Port;
            jogRefTextBox.PortNumber = portNumber;
            speedReferenceComboBox.PortNumber = portNumber;
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual Label titleLabel { get; set; }
        protected virtual Button jogBtn
        {
            
            get
            {
                return _jogBtn;
            }

            set
            {
                if (_jogBtn != null)
                {
                    _jogBtn.MouseDown -= jogBtn_MouseDown;
                    _jogBtn.MouseUp -= jogBtn_MouseUp;
                }

                _jogBtn = value;
                if (_jogBtn != null)
                {
                    _jogBtn.MouseDown += jogBtn_MouseDown;
                    _jogBtn.MouseUp += jogBtn_MouseUp;
                }
            }
        }
        protected virtual PictureBox completedPicture { get; set; }
        protected virtual Label completedLabel { get; set; }

        protected virtual RichTextBox explanationLabel { get; set; }

        protected virtual Label motorDirectionQuestionLabel { get; set; }
        protected virtual Label jogReferenceLabel { get; set; }
        protected virtual DriveControl driveControl
        {
            
            get
            {
                return _driveControl;
            }

            set
            {
                if (_driveControl != null)
                {
                    _driveControl.ReceivedStatusMessage -= driveControl_ReceivedStatusMessage;
                    _driveControl.ReceivedErrorMessage -= driveControl_ReceivedErrorMessage;
                }

                _driveControl = value;
                if (_driveControl != null)
                {
                    _driveControl.ReceivedStatusMessage += driveControl_ReceivedStatusMessage;
                    _driveControl.ReceivedErrorMessage += driveControl_ReceivedErrorMessage;
                }
            }
        }
        protected virtual Label jogReferenceUnitsLabel { get; set; }
        protected virtual Button startBtn
        {
            
            get
            {
                return _startBtn;
            }

            set
            {
                if (_startBtn != null)
                {
                    _startBtn.MouseDown -= startBtn_MouseDown;
                    _startBtn.MouseUp -= startBtn_MouseUp;
                }

                _startBtn = value;
                if (_startBtn != null)
                {
                    _startBtn.MouseDown += startBtn_MouseDown;
                    _startBtn.MouseUp += startBtn_MouseUp;
                }
            }
        }

        protected virtual Button stopBtn
        {
            
            get
            {
                return _stopBtn;
            }

            set
            {
                if (_stopBtn != null)
                {
                    _stopBtn.MouseDown -= stopBtn_MouseDown;
                    _stopBtn.MouseUp -= stopBtn_MouseUp;
                }

                _stopBtn = value;
                if (_stopBtn != null)
                {
                    _stopBtn.MouseDown += stopBtn_MouseDown;
                    _stopBtn.MouseUp += stopBtn_MouseUp;
                }
            }
        }

        internal virtual TextBox referenceTextBox
        {
            
            get
            {
                return _referenceTextBox;
            }

            set
            {
                if (_referenceTextBox != null)
                {
                    _referenceTextBox.TextChanged -= referenceTextBox_TextChanged;
                }

                _referenceTextBox = value;
                if (_referenceTextBox != null)
                {
                    _referenceTextBox.TextChanged += referenceTextBox_TextChanged;
                }
            }
        }

        protected virtual Label referenceLabel { get; set; }
        protected virtual Label referenceUnitsLabel { get; set; }
        protected virtual ParameterTextBox jogRefTextBox
        {
            
            get
            {
                return _jogRefTextBox;
            }

            set
            {
                if (_jogRefTextBox != null)
                {
                    _jogRefTextBox.TextChanged -= jogRefTextBox_TextChanged;
                }

                _jogRefTextBox = value;
                if (_jogRefTextBox != null)
                {
                    _jogRefTextBox.TextChanged += jogRefTextBox_TextChanged;
                }
            }
        }
        protected virtual RadioButton yesRadioButton
        {
            
            get
            {
                return _yesRadioButton;
            }

            set
            {
                if (_yesRadioButton != null)
                {
                    _yesRadioButton.CheckedChanged -= yesRadioButton_CheckedChanged;
                }

                _yesRadioButton = value;
                if (_yesRadioButton != null)
                {
                    _yesRadioButton.CheckedChanged += yesRadioButton_CheckedChanged;
                }
            }
        }
        protected virtual RadioButton noRadioButton
        {
            
            get
            {
                return _noRadioButton;
            }

            set
            {
                if (_noRadioButton != null)
                {
                    _noRadioButton.CheckedChanged -= noRadioButton_CheckedChanged;
                }

                _noRadioButton = value;
                if (_noRadioButton != null)
                {
                    _noRadioButton.CheckedChanged += noRadioButton_CheckedChanged;
                }
            }
        }
        protected virtual Label Label3 { get; set; }
        protected virtual RichTextBox CautionText { get; set; }
        internal virtual Panel controlPanel { get; set; }
        internal virtual Label offlineLabel { get; set; }
        protected virtual TextBox statusTextBox { get; set; }
        protected virtual TextBox fdbckTextBox { get; set; }
        protected virtual Label Label2 { get; set; }
        protected virtual ParameterComboBox speedReferenceComboBox
        {
            
            get
            {
                return _speedReferenceComboBox;
            }

            set
            {
                if (_speedReferenceComboBox != null)
                {
                    _speedReferenceComboBox.SelectedIndexChanged -= speedReferenceComboBox_SelectedIndexChanged;
                }

                _speedReferenceComboBox = value;
                if (_speedReferenceComboBox != null)
                {
                    _speedReferenceComboBox.SelectedIndexChanged += speedReferenceComboBox_SelectedIndexChanged;
                }
            }
        }
        protected virtual Label motorcontrolLabel
        {
            
            get
            {
                return _motorcontrolLabel;
            }

            set
            {
                if (_motorcontrolLabel != null)
                {
                    _motorcontrolLabel.Click -= motorcontrolLabel_Click;
                }

                _motorcontrolLabel = value;
                if (_motorcontrolLabel != null)
                {
                    _motorcontrolLabel.Click += motorcontrolLabel_Click;
                }
            }
        }
        protected virtual RichTextBox MotorDataTextBox { get; set; }
        internal virtual Label Label1 { get; set; }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF400_DirectionTest_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.jogReferenceLabel = new System.Windows.Forms.Label();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.jogBtn = new System.Windows.Forms.Button();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.completedLabel = new System.Windows.Forms.Label();
            this.jogReferenceUnitsLabel = new System.Windows.Forms.Label();
            this.explanationLabel = new System.Windows.Forms.RichTextBox();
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
            this.Label3 = new System.Windows.Forms.Label();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.offlineLabel = new System.Windows.Forms.Label();
            this.MotorDataTextBox = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.speedReferenceComboBox = new RADrvWizardControls.ParameterComboBox();
            this.motorcontrolLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.Offline = new System.Windows.Forms.TabPage();
            this.Online = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.controlPanel.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.Offline.SuspendLayout();
            this.Online.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // jogReferenceLabel
            // 
            resources.ApplyResources(this.jogReferenceLabel, "jogReferenceLabel");
            this.jogReferenceLabel.Name = "jogReferenceLabel";
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = ((short)(0));
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // jogBtn
            // 
            resources.ApplyResources(this.jogBtn, "jogBtn");
            this.jogBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.jogBtn.Name = "jogBtn";
            // 
            // completedPicture
            // 
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // completedLabel
            // 
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Name = "completedLabel";
            // 
            // jogReferenceUnitsLabel
            // 
            resources.ApplyResources(this.jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
            this.jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
            // 
            // explanationLabel
            // 
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            this.explanationLabel.TabStop = false;
            // 
            // motorDirectionQuestionLabel
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // yesRadioButton
            // 
            resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
            this.yesRadioButton.Name = "yesRadioButton";
            // 
            // noRadioButton
            // 
            resources.ApplyResources(this.noRadioButton, "noRadioButton");
            this.noRadioButton.Name = "noRadioButton";
            // 
            // jogRefTextBox
            // 
            resources.ApplyResources(this.jogRefTextBox, "jogRefTextBox");
            this.jogRefTextBox.KeepFocusWhenInvalid = false;
            this.jogRefTextBox.Name = "jogRefTextBox";
            this.jogRefTextBox.OverrideParameterBounds = false;
            this.jogRefTextBox.ParameterID = new ZenmeTro.ParameterID(0, 78, ZenmeTro.ParameterType.RealParameter);
            this.jogRefTextBox.ParameterNumber = ((short)(78));
            this.jogRefTextBox.PortNumber = ((short)(0));
            this.jogRefTextBox.UserEngMaxValue = "0";
            this.jogRefTextBox.UserEngMinValue = "0";
            this.jogRefTextBox.UserInternalMaxValue = 0;
            this.jogRefTextBox.UserInternalMinValue = 0;
            // 
            // fdbckTextBox
            // 
            this.fdbckTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.fdbckTextBox, "fdbckTextBox");
            this.fdbckTextBox.Name = "fdbckTextBox";
            this.fdbckTextBox.ReadOnly = true;
            // 
            // startBtn
            // 
            resources.ApplyResources(this.startBtn, "startBtn");
            this.startBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.startBtn.Name = "startBtn";
            // 
            // stopBtn
            // 
            resources.ApplyResources(this.stopBtn, "stopBtn");
            this.stopBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.stopBtn.Name = "stopBtn";
            // 
            // referenceTextBox
            // 
            resources.ApplyResources(this.referenceTextBox, "referenceTextBox");
            this.referenceTextBox.Name = "referenceTextBox";
            // 
            // referenceLabel
            // 
            resources.ApplyResources(this.referenceLabel, "referenceLabel");
            this.referenceLabel.Name = "referenceLabel";
            // 
            // referenceUnitsLabel
            // 
            resources.ApplyResources(this.referenceUnitsLabel, "referenceUnitsLabel");
            this.referenceUnitsLabel.Name = "referenceUnitsLabel";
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
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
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
            // statusTextBox
            // 
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            // 
            // offlineLabel
            // 
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.offlineLabel.Name = "offlineLabel";
            // 
            // MotorDataTextBox
            // 
            resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
            this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MotorDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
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
            this.speedReferenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.speedReferenceComboBox, "speedReferenceComboBox");
            this.speedReferenceComboBox.HideReserved = true;
            this.speedReferenceComboBox.KeepFocusWhenInvalid = false;
            this.speedReferenceComboBox.Name = "speedReferenceComboBox";
            this.speedReferenceComboBox.ParameterID = new ZenmeTro.ParameterID(0, 38, ZenmeTro.ParameterType.RealParameter);
            this.speedReferenceComboBox.ParameterNumber = ((short)(38));
            this.speedReferenceComboBox.PortNumber = ((short)(0));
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
            // TabControl1
            // 
            resources.ApplyResources(this.TabControl1, "TabControl1");
            this.TabControl1.Controls.Add(this.Offline);
            this.TabControl1.Controls.Add(this.Online);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // Offline
            // 
            this.Offline.Controls.Add(this.offlineLabel);
            resources.ApplyResources(this.Offline, "Offline");
            this.Offline.Name = "Offline";
            this.Offline.UseVisualStyleBackColor = true;
            // 
            // Online
            // 
            this.Online.Controls.Add(this.controlPanel);
            resources.ApplyResources(this.Online, "Online");
            this.Online.Name = "Online";
            this.Online.UseVisualStyleBackColor = true;
            // 
            // PF400_DirectionTest_Page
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
            this.Name = "PF400_DirectionTest_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.controlPanel.ResumeLayout(false);
            this.controlPanel.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.Offline.ResumeLayout(false);
            this.Online.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
