/*
 * A wizard page for encoder 1, built like the encoder 0 page but on the upper half of the same
 * cached parameter 233. The PPR text box is bound to parameter 242, and the sampling-mode radio
 * button to bit 23 of 233. Three combo boxes map to bits 16–19, 20–21 and 26–28. OnPageShow
 * unpacks those fields after refreshing, and ApplyChanges packs them back into the cache before
 * the base write. Both pages read-modify-write 233, so each keeps the other's fields intact.
 */
using System;
using System.Windows.Forms;using RADrvWizardControls;
using PF700S_StartupWizard.My.Resources;
using ZenmeTro;
namespace PF700S_StartupWizard
{
	public class PF700S2_Encoder1ConfigPage : WizardPage
	{

		private Label PageDescriptionLabel;

		private ParameterRadioButton encoder1SamplingModeParameterRadioButton;
		private Label encoder1SamplingModeLabel;
		private ComboBox encoder1FIRFilterComboBox;
		private ComboBox encoder1MultiplierAndDirectionComboBox;
		private ComboBox encoder1InputFilterTimeComboBox;
		private Label encoder1FIRFilterLabel;
		private Label encoder1MultiplierAndDirectionLabel;
		private Label encoder1InputFilterTimeLabel;
		private ParameterTextBox encoder1PPRParameterTextBox;
		private Label encoder1PPRLabel;
		private GroupBox advancedGroupBox;
		private Button advancedButton;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Once OnWizardCancel sets this, OnPageUnshow no longer applies changes.
        /// </summary>
        private bool closeClicked;

