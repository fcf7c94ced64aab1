namespace RADrvWizardControls
{
    partial class ResetForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResetForm));
            this.LabelResetText = new System.Windows.Forms.Label();
            this.ButtonOption1 = new System.Windows.Forms.RadioButton();
            this.ButtonOption2 = new System.Windows.Forms.RadioButton();
            this.ButtonOption3 = new System.Windows.Forms.RadioButton();
            this.GroupOptions = new System.Windows.Forms.GroupBox();
            this.LabelMoreLess = new System.Windows.Forms.LinkLabel();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ProgressBarReset = new System.Windows.Forms.ProgressBar();
            this.ExpansionPanel = new System.Windows.Forms.Panel();
            this.ExpandPictureBox = new System.Windows.Forms.PictureBox();
            this.IconBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.GroupOptions.SuspendLayout();
            this.ExpansionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExpandPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelResetText
            // 
            resources.ApplyResources(this.LabelResetText, "LabelResetText");
            this.LabelResetText.BackColor = System.Drawing.SystemColors.Window;
            this.LabelResetText.Name = "LabelResetText";
            // 
            // ButtonOption1
            // 
            resources.ApplyResources(this.ButtonOption1, "ButtonOption1");
            this.ButtonOption1.Checked = true;
            this.ButtonOption1.Name = "ButtonOption1";
            this.ButtonOption1.TabStop = true;
            this.ButtonOption1.UseVisualStyleBackColor = true;
            // 
            // ButtonOption2
            // 
            resources.ApplyResources(this.ButtonOption2, "ButtonOption2");
            this.ButtonOption2.Name = "ButtonOption2";
            this.ButtonOption2.UseVisualStyleBackColor = true;
            // 
            // ButtonOption3
            // 
            resources.ApplyResources(this.ButtonOption3, "ButtonOption3");
            this.ButtonOption3.Name = "ButtonOption3";
            this.ButtonOption3.UseVisualStyleBackColor = true;
            // 
            // GroupOptions
            // 
            this.GroupOptions.BackColor = System.Drawing.SystemColors.Control;
            this.GroupOptions.Controls.Add(this.ButtonOption1);
            this.GroupOptions.Controls.Add(this.ButtonOption3);
            this.GroupOptions.Controls.Add(this.ButtonOption2);
            resources.ApplyResources(this.GroupOptions, "GroupOptions");
            this.GroupOptions.Name = "GroupOptions";
            this.GroupOptions.TabStop = false;
            // 
            // LabelMoreLess
            // 
            resources.ApplyResources(this.LabelMoreLess, "LabelMoreLess");
            this.LabelMoreLess.BackColor = System.Drawing.SystemColors.Control;
            this.LabelMoreLess.LinkColor = System.Drawing.Color.Black;
            this.LabelMoreLess.Name = "LabelMoreLess";
            this.LabelMoreLess.TabStop = true;
            this.LabelMoreLess.VisitedLinkColor = System.Drawing.Color.Black;
            this.LabelMoreLess.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LabelMoreLess_LinkClicked);
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ProgressBarReset
            // 
            resources.ApplyResources(this.ProgressBarReset, "ProgressBarReset");
            this.ProgressBarReset.Name = "ProgressBarReset";
            // 
            // ExpansionPanel
            // 
            this.ExpansionPanel.BackColor = System.Drawing.SystemColors.Control;
            this.ExpansionPanel.Controls.Add(this.ExpandPictureBox);
            this.ExpansionPanel.Controls.Add(this.LabelMoreLess);
            this.ExpansionPanel.Controls.Add(this.ButtonCancel);
            this.ExpansionPanel.Controls.Add(this.GroupOptions);
            this.ExpansionPanel.Controls.Add(this.ButtonOK);
            resources.ApplyResources(this.ExpansionPanel, "ExpansionPanel");
            this.ExpansionPanel.Name = "ExpansionPanel";
            // 
            // ExpandPictureBox
            // 
            this.ExpandPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExpandPictureBox.Image = PF755HPC_StartupWizard.Properties.Resources.collapse2;
            resources.ApplyResources(this.ExpandPictureBox, "ExpandPictureBox");
            this.ExpandPictureBox.Name = "ExpandPictureBox";
            this.ExpandPictureBox.TabStop = false;
            this.ExpandPictureBox.Click += new System.EventHandler(this.ExpandPictureBox_Click);
            // 
            // IconBox
            // 
            resources.ApplyResources(this.IconBox, "IconBox");
            this.IconBox.Name = "IconBox";
            this.IconBox.TabStop = false;
            // 
            // ResetForm
            // 
            this.AcceptButton = this.ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.IconBox);
            this.Controls.Add(this.LabelResetText);
            this.Controls.Add(this.ExpansionPanel);
            this.Controls.Add(this.ProgressBarReset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResetForm";
            this.ShowIcon = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.GroupOptions.ResumeLayout(false);
            this.GroupOptions.PerformLayout();
            this.ExpansionPanel.ResumeLayout(false);
            this.ExpansionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExpandPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LabelResetText;
        private System.Windows.Forms.RadioButton ButtonOption1;
        private System.Windows.Forms.RadioButton ButtonOption2;
        private System.Windows.Forms.RadioButton ButtonOption3;
        private System.Windows.Forms.GroupBox GroupOptions;
        private System.Windows.Forms.LinkLabel LabelMoreLess;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.ProgressBar ProgressBarReset;
        private System.Windows.Forms.Panel ExpansionPanel;
        private System.Windows.Forms.PictureBox ExpandPictureBox;
        private System.Windows.Forms.PictureBox IconBox;
    }
}
