namespace PF755HPC_StartupWizard
{
    partial class IntroPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntroPage));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PanelIntro = new System.Windows.Forms.Panel();
            this.ButtonReset = new System.Windows.Forms.Button();
            this.LabelRating = new System.Windows.Forms.Label();
            this.LabelSeries = new System.Windows.Forms.Label();
            this.LabelRevision = new System.Windows.Forms.Label();
            this.PictureBoxDriveImage = new System.Windows.Forms.PictureBox();
            this.LabelDriveName = new System.Windows.Forms.Label();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.LabelWizardDescription = new System.Windows.Forms.Label();
            this.PanelIntro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxDriveImage)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // 
            // PanelIntro
            // 
            resources.ApplyResources(this.PanelIntro, "PanelIntro");
            this.PanelIntro.Controls.Add(this.ButtonReset);
            this.PanelIntro.Controls.Add(this.LabelRating);
            this.PanelIntro.Controls.Add(this.LabelSeries);
            this.PanelIntro.Controls.Add(this.LabelRevision);
            this.PanelIntro.Controls.Add(this.PictureBoxDriveImage);
            this.PanelIntro.Controls.Add(this.LabelDriveName);
            this.PanelIntro.Name = "PanelIntro";
            // 
            // ButtonReset
            // 
            resources.ApplyResources(this.ButtonReset, "ButtonReset");
            this.ButtonReset.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonReset.Name = "ButtonReset";
            this.ButtonReset.UseVisualStyleBackColor = true;
            this.ButtonReset.Click += new System.EventHandler(this.Reset_button_Click);
            // 
            // LabelRating
            // 
            resources.ApplyResources(this.LabelRating, "LabelRating");
            this.LabelRating.Name = "LabelRating";
            // 
            // LabelSeries
            // 
            resources.ApplyResources(this.LabelSeries, "LabelSeries");
            this.LabelSeries.Name = "LabelSeries";
            // 
            // LabelRevision
            // 
            resources.ApplyResources(this.LabelRevision, "LabelRevision");
            this.LabelRevision.Name = "LabelRevision";
            // 
            // PictureBoxDriveImage
            // 
            resources.ApplyResources(this.PictureBoxDriveImage, "PictureBoxDriveImage");
            this.PictureBoxDriveImage.Name = "PictureBoxDriveImage";
            this.PictureBoxDriveImage.TabStop = false;
            // 
            // LabelDriveName
            // 
            resources.ApplyResources(this.LabelDriveName, "LabelDriveName");
            this.LabelDriveName.Name = "LabelDriveName";
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.LabelHeader.Name = "LabelHeader";
            // 
            // LabelWizardDescription
            // 
            resources.ApplyResources(this.LabelWizardDescription, "LabelWizardDescription");
            this.LabelWizardDescription.Name = "LabelWizardDescription";
            // 
            // IntroPage
            // 
            this.Controls.Add(this.LabelWizardDescription);
            this.Controls.Add(this.PanelIntro);
            this.Controls.Add(this.LabelHeader);
            this.Name = "IntroPage";
            resources.ApplyResources(this, "$this");
            this.PanelIntro.ResumeLayout(false);
            this.PanelIntro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxDriveImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel PanelIntro;
        private System.Windows.Forms.Label LabelRating;
        private System.Windows.Forms.Label LabelSeries;
        private System.Windows.Forms.Label LabelRevision;
        private System.Windows.Forms.Label LabelDriveName;
        private System.Windows.Forms.PictureBox PictureBoxDriveImage;
        private System.Windows.Forms.Button ButtonReset;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.Label LabelWizardDescription;
        private System.Windows.Forms.Label LabelHeader;
    }
}
