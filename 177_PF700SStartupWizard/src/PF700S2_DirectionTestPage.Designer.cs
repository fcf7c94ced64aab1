using My = global::PF700S_StartupWizard.My;


using System;
namespace PF700S_StartupWizard
{
    public partial class PF700S2_DirectionTestPage : RADrvWizardControls.WizardPage
    {
        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                {
                    if (components != null) {
                        components.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.Panel controlPanel;
		private System.Windows.Forms.RichTextBox InstructionText;
		private System.Windows.Forms.Button testStartBtn;
		internal System.Windows.Forms.TextBox statusTextBox;
		internal System.Windows.Forms.TextBox feedbackTextBox;
		protected RADrvWizardControls.DriveControl driveControl;
		protected System.Windows.Forms.PictureBox completedPicture;
		protected System.Windows.Forms.Label completedLabel;
		protected System.Windows.Forms.Label PageDescriptionLabel;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_DirectionTestPage));
			this.controlPanel = new System.Windows.Forms.Panel();
			this.testConfigureBtn = new System.Windows.Forms.Button();
			this.testEndBtn = new System.Windows.Forms.Button();
			this.InstructionText = new System.Windows.Forms.RichTextBox();
			this.testStartBtn = new System.Windows.Forms.Button();
			this.statusTextBox = new System.Windows.Forms.TextBox();
			this.feedbackTextBox = new System.Windows.Forms.TextBox();
			this.driveControl = new RADrvWizardControls.DriveControl();
			this.completedPicture = new System.Windows.Forms.PictureBox();
			this.completedLabel = new System.Windows.Forms.Label();
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.DangerText = new System.Windows.Forms.RichTextBox();
			this.dangerImageLabel = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.controlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
			this.SuspendLayout();
			//
			//controlPanel
			//
			this.controlPanel.AccessibleDescription = null;
			this.controlPanel.AccessibleName = null;
			resources.ApplyResources(this.controlPanel, "controlPanel");
			this.controlPanel.BackgroundImage = null;
			this.controlPanel.Controls.Add(this.testConfigureBtn);
			this.controlPanel.Controls.Add(this.testEndBtn);
			this.controlPanel.Controls.Add(this.InstructionText);
			this.controlPanel.Controls.Add(this.testStartBtn);
			this.controlPanel.Controls.Add(this.statusTextBox);
			this.controlPanel.Controls.Add(this.feedbackTextBox);
			this.controlPanel.Controls.Add(this.driveControl);
			this.controlPanel.Controls.Add(this.completedPicture);
			this.controlPanel.Controls.Add(this.completedLabel);
			this.controlPanel.Font = null;
			this.controlPanel.Name = "controlPanel";
			//
			//testConfigureBtn
			//
			this.testConfigureBtn.AccessibleDescription = null;
			this.testConfigureBtn.AccessibleName = null;
			resources.ApplyResources(this.testConfigureBtn, "testConfigureBtn");
			this.testConfigureBtn.BackgroundImage = null;
			this.testConfigureBtn.Font = null;
			this.testConfigureBtn.Name = "testConfigureBtn";
			this.testConfigureBtn.Click += new System.EventHandler(this.testConfigureBtn_Click);
			//
			//testEndBtn
			//
			this.testEndBtn.AccessibleDescription = null;
			this.testEndBtn.AccessibleName = null;
			resources.ApplyResources(this.testEndBtn, "testEndBtn");
			this.testEndBtn.BackgroundImage = null;
			this.testEndBtn.Font = null;
			this.testEndBtn.Name = "testEndBtn";
			this.testEndBtn.Click += new System.EventHandler(this.testEndBtn_Click);
			//
			//InstructionText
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
			//testStartBtn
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
			//statusTextBox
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
			//feedbackTextBox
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
			//driveControl
			//
			this.driveControl.AccessibleDescription = null;
			this.driveControl.AccessibleName = null;
			resources.ApplyResources(this.driveControl, "driveControl");
			this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.driveControl.BackgroundImage = null;
			this.driveControl.DriveLogicCommand = ZenmeTro.DriveControl_Commands.None;
			this.driveControl.Font = null;
			this.driveControl.Name = "driveControl";
			this.driveControl.TabStop = false;
			this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
			this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
			//
			//completedPicture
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
			//completedLabel
			//
			this.completedLabel.AccessibleDescription = null;
			this.completedLabel.AccessibleName = null;
			resources.ApplyResources(this.completedLabel, "completedLabel");
			this.completedLabel.Font = null;
			this.completedLabel.Name = "completedLabel";
			//
			//PageDescriptionLabel
			//
			this.PageDescriptionLabel.AccessibleDescription = null;
			this.PageDescriptionLabel.AccessibleName = null;
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			//
			//DangerText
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
			//dangerImageLabel
			//
			this.dangerImageLabel.AccessibleDescription = null;
			this.dangerImageLabel.AccessibleName = null;
			resources.ApplyResources(this.dangerImageLabel, "dangerImageLabel");
			this.dangerImageLabel.Font = null;
			this.dangerImageLabel.Name = "dangerImageLabel";
			//
			//Label1
			//
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Font = null;
			this.Label1.Name = "Label1";
			//
			//infoLabel
			//
			this.infoLabel.AccessibleDescription = null;
			this.infoLabel.AccessibleName = null;
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.infoLabel.Name = "infoLabel";
			//
			//PF700S2_DirectionTestPage
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.dangerImageLabel);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Controls.Add(this.DangerText);
			this.Font = null;
			this.Name = "PF700S2_DirectionTestPage";
			this.controlPanel.ResumeLayout(false);
			this.controlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Button testEndBtn;
		protected System.Windows.Forms.RichTextBox DangerText;
		protected System.Windows.Forms.Label dangerImageLabel;
		internal System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Button testConfigureBtn;
		internal System.Windows.Forms.Label infoLabel;
        //<End of Windows Form Designer generated code>
    }
}
