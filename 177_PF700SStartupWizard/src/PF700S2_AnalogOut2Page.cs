/*
 * Reuses the analog output page for a second output by retargeting its controls to parameters 837
 * and 840 to 842 and to mode bit 17.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF700S_StartupWizard
{
    public class PF700S2_AnalogOut2Page : PF700S2_AnalogOutPage
    {
        private System.ComponentModel.IContainer components;

        public PF700S2_AnalogOut2Page()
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_AnalogOut2Page));
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            // 
            // analogOutputComboBox
            // 
            this.analogOutputComboBox.ParameterNumber = 837;
            // 
            // anInPictureBox
            // 
            resources.ApplyResources(this.anInPictureBox, "anInPictureBox");
            // 
            // analogOutputModeRadioButton
            // 
            this.analogOutputModeRadioButton.BitNumber = 17;
            // 
            // analogOutputOffsetTextBox
            // 
            this.analogOutputOffsetTextBox.ParameterNumber = 840;
            resources.ApplyResources(this.analogOutputOffsetTextBox, "analogOutputOffsetTextBox");
            // 
            // analogOutputScaleTextBox
            // 
            this.analogOutputScaleTextBox.ParameterNumber = 841;
            resources.ApplyResources(this.analogOutputScaleTextBox, "analogOutputScaleTextBox");
            // 
            // analogOutputZeroTextBox
            // 
            this.analogOutputZeroTextBox.ParameterNumber = 842;
            resources.ApplyResources(this.analogOutputZeroTextBox, "analogOutputZeroTextBox");
            // 
            // PF700S2_AnalogOut2Page
            // 
            this.Name = "PF700S2_AnalogOut2Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.anInPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The link parameter numbers must be replaced before base.OnLoad, because that method
        /// reads the link values through them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.analogOutputDINTParameterNumber = 838;
            analogOutputREALParameterNumber = 839;
            base.OnLoad(e);
        }
    }
}
