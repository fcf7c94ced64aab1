/*
 * A wizard page for encoder 0. It binds a text box to parameter 232 and a radio button to bit 7 of
 * parameter 233. Three plain combo boxes each map to a bit field of the cached parameter 233: bits
 * 0–3, 4–5 and 10–12. OnPageShow refreshes the page, then unpacks the cached value into the combo
 * indexes. ApplyChanges packs the indexes back into the same cache entry before the base write.
 * Leaving the page applies unless cancel was pressed.
 */
using System;
using System.Windows.Forms;using RADrvWizardControls;
namespace PF700S_StartupWizard
{
	public class PF700S2_Encoder0ConfigPage : WizardPage
	{

		private Label PageDescriptionLabel;

		private Label encoder0PPRLabel;
		private ParameterTextBox encoder0PPRParameterTextBox;

		private Label encoder0InputFilterTimeLabel;
		private Label encoder0MultiplierAndDirectionLabel;
		private Label encoder0FIRFilterLabel;
		private ComboBox encoder0InputFilterTimeComboBox;
		private ComboBox encoder0MultiplierAndDirectionComboBox;
		private ComboBox encoder0FIRFilterComboBox;
		private Label encoder0SamplingModeLabel;
		private ParameterRadioButton encoder0SamplingModeParameterRadioButton;
		protected GroupBox advancedGroupBox;
		private Button advancedButton;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by OnWizardCancel so OnPageUnshow skips ApplyChanges from then on.
        /// </summary>
        private bool closeClicked;


