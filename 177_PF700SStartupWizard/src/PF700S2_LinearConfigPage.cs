/*
 * Edits linear feedback settings on a wizard page through controls bound to parameters 289, 290
 * and bits 5 and 6 of parameter 0x11d. A plain combo box also maps to bits 10–12 of that same
 * cached word. OnPageShow loads the combo index from those bits. ApplyChanges writes it back into
 * the cached parameter before the base class writes the bound parameters. Leaving the page applies
 * changes unless the wizard was cancelled.
 */
namespace PF700S_StartupWizard
{
    using RADrvWizardControls;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class PF700S2_LinearConfigPage : WizardPage
    {
        private RADrvWizardControls.ParameterTextBox linearCPRParameterTextBox;
        private System.Windows.Forms.Label linearCPRLabel;
        private System.Windows.Forms.Label PageDescriptionLabel;
        private System.Windows.Forms.Label linearUpdateRateLabel;
        private RADrvWizardControls.ParameterComboBox linearUpdateRateParameterComboBox;
        private System.Windows.Forms.Label linearConfigLabel;
        /// <summary>
        /// Both radio buttons share parameter 0x11d with the filter bits, at bits 6 and 5.
        /// </summary>
        private RADrvWizardControls.ParameterRadioButton linearDeviceTypeParameterRadioButton;
        private RADrvWizardControls.ParameterRadioButton linearDirectionParameterRadioButton;
        private System.Windows.Forms.Label linearFilterSampleSizeLabel;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox linearFilterSampleSizeComboBox;
        /// <summary>
        /// Set by OnWizardCancel and never cleared, so after a cancel, leaving the page no longer
        /// applies changes.
        /// </summary>
        private bool closeClicked;

        public PF700S2_LinearConfigPage()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_LinearConfigPage));
            this.linearCPRParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.linearCPRLabel = new System.Windows.Forms.Label();
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.linearUpdateRateLabel = new System.Windows.Forms.Label();
            this.linearUpdateRateParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.linearConfigLabel = new System.Windows.Forms.Label();
            this.linearDeviceTypeParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
            this.linearDirectionParameterRadioButton = new RADrvWizardControls.ParameterRadioButton();
            this.linearFilterSampleSizeLabel = new System.Windows.Forms.Label();
            this.linearFilterSampleSizeComboBox = new System.Windows.Forms.ComboBox();
            base.SuspendLayout();
            this.linearCPRParameterTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.linearCPRParameterTextBox, "linearCPRParameterTextBox");
            this.linearCPRParameterTextBox.Name = "linearCPRParameterTextBox";
            this.linearCPRParameterTextBox.OverrideParameterBounds = false;
            this.linearCPRParameterTextBox.ParameterNumber = 290;
            this.linearCPRParameterTextBox.PortNumber = 0;
            this.linearCPRParameterTextBox.UserEngMaxValue = "0";
            this.linearCPRParameterTextBox.UserEngMinValue = "0";
            this.linearCPRParameterTextBox.UserInternalMaxValue = 0;
            this.linearCPRParameterTextBox.UserInternalMinValue = 0;
            resources.ApplyResources(this.linearCPRLabel, "linearCPRLabel");
            this.linearCPRLabel.Name = "linearCPRLabel";
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            resources.ApplyResources(this.linearUpdateRateLabel, "linearUpdateRateLabel");
            this.linearUpdateRateLabel.Name = "linearUpdateRateLabel";
            this.linearUpdateRateParameterComboBox.AllowReserved = false;
            this.linearUpdateRateParameterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.linearUpdateRateParameterComboBox.HideReserved = true;
            this.linearUpdateRateParameterComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.linearUpdateRateParameterComboBox, "linearUpdateRateParameterComboBox");
            this.linearUpdateRateParameterComboBox.Name = "linearUpdateRateParameterComboBox";
            this.linearUpdateRateParameterComboBox.ParameterNumber = 289;
            this.linearUpdateRateParameterComboBox.PortNumber = 0;
            this.linearUpdateRateParameterComboBox.SelectedEnum = -1;
            resources.ApplyResources(this.linearConfigLabel, "linearConfigLabel");
            this.linearConfigLabel.Name = "linearConfigLabel";
            this.linearDeviceTypeParameterRadioButton.BitNumber = 6;
            resources.ApplyResources(this.linearDeviceTypeParameterRadioButton, "linearDeviceTypeParameterRadioButton");
            this.linearDeviceTypeParameterRadioButton.KeepFocusWhenInvalid = false;
            this.linearDeviceTypeParameterRadioButton.Name = "linearDeviceTypeParameterRadioButton";
            this.linearDeviceTypeParameterRadioButton.ParameterNumber = 0x11d;
            this.linearDirectionParameterRadioButton.BitNumber = 5;
            resources.ApplyResources(this.linearDirectionParameterRadioButton, "linearDirectionParameterRadioButton");
            this.linearDirectionParameterRadioButton.KeepFocusWhenInvalid = false;
            this.linearDirectionParameterRadioButton.Name = "linearDirectionParameterRadioButton";
            this.linearDirectionParameterRadioButton.ParameterNumber = 0x11d;
            resources.ApplyResources(this.linearFilterSampleSizeLabel, "linearFilterSampleSizeLabel");
            this.linearFilterSampleSizeLabel.Name = "linearFilterSampleSizeLabel";
            this.linearFilterSampleSizeComboBox.Items.AddRange(new object[] { resources.GetString("linearFilterSampleSizeComboBox.Items"), resources.GetString("linearFilterSampleSizeComboBox.Items1"), resources.GetString("linearFilterSampleSizeComboBox.Items2"), resources.GetString("linearFilterSampleSizeComboBox.Items3"), resources.GetString("linearFilterSampleSizeComboBox.Items4"), resources.GetString("linearFilterSampleSizeComboBox.Items5"), resources.GetString("linearFilterSampleSizeComboBox.Items6"), resources.GetString("linearFilterSampleSizeComboBox.Items7") });
            resources.ApplyResources(this.linearFilterSampleSizeComboBox, "linearFilterSampleSizeComboBox");

            this.linearFilterSampleSizeComboBox.Name = "linearFilterSampleSizeComboBox";
            base.Controls.Add(this.linearFilterSampleSizeComboBox);
            base.Controls.Add(this.linearFilterSampleSizeLabel);
            base.Controls.Add(this.linearDirectionParameterRadioButton);
            base.Controls.Add(this.linearDeviceTypeParameterRadioButton);
            base.Controls.Add(this.linearConfigLabel);
            base.Controls.Add(this.linearUpdateRateParameterComboBox);
            base.Controls.Add(this.linearUpdateRateLabel);
            base.Controls.Add(this.linearCPRParameterTextBox);
            base.Controls.Add(this.linearCPRLabel);
            base.Controls.Add(this.PageDescriptionLabel);
            base.Name = "PF700S2_LinearConfigPage";
            resources.ApplyResources(this, "$this");
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                int linearConfigWord = ((RADrvAPIForm) base.Wizard).GetCachedParameter(0, 0x11d).pi.nValue;
                base.OnLoad(e);
            }
            else
            {
                base.OnLoad(e);
            }
        }

        /// <summary>
        /// Reports the page as not legal until the wizard has loaded it. A missing filter selection
        /// marks the combo with an error, and a valid one clears it.
        /// </summary>
        public override bool IsPageLegal()
        {
            if (!WizardPageLoaded)
            {
                return false;
            }
            else
            {
                bool isLegal = base.IsPageLegal();
                if (this.linearFilterSampleSizeComboBox.SelectedIndex < 0)
                {
                    ((RADrvAPIForm) base.Wizard).WizardErrorProvider.SetError(this.linearFilterSampleSizeComboBox, My.Resources.PF700S2_LinearConfigPage2.SelectionInvalid);
                    isLegal = false;
                }
                else
                {
                    ((RADrvAPIForm) base.Wizard).WizardErrorProvider.SetError(this.linearFilterSampleSizeComboBox, "");
                }
                return isLegal;
            }
        }

        public override WriteResult ApplyChanges()
        {
            // Returns an empty result and writes nothing if the page was never shown.
            if (!base.WizardPageShown)
            {
                return new WriteResult();
            }
            else
            {
                int linearConfigWord = ((RADrvAPIForm) base.Wizard).GetCachedParameter(0, 0x11d).pi.nValue;
                // Clears bits 10–12 (mask 0x1C00), then stores the index there: 0x1C05 with index
                // 3 becomes 0x0005, then 0x0C05.
                linearConfigWord &= ~((int) (7 << 10));
                linearConfigWord |= this.linearFilterSampleSizeComboBox.SelectedIndex << 10;
                ((RADrvAPIForm) base.Wizard).GetCachedParameter(0, 0x11d).SetInternalValue(linearConfigWord);

                return base.ApplyChanges();
            }

        }

        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshPageParameters();

            int linearConfigWord = ((RADrvAPIForm) base.Wizard).GetCachedParameter(0, 0x11d).pi.nValue;
            // Extracts bits 10–12, so 0x0C05 gives 3. Three bits give 0–7, matching the eight
            // combo items.
            this.linearFilterSampleSizeComboBox.SelectedIndex = ((linearConfigWord & (7 << 10)) >> 10);
            Cursor.Current = Cursors.Default;
        }


        public override void OnWizardCancel()
        {
            this.closeClicked = true;
            base.OnWizardCancel();
        }

        /// <summary>
        /// Applies changes on leaving unless cancel was clicked, then clears Dirty either way.
        /// </summary>
        public override void OnPageUnshow()
        {
            if (!this.closeClicked)
            {
                this.ApplyChanges();
            }
            base.Dirty = false;
        }
    }
}