		public PF700S2_Encoder1ConfigPage()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_Encoder1ConfigPage));
			this.encoder1SamplingModeParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.encoder1SamplingModeLabel = new System.Windows.Forms.Label();
			this.encoder1FIRFilterComboBox = new System.Windows.Forms.ComboBox();
			this.encoder1MultiplierAndDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.encoder1InputFilterTimeComboBox = new System.Windows.Forms.ComboBox();
			this.encoder1FIRFilterLabel = new System.Windows.Forms.Label();
			this.encoder1MultiplierAndDirectionLabel = new System.Windows.Forms.Label();
			this.encoder1InputFilterTimeLabel = new System.Windows.Forms.Label();
			this.encoder1PPRParameterTextBox = new RADrvWizardControls.ParameterTextBox();
			this.encoder1PPRLabel = new System.Windows.Forms.Label();
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.advancedGroupBox = new System.Windows.Forms.GroupBox();
			this.advancedButton = new System.Windows.Forms.Button();
			this.advancedGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			//encoder1SamplingModeParameterRadioButton
			//
			this.encoder1SamplingModeParameterRadioButton.BitNumber = 23;
			resources.ApplyResources(this.encoder1SamplingModeParameterRadioButton, "encoder1SamplingModeParameterRadioButton");
			this.encoder1SamplingModeParameterRadioButton.KeepFocusWhenInvalid = false;
			this.encoder1SamplingModeParameterRadioButton.Name = "encoder1SamplingModeParameterRadioButton";
			this.encoder1SamplingModeParameterRadioButton.ParameterID = new ParameterID(0, 233, ParameterType.RealParameter);
			this.encoder1SamplingModeParameterRadioButton.ParameterNumber = 233;
			//
			//encoder1SamplingModeLabel
			//
			resources.ApplyResources(this.encoder1SamplingModeLabel, "encoder1SamplingModeLabel");
			this.encoder1SamplingModeLabel.Name = "encoder1SamplingModeLabel";
			//
			//encoder1FIRFilterComboBox
			//
			this.encoder1FIRFilterComboBox.Items.AddRange(new object[] {resources.GetString("encoder1FIRFilterComboBox.Items"), resources.GetString("encoder1FIRFilterComboBox.Items1"), resources.GetString("encoder1FIRFilterComboBox.Items2"), resources.GetString("encoder1FIRFilterComboBox.Items3"), resources.GetString("encoder1FIRFilterComboBox.Items4"), resources.GetString("encoder1FIRFilterComboBox.Items5"), resources.GetString("encoder1FIRFilterComboBox.Items6"), resources.GetString("encoder1FIRFilterComboBox.Items7")});
			resources.ApplyResources(this.encoder1FIRFilterComboBox, "encoder1FIRFilterComboBox");
			this.encoder1FIRFilterComboBox.Name = "encoder1FIRFilterComboBox";
			//
			//encoder1MultiplierAndDirectionComboBox
			//
			this.encoder1MultiplierAndDirectionComboBox.Items.AddRange(new object[] {resources.GetString("encoder1MultiplierAndDirectionComboBox.Items"), resources.GetString("encoder1MultiplierAndDirectionComboBox.Items1"), resources.GetString("encoder1MultiplierAndDirectionComboBox.Items2"), resources.GetString("encoder1MultiplierAndDirectionComboBox.Items3")});
			resources.ApplyResources(this.encoder1MultiplierAndDirectionComboBox, "encoder1MultiplierAndDirectionComboBox");
			this.encoder1MultiplierAndDirectionComboBox.Name = "encoder1MultiplierAndDirectionComboBox";
			//
			//encoder1InputFilterTimeComboBox
			//
			this.encoder1InputFilterTimeComboBox.Items.AddRange(new object[] {resources.GetString("encoder1InputFilterTimeComboBox.Items"), resources.GetString("encoder1InputFilterTimeComboBox.Items1"), resources.GetString("encoder1InputFilterTimeComboBox.Items2"), resources.GetString("encoder1InputFilterTimeComboBox.Items3"), resources.GetString("encoder1InputFilterTimeComboBox.Items4"), resources.GetString("encoder1InputFilterTimeComboBox.Items5"), resources.GetString("encoder1InputFilterTimeComboBox.Items6"), resources.GetString("encoder1InputFilterTimeComboBox.Items7"), resources.GetString("encoder1InputFilterTimeComboBox.Items8"), resources.GetString("encoder1InputFilterTimeComboBox.Items9"), resources.GetString("encoder1InputFilterTimeComboBox.Items10"), resources.GetString("encoder1InputFilterTimeComboBox.Items11"), resources.GetString("encoder1InputFilterTimeComboBox.Items12"), resources.GetString("encoder1InputFilterTimeComboBox.Items13"), resources.GetString("encoder1InputFilterTimeComboBox.Items14"), resources.GetString("encoder1InputFilterTimeComboBox.Items15")});
			resources.ApplyResources(this.encoder1InputFilterTimeComboBox, "encoder1InputFilterTimeComboBox");
			this.encoder1InputFilterTimeComboBox.Name = "encoder1InputFilterTimeComboBox";
			//
			//encoder1FIRFilterLabel
			//
			resources.ApplyResources(this.encoder1FIRFilterLabel, "encoder1FIRFilterLabel");
			this.encoder1FIRFilterLabel.Name = "encoder1FIRFilterLabel";
			//
			//encoder1MultiplierAndDirectionLabel
			//
			resources.ApplyResources(this.encoder1MultiplierAndDirectionLabel, "encoder1MultiplierAndDirectionLabel");
			this.encoder1MultiplierAndDirectionLabel.Name = "encoder1MultiplierAndDirectionLabel";
			//
			//encoder1InputFilterTimeLabel
			//
			resources.ApplyResources(this.encoder1InputFilterTimeLabel, "encoder1InputFilterTimeLabel");
			this.encoder1InputFilterTimeLabel.Name = "encoder1InputFilterTimeLabel";
			//
			//encoder1PPRParameterTextBox
			//
			this.encoder1PPRParameterTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.encoder1PPRParameterTextBox, "encoder1PPRParameterTextBox");
			this.encoder1PPRParameterTextBox.Name = "encoder1PPRParameterTextBox";
			this.encoder1PPRParameterTextBox.OverrideParameterBounds = false;
			this.encoder1PPRParameterTextBox.ParameterID = new ParameterID(0, 242, ParameterType.RealParameter);
			this.encoder1PPRParameterTextBox.ParameterNumber = 242;
			this.encoder1PPRParameterTextBox.PortNumber = 0;
			this.encoder1PPRParameterTextBox.UserEngMaxValue = "0";
			this.encoder1PPRParameterTextBox.UserEngMinValue = "0";
			this.encoder1PPRParameterTextBox.UserInternalMaxValue = 0;
			this.encoder1PPRParameterTextBox.UserInternalMinValue = 0;
			//
			//encoder1PPRLabel
			//
			resources.ApplyResources(this.encoder1PPRLabel, "encoder1PPRLabel");
			this.encoder1PPRLabel.Name = "encoder1PPRLabel";
			//
			//PageDescriptionLabel
			//
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			//
			//advancedGroupBox
			//
			this.advancedGroupBox.Controls.Add(this.encoder1SamplingModeParameterRadioButton);
			this.advancedGroupBox.Controls.Add(this.encoder1SamplingModeLabel);
			this.advancedGroupBox.Controls.Add(this.encoder1FIRFilterComboBox);
			this.advancedGroupBox.Controls.Add(this.encoder1FIRFilterLabel);
			this.advancedGroupBox.Controls.Add(this.encoder1MultiplierAndDirectionLabel);
			this.advancedGroupBox.Controls.Add(this.encoder1MultiplierAndDirectionComboBox);
			this.advancedGroupBox.Controls.Add(this.encoder1InputFilterTimeLabel);
			this.advancedGroupBox.Controls.Add(this.encoder1InputFilterTimeComboBox);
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
			//PF700S2_Encoder1ConfigPage
			//
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.advancedGroupBox);
			this.Controls.Add(this.encoder1PPRParameterTextBox);
			this.Controls.Add(this.encoder1PPRLabel);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Name = "PF700S2_Encoder1ConfigPage";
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
            // When the page was never shown, the combos hold no values read from the drive, so
            // nothing is packed into the cache.
            if (!WizardPageShown)
            {
                return new WriteResult();
            }

			// Only the three encoder 1 fields are cleared and refilled. Bits 0–15, bit 23 and bits
			// 29–31 keep their cached values. Example: cache 0 with indexes 5, 2 and 3 gives
			// 0x50000 | 0x200000 | 0xC000000 = 0xC250000.
			int val_Renamed = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).pi.nValue;

			// Bits 16 - 19 Encoder 1 Input Filter Time
            val_Renamed &= ~0xF0000;
            // Unmasked OR: 16 items fit bits 16–19, 4 fit bits 20–21 and 8 fit bits 26–28. More
            // items would overwrite neighbouring fields.
            val_Renamed |= encoder1InputFilterTimeComboBox.SelectedIndex << 16;

			// Bits 20 - 21 Encoder 1 Multiplier and Direction
            val_Renamed &= ~0x300000;
            val_Renamed |= encoder1MultiplierAndDirectionComboBox.SelectedIndex << 20;

			// Bits 26 - 28 Encoder 1 FIR Filter
            val_Renamed &= ~0x1C000000;
            // The highest index, 7, shifts to 0x1C000000, which stays below bit 31, so the int
            // does not turn negative.
            val_Renamed |= encoder1FIRFilterComboBox.SelectedIndex << 26;

			((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).SetInternalValue(val_Renamed);

			return base.ApplyChanges();
		}

		public override void OnPageShow()
		{
			Cursor.Current = Cursors.WaitCursor;

			RefreshPageParameters();

			int val_Renamed = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 233).pi.nValue;

			// Masking before shifting keeps encoder 0's low bits and the top bits out of each
			// index. Example: 0xC250000 gives 5, 2 and 3.
			encoder1InputFilterTimeComboBox.SelectedIndex = (val_Renamed & 0xF0000) >> 16;
			encoder1MultiplierAndDirectionComboBox.SelectedIndex = (val_Renamed & 0x300000) >> 20;
			encoder1FIRFilterComboBox.SelectedIndex = (val_Renamed & 0x1C000000) >> 26;

			Cursor.Current = Cursors.Default;
		}

        public override void OnWizardCancel()
        {
            this.closeClicked = true;
            base.OnWizardCancel();
        }

        public override void OnPageUnshow()
		{
            // A normal page exit writes the packed fields, and Dirty is cleared in both cases.
            if (!this.closeClicked)
            {
                ApplyChanges();
            }
			Dirty = false;
		}
		private void advancedButton_Click(System.Object sender, System.EventArgs e)
		{
			// Toggles the advanced group. The text names the view the next click will show.
			if (advancedGroupBox.Visible)
			{
				advancedGroupBox.Visible = false;
				advancedButton.Text = My.Resources.PF700S2_Encoder1ConfigPage2.Advanced;
			}
			else
			{
				advancedGroupBox.Visible = true;
				advancedButton.Text = My.Resources.PF700S2_Encoder1ConfigPage2.Standard;
			}
		}
	}
}
