namespace PF700S_StartupWizard
{
    partial class PF700S2_AutotunePage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label PageDescriptionLabel;
        internal System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.RichTextBox InstructionText;
        private System.Windows.Forms.Button abortTestBtn;
        private System.Windows.Forms.Button testStartBtn;
        internal System.Windows.Forms.TextBox statusTextBox;
        internal System.Windows.Forms.TextBox feedbackTextBox;
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.PictureBox completedPicture;
        protected RADrvWizardControls.ParameterRadioButton autotuneTestTypeRadioButtons;
        private System.Windows.Forms.Button configureButton;
        protected System.Windows.Forms.Label testStatusLabel;
        protected System.Windows.Forms.RichTextBox DangerText;
        protected System.Windows.Forms.Label dangerImageLabel;
        internal System.Windows.Forms.Label infoLabel;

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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_AutotunePage));
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.dangerImageLabel = new System.Windows.Forms.Label();
            this.DangerText = new System.Windows.Forms.RichTextBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.configureButton = new System.Windows.Forms.Button();
            this.autotuneTestTypeRadioButtons = new RADrvWizardControls.ParameterRadioButton();
            this.InstructionText = new System.Windows.Forms.RichTextBox();
            this.abortTestBtn = new System.Windows.Forms.Button();
            this.testStartBtn = new System.Windows.Forms.Button();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.feedbackTextBox = new System.Windows.Forms.TextBox();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.testStatusLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            this.PageDescriptionLabel.AccessibleDescription = null;
            this.PageDescriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // dangerImageLabel
            // 
            this.dangerImageLabel.AccessibleDescription = null;
            this.dangerImageLabel.AccessibleName = null;
            resources.ApplyResources(this.dangerImageLabel, "dangerImageLabel");
            this.dangerImageLabel.Font = null;
            this.dangerImageLabel.Name = "dangerImageLabel";
            // 
            // DangerText
            // 
            this.DangerText.AccessibleDescription = null;
            this.DangerText.AccessibleName = null;
            resources.ApplyResources(this.DangerText, "DangerText");
            this.DangerText.BackColor = System.Drawing.SystemColors.Control;
            this.DangerText.BackgroundImage = null;
            this.DangerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DangerText.Font = null;
            this.DangerText.Name = "DangerText";
            this.DangerText.ReadOnly = true;
            // 
            // controlPanel
            // 
            this.controlPanel.AccessibleDescription = null;
            this.controlPanel.AccessibleName = null;
            resources.ApplyResources(this.controlPanel, "controlPanel");
            this.controlPanel.BackgroundImage = null;
            this.controlPanel.Controls.Add(this.configureButton);
            this.controlPanel.Controls.Add(this.autotuneTestTypeRadioButtons);
            this.controlPanel.Controls.Add(this.InstructionText);
            this.controlPanel.Controls.Add(this.abortTestBtn);
            this.controlPanel.Controls.Add(this.testStartBtn);
            this.controlPanel.Controls.Add(this.statusTextBox);
            this.controlPanel.Controls.Add(this.feedbackTextBox);
            this.controlPanel.Controls.Add(this.driveControl);
            this.controlPanel.Controls.Add(this.completedPicture);
            this.controlPanel.Controls.Add(this.testStatusLabel);
            this.controlPanel.Font = null;
            this.controlPanel.Name = "controlPanel";
            // 
            // configureButton
            // 
            this.configureButton.AccessibleDescription = null;
            this.configureButton.AccessibleName = null;
            resources.ApplyResources(this.configureButton, "configureButton");
            this.configureButton.BackgroundImage = null;
            this.configureButton.Font = null;
            this.configureButton.Name = "configureButton";
            this.configureButton.Click += new System.EventHandler(this.configureButton_Click);
            // 
            // autotuneTestTypeRadioButtons
            // 
            this.autotuneTestTypeRadioButtons.AccessibleDescription = null;
            this.autotuneTestTypeRadioButtons.AccessibleName = null;
            resources.ApplyResources(this.autotuneTestTypeRadioButtons, "autotuneTestTypeRadioButtons");
            this.autotuneTestTypeRadioButtons.BackgroundImage = null;
            this.autotuneTestTypeRadioButtons.BitNumber = ((ushort)(9));
            this.autotuneTestTypeRadioButtons.Font = null;
            this.autotuneTestTypeRadioButtons.KeepFocusWhenInvalid = false;
            this.autotuneTestTypeRadioButtons.Name = "autotuneTestTypeRadioButtons";
            this.autotuneTestTypeRadioButtons.ParameterNumber = ((ushort)(515));
            this.autotuneTestTypeRadioButtons.BitStateChanged += new System.EventHandler(this.autotuneTestTypeRadioButtons_BitStateChanged);
            // 
            // InstructionText
            // 
            this.InstructionText.AccessibleDescription = null;
            this.InstructionText.AccessibleName = null;
            resources.ApplyResources(this.InstructionText, "InstructionText");
            this.InstructionText.BackColor = System.Drawing.SystemColors.Control;
            this.InstructionText.BackgroundImage = null;
            this.InstructionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InstructionText.Font = null;
            this.InstructionText.Name = "InstructionText";
            this.InstructionText.ReadOnly = true;
            // 
            // abortTestBtn
            // 
            this.abortTestBtn.AccessibleDescription = null;
            this.abortTestBtn.AccessibleName = null;
            resources.ApplyResources(this.abortTestBtn, "abortTestBtn");
            this.abortTestBtn.BackgroundImage = null;
            this.abortTestBtn.Font = null;
            this.abortTestBtn.Name = "abortTestBtn";
            this.abortTestBtn.Click += new System.EventHandler(this.abortTestBtn_Click);
            // 
            // testStartBtn
            // 
            this.testStartBtn.AccessibleDescription = null;
            this.testStartBtn.AccessibleName = null;
            resources.ApplyResources(this.testStartBtn, "testStartBtn");
            this.testStartBtn.BackgroundImage = null;
            this.testStartBtn.Font = null;
            this.testStartBtn.Name = "testStartBtn";
            this.testStartBtn.TabStop = false;
            this.testStartBtn.Click += new System.EventHandler(this.testStartBtn_Click);
            // 
            // statusTextBox
            // 
            this.statusTextBox.AccessibleDescription = null;
            this.statusTextBox.AccessibleName = null;
            resources.ApplyResources(this.statusTextBox, "statusTextBox");
            this.statusTextBox.BackgroundImage = null;
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statusTextBox.Font = null;
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            // 
            // feedbackTextBox
            // 
            this.feedbackTextBox.AccessibleDescription = null;
            this.feedbackTextBox.AccessibleName = null;
            resources.ApplyResources(this.feedbackTextBox, "feedbackTextBox");
            this.feedbackTextBox.BackgroundImage = null;
            this.feedbackTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.feedbackTextBox.Font = null;
            this.feedbackTextBox.Name = "feedbackTextBox";
            this.feedbackTextBox.ReadOnly = true;
            // 
            // driveControl
            // 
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
            // 
            // completedPicture
            // 
            this.completedPicture.AccessibleDescription = null;
            this.completedPicture.AccessibleName = null;
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.BackgroundImage = null;
            this.completedPicture.Font = null;
            this.completedPicture.ImageLocation = null;
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // testStatusLabel
            // 
            this.testStatusLabel.AccessibleDescription = null;
            this.testStatusLabel.AccessibleName = null;
            resources.ApplyResources(this.testStatusLabel, "testStatusLabel");
            this.testStatusLabel.Font = null;
            this.testStatusLabel.Name = "testStatusLabel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // PF700S2_AutotunePage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.dangerImageLabel);
            this.Controls.Add(this.DangerText);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Font = null;
            this.Name = "PF700S2_AutotunePage";
            this.controlPanel.ResumeLayout(false);
            this.controlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
