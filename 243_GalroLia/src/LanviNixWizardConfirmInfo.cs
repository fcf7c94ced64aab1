/*
 * A read-only information window whose caption and rich text come from resources. It picks the
 * signing or the unsigning text by the constructor flag, and it displays itself as soon as it is
 * constructed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GalroLia
{
	public class LanviNixWizardConfirmInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.Container components = null;

		public LanviNixWizardConfirmInfo(bool isSigned)
		{
			InitializeComponent();
			if (isSigned)
			{
                this.Text= My.Resources.GalroLiaResource.sign_wizard_info;
				richTextBox1.Rtf= My.Resources.GalroLiaResource.sign_wizard_text;
			}
			else
			{
                this.Text= My.Resources.GalroLiaResource.unsign_wizard_info;
				richTextBox1.Rtf= My.Resources.GalroLiaResource.unsign_wizard_text;
			}
			// The constructor calls Show itself, so creating the form is enough to display it,
			// modeless and without blocking the caller.
			Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    if( disposing && (components != null) )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanviNixWizardConfirmInfo));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			resources.ApplyResources(this.richTextBox1, "richTextBox1");
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.TabStop = false;
			// 
			// LanviNixWizardConfirmInfo
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.richTextBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LanviNixWizardConfirmInfo";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
    #endregion
	}

}
