using ZenmeTro;
namespace PF755_PCAMWizard.PF755_ControlSettingsPage
{
    public partial class PF755_ControlSettings_Page : RADrvWizardControls.WizardPage
    {
        //WizardPage overrides dispose so it can clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_ControlSettings_Page));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.parameterComboBox1 = new RADrvWizardControls.ParameterComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ReverseCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.AltSlopeCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.OffsetEnCheckbox = new RADrvWizardControls.ParameterCheckBox();
            this.UnidirCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.PolarityCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.DefineCamTipRichTextBox = new System.Windows.Forms.RichTextBox();
            this.m_UseAuxCamCheckbox = new System.Windows.Forms.CheckBox();
            this.parameterDescUnits1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.Controls.Add(this.parameterComboBox1);
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            // 
            // parameterComboBox1
            // 
            this.parameterComboBox1.AllowReserved = false;
            this.parameterComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parameterComboBox1.FormattingEnabled = true;
            this.parameterComboBox1.HideReserved = true;
            this.parameterComboBox1.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.parameterComboBox1, "parameterComboBox1");
            this.parameterComboBox1.Name = "parameterComboBox1";
            this.parameterComboBox1.ParameterID = new ParameterID(0, 1391, ParameterType.RealParameter);
            this.parameterComboBox1.ParameterNumber = 1391;
            this.parameterComboBox1.PortNumber = 0;
            this.parameterComboBox1.SelectedEnum = -1;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ReverseCheckBox
            // 
            resources.ApplyResources(this.ReverseCheckBox, "ReverseCheckBox");
            this.ReverseCheckBox.BitNumber = 2;
            this.ReverseCheckBox.KeepFocusWhenInvalid = false;
            this.ReverseCheckBox.Name = "ReverseCheckBox";
            this.ReverseCheckBox.ParameterID = new ParameterID(0, 1390, ParameterType.RealParameter);
            this.ReverseCheckBox.ParameterNumber = 1390;
            this.ReverseCheckBox.UseVisualStyleBackColor = true;
            // 
            // AltSlopeCheckBox
            // 
            resources.ApplyResources(this.AltSlopeCheckBox, "AltSlopeCheckBox");
            this.AltSlopeCheckBox.BitNumber = 4;
            this.AltSlopeCheckBox.KeepFocusWhenInvalid = false;
            this.AltSlopeCheckBox.Name = "AltSlopeCheckBox";
            this.AltSlopeCheckBox.ParameterID = new ParameterID(0, 1390, ParameterType.RealParameter);
            this.AltSlopeCheckBox.ParameterNumber = 1390;
            this.AltSlopeCheckBox.UseVisualStyleBackColor = true;
            // 
            // OffsetEnCheckbox
            // 
            resources.ApplyResources(this.OffsetEnCheckbox, "OffsetEnCheckbox");
            this.OffsetEnCheckbox.BitNumber = 5;
            this.OffsetEnCheckbox.KeepFocusWhenInvalid = false;
            this.OffsetEnCheckbox.Name = "OffsetEnCheckbox";
            this.OffsetEnCheckbox.ParameterID = new ParameterID(0, 1390, ParameterType.RealParameter);
            this.OffsetEnCheckbox.ParameterNumber = 1390;
            this.OffsetEnCheckbox.UseVisualStyleBackColor = true;
            // 
            // UnidirCheckBox
            // 
            resources.ApplyResources(this.UnidirCheckBox, "UnidirCheckBox");
            this.UnidirCheckBox.BitNumber = 7;
            this.UnidirCheckBox.KeepFocusWhenInvalid = false;
            this.UnidirCheckBox.Name = "UnidirCheckBox";
            this.UnidirCheckBox.ParameterID = new ParameterID(0, 1390, ParameterType.RealParameter);
            this.UnidirCheckBox.ParameterNumber = 1390;
            this.UnidirCheckBox.UseVisualStyleBackColor = true;
            // 
            // PolarityCheckBox
            // 
            resources.ApplyResources(this.PolarityCheckBox, "PolarityCheckBox");
            this.PolarityCheckBox.BitNumber = 8;
            this.PolarityCheckBox.KeepFocusWhenInvalid = false;
            this.PolarityCheckBox.Name = "PolarityCheckBox";
            this.PolarityCheckBox.ParameterID = new ParameterID(0, 1390, ParameterType.RealParameter);
            this.PolarityCheckBox.ParameterNumber = 1390;
            this.PolarityCheckBox.UseVisualStyleBackColor = true;
            // 
            // DefineCamTipRichTextBox
            // 
            resources.ApplyResources(this.DefineCamTipRichTextBox, "DefineCamTipRichTextBox");
            this.DefineCamTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.DefineCamTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DefineCamTipRichTextBox.Name = "DefineCamTipRichTextBox";
            this.DefineCamTipRichTextBox.ReadOnly = true;
            this.DefineCamTipRichTextBox.TabStop = false;
            this.DefineCamTipRichTextBox.Text = global::PF755_PCAMWizard.My.Resources.PF755_Welcome_Page2.P_None;
            // 
            // m_UseAuxCamCheckbox
            // 
            resources.ApplyResources(this.m_UseAuxCamCheckbox, "m_UseAuxCamCheckbox");
            this.m_UseAuxCamCheckbox.Name = "m_UseAuxCamCheckbox";
            this.m_UseAuxCamCheckbox.UseVisualStyleBackColor = true;
            this.m_UseAuxCamCheckbox.CheckedChanged += new System.EventHandler(this.m_UseAuxCamCheckbox_CheckedChanged);
            // 
            // PF755_ControlSettings_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_UseAuxCamCheckbox);
            this.Controls.Add(this.DefineCamTipRichTextBox);
            this.Controls.Add(this.PolarityCheckBox);
            this.Controls.Add(this.UnidirCheckBox);
            this.Controls.Add(this.OffsetEnCheckbox);
            this.Controls.Add(this.AltSlopeCheckBox);
            this.Controls.Add(this.ReverseCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parameterDescUnits1);
            this.Controls.Add(this.TitleLabel);
            this.Name = "PF755_ControlSettings_Page";
            this.parameterDescUnits1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal System.Windows.Forms.Label TitleLabel;

        private System.ComponentModel.IContainer components;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits1;
        private RADrvWizardControls.ParameterComboBox parameterComboBox1;
        private System.Windows.Forms.Label label1;
        private RADrvWizardControls.ParameterCheckBox ReverseCheckBox;
        private RADrvWizardControls.ParameterCheckBox AltSlopeCheckBox;
        private RADrvWizardControls.ParameterCheckBox OffsetEnCheckbox;
        private RADrvWizardControls.ParameterCheckBox UnidirCheckBox;
        private RADrvWizardControls.ParameterCheckBox PolarityCheckBox;
        internal System.Windows.Forms.RichTextBox DefineCamTipRichTextBox;
        private System.Windows.Forms.CheckBox m_UseAuxCamCheckbox;
    }
}
