using RADrvWizardControls;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PF4StartupWizard
{
    public partial class PF4_DigitalIn_Page : WizardPage
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF4_DigitalIn_Page));
            this.titleLabel = new Label();
            this.startLabel = new Label();
            this.stopLabel = new Label();
            this.directionLabel = new Label();
            this.digin1Label = new Label();
            this.digin2Label = new Label();
            this.digin1ComboBox = new ParameterComboBox();
            this.digin2ComboBox = new ParameterComboBox();
            this.TerminalBlock = new PictureBox();
            this.Label12 = new Label();
            this.line1 = new PictureBox();
            this.diginnum1 = new Label();
            this.line2 = new PictureBox();
            this.diginnum2 = new Label();
            this.line3 = new PictureBox();
            this.diginnum3 = new Label();
            this.line4 = new PictureBox();
            this.diginnum4 = new Label();
            this.line5 = new PictureBox();
            this.diginnum5 = new Label();
            this.line6 = new PictureBox();
            this.diginnum6 = new Label();
            this.preset0TextBox = new ParameterTextBox();
            this.Label2 = new Label();
            this.preset0Label = new Label();
            this.preset0Label2 = new Label();
            this.preset1Label2 = new Label();
            this.preset1Label = new Label();
            this.preset1TextBox = new ParameterTextBox();
            this.preset2Label2 = new Label();
            this.preset2Label = new Label();
            this.preset2TextBox = new ParameterTextBox();
            this.preset3Label2 = new Label();
            this.preset3Label = new Label();
            this.preset3TextBox = new ParameterTextBox();
            this.DigIn1Indicator = new PictureBox();
            this.DigIn2Indicator = new PictureBox();
            this.stopComboBox = new ParameterComboBox();
            this.startComboBox = new ParameterComboBox();
            ((ISupportInitialize)this.TerminalBlock).BeginInit();
            ((ISupportInitialize)this.line1).BeginInit();
            ((ISupportInitialize)this.line2).BeginInit();
            ((ISupportInitialize)this.line3).BeginInit();
            ((ISupportInitialize)this.line4).BeginInit();
            ((ISupportInitialize)this.line5).BeginInit();
            ((ISupportInitialize)this.line6).BeginInit();
            ((ISupportInitialize)this.DigIn1Indicator).BeginInit();
            ((ISupportInitialize)this.DigIn2Indicator).BeginInit();
            base.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // startLabel
            // 
            this.startLabel.AccessibleDescription = null;
            this.startLabel.AccessibleName = null;
            resources.ApplyResources(this.startLabel, "startLabel");
            this.startLabel.Font = null;
            this.startLabel.Name = "startLabel";
            // 
            // stopLabel
            // 
            this.stopLabel.AccessibleDescription = null;
            this.stopLabel.AccessibleName = null;
            resources.ApplyResources(this.stopLabel, "stopLabel");
            this.stopLabel.Font = null;
            this.stopLabel.Name = "stopLabel";
            // 
            // directionLabel
            // 
            this.directionLabel.AccessibleDescription = null;
            this.directionLabel.AccessibleName = null;
            resources.ApplyResources(this.directionLabel, "directionLabel");
            this.directionLabel.Font = null;
            this.directionLabel.Name = "directionLabel";
            // 
            // digin1Label
            // 
            this.digin1Label.AccessibleDescription = null;
            this.digin1Label.AccessibleName = null;
            resources.ApplyResources(this.digin1Label, "digin1Label");
            this.digin1Label.Font = null;
            this.digin1Label.Name = "digin1Label";
            // 
            // digin2Label
            // 
            this.digin2Label.AccessibleDescription = null;
            this.digin2Label.AccessibleName = null;
            resources.ApplyResources(this.digin2Label, "digin2Label");
            this.digin2Label.Font = null;
            this.digin2Label.Name = "digin2Label";
            // 
            // digin1ComboBox
            // 
            this.digin1ComboBox.AccessibleDescription = null;
            this.digin1ComboBox.AccessibleName = null;
            this.digin1ComboBox.AllowReserved = false;
            resources.ApplyResources(this.digin1ComboBox, "digin1ComboBox");
            this.digin1ComboBox.BackgroundImage = null;
            this.digin1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.digin1ComboBox.Font = null;
            this.digin1ComboBox.HideReserved = true;
            this.digin1ComboBox.KeepFocusWhenInvalid = false;
            this.digin1ComboBox.Name = "digin1ComboBox";
            this.digin1ComboBox.ParameterNumber = 51;
            this.digin1ComboBox.PortNumber = 0;
            this.digin1ComboBox.SelectedEnum = -1;
            // 
            // digin2ComboBox
            // 
            this.digin2ComboBox.AccessibleDescription = null;
            this.digin2ComboBox.AccessibleName = null;
            this.digin2ComboBox.AllowReserved = false;
            resources.ApplyResources(this.digin2ComboBox, "digin2ComboBox");
            this.digin2ComboBox.BackgroundImage = null;
            this.digin2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.digin2ComboBox.Font = null;
            this.digin2ComboBox.HideReserved = true;
            this.digin2ComboBox.KeepFocusWhenInvalid = false;
            this.digin2ComboBox.Name = "digin2ComboBox";
            this.digin2ComboBox.ParameterNumber = 52;
            this.digin2ComboBox.PortNumber = 0;
            this.digin2ComboBox.SelectedEnum = -1;
            // 
            // TerminalBlock
            // 
            this.TerminalBlock.AccessibleDescription = null;
            this.TerminalBlock.AccessibleName = null;
            resources.ApplyResources(this.TerminalBlock, "TerminalBlock");
            this.TerminalBlock.BackgroundImage = null;
            this.TerminalBlock.Font = null;
            this.TerminalBlock.ImageLocation = null;
            this.TerminalBlock.Name = "TerminalBlock";
            this.TerminalBlock.TabStop = false;
            // 
            // Label12
            // 
            this.Label12.AccessibleDescription = null;
            this.Label12.AccessibleName = null;
            resources.ApplyResources(this.Label12, "Label12");
            this.Label12.Font = null;
            this.Label12.Name = "Label12";
            // 
            // line1
            // 
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackgroundImage = null;
            this.line1.BorderStyle = BorderStyle.FixedSingle;
            this.line1.Font = null;
            this.line1.ImageLocation = null;
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            // 
            // diginnum1
            // 
            this.diginnum1.AccessibleDescription = null;
            this.diginnum1.AccessibleName = null;
            resources.ApplyResources(this.diginnum1, "diginnum1");
            this.diginnum1.Name = "diginnum1";
            // 
            // line2
            // 
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            resources.ApplyResources(this.line2, "line2");
            this.line2.BackgroundImage = null;
            this.line2.BorderStyle = BorderStyle.FixedSingle;
            this.line2.Font = null;
            this.line2.ImageLocation = null;
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            // 
            // diginnum2
            // 
            this.diginnum2.AccessibleDescription = null;
            this.diginnum2.AccessibleName = null;
            resources.ApplyResources(this.diginnum2, "diginnum2");
            this.diginnum2.Name = "diginnum2";
            // 
            // line3
            // 
            this.line3.AccessibleDescription = null;
            this.line3.AccessibleName = null;
            resources.ApplyResources(this.line3, "line3");
            this.line3.BackgroundImage = null;
            this.line3.BorderStyle = BorderStyle.FixedSingle;
            this.line3.Font = null;
            this.line3.ImageLocation = null;
            this.line3.Name = "line3";
            this.line3.TabStop = false;
            // 
            // diginnum3
            // 
            this.diginnum3.AccessibleDescription = null;
            this.diginnum3.AccessibleName = null;
            resources.ApplyResources(this.diginnum3, "diginnum3");
            this.diginnum3.Name = "diginnum3";
            // 
            // line4
            // 
            this.line4.AccessibleDescription = null;
            this.line4.AccessibleName = null;
            resources.ApplyResources(this.line4, "line4");
            this.line4.BackgroundImage = null;
            this.line4.BorderStyle = BorderStyle.FixedSingle;
            this.line4.Font = null;
            this.line4.ImageLocation = null;
            this.line4.Name = "line4";
            this.line4.TabStop = false;
            // 
            // diginnum4
            // 
            this.diginnum4.AccessibleDescription = null;
            this.diginnum4.AccessibleName = null;
            resources.ApplyResources(this.diginnum4, "diginnum4");
            this.diginnum4.Name = "diginnum4";
            // 
            // line5
            // 
            this.line5.AccessibleDescription = null;
            this.line5.AccessibleName = null;
            resources.ApplyResources(this.line5, "line5");
            this.line5.BackgroundImage = null;
            this.line5.BorderStyle = BorderStyle.FixedSingle;
            this.line5.Font = null;
            this.line5.ImageLocation = null;
            this.line5.Name = "line5";
            this.line5.TabStop = false;
            // 
            // diginnum5
            // 
            this.diginnum5.AccessibleDescription = null;
            this.diginnum5.AccessibleName = null;
            resources.ApplyResources(this.diginnum5, "diginnum5");
            this.diginnum5.Name = "diginnum5";
            // 
            // line6
            // 
            this.line6.AccessibleDescription = null;
            this.line6.AccessibleName = null;
            resources.ApplyResources(this.line6, "line6");
            this.line6.BackgroundImage = null;
            this.line6.BorderStyle = BorderStyle.FixedSingle;
            this.line6.Font = null;
            this.line6.ImageLocation = null;
            this.line6.Name = "line6";
            this.line6.TabStop = false;
            // 
            // diginnum6
            // 
            this.diginnum6.AccessibleDescription = null;
            this.diginnum6.AccessibleName = null;
            resources.ApplyResources(this.diginnum6, "diginnum6");
            this.diginnum6.Name = "diginnum6";
            // 
            // preset0TextBox
            // 
            this.preset0TextBox.AccessibleDescription = null;
            this.preset0TextBox.AccessibleName = null;
            resources.ApplyResources(this.preset0TextBox, "preset0TextBox");
            this.preset0TextBox.BackgroundImage = null;
            this.preset0TextBox.Font = null;
            this.preset0TextBox.KeepFocusWhenInvalid = false;
            this.preset0TextBox.Name = "preset0TextBox";
            this.preset0TextBox.OverrideParameterBounds = false;
            this.preset0TextBox.ParameterNumber = 70;
            this.preset0TextBox.PortNumber = 0;
            this.preset0TextBox.UserEngMaxValue = "0";
            this.preset0TextBox.UserEngMinValue = "0";
            this.preset0TextBox.UserInternalMaxValue = 0;
            this.preset0TextBox.UserInternalMinValue = 0;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // preset0Label
            // 
            this.preset0Label.AccessibleDescription = null;
            this.preset0Label.AccessibleName = null;
            resources.ApplyResources(this.preset0Label, "preset0Label");
            this.preset0Label.Font = null;
            this.preset0Label.Name = "preset0Label";
            // 
            // preset0Label2
            // 
            this.preset0Label2.AccessibleDescription = null;
            this.preset0Label2.AccessibleName = null;
            resources.ApplyResources(this.preset0Label2, "preset0Label2");
            this.preset0Label2.Font = null;
            this.preset0Label2.Name = "preset0Label2";
            // 
            // preset1Label2
            // 
            this.preset1Label2.AccessibleDescription = null;
            this.preset1Label2.AccessibleName = null;
            resources.ApplyResources(this.preset1Label2, "preset1Label2");
            this.preset1Label2.Font = null;
            this.preset1Label2.Name = "preset1Label2";
            // 
            // preset1Label
            // 
            this.preset1Label.AccessibleDescription = null;
            this.preset1Label.AccessibleName = null;
            resources.ApplyResources(this.preset1Label, "preset1Label");
            this.preset1Label.Font = null;
            this.preset1Label.Name = "preset1Label";
            // 
            // preset1TextBox
            // 
            this.preset1TextBox.AccessibleDescription = null;
            this.preset1TextBox.AccessibleName = null;
            resources.ApplyResources(this.preset1TextBox, "preset1TextBox");
            this.preset1TextBox.BackgroundImage = null;
            this.preset1TextBox.Font = null;
            this.preset1TextBox.KeepFocusWhenInvalid = false;
            this.preset1TextBox.Name = "preset1TextBox";
            this.preset1TextBox.OverrideParameterBounds = false;
            this.preset1TextBox.ParameterNumber = 71;
            this.preset1TextBox.PortNumber = 0;
            this.preset1TextBox.UserEngMaxValue = "0";
            this.preset1TextBox.UserEngMinValue = "0";
            this.preset1TextBox.UserInternalMaxValue = 0;
            this.preset1TextBox.UserInternalMinValue = 0;
            // 
            // preset2Label2
            // 
            this.preset2Label2.AccessibleDescription = null;
            this.preset2Label2.AccessibleName = null;
            resources.ApplyResources(this.preset2Label2, "preset2Label2");
            this.preset2Label2.Font = null;
            this.preset2Label2.Name = "preset2Label2";
            // 
            // preset2Label
            // 
            this.preset2Label.AccessibleDescription = null;
            this.preset2Label.AccessibleName = null;
            resources.ApplyResources(this.preset2Label, "preset2Label");
            this.preset2Label.Font = null;
            this.preset2Label.Name = "preset2Label";
            // 
            // preset2TextBox
            // 
            this.preset2TextBox.AccessibleDescription = null;
            this.preset2TextBox.AccessibleName = null;
            resources.ApplyResources(this.preset2TextBox, "preset2TextBox");
            this.preset2TextBox.BackgroundImage = null;
            this.preset2TextBox.Font = null;
            this.preset2TextBox.KeepFocusWhenInvalid = false;
            this.preset2TextBox.Name = "preset2TextBox";
            this.preset2TextBox.OverrideParameterBounds = false;
            this.preset2TextBox.ParameterNumber = 72;
            this.preset2TextBox.PortNumber = 0;
            this.preset2TextBox.UserEngMaxValue = "0";
            this.preset2TextBox.UserEngMinValue = "0";
            this.preset2TextBox.UserInternalMaxValue = 0;
            this.preset2TextBox.UserInternalMinValue = 0;
            // 
            // preset3Label2
            // 
            this.preset3Label2.AccessibleDescription = null;
            this.preset3Label2.AccessibleName = null;
            resources.ApplyResources(this.preset3Label2, "preset3Label2");
            this.preset3Label2.Font = null;
            this.preset3Label2.Name = "preset3Label2";
            // 
            // preset3Label
            // 
            this.preset3Label.AccessibleDescription = null;
            this.preset3Label.AccessibleName = null;
            resources.ApplyResources(this.preset3Label, "preset3Label");
            this.preset3Label.Font = null;
            this.preset3Label.Name = "preset3Label";
            // 
            // preset3TextBox
            // 
            this.preset3TextBox.AccessibleDescription = null;
            this.preset3TextBox.AccessibleName = null;
            resources.ApplyResources(this.preset3TextBox, "preset3TextBox");
            this.preset3TextBox.BackgroundImage = null;
            this.preset3TextBox.Font = null;
            this.preset3TextBox.KeepFocusWhenInvalid = false;
            this.preset3TextBox.Name = "preset3TextBox";
            this.preset3TextBox.OverrideParameterBounds = false;
            this.preset3TextBox.ParameterNumber = 73;
            this.preset3TextBox.PortNumber = 0;
            this.preset3TextBox.UserEngMaxValue = "0";
            this.preset3TextBox.UserEngMinValue = "0";
            this.preset3TextBox.UserInternalMaxValue = 0;
            this.preset3TextBox.UserInternalMinValue = 0;
            // 
            // DigIn1Indicator
            // 
            this.DigIn1Indicator.AccessibleDescription = null;
            this.DigIn1Indicator.AccessibleName = null;
            resources.ApplyResources(this.DigIn1Indicator, "DigIn1Indicator");
            this.DigIn1Indicator.BackColor = Color.Silver;
            this.DigIn1Indicator.BackgroundImage = null;
            this.DigIn1Indicator.Font = null;
            this.DigIn1Indicator.ImageLocation = null;
            this.DigIn1Indicator.Name = "DigIn1Indicator";
            this.DigIn1Indicator.TabStop = false;
            // 
            // DigIn2Indicator
            // 
            this.DigIn2Indicator.AccessibleDescription = null;
            this.DigIn2Indicator.AccessibleName = null;
            resources.ApplyResources(this.DigIn2Indicator, "DigIn2Indicator");
            this.DigIn2Indicator.BackColor = Color.Silver;
            this.DigIn2Indicator.BackgroundImage = null;
            this.DigIn2Indicator.Font = null;
            this.DigIn2Indicator.ImageLocation = null;
            this.DigIn2Indicator.Name = "DigIn2Indicator";
            this.DigIn2Indicator.TabStop = false;
            // 
            // stopComboBox
            // 
            this.stopComboBox.AccessibleDescription = null;
            this.stopComboBox.AccessibleName = null;
            this.stopComboBox.AllowReserved = false;
            resources.ApplyResources(this.stopComboBox, "stopComboBox");
            this.stopComboBox.BackgroundImage = null;
            this.stopComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.stopComboBox.Font = null;
            this.stopComboBox.HideReserved = true;
            this.stopComboBox.KeepFocusWhenInvalid = false;
            this.stopComboBox.Name = "stopComboBox";
            this.stopComboBox.ParameterNumber = 37;
            this.stopComboBox.PortNumber = 0;
            this.stopComboBox.SelectedEnum = -1;
            // 
            // startComboBox
            // 
            this.startComboBox.AccessibleDescription = null;
            this.startComboBox.AccessibleName = null;
            this.startComboBox.AllowReserved = false;
            resources.ApplyResources(this.startComboBox, "startComboBox");
            this.startComboBox.BackgroundImage = null;
            this.startComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.startComboBox.Font = null;
            this.startComboBox.HideReserved = true;
            this.startComboBox.KeepFocusWhenInvalid = false;
            this.startComboBox.Name = "startComboBox";
            this.startComboBox.ParameterNumber = 36;
            this.startComboBox.PortNumber = 0;
            this.startComboBox.SelectedEnum = -1;
            // 
            // this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.digin2ComboBox);
            this.Controls.Add(this.digin1ComboBox);
            this.Controls.Add(this.startComboBox);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.stopComboBox);
            this.Controls.Add(this.stopLabel);
            this.Controls.Add(this.DigIn2Indicator);
            this.Controls.Add(this.DigIn1Indicator);
            this.Controls.Add(this.preset3Label2);
            this.Controls.Add(this.preset3Label);
            this.Controls.Add(this.preset3TextBox);
            this.Controls.Add(this.preset2Label2);
            this.Controls.Add(this.preset2Label);
            this.Controls.Add(this.preset2TextBox);
            this.Controls.Add(this.preset1Label2);
            this.Controls.Add(this.preset1Label);
            this.Controls.Add(this.preset1TextBox);
            this.Controls.Add(this.preset0Label2);
            this.Controls.Add(this.preset0Label);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.preset0TextBox);
            this.Controls.Add(this.line6);
            this.Controls.Add(this.line5);
            this.Controls.Add(this.line4);
            this.Controls.Add(this.line3);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.Label12);
            this.Controls.Add(this.digin2Label);
            this.Controls.Add(this.digin1Label);
            this.Controls.Add(this.directionLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.diginnum6);
            this.Controls.Add(this.diginnum5);
            this.Controls.Add(this.diginnum4);
            this.Controls.Add(this.diginnum3);
            this.Controls.Add(this.diginnum2);
            this.Controls.Add(this.diginnum1);
            this.Controls.Add(this.TerminalBlock);
            this.Font = null;
            base.Name = "PF4_DigitalIn_Page";
            ((ISupportInitialize)this.TerminalBlock).EndInit();
            ((ISupportInitialize)this.line1).EndInit();
            ((ISupportInitialize)this.line2).EndInit();
            ((ISupportInitialize)this.line3).EndInit();
            ((ISupportInitialize)this.line4).EndInit();
            ((ISupportInitialize)this.line5).EndInit();
            ((ISupportInitialize)this.line6).EndInit();
            ((ISupportInitialize)this.DigIn1Indicator).EndInit();
            ((ISupportInitialize)this.DigIn2Indicator).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private System.ComponentModel.IContainer components;

        protected virtual Label startLabel { get; set; }

        protected virtual Label stopLabel { get; set; }

        protected virtual Label directionLabel { get; set; }

        protected virtual Label digin1Label { get; set; }

        protected virtual Label digin2Label { get; set; }

        protected virtual ParameterComboBox digin1ComboBox { get; set; }

        protected virtual ParameterComboBox digin2ComboBox { get; set; }

        protected virtual Label titleLabel { get; set; }

        protected virtual Label Label12 { get; set; }

        protected virtual PictureBox line1 { get; set; }

        protected virtual PictureBox line2 { get; set; }

        protected virtual PictureBox line3 { get; set; }

        protected virtual PictureBox line4 { get; set; }

        protected virtual PictureBox line5 { get; set; }

        protected virtual PictureBox line6 { get; set; }

        protected virtual PictureBox TerminalBlock { get; set; }

        internal virtual Label Label2 { get; set; }

        internal virtual ParameterTextBox preset0TextBox { get; set; }

        internal virtual Label preset0Label { get; set; }

        internal virtual Label preset0Label2 { get; set; }

        internal virtual Label preset1Label2 { get; set; }

        internal virtual Label preset1Label { get; set; }

        internal virtual ParameterTextBox preset1TextBox { get; set; }

        internal virtual Label preset2Label2 { get; set; }

        internal virtual Label preset2Label { get; set; }

        internal virtual ParameterTextBox preset2TextBox { get; set; }

        internal virtual Label preset3Label2 { get; set; }

        internal virtual Label preset3Label { get; set; }

        internal virtual ParameterTextBox preset3TextBox { get; set; }

        protected virtual Label diginnum1 { get; set; }

        protected virtual Label diginnum2 { get; set; }

        protected virtual Label diginnum3 { get; set; }

        protected virtual Label diginnum4 { get; set; }

        protected virtual Label diginnum5 { get; set; }

        protected virtual Label diginnum6 { get; set; }

        internal virtual PictureBox DigIn1Indicator { get; set; }

        protected virtual ParameterComboBox stopComboBox { get; set; }

        protected virtual ParameterComboBox startComboBox { get; set; }

        internal virtual PictureBox DigIn2Indicator { get; set; }

        protected bool settingValues;

        protected bool IndicatorUpdate;

        protected Thread IndicatorThread;
    }
}
