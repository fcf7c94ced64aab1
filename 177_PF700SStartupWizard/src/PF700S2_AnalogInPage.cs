/*
 * Binds drive parameters 802 to 805 and parameter 821 to controls on a wizard page. Scale and
 * offset sit on the page itself, while gain and filter sit inside a group box that the advanced
 * button shows or hides. On show, the page refreshes its parameters and labels the offset units
 * from the mode radio button, which relabels them again whenever its bit state changes. On hide,
 * it calls ApplyChanges unless the wizard was cancelled, then clears the dirty flag.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
    public class PF700S2_AnalogInPage : WizardPage
    {
        public PF700S2_AnalogInPage()
        {
            // This call is required by the Windows Form Designer.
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
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        protected RADrvWizardControls.ParameterTextBox anInScaleTextBox;
        protected RADrvWizardControls.ParameterTextBox anInOffsetTextBox;
        protected RADrvWizardControls.ParameterTextBox anInGainTextBox;
        protected RADrvWizardControls.ParameterTextBox anInFilterTextBox;
        protected RADrvWizardControls.ParameterRadioButton anInModeRadioButton;
        protected System.Windows.Forms.Label anInOffsetLabel;
        protected System.Windows.Forms.PictureBox anInPictureBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox advancedGroupBox;
        private System.Windows.Forms.Button advancedButton;

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only by OnWizardCancel and never cleared, so after a cancel OnPageUnshow no longer
        /// writes anything from this page.
        /// </summary>
        private bool closeClicked = false;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_AnalogInPage));
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.anInPictureBox = new System.Windows.Forms.PictureBox();
            this.anInScaleTextBox = new RADrvWizardControls.ParameterTextBox();
            this.anInOffsetTextBox = new RADrvWizardControls.ParameterTextBox();
            this.anInGainTextBox = new RADrvWizardControls.ParameterTextBox();
            this.anInFilterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.anInModeRadioButton = new RADrvWizardControls.ParameterRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.anInOffsetLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.advancedGroupBox = new System.Windows.Forms.GroupBox();
            this.advancedButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).BeginInit();
            this.advancedGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // anInPictureBox
            // 
            resources.ApplyResources(this.anInPictureBox, "anInPictureBox");
            this.anInPictureBox.Name = "anInPictureBox";
            this.anInPictureBox.TabStop = false;
            // 
            // anInScaleTextBox
            // 
            this.anInScaleTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.anInScaleTextBox, "anInScaleTextBox");
            this.anInScaleTextBox.Name = "anInScaleTextBox";
            this.anInScaleTextBox.OverrideParameterBounds = false;
            this.anInScaleTextBox.ParameterID = new ParameterID(0, 802, ParameterType.RealParameter);
            this.anInScaleTextBox.ParameterNumber = 802;
            this.anInScaleTextBox.PortNumber = 0;
            this.anInScaleTextBox.UserEngMaxValue = "0";
            this.anInScaleTextBox.UserEngMinValue = "0";
            this.anInScaleTextBox.UserInternalMaxValue = 0;
            this.anInScaleTextBox.UserInternalMinValue = 0;
            // 
            // anInOffsetTextBox
            // 
            this.anInOffsetTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.anInOffsetTextBox, "anInOffsetTextBox");
            this.anInOffsetTextBox.Name = "anInOffsetTextBox";
            this.anInOffsetTextBox.OverrideParameterBounds = false;
            this.anInOffsetTextBox.ParameterID = new ParameterID(0, 803, ParameterType.RealParameter);
            this.anInOffsetTextBox.ParameterNumber = 803;
            this.anInOffsetTextBox.PortNumber = 0;
            this.anInOffsetTextBox.UserEngMaxValue = "0";
            this.anInOffsetTextBox.UserEngMinValue = "0";
            this.anInOffsetTextBox.UserInternalMaxValue = 0;
            this.anInOffsetTextBox.UserInternalMinValue = 0;
            // 
            // anInGainTextBox
            // 
            this.anInGainTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.anInGainTextBox, "anInGainTextBox");
            this.anInGainTextBox.Name = "anInGainTextBox";
            this.anInGainTextBox.OverrideParameterBounds = false;
            this.anInGainTextBox.ParameterID = new ParameterID(0, 804, ParameterType.RealParameter);
            this.anInGainTextBox.ParameterNumber = 804;
            this.anInGainTextBox.PortNumber = 0;
            this.anInGainTextBox.UserEngMaxValue = "0";
            this.anInGainTextBox.UserEngMinValue = "0";
            this.anInGainTextBox.UserInternalMaxValue = 0;
            this.anInGainTextBox.UserInternalMinValue = 0;
            // 
            // anInFilterTextBox
            // 
            this.anInFilterTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.anInFilterTextBox, "anInFilterTextBox");
            this.anInFilterTextBox.Name = "anInFilterTextBox";
            this.anInFilterTextBox.OverrideParameterBounds = false;
            this.anInFilterTextBox.ParameterID = new ParameterID(0, 805, ParameterType.RealParameter);
            this.anInFilterTextBox.ParameterNumber = 805;
            this.anInFilterTextBox.PortNumber = 0;
            this.anInFilterTextBox.UserEngMaxValue = "0";
            this.anInFilterTextBox.UserEngMinValue = "0";
            this.anInFilterTextBox.UserInternalMaxValue = 0;
            this.anInFilterTextBox.UserInternalMinValue = 0;
            // 
            // anInModeRadioButton
            // 
            resources.ApplyResources(this.anInModeRadioButton, "anInModeRadioButton");
            this.anInModeRadioButton.KeepFocusWhenInvalid = false;
            this.anInModeRadioButton.Name = "anInModeRadioButton";
            this.anInModeRadioButton.ParameterID = new ParameterID(0, 821, ParameterType.RealParameter);
            this.anInModeRadioButton.ParameterNumber = 821;
            this.anInModeRadioButton.BitStateChanged += new System.EventHandler(this.anInModeRadioButton_BitStateChanged);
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // anInOffsetLabel
            // 
            resources.ApplyResources(this.anInOffsetLabel, "anInOffsetLabel");
            this.anInOffsetLabel.Name = "anInOffsetLabel";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.label4);
            this.advancedGroupBox.Controls.Add(this.label5);
            this.advancedGroupBox.Controls.Add(this.anInGainTextBox);
            this.advancedGroupBox.Controls.Add(this.label7);
            this.advancedGroupBox.Controls.Add(this.anInFilterTextBox);
            resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.TabStop = false;
            // 
            // advancedButton
            // 
            resources.ApplyResources(this.advancedButton, "advancedButton");
            this.advancedButton.Name = "advancedButton";
            this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
            // 
            // PF700S2_AnalogInPage
            // 
            this.Controls.Add(this.advancedButton);
            this.Controls.Add(this.advancedGroupBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.anInPictureBox);
            this.Controls.Add(this.anInOffsetLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.anInModeRadioButton);
            this.Controls.Add(this.anInOffsetTextBox);
            this.Controls.Add(this.anInScaleTextBox);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Name = "PF700S2_AnalogInPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).EndInit();
            this.advancedGroupBox.ResumeLayout(false);
            this.advancedGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Get latest versions
            RefreshPageParameters();

            // Set units text
            SetUnitsText();

            Cursor.Current = Cursors.Default;
        }

        public override void OnWizardCancel()
        {
            closeClicked = true;
            base.OnWizardCancel();
        }
        
        public override void OnPageUnshow()
        {
            // Skipped after a cancel so edits are discarded; the dirty flag is still cleared
            // either way.
            if (closeClicked == false)
            {
                // Write out changes
                this.ApplyChanges();
            }
            // Clear dirty flag
            this.Dirty = false;
        }

        private void anInModeRadioButton_BitStateChanged(object sender, EventArgs e)
        {
            SetUnitsText();
        }

        /// <summary>
        /// Toggles the advanced group. The button text names the view a click will switch to, so it
        /// reads Standard while the group is shown.
        /// </summary>
        private void advancedButton_Click(object sender, EventArgs e)
        {
            if (advancedGroupBox.Visible)
            {
                advancedGroupBox.Visible = false;
                advancedButton.Text = My.Resources.PF700S2_AnalogInPage2.Advanced;
            }
            else
            {
                advancedGroupBox.Visible = true;
                advancedButton.Text = My.Resources.PF700S2_AnalogInPage2.Standard;
            }
        }

        /// <summary>
        /// Virtual, so a derived page can relabel differently. A checked mode button shows mA,
        /// otherwise V. It runs both on show and on each bit-state change, so the label follows the
        /// control.
        /// </summary>
        protected virtual void SetUnitsText()
        {
            if (anInModeRadioButton.Checked) 
            {
                // Set offset units to mA
                anInOffsetLabel.Text = My.Resources.PF700S2_AnalogInPage2.mA;
            }
            else
            {
                anInOffsetLabel.Text = My.Resources.PF700S2_AnalogInPage2.V;
            }
        }
    }
}
