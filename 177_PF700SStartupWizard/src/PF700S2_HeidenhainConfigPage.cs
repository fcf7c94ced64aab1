/*
 * A wizard page for Heidenhain encoder settings. Its text boxes and radio buttons are bound to
 * parameters 265, 267 and bits 1, 2 and 5 of parameter 266, all on port 0. The filter sample size
 * combo box is read from and written to bits 10-12 of cached parameter 263 by hand. OnPageShow
 * loads the combo box from the cache. OnPageUnshow writes it back unless the wizard was cancelled.
 */
namespace PF700S_StartupWizard
{
	public class PF700S2_HeidenhainConfigPage : RADrvWizardControls.WizardPage
	{
		private System.Windows.Forms.ComboBox heidenhainFilterSampleSizeComboBox;
		private System.Windows.Forms.Label heidenhainFilterSampleSizeLabel;
		private RADrvWizardControls.ParameterTextBox heidenhainPPRParameterTextBox;
		private System.Windows.Forms.Label heidenhainPPRLabel;
		private System.Windows.Forms.Label PageDescriptionLabel;
		private RADrvWizardControls.ParameterTextBox heidenhainMarkerOffsetParameterTextBox;
		private System.Windows.Forms.Label heidenhainMarkerOffsetLabel;
		private System.Windows.Forms.Label heidenhainEncoderTypeLabel;
		private RADrvWizardControls.ParameterRadioButton heidenhainEndatEncoderTypeParameterRadioButton;
		private RADrvWizardControls.ParameterRadioButton heidenhainMultiturnParameterRadioButton;
		private RADrvWizardControls.ParameterRadioButton heidenhainResolutionParameterRadioButton;
		private System.Windows.Forms.GroupBox advancedGroupBox;
		private System.Windows.Forms.Button advancedButton;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by OnWizardCancel and checked in OnPageUnshow, so cancelling the wizard skips the
		/// write-back.
		/// </summary>
		private bool closeClicked = false;

