/*
 * Configures an analog output: a selector combo box, a mode bit, and offset, scale and zero values
 * go through the base page's parameter controls, while two link values are read and written
 * directly. OnLoad caches the current links as a baseline and fills the two text boxes, which are
 * editable only while the selector is at value 0. On hide, unless cancelled, ApplyChanges writes
 * the base parameters first, then each enabled link whose parsed value differs from its baseline.
 * Failures are reported as range errors on the box concerned, and typed link text is kept to
 * digits only.
 */
using System;
using System.Text;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
    public class PF700S2_AnalogOutPage : WizardPage
    {
        public PF700S2_AnalogOutPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        protected System.Windows.Forms.Label PageDescriptionLabel;
        protected RADrvWizardControls.ParameterComboBox analogOutputComboBox;
        private Label label1;
        private Label label2;
        protected TextBox analogOutputDINTLinkTextBox;
        protected TextBox analogOutputREALLinkTextBox;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        protected PictureBox anInPictureBox;
        private Label analogOutputDINTParameterLabel;
        private Label analogOutputREALParameterLabel;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by OnWizardCancel and never cleared; OnPageUnshow then skips writing.
        /// </summary>
        private bool closeClicked = false;
        /// <summary>
        /// Last link value known to be on the device. It is taken in OnLoad and updated after each
        /// successful write, and it is used both to skip unchanged writes and to refill an emptied
        /// box.
        /// </summary>
        private int oldAnalogOutputDINTLink;
        private int oldAnalogOutputREALLink;
        protected RADrvWizardControls.ParameterRadioButton analogOutputModeRadioButton;
        protected RADrvWizardControls.ParameterTextBox analogOutputOffsetTextBox;
        protected RADrvWizardControls.ParameterTextBox analogOutputScaleTextBox;
        private Label offsetUnitsLabel;
        private Label scaleUnitsLabel;
        private Label zeroUnitsLabel;
        protected RADrvWizardControls.ParameterTextBox analogOutputZeroTextBox;
        /// <summary>
        /// Default link parameter numbers. A derived page replaces them before this class's OnLoad
        /// reads them, for example with 838 and 839 for the second output.
        /// </summary>
        protected int analogOutputDINTParameterNumber = 832;
        protected int analogOutputREALParameterNumber = 833;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_AnalogOutPage));
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.analogOutputDINTParameterLabel = new System.Windows.Forms.Label();
            this.analogOutputComboBox = new RADrvWizardControls.ParameterComboBox();
            this.analogOutputDINTLinkTextBox = new System.Windows.Forms.TextBox();
            this.analogOutputModeRadioButton = new RADrvWizardControls.ParameterRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.analogOutputREALLinkTextBox = new System.Windows.Forms.TextBox();
            this.analogOutputREALParameterLabel = new System.Windows.Forms.Label();
            this.analogOutputOffsetTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.analogOutputScaleTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.analogOutputZeroTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.anInPictureBox = new System.Windows.Forms.PictureBox();
            this.offsetUnitsLabel = new System.Windows.Forms.Label();
            this.scaleUnitsLabel = new System.Windows.Forms.Label();
            this.zeroUnitsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // analogOutputDINTParameterLabel
            // 
            resources.ApplyResources(this.analogOutputDINTParameterLabel, "analogOutputDINTParameterLabel");
            this.analogOutputDINTParameterLabel.Name = "analogOutputDINTParameterLabel";
            // 
            // analogOutputComboBox
            // 
            this.analogOutputComboBox.AllowReserved = false;
            this.analogOutputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.analogOutputComboBox.HideReserved = true;
            this.analogOutputComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogOutputComboBox, "analogOutputComboBox");
            this.analogOutputComboBox.Name = "analogOutputComboBox";
            this.analogOutputComboBox.ParameterID = new ParameterID(0, 831, ParameterType.RealParameter);
            this.analogOutputComboBox.ParameterNumber = 831;
            this.analogOutputComboBox.PortNumber = 0;
            this.analogOutputComboBox.SelectedEnum = -1;
            this.analogOutputComboBox.SelectedValueChanged += new System.EventHandler(this.analogOutputComboBox_SelectedValueChanged);
            // 
            // analogOutputDINTLinkTextBox
            // 
            resources.ApplyResources(this.analogOutputDINTLinkTextBox, "analogOutputDINTLinkTextBox");
            this.analogOutputDINTLinkTextBox.Name = "analogOutputDINTLinkTextBox";
            this.analogOutputDINTLinkTextBox.TextChanged += new System.EventHandler(this.analogOutputDINTLinkTextBox_TextChanged);
            // 
            // analogOutputModeRadioButton
            // 
            this.analogOutputModeRadioButton.BitNumber = 16;
            resources.ApplyResources(this.analogOutputModeRadioButton, "analogOutputModeRadioButton");
            this.analogOutputModeRadioButton.KeepFocusWhenInvalid = false;
            this.analogOutputModeRadioButton.Name = "analogOutputModeRadioButton";
            this.analogOutputModeRadioButton.ParameterID = new ParameterID(0, 821, ParameterType.RealParameter);
            this.analogOutputModeRadioButton.ParameterNumber = 821;
            this.analogOutputModeRadioButton.BitStateChanged += new System.EventHandler(this.analogOutputModeRadioButton_BitStateChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // analogOutputREALLinkTextBox
            // 
            resources.ApplyResources(this.analogOutputREALLinkTextBox, "analogOutputREALLinkTextBox");
            this.analogOutputREALLinkTextBox.Name = "analogOutputREALLinkTextBox";
            this.analogOutputREALLinkTextBox.TextChanged += new System.EventHandler(this.analogOutputREALLinkTextBox_TextChanged);
            // 
            // analogOutputREALParameterLabel
            // 
            resources.ApplyResources(this.analogOutputREALParameterLabel, "analogOutputREALParameterLabel");
            this.analogOutputREALParameterLabel.Name = "analogOutputREALParameterLabel";
            // 
            // analogOutputOffsetTextBox
            // 
            this.analogOutputOffsetTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogOutputOffsetTextBox, "analogOutputOffsetTextBox");
            this.analogOutputOffsetTextBox.Name = "analogOutputOffsetTextBox";
            this.analogOutputOffsetTextBox.OverrideParameterBounds = false;
            this.analogOutputOffsetTextBox.ParameterID = new ParameterID(0, 834, ParameterType.RealParameter);
            this.analogOutputOffsetTextBox.ParameterNumber = 834;
            this.analogOutputOffsetTextBox.PortNumber = 0;
            this.analogOutputOffsetTextBox.UserEngMaxValue = "0";
            this.analogOutputOffsetTextBox.UserEngMinValue = "0";
            this.analogOutputOffsetTextBox.UserInternalMaxValue = 0;
            this.analogOutputOffsetTextBox.UserInternalMinValue = 0;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // analogOutputScaleTextBox
            // 
            this.analogOutputScaleTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogOutputScaleTextBox, "analogOutputScaleTextBox");
            this.analogOutputScaleTextBox.Name = "analogOutputScaleTextBox";
            this.analogOutputScaleTextBox.OverrideParameterBounds = false;
            this.analogOutputScaleTextBox.ParameterID = new ParameterID(0, 835, ParameterType.RealParameter);
            this.analogOutputScaleTextBox.ParameterNumber = 835;
            this.analogOutputScaleTextBox.PortNumber = 0;
            this.analogOutputScaleTextBox.UserEngMaxValue = "0";
            this.analogOutputScaleTextBox.UserEngMinValue = "0";
            this.analogOutputScaleTextBox.UserInternalMaxValue = 0;
            this.analogOutputScaleTextBox.UserInternalMinValue = 0;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // analogOutputZeroTextBox
            // 
            this.analogOutputZeroTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogOutputZeroTextBox, "analogOutputZeroTextBox");
            this.analogOutputZeroTextBox.Name = "analogOutputZeroTextBox";
            this.analogOutputZeroTextBox.OverrideParameterBounds = false;
            this.analogOutputZeroTextBox.ParameterID = new ParameterID(0, 836, ParameterType.RealParameter);
            this.analogOutputZeroTextBox.ParameterNumber = 836;
            this.analogOutputZeroTextBox.PortNumber = 0;
            this.analogOutputZeroTextBox.UserEngMaxValue = "0";
            this.analogOutputZeroTextBox.UserEngMinValue = "0";
            this.analogOutputZeroTextBox.UserInternalMaxValue = 0;
            this.analogOutputZeroTextBox.UserInternalMinValue = 0;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // anInPictureBox
            // 
            resources.ApplyResources(this.anInPictureBox, "anInPictureBox");
            this.anInPictureBox.Name = "anInPictureBox";
            this.anInPictureBox.TabStop = false;
            // 
            // offsetUnitsLabel
            // 
            resources.ApplyResources(this.offsetUnitsLabel, "offsetUnitsLabel");
            this.offsetUnitsLabel.Name = "offsetUnitsLabel";
            // 
            // scaleUnitsLabel
            // 
            resources.ApplyResources(this.scaleUnitsLabel, "scaleUnitsLabel");
            this.scaleUnitsLabel.Name = "scaleUnitsLabel";
            // 
            // zeroUnitsLabel
            // 
            resources.ApplyResources(this.zeroUnitsLabel, "zeroUnitsLabel");
            this.zeroUnitsLabel.Name = "zeroUnitsLabel";
            // 
            // PF700S2_AnalogOutPage
            // 
            this.Controls.Add(this.zeroUnitsLabel);
            this.Controls.Add(this.scaleUnitsLabel);
            this.Controls.Add(this.offsetUnitsLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.anInPictureBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.analogOutputZeroTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.analogOutputScaleTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.analogOutputOffsetTextBox);
            this.Controls.Add(this.analogOutputREALLinkTextBox);
            this.Controls.Add(this.analogOutputREALParameterLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.analogOutputModeRadioButton);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Controls.Add(this.analogOutputComboBox);
            this.Controls.Add(this.analogOutputDINTLinkTextBox);
            this.Controls.Add(this.analogOutputDINTParameterLabel);
            this.Name = "PF700S2_AnalogOutPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        protected override void OnLoad(EventArgs e)
        {
            // The designer has no wizard or device, so the cached-parameter reads are skipped.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            oldAnalogOutputDINTLink = ((RADrvAPIForm)Wizard).GetCachedParameter(0, analogOutputDINTParameterNumber).pi.nLinkValue;
            analogOutputDINTLinkTextBox.Text = oldAnalogOutputDINTLink.ToString();
            oldAnalogOutputREALLink = ((RADrvAPIForm)Wizard).GetCachedParameter(0, analogOutputREALParameterNumber).pi.nLinkValue;
            analogOutputREALLinkTextBox.Text = oldAnalogOutputREALLink.ToString();

            // Selector value 0 enables link editing. Any other value disables the boxes, which
            // also makes ApplyChanges leave both links alone.
            if (((RADrvAPIForm)Wizard).GetCachedParameter(analogOutputComboBox.PortNumber, analogOutputComboBox.ParameterNumber).InternalValue == 0)
            {
                analogOutputDINTParameterLabel.Enabled = true;
                analogOutputDINTLinkTextBox.Enabled = true;
                analogOutputREALParameterLabel.Enabled = true;
                analogOutputREALLinkTextBox.Enabled = true;
            }
            else
            {
                analogOutputDINTParameterLabel.Enabled = false;
                analogOutputDINTLinkTextBox.Enabled = false;
                analogOutputREALParameterLabel.Enabled = false;
                analogOutputREALLinkTextBox.Enabled = false;
            }

            base.OnLoad(e);
        }

        public override WriteResult ApplyChanges()
        {
            // A page that was never shown returns an empty result and writes nothing, not even the
            // base parameters.
            if (WizardPageShown == false)
            {
                return new WriteResult();
            }

            WriteResult localWriteResult = base.ApplyChanges();

            // Major errors from the base write end the method here, before either link is written.
            if (localWriteResult.HasMajorErrors)
            {
                return localWriteResult;
            }

            // Write out DINT link
            if (analogOutputDINTLinkTextBox.Enabled == true)
            {
                // An empty box falls back to the loaded or last written value. int.TryParse then
                // gets digits, and no write is sent because the value is unchanged.
                if (analogOutputDINTLinkTextBox.Text.Length == 0)
                {
                    analogOutputDINTLinkTextBox.Text = oldAnalogOutputDINTLink.ToString();
                }
                int newValue;
                // The text holds only digits, so parsing fails mainly on overflow. For example,
                // 3000000000 exceeds int.MaxValue 2147483647 and is flagged as a range error
                // instead of being written.
                if (!int.TryParse(analogOutputDINTLinkTextBox.Text, out newValue))
                {
                    analogOutputDINTLinkTextBox.Focus();
                    analogOutputDINTLinkTextBox.SelectAll();
                    // The Range flag is ORed in so earlier base results survive. If the REAL box
                    // also fails below, it overwrites ControlWithError and takes focus last.
                    localWriteResult.ResultType = localWriteResult.ResultType | RADrvWizardControls.WriteResult.WriteResultType.Range;
                    localWriteResult.ControlWithError = analogOutputDINTLinkTextBox;
                }
                else if (oldAnalogOutputDINTLink != newValue)
                {
                    var res = DeviceAccessObj.SetParameterLinkValue(0, analogOutputDINTParameterNumber, newValue);
                    // A nonzero return from the device write counts as a failure. The baseline
                    // stays unchanged, so the next apply retries the write.
                    if (res != 0)
                    {
                        analogOutputDINTLinkTextBox.Focus();
                        analogOutputDINTLinkTextBox.SelectAll();
                        localWriteResult.ResultType = localWriteResult.ResultType | RADrvWizardControls.WriteResult.WriteResultType.Range;
                        localWriteResult.ControlWithError = analogOutputDINTLinkTextBox;
                    }
                    else
                    {
                        oldAnalogOutputDINTLink = newValue;
                    }
                }
            }

            // Write out REAL link
            if (analogOutputREALLinkTextBox.Enabled == true)
            {
                // Uses the same empty-box fallback and the same parse, compare and write sequence
                // as the DINT link, but with the REAL link baseline and parameter number.
                if (analogOutputREALLinkTextBox.Text.Length == 0)
                {
                    analogOutputREALLinkTextBox.Text = oldAnalogOutputREALLink.ToString();
                }
                int newValue;
                if (!int.TryParse(analogOutputREALLinkTextBox.Text, out newValue))
                {
                    analogOutputREALLinkTextBox.Focus();
                    analogOutputREALLinkTextBox.SelectAll();
                    localWriteResult.ResultType = localWriteResult.ResultType | RADrvWizardControls.WriteResult.WriteResultType.Range;
                    localWriteResult.ControlWithError = analogOutputREALLinkTextBox;
                }
                else if(oldAnalogOutputREALLink != newValue)
                {
                    var res = DeviceAccessObj.SetParameterLinkValue(0, analogOutputREALParameterNumber, newValue);
                    if(res != 0)
                    {
                        analogOutputREALLinkTextBox.Focus();
                        analogOutputREALLinkTextBox.SelectAll();
                        localWriteResult.ResultType = localWriteResult.ResultType | RADrvWizardControls.WriteResult.WriteResultType.Range;
                        localWriteResult.ControlWithError = analogOutputREALLinkTextBox;
                    }
                    else
                    {
                        oldAnalogOutputREALLink = newValue;
                    }
                }
            }

            // Carries the base result plus any Range flags. Both link errors can be set at once,
            // while ControlWithError names only the last failing box.
            return localWriteResult;
        }

        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshPageParameters();

            // The combo list is reloaded on every show after RefreshPageParameters, and the combo
            // then takes focus.
            analogOutputComboBox.LoadParameterComboBox();
            analogOutputComboBox.Focus();

            Cursor.Current = Cursors.Default;
        }

        public override void OnWizardCancel()
        {
            closeClicked = true;
            base.OnWizardCancel();
        }
        
        public override void OnPageUnshow()
        {
            if (closeClicked == false)
            {
                // Write out changes
                this.ApplyChanges();
            }
            // Clear dirty flag
            this.Dirty = false;
        }

        /// <summary>
        /// Applies the OnLoad rule to the live selection: index 0 enables both link boxes and their
        /// labels, and any other index disables them, so ApplyChanges skips them.
        /// </summary>
        private void analogOutputComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (analogOutputComboBox.SelectedIndex == 0)
            {
                analogOutputDINTParameterLabel.Enabled = true;
                analogOutputDINTLinkTextBox.Enabled = true;
                analogOutputREALParameterLabel.Enabled = true;
                analogOutputREALLinkTextBox.Enabled = true;
            }
            else
            {
                analogOutputDINTParameterLabel.Enabled = false;
                analogOutputDINTLinkTextBox.Enabled = false;
                analogOutputREALParameterLabel.Enabled = false;
                analogOutputREALLinkTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Each edit or paste is filtered through StripNonDigits, so the box never keeps signs,
        /// spaces or letters.
        /// </summary>
        private void analogOutputDINTLinkTextBox_TextChanged(object sender, EventArgs e)
        {
            StripNonDigits(analogOutputDINTLinkTextBox);
        }

        private void analogOutputREALLinkTextBox_TextChanged(object sender, EventArgs e)
        {
            StripNonDigits(analogOutputREALLinkTextBox);
        }

        private void analogOutputModeRadioButton_BitStateChanged(object sender, EventArgs e)
        {
            // This is bit 16 of parameter 821 here and bit 17 on the second output page. Checked
            // shows mA units on the scale and zero labels, otherwise V.
            if (analogOutputModeRadioButton.Checked)
            {
                scaleUnitsLabel.Text = My.Resources.PF700S2_AnalogOutPage2.UnitsmA;
                zeroUnitsLabel.Text = My.Resources.PF700S2_AnalogOutPage2.mA;
            }
            else
            {
                scaleUnitsLabel.Text = My.Resources.PF700S2_AnalogOutPage2.UnitsV;
                zeroUnitsLabel.Text = My.Resources.PF700S2_AnalogOutPage2.V;
            }
        }

        /// <summary>
        /// Rebuilds the text from its digits only and writes it back only when something was
        /// removed. Setting Text raises TextChanged again, but that second pass finds nothing to
        /// strip, which ends the recursion.
        /// </summary>
        private void StripNonDigits(TextBox textBox)
        {
            string digits = "0123456789";
            StringBuilder stringBuilder = new StringBuilder(8);
            
            for (int i = 0; i < textBox.Text.Length; i++)
            {
                if (digits.IndexOf(textBox.Text[i]) >= 0)
                {
                    stringBuilder.Append(textBox.Text[i]);
                }
            }
            if (stringBuilder.ToString() != textBox.Text)
            {
                // Moves the caret back one place, on the basis that one character was just
                // rejected. For example, typing 'x' after '12' leaves the caret at 3; the text
                // becomes '12' with the caret at 2. The StringBuilder capacity of 8 only sizes the
                // first buffer, and longer text grows it.
                int selectionStart = textBox.SelectionStart - 1;
                int selectionLength = textBox.SelectionLength;
                textBox.Text = stringBuilder.ToString();
                textBox.Select(selectionStart, selectionLength);
            }
        }
    }
}
