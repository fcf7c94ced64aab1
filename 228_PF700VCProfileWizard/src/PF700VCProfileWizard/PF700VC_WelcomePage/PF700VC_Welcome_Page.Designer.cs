using System;
using System.Windows.Forms;

namespace PF700VCProfileWizard.PF700VC_WelcomePage
{
    partial class PF700VC_Welcome_Page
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_Welcome_Page));
            this.OnlyVelPic = new System.Windows.Forms.Label();
            this.OnlyVelLabel = new System.Windows.Forms.Label();
            this.LaunchStartupPic = new System.Windows.Forms.Label();
            this.LaunchStartupButton = new System.Windows.Forms.Button();
            this.LaunchStartupLabel = new System.Windows.Forms.Label();
            this.RequiredSettingsListBox = new System.Windows.Forms.ListBox();
            this.RequiredSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.RequiredSettingsPic = new System.Windows.Forms.Label();
            this.RequiredSettingsLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.PF700VCpicBox = new System.Windows.Forms.PictureBox();
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.revLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // OnlyVelPic
            // 
            this.OnlyVelPic.AccessibleDescription = null;
            this.OnlyVelPic.AccessibleName = null;
            resources.ApplyResources(this.OnlyVelPic, "OnlyVelPic");
            this.OnlyVelPic.Font = null;
            this.OnlyVelPic.Name = "OnlyVelPic";
            // 
            // OnlyVelLabel
            // 
            this.OnlyVelLabel.AccessibleDescription = null;
            this.OnlyVelLabel.AccessibleName = null;
            resources.ApplyResources(this.OnlyVelLabel, "OnlyVelLabel");
            this.OnlyVelLabel.Font = null;
            this.OnlyVelLabel.Name = "OnlyVelLabel";
            // 
            // LaunchStartupPic
            // 
            this.LaunchStartupPic.AccessibleDescription = null;
            this.LaunchStartupPic.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupPic, "LaunchStartupPic");
            this.LaunchStartupPic.Font = null;
            this.LaunchStartupPic.Name = "LaunchStartupPic";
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
            this.RequiredSettingsCheckBox.CheckedChanged += new System.EventHandler(this.AgreeToSettingsCheckBox_CheckedChanged);
            // 
            // RequiredSettingsPic
            // 
            this.RequiredSettingsPic.AccessibleDescription = null;
            this.RequiredSettingsPic.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsPic, "RequiredSettingsPic");
            this.RequiredSettingsPic.Font = null;
            this.RequiredSettingsPic.Name = "RequiredSettingsPic";
            // 
            // RequiredSettingsLabel
            // 
            this.RequiredSettingsLabel.AccessibleDescription = null;
            this.RequiredSettingsLabel.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsLabel, "RequiredSettingsLabel");
            this.RequiredSettingsLabel.Font = null;
            this.RequiredSettingsLabel.Name = "RequiredSettingsLabel";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // PF700VCpicBox
            // 
            this.PF700VCpicBox.AccessibleDescription = null;
            this.PF700VCpicBox.AccessibleName = null;
            resources.ApplyResources(this.PF700VCpicBox, "PF700VCpicBox");
            this.PF700VCpicBox.BackgroundImage = null;
            this.PF700VCpicBox.Font = null;
            this.PF700VCpicBox.ImageLocation = null;
            this.PF700VCpicBox.Name = "PF700VCpicBox";
            this.PF700VCpicBox.TabStop = false;
            // 
            // welcomeTipRichTextBox
            // 
            this.welcomeTipRichTextBox.AccessibleDescription = null;
            this.welcomeTipRichTextBox.AccessibleName = null;
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BackgroundImage = null;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.welcomeTipRichTextBox.Font = null;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label3.Name = "label3";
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
            // PF700VC_Welcome_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.RequiredSettingsListBox);
            this.Controls.Add(this.LaunchStartupPic);
            this.Controls.Add(this.RequiredSettingsCheckBox);
            this.Controls.Add(this.LaunchStartupButton);
            this.Controls.Add(this.RequiredSettingsPic);
            this.Controls.Add(this.RequiredSettingsLabel);
            this.Controls.Add(this.LaunchStartupLabel);
            this.Controls.Add(this.OnlyVelPic);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.OnlyVelLabel);
            this.Controls.Add(this.revLabel);
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF700VCpicBox);
            this.Controls.Add(this.label2);
            this.Font = null;
            this.Name = "PF700VC_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label LaunchStartupLabel;
        private Button LaunchStartupButton;
        internal Label label2;
        internal PictureBox PF700VCpicBox;
        internal RichTextBox welcomeTipRichTextBox;
        internal Label label3;
        internal Label revLabel;
        protected Label OnlyVelPic;
        private Label OnlyVelLabel;
        protected Label LaunchStartupPic;
        private CheckBox RequiredSettingsCheckBox;
        private ListBox RequiredSettingsListBox;
        protected Label RequiredSettingsPic;
        private Label RequiredSettingsLabel;
    }
}