		public PF700S2_HeidenhainConfigPage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_HeidenhainConfigPage));
			this.heidenhainFilterSampleSizeComboBox = new System.Windows.Forms.ComboBox();
			this.heidenhainFilterSampleSizeLabel = new System.Windows.Forms.Label();
			this.heidenhainPPRParameterTextBox = new RADrvWizardControls.ParameterTextBox();
			this.heidenhainPPRLabel = new System.Windows.Forms.Label();
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.heidenhainMarkerOffsetParameterTextBox = new RADrvWizardControls.ParameterTextBox();
			this.heidenhainMarkerOffsetLabel = new System.Windows.Forms.Label();
			this.heidenhainEncoderTypeLabel = new System.Windows.Forms.Label();
			this.heidenhainEndatEncoderTypeParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.heidenhainMultiturnParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.heidenhainResolutionParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.advancedGroupBox = new System.Windows.Forms.GroupBox();
			this.advancedButton = new System.Windows.Forms.Button();
			this.advancedGroupBox.SuspendLayout();
			this.SuspendLayout();
			this.heidenhainFilterSampleSizeComboBox.Items.AddRange(new object[] {resources.GetString("heidenhainFilterSampleSizeComboBox.Items"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items1"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items2"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items3"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items4"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items5"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items6"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items7"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items8"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items9"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items10"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items11"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items12"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items13"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items14"), resources.GetString("heidenhainFilterSampleSizeComboBox.Items15")});
			resources.ApplyResources(this.heidenhainFilterSampleSizeComboBox, "heidenhainFilterSampleSizeComboBox");
			this.heidenhainFilterSampleSizeComboBox.Name = "heidenhainFilterSampleSizeComboBox";
			resources.ApplyResources(this.heidenhainFilterSampleSizeLabel, "heidenhainFilterSampleSizeLabel");
			this.heidenhainFilterSampleSizeLabel.Name = "heidenhainFilterSampleSizeLabel";
			this.heidenhainPPRParameterTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.heidenhainPPRParameterTextBox, "heidenhainPPRParameterTextBox");
			this.heidenhainPPRParameterTextBox.Name = "heidenhainPPRParameterTextBox";
			this.heidenhainPPRParameterTextBox.OverrideParameterBounds = false;
			this.heidenhainPPRParameterTextBox.ParameterNumber = 267;
			this.heidenhainPPRParameterTextBox.PortNumber = 0;
			this.heidenhainPPRParameterTextBox.UserEngMaxValue = "0";
			this.heidenhainPPRParameterTextBox.UserEngMinValue = "0";
			this.heidenhainPPRParameterTextBox.UserInternalMaxValue = 0;
			this.heidenhainPPRParameterTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.heidenhainPPRLabel, "heidenhainPPRLabel");
			this.heidenhainPPRLabel.Name = "heidenhainPPRLabel";
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			this.heidenhainMarkerOffsetParameterTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.heidenhainMarkerOffsetParameterTextBox, "heidenhainMarkerOffsetParameterTextBox");
			this.heidenhainMarkerOffsetParameterTextBox.Name = "heidenhainMarkerOffsetParameterTextBox";
			this.heidenhainMarkerOffsetParameterTextBox.OverrideParameterBounds = false;
			this.heidenhainMarkerOffsetParameterTextBox.ParameterNumber = 265;
			this.heidenhainMarkerOffsetParameterTextBox.PortNumber = 0;
			this.heidenhainMarkerOffsetParameterTextBox.UserEngMaxValue = "0";
			this.heidenhainMarkerOffsetParameterTextBox.UserEngMinValue = "0";
			this.heidenhainMarkerOffsetParameterTextBox.UserInternalMaxValue = 0;
			this.heidenhainMarkerOffsetParameterTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.heidenhainMarkerOffsetLabel, "heidenhainMarkerOffsetLabel");
			this.heidenhainMarkerOffsetLabel.Name = "heidenhainMarkerOffsetLabel";
			resources.ApplyResources(this.heidenhainEncoderTypeLabel, "heidenhainEncoderTypeLabel");
			this.heidenhainEncoderTypeLabel.Name = "heidenhainEncoderTypeLabel";
			this.heidenhainEndatEncoderTypeParameterRadioButton.BitNumber = 1;
			resources.ApplyResources(this.heidenhainEndatEncoderTypeParameterRadioButton, "heidenhainEndatEncoderTypeParameterRadioButton");
			this.heidenhainEndatEncoderTypeParameterRadioButton.KeepFocusWhenInvalid = false;
			this.heidenhainEndatEncoderTypeParameterRadioButton.Name = "heidenhainEndatEncoderTypeParameterRadioButton";
			this.heidenhainEndatEncoderTypeParameterRadioButton.ParameterNumber = 266;
			this.heidenhainMultiturnParameterRadioButton.BitNumber = 2;
			resources.ApplyResources(this.heidenhainMultiturnParameterRadioButton, "heidenhainMultiturnParameterRadioButton");
			this.heidenhainMultiturnParameterRadioButton.KeepFocusWhenInvalid = false;
			this.heidenhainMultiturnParameterRadioButton.Name = "heidenhainMultiturnParameterRadioButton";
			this.heidenhainMultiturnParameterRadioButton.ParameterNumber = 266;
			this.heidenhainResolutionParameterRadioButton.BitNumber = 5;
			resources.ApplyResources(this.heidenhainResolutionParameterRadioButton, "heidenhainResolutionParameterRadioButton");
			this.heidenhainResolutionParameterRadioButton.KeepFocusWhenInvalid = false;
			this.heidenhainResolutionParameterRadioButton.Name = "heidenhainResolutionParameterRadioButton";
			this.heidenhainResolutionParameterRadioButton.ParameterNumber = 266;
			this.advancedGroupBox.Controls.Add(this.heidenhainFilterSampleSizeComboBox);
			this.advancedGroupBox.Controls.Add(this.heidenhainFilterSampleSizeLabel);
			resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
			this.advancedGroupBox.Name = "advancedGroupBox";
			this.advancedGroupBox.TabStop = false;
			resources.ApplyResources(this.advancedButton, "advancedButton");
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.advancedGroupBox);
			this.Controls.Add(this.heidenhainResolutionParameterRadioButton);
			this.Controls.Add(this.heidenhainMultiturnParameterRadioButton);
			this.Controls.Add(this.heidenhainEndatEncoderTypeParameterRadioButton);
			this.Controls.Add(this.heidenhainEncoderTypeLabel);
			this.Controls.Add(this.heidenhainMarkerOffsetParameterTextBox);
			this.Controls.Add(this.heidenhainMarkerOffsetLabel);
			this.Controls.Add(this.heidenhainPPRParameterTextBox);
			this.Controls.Add(this.heidenhainPPRLabel);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Name = "PF700S2_HeidenhainConfigPage";
			resources.ApplyResources(this, "$this");
			this.advancedGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// In the designer there is no wizard, so loading returns before casting Wizard or
			// reading the parameter cache.
			if (this.DesignMode) {
				base.OnLoad(e);
				return;
			}

			int intVal = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 263).pi.nValue;
			
			base.OnLoad(e);
		}

		public override RADrvWizardControls.WriteResult ApplyChanges()
		{
			// The combo box is only loaded from parameter 263 in OnPageShow, so a page that was
			// never shown must not write its selection into bits 10-12.
			if (!this.WizardPageShown)
				return new RADrvWizardControls.WriteResult();
			// Read-modify-write on the cached value keeps every bit of 263 outside 10-12.
			int intVal = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 263).pi.nValue;
			//Endat filter sample size
			intVal &= ~0x1C00; //clear bits 10-12
			// SelectedIndex goes into bits 10-12, masked so that indices 8 to 15 cannot reach the
			// bits above; index 5 gives 5 << 10 = 0x1400.
			intVal |= ((this.heidenhainFilterSampleSizeComboBox.SelectedIndex << 10) & 0x1C00);
			((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 263).SetInternalValue(intVal);
			return base.ApplyChanges();
		}

		public override void OnPageShow()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.RefreshPageParameters();

			int intVal = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(0, 263).pi.nValue;
			//Endat filter sample size
			this.heidenhainFilterSampleSizeComboBox.SelectedIndex = (intVal & 0x1C00) >> 10;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		public override void OnWizardCancel()
		{
			this.closeClicked = true;
			base.OnWizardCancel();
		}

		public override void OnPageUnshow()
		{
			// Dirty is cleared in both cases, so a cancelled page no longer counts as modified.
			if (!this.closeClicked)
				this.ApplyChanges();
			this.Dirty = false;
		}

		private void advancedButton_Click(object sender, System.EventArgs e)
		{
			// The button text names the view that the next click switches to.
			if (this.advancedGroupBox.Visible) {
				this.advancedGroupBox.Visible = false;
				this.advancedButton.Text = PF700S_StartupWizard.My.Resources.PF700S2_HeidenhainConfigPage2.Advanced;
			} else {
				this.advancedGroupBox.Visible = true;
				this.advancedButton.Text = PF700S_StartupWizard.My.Resources.PF700S2_HeidenhainConfigPage2.Standard;
			}
		}
	}
}
