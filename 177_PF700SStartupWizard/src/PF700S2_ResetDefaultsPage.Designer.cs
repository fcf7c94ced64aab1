using RADrvWizardControls;
using PF700S_StartupWizard.My;
using System.Runtime.CompilerServices;
using System;
namespace PF700S_StartupWizard; 

public partial class PF700S2_ResetDefaultsPage : WizardPage {
	public PF700S2_ResetDefaultsPage()
	{
		InitializeComponent();
	}

	[global::System.Diagnostics.DebuggerStepThrough()]
	protected override void Dispose (bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//Required by the Component Designer
	private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Component Designer
		//It can be modified using the Component Designer.  Do not modify it using the code editor.
	[global::System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent ()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_ResetDefaultsPage));
		this.titleLabel = new System.Windows.Forms.Label();
		this.descriptionLabel = new System.Windows.Forms.RichTextBox();
		this.Label3 = new System.Windows.Forms.Label();
		this.explanationLabel = new System.Windows.Forms.RichTextBox();
		this.completedLabel = new System.Windows.Forms.Label();
		this.defaultsButton = new System.Windows.Forms.Button();
		this.completedPicture = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)this.completedPicture).BeginInit();
		this.SuspendLayout();
		//
		//titleLabel
		//
		this.titleLabel.AccessibleDescription = null;
		this.titleLabel.AccessibleName = null;
		resources.ApplyResources(this.titleLabel, "titleLabel");
		this.titleLabel.Name = "titleLabel";
		//
		//descriptionLabel
		//
		this.descriptionLabel.AccessibleDescription = null;
		this.descriptionLabel.AccessibleName = null;
		resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
		this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
		this.descriptionLabel.BackgroundImage = null;
		this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.descriptionLabel.Font = null;
		this.descriptionLabel.Name = "descriptionLabel";
		this.descriptionLabel.ReadOnly = true;
		//
		//Label3
		//
		this.Label3.AccessibleDescription = null;
		this.Label3.AccessibleName = null;
		resources.ApplyResources(this.Label3, "Label3");
		this.Label3.Font = null;
		this.Label3.Name = "Label3";
		//
		//explanationLabel
		//
		this.explanationLabel.AccessibleDescription = null;
		this.explanationLabel.AccessibleName = null;
		resources.ApplyResources(this.explanationLabel, "explanationLabel");
		this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
		this.explanationLabel.BackgroundImage = null;
		this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.explanationLabel.Font = null;
		this.explanationLabel.Name = "explanationLabel";
		this.explanationLabel.ReadOnly = true;
		//
		//completedLabel
		//
		this.completedLabel.AccessibleDescription = null;
		this.completedLabel.AccessibleName = null;
		resources.ApplyResources(this.completedLabel, "completedLabel");
		this.completedLabel.Font = null;
		this.completedLabel.Name = "completedLabel";
		//
		//defaultsButton
		//
		this.defaultsButton.AccessibleDescription = null;
		this.defaultsButton.AccessibleName = null;
		resources.ApplyResources(this.defaultsButton, "defaultsButton");
		this.defaultsButton.BackgroundImage = null;
		this.defaultsButton.Font = null;
		this.defaultsButton.Name = "defaultsButton";
		this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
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
		//PF700S2_ResetDefaultsPage
		//
		this.AccessibleDescription = null;
		this.AccessibleName = null;
		resources.ApplyResources(this, "$this");
		this.BackgroundImage = null;
		this.Controls.Add(this.completedLabel);
		this.Controls.Add(this.defaultsButton);
		this.Controls.Add(this.completedPicture);
		this.Controls.Add(this.explanationLabel);
		this.Controls.Add(this.Label3);
		this.Controls.Add(this.descriptionLabel);
		this.Controls.Add(this.titleLabel);
		this.Font = null;
		this.Name = "PF700S2_ResetDefaultsPage";
		((System.ComponentModel.ISupportInitialize)this.completedPicture).EndInit();
		this.ResumeLayout(false);

	}
	protected System.Windows.Forms.Label titleLabel;
	protected System.Windows.Forms.RichTextBox descriptionLabel;
	protected System.Windows.Forms.Label Label3;
	protected System.Windows.Forms.RichTextBox explanationLabel;
	protected System.Windows.Forms.Label completedLabel;
	protected System.Windows.Forms.Button defaultsButton;
	protected System.Windows.Forms.PictureBox completedPicture;
}
