namespace PFDCStartupWizard.PFDC_Welcome_Page
{
    public partial class PFDC_Welcome_Page
    {
        private System.ComponentModel.IContainer components;

        #region Protected Method to dispose of components if the wizard is closed early.
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }
        #endregion


        #region Component Designner generated code 
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_Welcome_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.revLabel = new System.Windows.Forms.Label();
			this.PF70picBox = new System.Windows.Forms.PictureBox();
			this.explanationLabel = new System.Windows.Forms.RichTextBox();
			this.descriptionLabel = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.PF70picBox)).BeginInit();
			this.SuspendLayout();
			// 
			// Label1
			// 
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// Label2
			// 
			this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			// 
			// revLabel
			// 
			this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.revLabel, "revLabel");
			this.revLabel.Name = "revLabel";
			// 
			// PF70picBox
			// 
			resources.ApplyResources(this.PF70picBox, "PF70picBox");
			this.PF70picBox.Name = "PF70picBox";
			this.PF70picBox.TabStop = false;
			// 
			// explanationLabel
			// 
			resources.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
			this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.ReadOnly = true;
			// 
			// descriptionLabel
			// 
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			// 
			// PFDC_Welcome_Page
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.explanationLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.PF70picBox);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.revLabel);
			this.Controls.Add(this.Label1);
			this.Name = "PFDC_Welcome_Page";
			((System.ComponentModel.ISupportInitialize)(this.PF70picBox)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
