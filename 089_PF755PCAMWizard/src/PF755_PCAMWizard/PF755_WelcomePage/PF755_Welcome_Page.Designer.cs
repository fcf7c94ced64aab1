namespace PF755_PCAMWizard.PF755_WelcomePage
{
    public partial class PF755_Welcome_Page : RADrvWizardControls.WizardPage
    {

        //WizardPage overrides dispose so it can clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Welcome_Page));
            this.WelcomeLabel = new System.Windows.Forms.Label();
            this.LaunchStartupPic = new System.Windows.Forms.Label();
            this.RequiredSettingsPic = new System.Windows.Forms.Label();
            this.LaunchStartupButton = new System.Windows.Forms.Button();
            this.LaunchStartupLabel = new System.Windows.Forms.Label();
            this.RequiredSettingsLabel = new System.Windows.Forms.Label();
            this.RequiredSettingsListBox = new System.Windows.Forms.ListBox();
            this.RequiredSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.WizardLabel = new System.Windows.Forms.Label();
            this.revLabel = new System.Windows.Forms.Label();
            this.PF755picBox = new System.Windows.Forms.PictureBox();
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PF755picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WelcomeLabel
            // 
            this.WelcomeLabel.AccessibleDescription = null;
            this.WelcomeLabel.AccessibleName = null;
            resources.ApplyResources(this.WelcomeLabel, "WelcomeLabel");
            this.WelcomeLabel.Name = "WelcomeLabel";
            // 
            // LaunchStartupPic
            // 
            this.LaunchStartupPic.AccessibleDescription = null;
            this.LaunchStartupPic.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupPic, "LaunchStartupPic");
            this.LaunchStartupPic.Font = null;
            this.LaunchStartupPic.Name = "LaunchStartupPic";
            // 
            // RequiredSettingsPic
            // 
            this.RequiredSettingsPic.AccessibleDescription = null;
            this.RequiredSettingsPic.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsPic, "RequiredSettingsPic");
            this.RequiredSettingsPic.Font = null;
            this.RequiredSettingsPic.Name = "RequiredSettingsPic";
            // 
            // LaunchStartupButton
            // 
            this.LaunchStartupButton.AccessibleDescription = null;
            this.LaunchStartupButton.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupButton, "LaunchStartupButton");
            this.LaunchStartupButton.BackgroundImage = null;
            this.LaunchStartupButton.Font = null;
            this.LaunchStartupButton.Name = "LaunchStartupButton";
            this.LaunchStartupButton.UseVisualStyleBackColor = true;
            this.LaunchStartupButton.Click += new System.EventHandler(this.LaunchStartupButton_Click);
            // 
            // LaunchStartupLabel
            // 
            this.LaunchStartupLabel.AccessibleDescription = null;
            this.LaunchStartupLabel.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupLabel, "LaunchStartupLabel");
            this.LaunchStartupLabel.Font = null;
            this.LaunchStartupLabel.Name = "LaunchStartupLabel";
            // 
            // RequiredSettingsLabel
            // 
            this.RequiredSettingsLabel.AccessibleDescription = null;
            this.RequiredSettingsLabel.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsLabel, "RequiredSettingsLabel");
            this.RequiredSettingsLabel.Font = null;
            this.RequiredSettingsLabel.Name = "RequiredSettingsLabel";
            // 
            // RequiredSettingsListBox
            // 
            this.RequiredSettingsListBox.AccessibleDescription = null;
            this.RequiredSettingsListBox.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsListBox, "RequiredSettingsListBox");
            this.RequiredSettingsListBox.BackColor = System.Drawing.SystemColors.Control;
            this.RequiredSettingsListBox.BackgroundImage = null;
            this.RequiredSettingsListBox.Font = null;
            this.RequiredSettingsListBox.FormattingEnabled = true;
            this.RequiredSettingsListBox.Name = "RequiredSettingsListBox";
            // 
            // RequiredSettingsCheckBox
            // 
            this.RequiredSettingsCheckBox.AccessibleDescription = null;
            this.RequiredSettingsCheckBox.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsCheckBox, "RequiredSettingsCheckBox");
            this.RequiredSettingsCheckBox.BackgroundImage = null;
            this.RequiredSettingsCheckBox.Font = null;
            this.RequiredSettingsCheckBox.Name = "RequiredSettingsCheckBox";
            this.RequiredSettingsCheckBox.UseVisualStyleBackColor = true;
            this.RequiredSettingsCheckBox.CheckedChanged += new System.EventHandler(this.RequiredSettingsCheckBox_CheckedChanged);
            // 
            // WizardLabel
            // 
            this.WizardLabel.AccessibleDescription = null;
            this.WizardLabel.AccessibleName = null;
            resources.ApplyResources(this.WizardLabel, "WizardLabel");
            this.WizardLabel.Font = null;
            this.WizardLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.WizardLabel.Name = "WizardLabel";
            // 
            // revLabel
            // 
            this.revLabel.AccessibleDescription = null;
            this.revLabel.AccessibleName = null;
            resources.ApplyResources(this.revLabel, "revLabel");
            this.revLabel.Font = null;
            this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.revLabel.Name = "revLabel";
            // 
            // PF755picBox
            // 
            this.PF755picBox.AccessibleDescription = null;
            this.PF755picBox.AccessibleName = null;
            resources.ApplyResources(this.PF755picBox, "PF755picBox");
            this.PF755picBox.BackgroundImage = null;
            this.PF755picBox.Font = null;
            this.PF755picBox.ImageLocation = null;
            this.PF755picBox.Name = "PF755picBox";
            this.PF755picBox.TabStop = false;
            // 
            // welcomeTipRichTextBox
            // 
            this.welcomeTipRichTextBox.AccessibleDescription = null;
            this.welcomeTipRichTextBox.AccessibleName = null;
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BackgroundImage = null;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Font = null;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            this.welcomeTipRichTextBox.Text = global::PF755_PCAMWizard.My.Resources.PF755_Welcome_Page2.P_None;
            // 
            // PF755_Welcome_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF755picBox);
            this.Controls.Add(this.revLabel);
            this.Controls.Add(this.WizardLabel);
            this.Controls.Add(this.RequiredSettingsCheckBox);
            this.Controls.Add(this.RequiredSettingsListBox);
            this.Controls.Add(this.RequiredSettingsLabel);
            this.Controls.Add(this.LaunchStartupLabel);
            this.Controls.Add(this.LaunchStartupButton);
            this.Controls.Add(this.RequiredSettingsPic);
            this.Controls.Add(this.LaunchStartupPic);
            this.Controls.Add(this.WelcomeLabel);
            this.Font = null;
            this.Name = "PF755_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)(this.PF755picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal System.Windows.Forms.Label WelcomeLabel;

        private System.ComponentModel.IContainer components;

        //Required by the Designer
        protected System.Windows.Forms.Label LaunchStartupPic;
        protected System.Windows.Forms.Label RequiredSettingsPic;
        private System.Windows.Forms.Button LaunchStartupButton;
        private System.Windows.Forms.Label LaunchStartupLabel;
        private System.Windows.Forms.Label RequiredSettingsLabel;
        private System.Windows.Forms.ListBox RequiredSettingsListBox;
        private System.Windows.Forms.CheckBox RequiredSettingsCheckBox;
        internal System.Windows.Forms.Label WizardLabel;
        internal System.Windows.Forms.Label revLabel;
        internal System.Windows.Forms.PictureBox PF755picBox;
        internal System.Windows.Forms.RichTextBox welcomeTipRichTextBox;
    }
}
