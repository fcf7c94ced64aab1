using RADrvWizardControls;
using ZenmeTro;
namespace PFDCStartupWizard.PFDC_DirectionTest_Page
{
    partial class PFDC_DirectionTest_Page
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        internal System.Windows.Forms.Label Label1;
        protected System.Windows.Forms.RichTextBox MotorDataTextBox;
        protected System.Windows.Forms.Label Label3;
        protected System.Windows.Forms.RichTextBox CautionText;
        protected System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label label4;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_DirectionTest_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.MotorDataTextBox = new System.Windows.Forms.RichTextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.OnOffDirectionTestTabControl = new System.Windows.Forms.TabControl();
            this.OfflineTabPage = new System.Windows.Forms.TabPage();
            this.offlineLabel = new System.Windows.Forms.Label();
            this.OnlineTabPage = new System.Windows.Forms.TabPage();
            this.FeedbackTypeDirTestTabControl = new System.Windows.Forms.TabControl();
            this.EncoderTabPage = new System.Windows.Forms.TabPage();
            this.motorDirectionQuestionLabel3 = new System.Windows.Forms.Label();
            this.EncoderSpeedLabel = new System.Windows.Forms.Label();
            this.EncoderTestResultsPanel = new System.Windows.Forms.Panel();
            this.yesRadioButton_Enc = new System.Windows.Forms.RadioButton();
            this.noRadioButton_Enc = new System.Windows.Forms.RadioButton();
            this.completedLabel_Enc = new System.Windows.Forms.Label();
            this.completedPicture_Enc = new System.Windows.Forms.PictureBox();
            this.EncoderSpeedTextBox = new PFDC_ParameterTextBox();
            this.DCTachTabPage = new System.Windows.Forms.TabPage();
            this.DCTachResultsPanel = new System.Windows.Forms.Panel();
            this.yesRadioButton_DCTach = new System.Windows.Forms.RadioButton();
            this.noRadioButton_DCTach = new System.Windows.Forms.RadioButton();
            this.completedLabel_DCTach = new System.Windows.Forms.Label();
            this.completedPicture_DCTach = new System.Windows.Forms.PictureBox();
            this.motorDirectionQuestionLabel2 = new System.Windows.Forms.Label();
            this.TachFeedbackTextBox = new PFDC_ParameterTextBox();
            this.TachFeedbackLabel = new System.Windows.Forms.Label();
            this.ArmatureTabPage = new System.Windows.Forms.TabPage();
            this.explanationLabel = new System.Windows.Forms.RichTextBox();
            this.referenceLabel = new System.Windows.Forms.Label();
            this.referenceUnitsLabel = new System.Windows.Forms.Label();
            this.referenceTextBox = new System.Windows.Forms.TextBox();
            this.stopBtn = new System.Windows.Forms.Button();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.startBtn = new System.Windows.Forms.Button();
            this.fdbckTextBox = new System.Windows.Forms.TextBox();
            this.jogRefTextBox = new RADrvWizardControls.ParameterTextBox();
            this.motorDirectionQuestionLabel = new System.Windows.Forms.Label();
            this.MotorTestResultsPanel = new System.Windows.Forms.Panel();
            this.yesRadioButton = new System.Windows.Forms.RadioButton();
            this.noRadioButton = new System.Windows.Forms.RadioButton();
            this.completedLabel = new System.Windows.Forms.Label();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.jogReferenceUnitsLabel = new System.Windows.Forms.Label();
            this.jogBtn = new System.Windows.Forms.Button();
            this.jogReferenceLabel = new System.Windows.Forms.Label();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.OnOffDirectionTestTabControl.SuspendLayout();
            this.OfflineTabPage.SuspendLayout();
            this.OnlineTabPage.SuspendLayout();
            this.FeedbackTypeDirTestTabControl.SuspendLayout();
            this.EncoderTabPage.SuspendLayout();
            this.EncoderTestResultsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture_Enc)).BeginInit();
            this.DCTachTabPage.SuspendLayout();
            this.DCTachResultsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture_DCTach)).BeginInit();
            this.MotorTestResultsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // MotorDataTextBox
            // 
            resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
            this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MotorDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MotorDataTextBox.Name = "MotorDataTextBox";
            this.MotorDataTextBox.ReadOnly = true;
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
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // OnOffDirectionTestTabControl
            // 
            resources.ApplyResources(this.OnOffDirectionTestTabControl, "OnOffDirectionTestTabControl");
            this.OnOffDirectionTestTabControl.Controls.Add(this.OfflineTabPage);
            this.OnOffDirectionTestTabControl.Controls.Add(this.OnlineTabPage);
            this.OnOffDirectionTestTabControl.Multiline = true;
            this.OnOffDirectionTestTabControl.Name = "OnOffDirectionTestTabControl";
            this.OnOffDirectionTestTabControl.SelectedIndex = 0;
            this.OnOffDirectionTestTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.OnOffDirectionTestTabControl.TabStop = false;
            this.OnOffDirectionTestTabControl.Enter += new System.EventHandler(this.DirectionTestTabControl_Enter);
            // 
            // OfflineTabPage
            // 
            this.OfflineTabPage.Controls.Add(this.offlineLabel);
            resources.ApplyResources(this.OfflineTabPage, "OfflineTabPage");
            this.OfflineTabPage.Name = "OfflineTabPage";
            this.OfflineTabPage.UseVisualStyleBackColor = true;
            // 
            // offlineLabel
            // 
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.offlineLabel.Name = "offlineLabel";
            // 
            // OnlineTabPage
            // 
            this.OnlineTabPage.Controls.Add(this.FeedbackTypeDirTestTabControl);
            this.OnlineTabPage.Controls.Add(this.explanationLabel);
            this.OnlineTabPage.Controls.Add(this.referenceLabel);
            this.OnlineTabPage.Controls.Add(this.referenceUnitsLabel);
            this.OnlineTabPage.Controls.Add(this.referenceTextBox);
            this.OnlineTabPage.Controls.Add(this.stopBtn);
            this.OnlineTabPage.Controls.Add(this.statusTextBox);
            this.OnlineTabPage.Controls.Add(this.startBtn);
            this.OnlineTabPage.Controls.Add(this.fdbckTextBox);
            this.OnlineTabPage.Controls.Add(this.jogRefTextBox);
            this.OnlineTabPage.Controls.Add(this.motorDirectionQuestionLabel);
            this.OnlineTabPage.Controls.Add(this.MotorTestResultsPanel);
            this.OnlineTabPage.Controls.Add(this.jogReferenceUnitsLabel);
            this.OnlineTabPage.Controls.Add(this.jogBtn);
            this.OnlineTabPage.Controls.Add(this.jogReferenceLabel);
            resources.ApplyResources(this.OnlineTabPage, "OnlineTabPage");
            this.OnlineTabPage.Name = "OnlineTabPage";
            this.OnlineTabPage.UseVisualStyleBackColor = true;
            // 
            // FeedbackTypeDirTestTabControl
            // 
            resources.ApplyResources(this.FeedbackTypeDirTestTabControl, "FeedbackTypeDirTestTabControl");
            this.FeedbackTypeDirTestTabControl.Controls.Add(this.EncoderTabPage);
            this.FeedbackTypeDirTestTabControl.Controls.Add(this.DCTachTabPage);
            this.FeedbackTypeDirTestTabControl.Controls.Add(this.ArmatureTabPage);
            this.FeedbackTypeDirTestTabControl.Multiline = true;
            this.FeedbackTypeDirTestTabControl.Name = "FeedbackTypeDirTestTabControl";
            this.FeedbackTypeDirTestTabControl.SelectedIndex = 0;
            this.FeedbackTypeDirTestTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.FeedbackTypeDirTestTabControl.TabStop = false;
            this.FeedbackTypeDirTestTabControl.Enter += new System.EventHandler(this.DirectionTestTabControl_Enter);
            // 
            // EncoderTabPage
            // 
            this.EncoderTabPage.Controls.Add(this.motorDirectionQuestionLabel3);
            this.EncoderTabPage.Controls.Add(this.EncoderSpeedLabel);
            this.EncoderTabPage.Controls.Add(this.EncoderTestResultsPanel);
            this.EncoderTabPage.Controls.Add(this.EncoderSpeedTextBox);
            resources.ApplyResources(this.EncoderTabPage, "EncoderTabPage");
            this.EncoderTabPage.Name = "EncoderTabPage";
            this.EncoderTabPage.UseVisualStyleBackColor = true;
            // 
            // motorDirectionQuestionLabel3
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel3, "motorDirectionQuestionLabel3");
            this.motorDirectionQuestionLabel3.Name = "motorDirectionQuestionLabel3";
            // 
            // EncoderSpeedLabel
            // 
            resources.ApplyResources(this.EncoderSpeedLabel, "EncoderSpeedLabel");
            this.EncoderSpeedLabel.Name = "EncoderSpeedLabel";
            // 
            // EncoderTestResultsPanel
            // 
            this.EncoderTestResultsPanel.Controls.Add(this.yesRadioButton_Enc);
            this.EncoderTestResultsPanel.Controls.Add(this.noRadioButton_Enc);
            this.EncoderTestResultsPanel.Controls.Add(this.completedLabel_Enc);
            this.EncoderTestResultsPanel.Controls.Add(this.completedPicture_Enc);
            resources.ApplyResources(this.EncoderTestResultsPanel, "EncoderTestResultsPanel");
            this.EncoderTestResultsPanel.Name = "EncoderTestResultsPanel";
            // 
            // yesRadioButton_Enc
            // 
            resources.ApplyResources(this.yesRadioButton_Enc, "yesRadioButton_Enc");
            this.yesRadioButton_Enc.Name = "yesRadioButton_Enc";
            this.yesRadioButton_Enc.TabStop = true;
            this.yesRadioButton_Enc.CheckedChanged += new System.EventHandler(this.yesRadioButton_Enc_CheckedChanged);
            // 
            // noRadioButton_Enc
            // 
            resources.ApplyResources(this.noRadioButton_Enc, "noRadioButton_Enc");
            this.noRadioButton_Enc.Name = "noRadioButton_Enc";
            this.noRadioButton_Enc.CheckedChanged += new System.EventHandler(this.noRadioButton_Enc_CheckedChanged);
            // 
            // completedLabel_Enc
            // 
            resources.ApplyResources(this.completedLabel_Enc, "completedLabel_Enc");
            this.completedLabel_Enc.Name = "completedLabel_Enc";
            // 
            // completedPicture_Enc
            // 
            resources.ApplyResources(this.completedPicture_Enc, "completedPicture_Enc");
            this.completedPicture_Enc.Name = "completedPicture_Enc";
            this.completedPicture_Enc.TabStop = false;
            // 
            // EncoderSpeedTextBox
            // 
            this.EncoderSpeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EncoderSpeedTextBox, "EncoderSpeedTextBox");
            this.EncoderSpeedTextBox.Name = "EncoderSpeedTextBox";
            this.EncoderSpeedTextBox.OverrideParameterBounds = false;
            this.EncoderSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 420, ZenmeTro.ParameterType.RealParameter);
            this.EncoderSpeedTextBox.ParameterNumber = 420;
            this.EncoderSpeedTextBox.PortNumber = 0;
            this.EncoderSpeedTextBox.ReadOnly = true;
            this.EncoderSpeedTextBox.UserEngMaxValue = "0";
            this.EncoderSpeedTextBox.UserEngMinValue = "0";
            this.EncoderSpeedTextBox.UserInternalMaxValue = 0;
            this.EncoderSpeedTextBox.UserInternalMinValue = 0;
            // 
            // DCTachTabPage
            // 
            this.DCTachTabPage.Controls.Add(this.DCTachResultsPanel);
            this.DCTachTabPage.Controls.Add(this.motorDirectionQuestionLabel2);
            this.DCTachTabPage.Controls.Add(this.TachFeedbackTextBox);
            this.DCTachTabPage.Controls.Add(this.TachFeedbackLabel);
            resources.ApplyResources(this.DCTachTabPage, "DCTachTabPage");
            this.DCTachTabPage.Name = "DCTachTabPage";
            this.DCTachTabPage.UseVisualStyleBackColor = true;
            // 
            // DCTachResultsPanel
            // 
            this.DCTachResultsPanel.Controls.Add(this.yesRadioButton_DCTach);
            this.DCTachResultsPanel.Controls.Add(this.noRadioButton_DCTach);
            this.DCTachResultsPanel.Controls.Add(this.completedLabel_DCTach);
            this.DCTachResultsPanel.Controls.Add(this.completedPicture_DCTach);
            resources.ApplyResources(this.DCTachResultsPanel, "DCTachResultsPanel");
            this.DCTachResultsPanel.Name = "DCTachResultsPanel";
            // 
            // yesRadioButton_DCTach
            // 
            resources.ApplyResources(this.yesRadioButton_DCTach, "yesRadioButton_DCTach");
            this.yesRadioButton_DCTach.Name = "yesRadioButton_DCTach";
            this.yesRadioButton_DCTach.TabStop = true;
            this.yesRadioButton_DCTach.CheckedChanged += new System.EventHandler(this.yesRadioButton_DCTach_CheckedChanged);
            // 
            // noRadioButton_DCTach
            // 
            resources.ApplyResources(this.noRadioButton_DCTach, "noRadioButton_DCTach");
            this.noRadioButton_DCTach.Name = "noRadioButton_DCTach";
            this.noRadioButton_DCTach.CheckedChanged += new System.EventHandler(this.noRadioButton_DCTach_CheckedChanged);
            // 
            // completedLabel_DCTach
            // 
            resources.ApplyResources(this.completedLabel_DCTach, "completedLabel_DCTach");
            this.completedLabel_DCTach.Name = "completedLabel_DCTach";
            // 
            // completedPicture_DCTach
            // 
            resources.ApplyResources(this.completedPicture_DCTach, "completedPicture_DCTach");
            this.completedPicture_DCTach.Name = "completedPicture_DCTach";
            this.completedPicture_DCTach.TabStop = false;
            // 
            // motorDirectionQuestionLabel2
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel2, "motorDirectionQuestionLabel2");
            this.motorDirectionQuestionLabel2.Name = "motorDirectionQuestionLabel2";
            // 
            // TachFeedbackTextBox
            // 
            this.TachFeedbackTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TachFeedbackTextBox, "TachFeedbackTextBox");
            this.TachFeedbackTextBox.Name = "TachFeedbackTextBox";
            this.TachFeedbackTextBox.OverrideParameterBounds = false;
            this.TachFeedbackTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1408, ZenmeTro.ParameterType.RealParameter);
            this.TachFeedbackTextBox.ParameterNumber = 1408;
            this.TachFeedbackTextBox.PortNumber = 0;
            this.TachFeedbackTextBox.ReadOnly = true;
            this.TachFeedbackTextBox.UserEngMaxValue = "0";
            this.TachFeedbackTextBox.UserEngMinValue = "0";
            this.TachFeedbackTextBox.UserInternalMaxValue = 0;
            this.TachFeedbackTextBox.UserInternalMinValue = 0;
            // 
            // TachFeedbackLabel
            // 
            resources.ApplyResources(this.TachFeedbackLabel, "TachFeedbackLabel");
            this.TachFeedbackLabel.Name = "TachFeedbackLabel";
            // 
            // ArmatureTabPage
            // 
            resources.ApplyResources(this.ArmatureTabPage, "ArmatureTabPage");
            this.ArmatureTabPage.Name = "ArmatureTabPage";
            this.ArmatureTabPage.UseVisualStyleBackColor = true;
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
            // referenceTextBox
            // 
            resources.ApplyResources(this.referenceTextBox, "referenceTextBox");
            this.referenceTextBox.Name = "referenceTextBox";
            this.referenceTextBox.TextChanged += new System.EventHandler(this.referenceTextBox_TextChanged);
            // 
            // stopBtn
            // 
            resources.ApplyResources(this.stopBtn, "stopBtn");
            this.stopBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StopUp);
            this.stopBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StopDown);
            this.stopBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopUp);
            this.stopBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StopDown);
            // 
            // statusTextBox
            // 
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            // 
            // startBtn
            // 
            resources.ApplyResources(this.startBtn, "startBtn");
            this.startBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.startBtn.Name = "startBtn";
            this.startBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StartUp);
            this.startBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartDown);
            this.startBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StartUp);
            this.startBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartDown);
            // 
            // fdbckTextBox
            // 
            this.fdbckTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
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
            this.jogRefTextBox.ParameterID = new ZenmeTro.ParameterID(0, 266, ZenmeTro.ParameterType.RealParameter);
            this.jogRefTextBox.ParameterNumber = 266;
            this.jogRefTextBox.PortNumber = 0;
            this.jogRefTextBox.UserEngMaxValue = "0";
            this.jogRefTextBox.UserEngMinValue = "0";
            this.jogRefTextBox.UserInternalMaxValue = 0;
            this.jogRefTextBox.UserInternalMinValue = 0;
            this.jogRefTextBox.TextChanged += new System.EventHandler(this.jogRefTextBox_TextChanged);
            // 
            // motorDirectionQuestionLabel
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // MotorTestResultsPanel
            // 
            this.MotorTestResultsPanel.Controls.Add(this.yesRadioButton);
            this.MotorTestResultsPanel.Controls.Add(this.noRadioButton);
            this.MotorTestResultsPanel.Controls.Add(this.completedLabel);
            this.MotorTestResultsPanel.Controls.Add(this.completedPicture);
            resources.ApplyResources(this.MotorTestResultsPanel, "MotorTestResultsPanel");
            this.MotorTestResultsPanel.Name = "MotorTestResultsPanel";
            // 
            // yesRadioButton
            // 
            resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
            this.yesRadioButton.Name = "yesRadioButton";
            this.yesRadioButton.TabStop = true;
            this.yesRadioButton.CheckedChanged += new System.EventHandler(this.yesRadioButton_CheckedChanged);
            // 
            // noRadioButton
            // 
            resources.ApplyResources(this.noRadioButton, "noRadioButton");
            this.noRadioButton.Name = "noRadioButton";
            this.noRadioButton.CheckedChanged += new System.EventHandler(this.noRadioButton_CheckedChanged);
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
            // jogReferenceUnitsLabel
            // 
            resources.ApplyResources(this.jogReferenceUnitsLabel, "jogReferenceUnitsLabel");
            this.jogReferenceUnitsLabel.Name = "jogReferenceUnitsLabel";
            // 
            // jogBtn
            // 
            resources.ApplyResources(this.jogBtn, "jogBtn");
            this.jogBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.jogBtn.Name = "jogBtn";
            this.jogBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.JogUp);
            this.jogBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.JogDown);
            this.jogBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.JogUp);
            this.jogBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.JogDown);
            // 
            // jogReferenceLabel
            // 
            resources.ApplyResources(this.jogReferenceLabel, "jogReferenceLabel");
            this.jogReferenceLabel.Name = "jogReferenceLabel";
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // PFDC_DirectionTest_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.OnOffDirectionTestTabControl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MotorDataTextBox);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Name = "PFDC_DirectionTest_Page";
            this.OnOffDirectionTestTabControl.ResumeLayout(false);
            this.OfflineTabPage.ResumeLayout(false);
            this.OnlineTabPage.ResumeLayout(false);
            this.OnlineTabPage.PerformLayout();
            this.FeedbackTypeDirTestTabControl.ResumeLayout(false);
            this.EncoderTabPage.ResumeLayout(false);
            this.EncoderTabPage.PerformLayout();
            this.EncoderTestResultsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture_Enc)).EndInit();
            this.DCTachTabPage.ResumeLayout(false);
            this.DCTachTabPage.PerformLayout();
            this.DCTachResultsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture_DCTach)).EndInit();
            this.MotorTestResultsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Label referenceUnitsLabel;
        protected System.Windows.Forms.Label jogReferenceUnitsLabel;
        protected System.Windows.Forms.Button jogBtn;
        protected System.Windows.Forms.Label jogReferenceLabel;
        protected System.Windows.Forms.Label motorDirectionQuestionLabel;
        protected ParameterTextBox jogRefTextBox;
        protected System.Windows.Forms.TextBox fdbckTextBox;
        protected System.Windows.Forms.Button startBtn;
        protected System.Windows.Forms.Button stopBtn;
        internal System.Windows.Forms.TextBox referenceTextBox;
        protected System.Windows.Forms.Label referenceLabel;
        protected System.Windows.Forms.RichTextBox explanationLabel;
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected System.Windows.Forms.Label completedLabel;
        protected System.Windows.Forms.RadioButton yesRadioButton;
        protected System.Windows.Forms.RadioButton noRadioButton;
        protected System.Windows.Forms.TextBox statusTextBox;
        protected System.Windows.Forms.Label motorDirectionQuestionLabel2;
        private PFDC_ParameterTextBox TachFeedbackTextBox;
        protected System.Windows.Forms.Label TachFeedbackLabel;
        protected System.Windows.Forms.Label motorDirectionQuestionLabel3;
        private PFDC_ParameterTextBox EncoderSpeedTextBox;
        protected System.Windows.Forms.Label EncoderSpeedLabel;
        private System.Windows.Forms.Panel MotorTestResultsPanel;
        private System.Windows.Forms.Panel EncoderTestResultsPanel;
        protected System.Windows.Forms.RadioButton yesRadioButton_Enc;
        protected System.Windows.Forms.RadioButton noRadioButton_Enc;
        protected System.Windows.Forms.Label completedLabel_Enc;
        protected System.Windows.Forms.PictureBox completedPicture_Enc;
        private System.Windows.Forms.TabControl FeedbackTypeDirTestTabControl;
        private System.Windows.Forms.TabPage ArmatureTabPage;
        private System.Windows.Forms.TabPage EncoderTabPage;
        private System.Windows.Forms.TabPage DCTachTabPage;
        private System.Windows.Forms.Panel DCTachResultsPanel;
        protected System.Windows.Forms.RadioButton yesRadioButton_DCTach;
        protected System.Windows.Forms.RadioButton noRadioButton_DCTach;
        protected System.Windows.Forms.Label completedLabel_DCTach;
        protected System.Windows.Forms.PictureBox completedPicture_DCTach;
        private System.Windows.Forms.TabControl OnOffDirectionTestTabControl;
        private System.Windows.Forms.TabPage OfflineTabPage;
        private System.Windows.Forms.TabPage OnlineTabPage;
        internal System.Windows.Forms.Label offlineLabel;
    }
}
