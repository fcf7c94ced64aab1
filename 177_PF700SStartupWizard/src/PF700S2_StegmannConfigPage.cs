/*
 * Wizard page that edits the three-bit FIR filter field of parameter 259 through a combo box, next
 * to a check box bound to bit 5 of the same parameter. OnPageShow reads the field from the
 * wizard's parameter cache into the combo box. ApplyChanges runs when the page is left, unless the
 * wizard was cancelled, and writes the field back into the cached value before the base class
 * applies the page. A toggle button shows or hides the advanced controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
	/// <summary>
	/// Summary description for PF700S2_StegmannConfigPage.
	/// </summary>
	public class PF700S2_StegmannConfigPage : RADrvWizardControls.WizardPage
	{
		private System.Windows.Forms.Label PageDescriptionLabel;
        private System.Windows.Forms.Label stegmannDirectionBitLabel;
        private RADrvWizardControls.ParameterCheckBox stegmannDirectionParameterCheckBox;
        private System.Windows.Forms.ComboBox stegmannFIRFilterComboBox;
		private System.Windows.Forms.Label stegmannFIRFilterLabel;
        private System.Windows.Forms.GroupBox advancedGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button advancedButton;
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by OnWizardCancel so that OnPageUnshow skips saving after a cancel.
        /// </summary>
        private bool closeClicked;

		public PF700S2_StegmannConfigPage()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_StegmannConfigPage));
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.stegmannDirectionBitLabel = new System.Windows.Forms.Label();
            this.stegmannDirectionParameterCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.stegmannFIRFilterComboBox = new System.Windows.Forms.ComboBox();
            this.stegmannFIRFilterLabel = new System.Windows.Forms.Label();
            this.advancedGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.advancedButton = new System.Windows.Forms.Button();
            this.advancedGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // stegmannDirectionBitLabel
            // 
            resources.ApplyResources(this.stegmannDirectionBitLabel, "stegmannDirectionBitLabel");
            this.stegmannDirectionBitLabel.Name = "stegmannDirectionBitLabel";
            // 
            // stegmannDirectionParameterCheckBox
            // 
            this.stegmannDirectionParameterCheckBox.BitNumber = ((short)(5));
            this.stegmannDirectionParameterCheckBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.stegmannDirectionParameterCheckBox, "stegmannDirectionParameterCheckBox");
            this.stegmannDirectionParameterCheckBox.Name = "stegmannDirectionParameterCheckBox";
            this.stegmannDirectionParameterCheckBox.ParameterNumber = 259;
            // 
            // stegmannFIRFilterComboBox
            // 
            this.stegmannFIRFilterComboBox.Items.AddRange(new object[] {
            resources.GetString("stegmannFIRFilterComboBox.Items"),
            resources.GetString("stegmannFIRFilterComboBox.Items1"),
            resources.GetString("stegmannFIRFilterComboBox.Items2"),
            resources.GetString("stegmannFIRFilterComboBox.Items3"),
            resources.GetString("stegmannFIRFilterComboBox.Items4"),
            resources.GetString("stegmannFIRFilterComboBox.Items5"),
            resources.GetString("stegmannFIRFilterComboBox.Items6"),
            resources.GetString("stegmannFIRFilterComboBox.Items7")});
            resources.ApplyResources(this.stegmannFIRFilterComboBox, "stegmannFIRFilterComboBox");
            this.stegmannFIRFilterComboBox.Name = "stegmannFIRFilterComboBox";
            // 
            // stegmannFIRFilterLabel
            // 
            resources.ApplyResources(this.stegmannFIRFilterLabel, "stegmannFIRFilterLabel");
            this.stegmannFIRFilterLabel.Name = "stegmannFIRFilterLabel";
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.stegmannDirectionBitLabel);
            this.advancedGroupBox.Controls.Add(this.stegmannFIRFilterComboBox);
            this.advancedGroupBox.Controls.Add(this.stegmannFIRFilterLabel);
            this.advancedGroupBox.Controls.Add(this.stegmannDirectionParameterCheckBox);
            resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // advancedButton
            // 
            resources.ApplyResources(this.advancedButton, "advancedButton");
            this.advancedButton.Name = "advancedButton";
            this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
            // 
            // PF700S2_StegmannConfigPage
            // 
            this.Controls.Add(this.advancedButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.advancedGroupBox);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Name = "PF700S2_StegmannConfigPage";
            resources.ApplyResources(this, "$this");
            this.advancedGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        #region Overridden RADrvWizardControls.WizardPage methods

        /// <summary>
        /// In the designer the method returns before touching Wizard, so the cast to RADrvAPIForm
        /// is not reached.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            int tempInt = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 259).pi.nValue;

            base.OnLoad(e);
        }

        /// <summary>
        /// Works on the cached copy of parameter 259, not on the drive. The base class is called
        /// only after the cached value has been updated.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            // Don't write new info until we've been visited
            if (!WizardPageShown)
                return new WriteResult();

            int tempInt = ((RADrvAPIForm)Wizard).GetCachedParameter(0,259).pi.nValue;

            // Replaces only bits 10 to 12, mask 0x1C00, with the selected index; index 3 becomes 3
            // << 10 = 0xC00.
            // The eight items fill the whole three-bit field, indexes 0 to 7. With no selection
            // the index is -1, and the field keeps its cached value.
            if (this.stegmannFIRFilterComboBox.SelectedIndex >= 0)
            {
                tempInt &= ~0x1C00;
                tempInt |= (this.stegmannFIRFilterComboBox.SelectedIndex << 10);
            }

            ((RADrvAPIForm)Wizard).GetCachedParameter(0,259).SetInternalValue(tempInt);

            return base.ApplyChanges();

        }

        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshPageParameters();

            int tempInt = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 259).pi.nValue;

            // Takes bits 10 to 12 as the item index; for example, 0x1C05 masks to 0x1C00 and
            // shifts to index 7, the last of the eight items.
            this.stegmannFIRFilterComboBox.SelectedIndex = (tempInt & 0x1C00) >> 10;

            Cursor.Current = Cursors.Default;
        }


        public override void OnWizardCancel()      	// Tell the framework we're going to close
        {                                               // so we don't try to flush GUI entries
            closeClicked = true;
            base.OnWizardCancel();
        }


        /// <summary>
        /// Dirty is cleared whether or not changes were saved, so a cancelled page also counts as
        /// clean.
        /// </summary>
        public override void OnPageUnshow()
        {
            if( !closeClicked )             		// If we're aborting, don't try to save GUI info
              ApplyChanges();						// Save GUI entries

            Dirty = false;                     // mark page as saved
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Toggles the advanced group. The button text names the view a click switches to, so it
        /// reads Standard while the advanced group is open.
        /// </summary>
        private void advancedButton_Click(object sender, System.EventArgs e)
        {
            if (advancedGroupBox.Visible) 
            {
                advancedGroupBox.Visible = false;
                advancedButton.Text = Properties.PF700S2_StegmannConfigPage2.Advanced;
            }
            else 
            {
                advancedGroupBox.Visible = true;
                advancedButton.Text = Properties.PF700S2_StegmannConfigPage2.Standard;
            }
        }
        #endregion
    }
}
