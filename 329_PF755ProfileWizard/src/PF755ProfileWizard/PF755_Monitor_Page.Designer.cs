using ZenmeTro;
using RADrvWizardControls;

namespace PF755ProfileWizard
{
    partial class PF755_Monitor_Page
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Monitor_Page));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.UnitsTraveledDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.UnitsTraveledTextBox = new RADrvWizardControls.ParameterTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sts08Indicator = new System.Windows.Forms.PictureBox();
            this.sts09Indicator = new System.Windows.Forms.PictureBox();
            this.sts12Indicator = new System.Windows.Forms.PictureBox();
            this.sts19Indicator = new System.Windows.Forms.PictureBox();
            this.sts18Indicator = new System.Windows.Forms.PictureBox();
            this.sts14Indicator = new System.Windows.Forms.PictureBox();
            this.sts3Indicator = new System.Windows.Forms.PictureBox();
            this.sts13Indicator = new System.Windows.Forms.PictureBox();
            this.sts08Label = new System.Windows.Forms.Label();
            this.sts09Label = new System.Windows.Forms.Label();
            this.sts12Label = new System.Windows.Forms.Label();
            this.sts19Label = new System.Windows.Forms.Label();
            this.sts13Label = new System.Windows.Forms.Label();
            this.sts3Label = new System.Windows.Forms.Label();
            this.sts14Label = new System.Windows.Forms.Label();
            this.sts18Label = new System.Windows.Forms.Label();
            this.DriveStatusLabel = new System.Windows.Forms.Label();
            this.SpeedFeedbackDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SpeedFeedbackTextBox = new RADrvWizardControls.ParameterTextBox();
            this.sts20Indicator = new System.Windows.Forms.PictureBox();
            this.sts27Indicator = new System.Windows.Forms.PictureBox();
            this.sts20Label = new System.Windows.Forms.Label();
            this.sts27Label = new System.Windows.Forms.Label();
            this.ActiveStepTextBox = new System.Windows.Forms.TextBox();
            this.ActiveStepLabel = new System.Windows.Forms.Label();
            this.sts16Label = new System.Windows.Forms.Label();
            this.sts15Label = new System.Windows.Forms.Label();
            this.sts11Label = new System.Windows.Forms.Label();
            this.sts10Label = new System.Windows.Forms.Label();
            this.sts16Indicator = new System.Windows.Forms.PictureBox();
            this.sts15Indicator = new System.Windows.Forms.PictureBox();
            this.sts11Indicator = new System.Windows.Forms.PictureBox();
            this.sts10Indicator = new System.Windows.Forms.PictureBox();
            this.sts17Label = new System.Windows.Forms.Label();
            this.sts17Indicator = new System.Windows.Forms.PictureBox();
            this.sts1Label = new System.Windows.Forms.Label();
            this.sts0Label = new System.Windows.Forms.Label();
            this.sts1Indicator = new System.Windows.Forms.PictureBox();
            this.sts0Indicator = new System.Windows.Forms.PictureBox();
            this.sts7Label = new System.Windows.Forms.Label();
            this.sts6Label = new System.Windows.Forms.Label();
            this.sts7Indicator = new System.Windows.Forms.PictureBox();
            this.sts6Indicator = new System.Windows.Forms.PictureBox();
            this.sts26Label = new System.Windows.Forms.Label();
            this.sts26Indicator = new System.Windows.Forms.PictureBox();
            this.UnitsTraveledDescUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sts08Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts09Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts12Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts19Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts18Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts14Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts3Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts13Indicator)).BeginInit();
            this.SpeedFeedbackDescUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sts20Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts27Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts16Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts15Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts11Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts10Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts17Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts1Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts0Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts7Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts6Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts26Indicator)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // UnitsTraveledDescUnits
            // 
            resources.ApplyResources(this.UnitsTraveledDescUnits, "UnitsTraveledDescUnits");
            this.UnitsTraveledDescUnits.Controls.Add(this.UnitsTraveledTextBox);
            this.UnitsTraveledDescUnits.Name = "UnitsTraveledDescUnits";
            // 
            // UnitsTraveledTextBox
            // 
            resources.ApplyResources(this.UnitsTraveledTextBox, "UnitsTraveledTextBox");
            this.UnitsTraveledTextBox.KeepFocusWhenInvalid = false;
            this.UnitsTraveledTextBox.Name = "UnitsTraveledTextBox";
            this.UnitsTraveledTextBox.OverrideParameterBounds = false;
            this.UnitsTraveledTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1212, ZenmeTro.ParameterType.RealParameter);
            this.UnitsTraveledTextBox.ParameterNumber = 1212;
            this.UnitsTraveledTextBox.PortNumber = 0;
            this.UnitsTraveledTextBox.ReadOnly = true;
            this.UnitsTraveledTextBox.UserEngMaxValue = "0";
            this.UnitsTraveledTextBox.UserEngMinValue = "0";
            this.UnitsTraveledTextBox.UserInternalMaxValue = 0;
            this.UnitsTraveledTextBox.UserInternalMinValue = 0;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // sts08Indicator
            // 
            this.sts08Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts08Indicator, "sts08Indicator");
            this.sts08Indicator.Name = "sts08Indicator";
            this.sts08Indicator.TabStop = false;
            // 
            // sts09Indicator
            // 
            this.sts09Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts09Indicator, "sts09Indicator");
            this.sts09Indicator.Name = "sts09Indicator";
            this.sts09Indicator.TabStop = false;
            // 
            // sts12Indicator
            // 
            this.sts12Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts12Indicator, "sts12Indicator");
            this.sts12Indicator.Name = "sts12Indicator";
            this.sts12Indicator.TabStop = false;
            // 
            // sts19Indicator
            // 
            this.sts19Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts19Indicator, "sts19Indicator");
            this.sts19Indicator.Name = "sts19Indicator";
            this.sts19Indicator.TabStop = false;
            // 
            // sts18Indicator
            // 
            this.sts18Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts18Indicator, "sts18Indicator");
            this.sts18Indicator.Name = "sts18Indicator";
            this.sts18Indicator.TabStop = false;
            // 
            // sts14Indicator
            // 
            this.sts14Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts14Indicator, "sts14Indicator");
            this.sts14Indicator.Name = "sts14Indicator";
            this.sts14Indicator.TabStop = false;
            // 
            // sts3Indicator
            // 
            this.sts3Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts3Indicator, "sts3Indicator");
            this.sts3Indicator.Name = "sts3Indicator";
            this.sts3Indicator.TabStop = false;
            // 
            // sts13Indicator
            // 
            this.sts13Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts13Indicator, "sts13Indicator");
            this.sts13Indicator.Name = "sts13Indicator";
            this.sts13Indicator.TabStop = false;
            // 
            // sts08Label
            // 
            resources.ApplyResources(this.sts08Label, "sts08Label");
            this.sts08Label.Name = "sts08Label";
            // 
            // sts09Label
            // 
            resources.ApplyResources(this.sts09Label, "sts09Label");
            this.sts09Label.Name = "sts09Label";
            // 
            // sts12Label
            // 
            resources.ApplyResources(this.sts12Label, "sts12Label");
            this.sts12Label.Name = "sts12Label";
            // 
            // sts19Label
            // 
            resources.ApplyResources(this.sts19Label, "sts19Label");
            this.sts19Label.Name = "sts19Label";
            // 
            // sts13Label
            // 
            resources.ApplyResources(this.sts13Label, "sts13Label");
            this.sts13Label.Name = "sts13Label";
            // 
            // sts3Label
            // 
            resources.ApplyResources(this.sts3Label, "sts3Label");
            this.sts3Label.Name = "sts3Label";
            // 
            // sts14Label
            // 
            resources.ApplyResources(this.sts14Label, "sts14Label");
            this.sts14Label.Name = "sts14Label";
            // 
            // sts18Label
            // 
            resources.ApplyResources(this.sts18Label, "sts18Label");
            this.sts18Label.Name = "sts18Label";
            // 
            // DriveStatusLabel
            // 
            resources.ApplyResources(this.DriveStatusLabel, "DriveStatusLabel");
            this.DriveStatusLabel.Name = "DriveStatusLabel";
            // 
            // SpeedFeedbackDescUnits
            // 
            resources.ApplyResources(this.SpeedFeedbackDescUnits, "SpeedFeedbackDescUnits");
            this.SpeedFeedbackDescUnits.Controls.Add(this.SpeedFeedbackTextBox);
            this.SpeedFeedbackDescUnits.Name = "SpeedFeedbackDescUnits";
            // 
            // SpeedFeedbackTextBox
            // 
            resources.ApplyResources(this.SpeedFeedbackTextBox, "SpeedFeedbackTextBox");
            this.SpeedFeedbackTextBox.KeepFocusWhenInvalid = false;
            this.SpeedFeedbackTextBox.Name = "SpeedFeedbackTextBox";
            this.SpeedFeedbackTextBox.OverrideParameterBounds = false;
            this.SpeedFeedbackTextBox.ParameterID = new ZenmeTro.ParameterID(0, 3, ZenmeTro.ParameterType.RealParameter);
            this.SpeedFeedbackTextBox.ParameterNumber = 3;
            this.SpeedFeedbackTextBox.PortNumber = 0;
            this.SpeedFeedbackTextBox.ReadOnly = true;
            this.SpeedFeedbackTextBox.UserEngMaxValue = "0";
            this.SpeedFeedbackTextBox.UserEngMinValue = "0";
            this.SpeedFeedbackTextBox.UserInternalMaxValue = 0;
            this.SpeedFeedbackTextBox.UserInternalMinValue = 0;
            // 
            // sts20Indicator
            // 
            this.sts20Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts20Indicator, "sts20Indicator");
            this.sts20Indicator.Name = "sts20Indicator";
            this.sts20Indicator.TabStop = false;
            // 
            // sts27Indicator
            // 
            this.sts27Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts27Indicator, "sts27Indicator");
            this.sts27Indicator.Name = "sts27Indicator";
            this.sts27Indicator.TabStop = false;
            // 
            // sts20Label
            // 
            resources.ApplyResources(this.sts20Label, "sts20Label");
            this.sts20Label.Name = "sts20Label";
            // 
            // sts27Label
            // 
            resources.ApplyResources(this.sts27Label, "sts27Label");
            this.sts27Label.Name = "sts27Label";
            // 
            // ActiveStepTextBox
            // 
            resources.ApplyResources(this.ActiveStepTextBox, "ActiveStepTextBox");
            this.ActiveStepTextBox.Name = "ActiveStepTextBox";
            this.ActiveStepTextBox.ReadOnly = true;
            // 
            // ActiveStepLabel
            // 
            resources.ApplyResources(this.ActiveStepLabel, "ActiveStepLabel");
            this.ActiveStepLabel.Name = "ActiveStepLabel";
            // 
            // sts16Label
            // 
            resources.ApplyResources(this.sts16Label, "sts16Label");
            this.sts16Label.Name = "sts16Label";
            // 
            // sts15Label
            // 
            resources.ApplyResources(this.sts15Label, "sts15Label");
            this.sts15Label.Name = "sts15Label";
            // 
            // sts11Label
            // 
            resources.ApplyResources(this.sts11Label, "sts11Label");
            this.sts11Label.Name = "sts11Label";
            // 
            // sts10Label
            // 
            resources.ApplyResources(this.sts10Label, "sts10Label");
            this.sts10Label.Name = "sts10Label";
            // 
            // sts16Indicator
            // 
            this.sts16Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts16Indicator, "sts16Indicator");
            this.sts16Indicator.Name = "sts16Indicator";
            this.sts16Indicator.TabStop = false;
            // 
            // sts15Indicator
            // 
            this.sts15Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts15Indicator, "sts15Indicator");
            this.sts15Indicator.Name = "sts15Indicator";
            this.sts15Indicator.TabStop = false;
            // 
            // sts11Indicator
            // 
            this.sts11Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts11Indicator, "sts11Indicator");
            this.sts11Indicator.Name = "sts11Indicator";
            this.sts11Indicator.TabStop = false;
            // 
            // sts10Indicator
            // 
            this.sts10Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts10Indicator, "sts10Indicator");
            this.sts10Indicator.Name = "sts10Indicator";
            this.sts10Indicator.TabStop = false;
            // 
            // sts17Label
            // 
            resources.ApplyResources(this.sts17Label, "sts17Label");
            this.sts17Label.Name = "sts17Label";
            // 
            // sts17Indicator
            // 
            this.sts17Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts17Indicator, "sts17Indicator");
            this.sts17Indicator.Name = "sts17Indicator";
            this.sts17Indicator.TabStop = false;
            // 
            // sts1Label
            // 
            resources.ApplyResources(this.sts1Label, "sts1Label");
            this.sts1Label.Name = "sts1Label";
            // 
            // sts0Label
            // 
            resources.ApplyResources(this.sts0Label, "sts0Label");
            this.sts0Label.Name = "sts0Label";
            // 
            // sts1Indicator
            // 
            this.sts1Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts1Indicator, "sts1Indicator");
            this.sts1Indicator.Name = "sts1Indicator";
            this.sts1Indicator.TabStop = false;
            // 
            // sts0Indicator
            // 
            this.sts0Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts0Indicator, "sts0Indicator");
            this.sts0Indicator.Name = "sts0Indicator";
            this.sts0Indicator.TabStop = false;
            // 
            // sts7Label
            // 
            resources.ApplyResources(this.sts7Label, "sts7Label");
            this.sts7Label.Name = "sts7Label";
            // 
            // sts6Label
            // 
            resources.ApplyResources(this.sts6Label, "sts6Label");
            this.sts6Label.Name = "sts6Label";
            // 
            // sts7Indicator
            // 
            this.sts7Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts7Indicator, "sts7Indicator");
            this.sts7Indicator.Name = "sts7Indicator";
            this.sts7Indicator.TabStop = false;
            // 
            // sts6Indicator
            // 
            this.sts6Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts6Indicator, "sts6Indicator");
            this.sts6Indicator.Name = "sts6Indicator";
            this.sts6Indicator.TabStop = false;
            // 
            // sts26Label
            // 
            resources.ApplyResources(this.sts26Label, "sts26Label");
            this.sts26Label.Name = "sts26Label";
            // 
            // sts26Indicator
            // 
            this.sts26Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.sts26Indicator, "sts26Indicator");
            this.sts26Indicator.Name = "sts26Indicator";
            this.sts26Indicator.TabStop = false;
            // 
            // PF755_Monitor_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sts26Label);
            this.Controls.Add(this.sts26Indicator);
            this.Controls.Add(this.sts7Label);
            this.Controls.Add(this.sts6Label);
            this.Controls.Add(this.sts7Indicator);
            this.Controls.Add(this.sts6Indicator);
            this.Controls.Add(this.sts1Label);
            this.Controls.Add(this.sts0Label);
            this.Controls.Add(this.sts1Indicator);
            this.Controls.Add(this.sts0Indicator);
            this.Controls.Add(this.sts17Label);
            this.Controls.Add(this.sts17Indicator);
            this.Controls.Add(this.sts16Label);
            this.Controls.Add(this.sts15Label);
            this.Controls.Add(this.sts11Label);
            this.Controls.Add(this.sts10Label);
            this.Controls.Add(this.sts16Indicator);
            this.Controls.Add(this.sts15Indicator);
            this.Controls.Add(this.sts11Indicator);
            this.Controls.Add(this.sts10Indicator);
            this.Controls.Add(this.ActiveStepLabel);
            this.Controls.Add(this.ActiveStepTextBox);
            this.Controls.Add(this.sts27Label);
            this.Controls.Add(this.sts20Label);
            this.Controls.Add(this.sts27Indicator);
            this.Controls.Add(this.sts20Indicator);
            this.Controls.Add(this.SpeedFeedbackDescUnits);
            this.Controls.Add(this.DriveStatusLabel);
            this.Controls.Add(this.sts18Label);
            this.Controls.Add(this.sts14Label);
            this.Controls.Add(this.sts3Label);
            this.Controls.Add(this.sts13Label);
            this.Controls.Add(this.sts19Label);
            this.Controls.Add(this.sts12Label);
            this.Controls.Add(this.sts09Label);
            this.Controls.Add(this.sts08Label);
            this.Controls.Add(this.sts18Indicator);
            this.Controls.Add(this.sts14Indicator);
            this.Controls.Add(this.sts3Indicator);
            this.Controls.Add(this.sts13Indicator);
            this.Controls.Add(this.sts19Indicator);
            this.Controls.Add(this.sts12Indicator);
            this.Controls.Add(this.sts09Indicator);
            this.Controls.Add(this.sts08Indicator);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.UnitsTraveledDescUnits);
            this.Controls.Add(this.TitleLabel);
            this.Name = "PF755_Monitor_Page";
            this.UnitsTraveledDescUnits.ResumeLayout(false);
            this.UnitsTraveledDescUnits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sts08Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts09Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts12Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts19Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts18Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts14Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts3Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts13Indicator)).EndInit();
            this.SpeedFeedbackDescUnits.ResumeLayout(false);
            this.SpeedFeedbackDescUnits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sts20Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts27Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts16Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts15Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts11Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts10Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts17Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts1Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts0Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts7Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts6Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sts26Indicator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label TitleLabel;
        private ParameterDescUnits UnitsTraveledDescUnits;
        private ParameterTextBox UnitsTraveledTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.PictureBox sts08Indicator;
        internal System.Windows.Forms.PictureBox sts09Indicator;
        internal System.Windows.Forms.PictureBox sts12Indicator;
        internal System.Windows.Forms.PictureBox sts19Indicator;
        internal System.Windows.Forms.PictureBox sts18Indicator;
        internal System.Windows.Forms.PictureBox sts14Indicator;
        internal System.Windows.Forms.PictureBox sts3Indicator;
        internal System.Windows.Forms.PictureBox sts13Indicator;
        protected System.Windows.Forms.Label sts08Label;
        protected System.Windows.Forms.Label sts09Label;
        protected System.Windows.Forms.Label sts12Label;
        protected System.Windows.Forms.Label sts19Label;
        protected System.Windows.Forms.Label sts13Label;
        protected System.Windows.Forms.Label sts3Label;
        protected System.Windows.Forms.Label sts14Label;
        protected System.Windows.Forms.Label sts18Label;
        private System.Windows.Forms.Label DriveStatusLabel;
        private ParameterDescUnits SpeedFeedbackDescUnits;
        private ParameterTextBox SpeedFeedbackTextBox;
        internal System.Windows.Forms.PictureBox sts20Indicator;
        internal System.Windows.Forms.PictureBox sts27Indicator;
        protected System.Windows.Forms.Label sts20Label;
        protected System.Windows.Forms.Label sts27Label;
        private System.Windows.Forms.TextBox ActiveStepTextBox;
        private System.Windows.Forms.Label ActiveStepLabel;
        protected System.Windows.Forms.Label sts16Label;
        protected System.Windows.Forms.Label sts15Label;
        protected System.Windows.Forms.Label sts11Label;
        protected System.Windows.Forms.Label sts10Label;
        internal System.Windows.Forms.PictureBox sts16Indicator;
        internal System.Windows.Forms.PictureBox sts15Indicator;
        internal System.Windows.Forms.PictureBox sts11Indicator;
        internal System.Windows.Forms.PictureBox sts10Indicator;
        protected System.Windows.Forms.Label sts17Label;
        internal System.Windows.Forms.PictureBox sts17Indicator;
        protected System.Windows.Forms.Label sts1Label;
        protected System.Windows.Forms.Label sts0Label;
        internal System.Windows.Forms.PictureBox sts1Indicator;
        internal System.Windows.Forms.PictureBox sts0Indicator;
        protected System.Windows.Forms.Label sts7Label;
        protected System.Windows.Forms.Label sts6Label;
        internal System.Windows.Forms.PictureBox sts7Indicator;
        internal System.Windows.Forms.PictureBox sts6Indicator;
        protected System.Windows.Forms.Label sts26Label;
        internal System.Windows.Forms.PictureBox sts26Indicator;

    }
}