		public PF700S2_Encoder0ConfigPage() : base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_Encoder0ConfigPage));
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.encoder0PPRLabel = new System.Windows.Forms.Label();
			this.encoder0PPRParameterTextBox = new RADrvWizardControls.ParameterTextBox();
			this.encoder0InputFilterTimeLabel = new System.Windows.Forms.Label();
			this.encoder0MultiplierAndDirectionLabel = new System.Windows.Forms.Label();
			this.encoder0FIRFilterLabel = new System.Windows.Forms.Label();
			this.encoder0InputFilterTimeComboBox = new System.Windows.Forms.ComboBox();
			this.encoder0MultiplierAndDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.encoder0FIRFilterComboBox = new System.Windows.Forms.ComboBox();
			this.encoder0SamplingModeLabel = new System.Windows.Forms.Label();
			this.encoder0SamplingModeParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.advancedGroupBox = new System.Windows.Forms.GroupBox();
			this.advancedButton = new System.Windows.Forms.Button();
			this.advancedGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			//PageDescriptionLabel
			//
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			//
			//encoder0PPRLabel
			//
			resources.ApplyResources(this.encoder0PPRLabel, "encoder0PPRLabel");
			this.encoder0PPRLabel.Name = "encoder0PPRLabel";
			//
			//encoder0PPRParameterTextBox
			//
			this.encoder0PPRParameterTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.encoder0PPRParameterTextBox, "encoder0PPRParameterTextBox");
			this.encoder0PPRParameterTextBox.Name = "encoder0PPRParameterTextBox";
			this.encoder0PPRParameterTextBox.OverrideParameterBounds = false;
			this.encoder0PPRParameterTextBox.ParameterNumber = 232;
			this.encoder0PPRParameterTextBox.PortNumber = 0;
			this.encoder0PPRParameterTextBox.UserEngMaxValue = "0";
			this.encoder0PPRParameterTextBox.UserEngMinValue = "0";
			this.encoder0PPRParameterTextBox.UserInternalMaxValue = 0;
			this.encoder0PPRParameterTextBox.UserInternalMinValue = 0;
			//
			//encoder0InputFilterTimeLabel
			//
			resources.ApplyResources(this.encoder0InputFilterTimeLabel, "encoder0InputFilterTimeLabel");
			this.encoder0InputFilterTimeLabel.Name = "encoder0InputFilterTimeLabel";
			//
			//encoder0MultiplierAndDirectionLabel
			//
			resources.ApplyResources(this.encoder0MultiplierAndDirectionLabel, "encoder0MultiplierAndDirectionLabel");
			this.encoder0MultiplierAndDirectionLabel.Name = "encoder0MultiplierAndDirectionLabel";
			//
			//encoder0FIRFilterLabel
			//
			resources.ApplyResources(this.encoder0FIRFilterLabel, "encoder0FIRFilterLabel");
			this.encoder0FIRFilterLabel.Name = "encoder0FIRFilterLabel";
			//
			//encoder0InputFilterTimeComboBox
			//
			this.encoder0InputFilterTimeComboBox.Items.AddRange(new object[] {resources.GetString("encoder0InputFilterTimeComboBox.Items"), resources.GetString("encoder0InputFilterTimeComboBox.Items1"), resources.GetString("encoder0InputFilterTimeComboBox.Items2"), resources.GetString("encoder0InputFilterTimeComboBox.Items3"), resources.GetString("encoder0InputFilterTimeComboBox.Items4"), resources.GetString("encoder0InputFilterTimeComboBox.Items5"), resources.GetString("encoder0InputFilterTimeComboBox.Items6"), resources.GetString("encoder0InputFilterTimeComboBox.Items7"), resources.GetString("encoder0InputFilterTimeComboBox.Items8"), resources.GetString("encoder0InputFilterTimeComboBox.Items9"), resources.GetString("encoder0InputFilterTimeComboBox.Items10"), resources.GetString("encoder0InputFilterTimeComboBox.Items11"), resources.GetString("encoder0InputFilterTimeComboBox.Items12"), resources.GetString("encoder0InputFilterTimeComboBox.Items13"), resources.GetString("encoder0InputFilterTimeComboBox.Items14"), resources.GetString("encoder0InputFilterTimeComboBox.Items15")});
			resources.ApplyResources(this.encoder0InputFilterTimeComboBox, "encoder0InputFilterTimeComboBox");
			this.encoder0InputFilterTimeComboBox.Name = "encoder0InputFilterTimeComboBox";
			//
			//encoder0MultiplierAndDirectionComboBox
			//
			this.encoder0MultiplierAndDirectionComboBox.Items.AddRange(new object[] {resources.GetString("encoder0MultiplierAndDirectionComboBox.Items"), resources.GetString("encoder0MultiplierAndDirectionComboBox.Items1"), resources.GetString("encoder0MultiplierAndDirectionComboBox.Items2"), resources.GetString("encoder0MultiplierAndDirectionComboBox.Items3")});
			resources.ApplyResources(this.encoder0MultiplierAndDirectionComboBox, "encoder0MultiplierAndDirectionComboBox");
			this.encoder0MultiplierAndDirectionComboBox.Name = "encoder0MultiplierAndDirectionComboBox";
			//
			//encoder0FIRFilterComboBox
			//
			this.encoder0FIRFilterComboBox.Items.AddRange(new object[] {resources.GetString("encoder0FIRFilterComboBox.Items"), resources.GetString("encoder0FIRFilterComboBox.Items1"), resources.GetString("encoder0FIRFilterComboBox.Items2"), resources.GetString("encoder0FIRFilterComboBox.Items3"), resources.GetString("encoder0FIRFilterComboBox.Items4"), resources.GetString("encoder0FIRFilterComboBox.Items5"), resources.GetString("encoder0FIRFilterComboBox.Items6"), resources.GetString("encoder0FIRFilterComboBox.Items7")});
			resources.ApplyResources(this.encoder0FIRFilterComboBox, "encoder0FIRFilterComboBox");
			this.encoder0FIRFilterComboBox.Name = "encoder0FIRFilterComboBox";
			//
			//encoder0SamplingModeLabel
			//
			resources.ApplyResources(this.encoder0SamplingModeLabel, "encoder0SamplingModeLabel");
			this.encoder0SamplingModeLabel.Name = "encoder0SamplingModeLabel";
			//
			//encoder0SamplingModeParameterRadioButton
			//
			this.encoder0SamplingModeParameterRadioButton.BitNumber = 7;
			resources.ApplyResources(this.encoder0SamplingModeParameterRadioButton, "encoder0SamplingModeParameterRadioButton");
			this.encoder0SamplingModeParameterRadioButton.KeepFocusWhenInvalid = false;
			this.encoder0SamplingModeParameterRadioButton.Name = "encoder0SamplingModeParameterRadioButton";
			this.encoder0SamplingModeParameterRadioButton.ParameterNumber = 233;
			//
			//advancedGroupBox
			//
			this.advancedGroupBox.Controls.Add(this.encoder0MultiplierAndDirectionLabel);
			this.advancedGroupBox.Controls.Add(this.encoder0InputFilterTimeComboBox);
			this.advancedGroupBox.Controls.Add(this.encoder0MultiplierAndDirectionComboBox);
			this.advancedGroupBox.Controls.Add(this.encoder0InputFilterTimeLabel);
			this.advancedGroupBox.Controls.Add(this.encoder0FIRFilterComboBox);
			this.advancedGroupBox.Controls.Add(this.encoder0FIRFilterLabel);
			this.advancedGroupBox.Controls.Add(this.encoder0SamplingModeLabel);
			this.advancedGroupBox.Controls.Add(this.encoder0SamplingModeParameterRadioButton);
			resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
			this.advancedGroupBox.Name = "advancedGroupBox";
			this.advancedGroupBox.TabStop = false;
			//
			//advancedButton
			//
			resources.ApplyResources(this.advancedButton, "advancedButton");
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
			//
			//PF700S2_Encoder0ConfigPage
			//
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.advancedGroupBox);
			this.Controls.Add(this.encoder0PPRParameterTextBox);
			this.Controls.Add(this.encoder0PPRLabel);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Name = "PF700S2_Encoder0ConfigPage";
			resources.ApplyResources(this, "$this");
			this.advancedGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void OnLoad(System.EventArgs e)
		{
			if (this.DesignMode)
			{
                base.OnLoad(e);
				return;
			}

			int cachedValue = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).pi.nValue;

            base.OnLoad(e);
		}

		public override WriteResult ApplyChanges()
		{
            // If the page was never shown, the combo boxes were never loaded from the cache, so
            // the cached value is left alone and an empty result is returned.
            if (!WizardPageShown)
            {
                return new WriteResult();
            }

			// Read-modify-write: only the three fields are cleared and refilled, so every other
			// bit of 233 keeps its cached value. Example: cache 0x0000 with indexes 5, 2 and 3
			// gives 0x5 | 0x20 | 0xC00 = 0xC25.
			int val_Renamed = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).pi.nValue;

			// Bits 0 - 3 Encoder 0 Input Filter Time
            val_Renamed &= ~0x000F;
			// Indexes are ORed without masking, so each combo's item count must fit its field: 16
			// items in 4 bits, 4 in 2 bits, 8 in 3 bits.
			val_Renamed |= encoder0InputFilterTimeComboBox.SelectedIndex;

			// Bits 4 - 5 Encoder 0 Multiplier and Direction
            val_Renamed &= ~0x0030;
            val_Renamed |= encoder0MultiplierAndDirectionComboBox.SelectedIndex << 4;

			// Bits 10 - 12 Encoder 0 FIR Filter
            val_Renamed &= ~0x1C00;
            val_Renamed |= encoder0FIRFilterComboBox.SelectedIndex << 10;			

			((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).SetInternalValue(val_Renamed);

			// The packed value must be stored in the cache before this call so the base write sees
			// it.
			return base.ApplyChanges();
		}

		public override void OnPageShow()
		{
			Cursor.Current = Cursors.WaitCursor;

			RefreshPageParameters();

			int val_Renamed = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).pi.nValue;

			// Masks before shifting, so each index depends only on its own bits. Example: 0xC25
			// gives 5, then 0x20 >> 4 = 2, then 0xC00 >> 10 = 3.
			encoder0InputFilterTimeComboBox.SelectedIndex = val_Renamed & 0xF;
			encoder0MultiplierAndDirectionComboBox.SelectedIndex = (val_Renamed & 0x30) >> 4;
			encoder0FIRFilterComboBox.SelectedIndex = (val_Renamed & 0x1C00) >> 10;

			Cursor.Current = Cursors.Default;
		}

        public override void OnWizardCancel()
        {
            this.closeClicked = true;
            base.OnWizardCancel();
        }

        public override void OnPageUnshow()
		{
            if (!this.closeClicked)
            {
                ApplyChanges();
            }
			Dirty = false;
		}

		/// <summary>
		/// The text shows the other view: Advanced while the group is hidden, Standard while it is
		/// visible.
		/// </summary>
		private void advancedButton_Click(System.Object sender, System.EventArgs e)
		{
			if (advancedGroupBox.Visible)
			{
				advancedGroupBox.Visible = false;
				advancedButton.Text = My.Resources.PF700S2_Encoder0ConfigPage2.Advanced;
			}
			else
			{
				advancedGroupBox.Visible = true;
				advancedButton.Text = My.Resources.PF700S2_Encoder0ConfigPage2.Standard;
			}
		}
	}
}
