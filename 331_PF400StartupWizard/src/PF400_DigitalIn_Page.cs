/*
 * Binds the drive's digital-input, start/stop and preset settings to parameter-aware controls on a
 * wizard page, and shows the live state of four inputs as coloured indicators. The controls get
 * their port from the parent wizard. OnLoad sets tooltips from the cached parameter list. While
 * the page is shown, a background thread polls parameter 302 every 500 ms and turns each indicator
 * silver or lime green. Colour changes are marshalled to the UI thread. The shared flag
 * IndicatorUpdate is how the UI thread tells the poller to stop, and OnPageUnshow calls
 * CloseThread to end it.
 */
using Microsoft.VisualBasic;
using RADrvWizardControls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PF400StartupWizard
{
    public class PF400_DigitalIn_Page : WizardPage
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it has been assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected bool settingValues;
        /// <summary>
        /// Loop condition for IndicatorUpdater, written by both threads: set true by OnPageShow,
        /// cleared by CloseThread or by the poller itself after a failed read.
        /// </summary>
        protected bool IndicatorUpdate;
        /// <summary>
        /// The polling thread; null means none exists, which OnPageShow checks so a second show
        /// does not start a second poller.
        /// </summary>
        protected System.Threading.Thread IndicatorThread;

        /// <summary>
        /// Builds the controls without a parent, so every parameter control keeps the PortNumber 0
        /// set in InitializeComponent.
        /// </summary>
        public PF400_DigitalIn_Page()
        {
            settingValues = false;
            IndicatorUpdate = false;
            IndicatorThread = null;
            InitializeComponent();
        }

        /// <summary>
        /// The parent must be a PF400StartupWizard, or the cast throws InvalidCastException. Its
        /// port replaces the 0 assigned to each parameter control, which is why this runs after
        /// InitializeComponent has created them.
        /// </summary>
        public PF400_DigitalIn_Page(TreeWizardForm parent)
        {
            settingValues = false;
            IndicatorUpdate = false;
            IndicatorThread = null;
            InitializeComponent();
            portNumber = ((PF400StartupWizard) parent).m_Port;
            digin1ComboBox.PortNumber = portNumber;
            digin2ComboBox.PortNumber = portNumber;
            preset0TextBox.PortNumber = portNumber;
            preset1TextBox.PortNumber = portNumber;
            preset2TextBox.PortNumber = portNumber;
            preset3TextBox.PortNumber = portNumber;
            stopComboBox.PortNumber = portNumber;
            startComboBox.PortNumber = portNumber;
            digin3ComboBox.PortNumber = portNumber;
            digin4ComboBox.PortNumber = portNumber;
        }

        /// <summary>
        /// Frees the designer container only on an explicit dispose and when it is non-null, then
        /// lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && components is object))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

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

        internal virtual PictureBox DigIn3Indicator { get; set; }

        protected virtual PictureBox line7 { get; set; }

        protected virtual ParameterComboBox digin3ComboBox { get; set; }

        protected virtual Label digin3Label { get; set; }

        protected virtual Label diginnum7 { get; set; }

        internal virtual PictureBox DigIn4Indicator { get; set; }

        protected virtual PictureBox line8 { get; set; }

        protected virtual ParameterComboBox digin4ComboBox { get; set; }

        protected virtual Label digin4Label { get; set; }

        protected virtual Label diginnum8 { get; set; }

        protected virtual PictureBox line9 { get; set; }

        protected virtual Label Label6 { get; set; }

        protected virtual Label diginnum9 { get; set; }

        protected virtual PictureBox line10 { get; set; }

        protected virtual Label Label1 { get; set; }

        protected virtual Label diginnum10 { get; set; }

        internal virtual PictureBox DigIn2Indicator { get; set; }

        /// <summary>
        /// Creates every control and applies localized layout from resources. It binds each control
        /// to a drive parameter: digin1 to digin4 combos to 51–54, start to 36, stop to 37, preset0
        /// to preset3 text boxes to 143–146. Indicators start silver.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_DigitalIn_Page));
            titleLabel = new Label();
            startLabel = new Label();
            stopLabel = new Label();
            directionLabel = new Label();
            digin1Label = new Label();
            digin2Label = new Label();
            digin1ComboBox = new ParameterComboBox();
            digin2ComboBox = new ParameterComboBox();
            TerminalBlock = new PictureBox();
            Label12 = new Label();
            line1 = new PictureBox();
            diginnum1 = new Label();
            line2 = new PictureBox();
            diginnum2 = new Label();
            line3 = new PictureBox();
            diginnum3 = new Label();
            line4 = new PictureBox();
            diginnum4 = new Label();
            line5 = new PictureBox();
            diginnum5 = new Label();
            line6 = new PictureBox();
            diginnum6 = new Label();
            preset0TextBox = new ParameterTextBox();
            Label2 = new Label();
            preset0Label = new Label();
            preset0Label2 = new Label();
            preset1Label2 = new Label();
            preset1Label = new Label();
            preset1TextBox = new ParameterTextBox();
            preset2Label2 = new Label();
            preset2Label = new Label();
            preset2TextBox = new ParameterTextBox();
            preset3Label2 = new Label();
            preset3Label = new Label();
            preset3TextBox = new ParameterTextBox();
            DigIn1Indicator = new PictureBox();
            DigIn2Indicator = new PictureBox();
            stopComboBox = new ParameterComboBox();
            startComboBox = new ParameterComboBox();
            DigIn3Indicator = new PictureBox();
            line7 = new PictureBox();
            digin3ComboBox = new ParameterComboBox();
            digin3Label = new Label();
            diginnum7 = new Label();
            DigIn4Indicator = new PictureBox();
            line8 = new PictureBox();
            digin4ComboBox = new ParameterComboBox();
            digin4Label = new Label();
            diginnum8 = new Label();
            line9 = new PictureBox();
            Label6 = new Label();
            diginnum9 = new Label();
            line10 = new PictureBox();
            Label1 = new Label();
            diginnum10 = new Label();
            ((System.ComponentModel.ISupportInitialize)TerminalBlock).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn1Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn2Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn3Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn4Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line10).BeginInit();
            SuspendLayout();
            // 
            // titleLabel
            // 
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // startLabel
            // 
            startLabel.AccessibleDescription = null;
            startLabel.AccessibleName = null;
            resources.ApplyResources(startLabel, "startLabel");
            startLabel.Font = null;
            startLabel.Name = "startLabel";
            // 
            // stopLabel
            // 
            stopLabel.AccessibleDescription = null;
            stopLabel.AccessibleName = null;
            resources.ApplyResources(stopLabel, "stopLabel");
            stopLabel.Font = null;
            stopLabel.Name = "stopLabel";
            // 
            // directionLabel
            // 
            directionLabel.AccessibleDescription = null;
            directionLabel.AccessibleName = null;
            resources.ApplyResources(directionLabel, "directionLabel");
            directionLabel.Font = null;
            directionLabel.Name = "directionLabel";
            // 
            // digin1Label
            // 
            digin1Label.AccessibleDescription = null;
            digin1Label.AccessibleName = null;
            resources.ApplyResources(digin1Label, "digin1Label");
            digin1Label.Font = null;
            digin1Label.Name = "digin1Label";
            // 
            // digin2Label
            // 
            digin2Label.AccessibleDescription = null;
            digin2Label.AccessibleName = null;
            resources.ApplyResources(digin2Label, "digin2Label");
            digin2Label.Font = null;
            digin2Label.Name = "digin2Label";
            // 
            // digin1ComboBox
            // 
            digin1ComboBox.AccessibleDescription = null;
            digin1ComboBox.AccessibleName = null;
            digin1ComboBox.AllowReserved = false;
            resources.ApplyResources(digin1ComboBox, "digin1ComboBox");
            digin1ComboBox.BackgroundImage = null;
            digin1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            digin1ComboBox.Font = null;
            digin1ComboBox.HideReserved = true;
            digin1ComboBox.KeepFocusWhenInvalid = false;
            digin1ComboBox.Name = "digin1ComboBox";
            digin1ComboBox.ParameterNumber = 51;
            digin1ComboBox.PortNumber = 0;
            digin1ComboBox.SelectedEnum = -1;
            // 
            // digin2ComboBox
            // 
            digin2ComboBox.AccessibleDescription = null;
            digin2ComboBox.AccessibleName = null;
            digin2ComboBox.AllowReserved = false;
            resources.ApplyResources(digin2ComboBox, "digin2ComboBox");
            digin2ComboBox.BackgroundImage = null;
            digin2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            digin2ComboBox.Font = null;
            digin2ComboBox.HideReserved = true;
            digin2ComboBox.KeepFocusWhenInvalid = false;
            digin2ComboBox.Name = "digin2ComboBox";
            digin2ComboBox.ParameterNumber = 52;
            digin2ComboBox.PortNumber = 0;
            digin2ComboBox.SelectedEnum = -1;
            // 
            // TerminalBlock
            // 
            TerminalBlock.AccessibleDescription = null;
            TerminalBlock.AccessibleName = null;
            resources.ApplyResources(TerminalBlock, "TerminalBlock");
            TerminalBlock.BackgroundImage = null;
            TerminalBlock.Font = null;
            TerminalBlock.ImageLocation = null;
            TerminalBlock.Name = "TerminalBlock";
            TerminalBlock.TabStop = false;
            // 
            // Label12
            // 
            Label12.AccessibleDescription = null;
            Label12.AccessibleName = null;
            resources.ApplyResources(Label12, "Label12");
            Label12.Font = null;
            Label12.Name = "Label12";
            // 
            // line1
            // 
            line1.AccessibleDescription = null;
            line1.AccessibleName = null;
            resources.ApplyResources(line1, "line1");
            line1.BackgroundImage = null;
            line1.BorderStyle = BorderStyle.FixedSingle;
            line1.Font = null;
            line1.ImageLocation = null;
            line1.Name = "line1";
            line1.TabStop = false;
            // 
            // diginnum1
            // 
            diginnum1.AccessibleDescription = null;
            diginnum1.AccessibleName = null;
            resources.ApplyResources(diginnum1, "diginnum1");
            diginnum1.Name = "diginnum1";
            // 
            // line2
            // 
            line2.AccessibleDescription = null;
            line2.AccessibleName = null;
            resources.ApplyResources(line2, "line2");
            line2.BackgroundImage = null;
            line2.BorderStyle = BorderStyle.FixedSingle;
            line2.Font = null;
            line2.ImageLocation = null;
            line2.Name = "line2";
            line2.TabStop = false;
            // 
            // diginnum2
            // 
            diginnum2.AccessibleDescription = null;
            diginnum2.AccessibleName = null;
            resources.ApplyResources(diginnum2, "diginnum2");
            diginnum2.Name = "diginnum2";
            // 
            // line3
            // 
            line3.AccessibleDescription = null;
            line3.AccessibleName = null;
            resources.ApplyResources(line3, "line3");
            line3.BackgroundImage = null;
            line3.BorderStyle = BorderStyle.FixedSingle;
            line3.Font = null;
            line3.ImageLocation = null;
            line3.Name = "line3";
            line3.TabStop = false;
            // 
            // diginnum3
            // 
            diginnum3.AccessibleDescription = null;
            diginnum3.AccessibleName = null;
            resources.ApplyResources(diginnum3, "diginnum3");
            diginnum3.Name = "diginnum3";
            // 
            // line4
            // 
            line4.AccessibleDescription = null;
            line4.AccessibleName = null;
            resources.ApplyResources(line4, "line4");
            line4.BackgroundImage = null;
            line4.BorderStyle = BorderStyle.FixedSingle;
            line4.Font = null;
            line4.ImageLocation = null;
            line4.Name = "line4";
            line4.TabStop = false;
            // 
            // diginnum4
            // 
            diginnum4.AccessibleDescription = null;
            diginnum4.AccessibleName = null;
            resources.ApplyResources(diginnum4, "diginnum4");
            diginnum4.Name = "diginnum4";
            // 
            // line5
            // 
            line5.AccessibleDescription = null;
            line5.AccessibleName = null;
            resources.ApplyResources(line5, "line5");
            line5.BackgroundImage = null;
            line5.BorderStyle = BorderStyle.FixedSingle;
            line5.Font = null;
            line5.ImageLocation = null;
            line5.Name = "line5";
            line5.TabStop = false;
            // 
            // diginnum5
            // 
            diginnum5.AccessibleDescription = null;
            diginnum5.AccessibleName = null;
            resources.ApplyResources(diginnum5, "diginnum5");
            diginnum5.Name = "diginnum5";
            // 
            // line6
            // 
            line6.AccessibleDescription = null;
            line6.AccessibleName = null;
            resources.ApplyResources(line6, "line6");
            line6.BackgroundImage = null;
            line6.BorderStyle = BorderStyle.FixedSingle;
            line6.Font = null;
            line6.ImageLocation = null;
            line6.Name = "line6";
            line6.TabStop = false;
            // 
            // diginnum6
            // 
            diginnum6.AccessibleDescription = null;
            diginnum6.AccessibleName = null;
            resources.ApplyResources(diginnum6, "diginnum6");
            diginnum6.Name = "diginnum6";
            // 
            // preset0TextBox
            // 
            preset0TextBox.AccessibleDescription = null;
            preset0TextBox.AccessibleName = null;
            resources.ApplyResources(preset0TextBox, "preset0TextBox");
            preset0TextBox.BackgroundImage = null;
            preset0TextBox.Font = null;
            preset0TextBox.KeepFocusWhenInvalid = false;
            preset0TextBox.Name = "preset0TextBox";
            preset0TextBox.OverrideParameterBounds = false;
            preset0TextBox.ParameterNumber = 143;
            preset0TextBox.PortNumber = 0;
            preset0TextBox.UserEngMaxValue = "0";
            preset0TextBox.UserEngMinValue = "0";
            preset0TextBox.UserInternalMaxValue = 0;
            preset0TextBox.UserInternalMinValue = 0;
            // 
            // Label2
            // 
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Font = null;
            Label2.Name = "Label2";
            // 
            // preset0Label
            // 
            preset0Label.AccessibleDescription = null;
            preset0Label.AccessibleName = null;
            resources.ApplyResources(preset0Label, "preset0Label");
            preset0Label.Font = null;
            preset0Label.Name = "preset0Label";
            // 
            // preset0Label2
            // 
            preset0Label2.AccessibleDescription = null;
            preset0Label2.AccessibleName = null;
            resources.ApplyResources(preset0Label2, "preset0Label2");
            preset0Label2.Font = null;
            preset0Label2.Name = "preset0Label2";
            // 
            // preset1Label2
            // 
            preset1Label2.AccessibleDescription = null;
            preset1Label2.AccessibleName = null;
            resources.ApplyResources(preset1Label2, "preset1Label2");
            preset1Label2.Font = null;
            preset1Label2.Name = "preset1Label2";
            // 
            // preset1Label
            // 
            preset1Label.AccessibleDescription = null;
            preset1Label.AccessibleName = null;
            resources.ApplyResources(preset1Label, "preset1Label");
            preset1Label.Font = null;
            preset1Label.Name = "preset1Label";
            // 
            // preset1TextBox
            // 
            preset1TextBox.AccessibleDescription = null;
            preset1TextBox.AccessibleName = null;
            resources.ApplyResources(preset1TextBox, "preset1TextBox");
            preset1TextBox.BackgroundImage = null;
            preset1TextBox.Font = null;
            preset1TextBox.KeepFocusWhenInvalid = false;
            preset1TextBox.Name = "preset1TextBox";
            preset1TextBox.OverrideParameterBounds = false;
            preset1TextBox.ParameterNumber = 144;
            preset1TextBox.PortNumber = 0;
            preset1TextBox.UserEngMaxValue = "0";
            preset1TextBox.UserEngMinValue = "0";
            preset1TextBox.UserInternalMaxValue = 0;
            preset1TextBox.UserInternalMinValue = 0;
            // 
            // preset2Label2
            // 
            preset2Label2.AccessibleDescription = null;
            preset2Label2.AccessibleName = null;
            resources.ApplyResources(preset2Label2, "preset2Label2");
            preset2Label2.Font = null;
            preset2Label2.Name = "preset2Label2";
            // 
            // preset2Label
            // 
            preset2Label.AccessibleDescription = null;
            preset2Label.AccessibleName = null;
            resources.ApplyResources(preset2Label, "preset2Label");
            preset2Label.Font = null;
            preset2Label.Name = "preset2Label";
            // 
            // preset2TextBox
            // 
            preset2TextBox.AccessibleDescription = null;
            preset2TextBox.AccessibleName = null;
            resources.ApplyResources(preset2TextBox, "preset2TextBox");
            preset2TextBox.BackgroundImage = null;
            preset2TextBox.Font = null;
            preset2TextBox.KeepFocusWhenInvalid = false;
            preset2TextBox.Name = "preset2TextBox";
            preset2TextBox.OverrideParameterBounds = false;
            preset2TextBox.ParameterNumber = 145;
            preset2TextBox.PortNumber = 0;
            preset2TextBox.UserEngMaxValue = "0";
            preset2TextBox.UserEngMinValue = "0";
            preset2TextBox.UserInternalMaxValue = 0;
            preset2TextBox.UserInternalMinValue = 0;
            // 
            // preset3Label2
            // 
            preset3Label2.AccessibleDescription = null;
            preset3Label2.AccessibleName = null;
            resources.ApplyResources(preset3Label2, "preset3Label2");
            preset3Label2.Font = null;
            preset3Label2.Name = "preset3Label2";
            // 
            // preset3Label
            // 
            preset3Label.AccessibleDescription = null;
            preset3Label.AccessibleName = null;
            resources.ApplyResources(preset3Label, "preset3Label");
            preset3Label.Font = null;
            preset3Label.Name = "preset3Label";
            // 
            // preset3TextBox
            // 
            preset3TextBox.AccessibleDescription = null;
            preset3TextBox.AccessibleName = null;
            resources.ApplyResources(preset3TextBox, "preset3TextBox");
            preset3TextBox.BackgroundImage = null;
            preset3TextBox.Font = null;
            preset3TextBox.KeepFocusWhenInvalid = false;
            preset3TextBox.Name = "preset3TextBox";
            preset3TextBox.OverrideParameterBounds = false;
            preset3TextBox.ParameterNumber = 146;
            preset3TextBox.PortNumber = 0;
            preset3TextBox.UserEngMaxValue = "0";
            preset3TextBox.UserEngMinValue = "0";
            preset3TextBox.UserInternalMaxValue = 0;
            preset3TextBox.UserInternalMinValue = 0;
            // 
            // DigIn1Indicator
            // 
            DigIn1Indicator.AccessibleDescription = null;
            DigIn1Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn1Indicator, "DigIn1Indicator");
            DigIn1Indicator.BackColor = Color.Silver;
            DigIn1Indicator.BackgroundImage = null;
            DigIn1Indicator.Font = null;
            DigIn1Indicator.ImageLocation = null;
            DigIn1Indicator.Name = "DigIn1Indicator";
            DigIn1Indicator.TabStop = false;
            // 
            // DigIn2Indicator
            // 
            DigIn2Indicator.AccessibleDescription = null;
            DigIn2Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn2Indicator, "DigIn2Indicator");
            DigIn2Indicator.BackColor = Color.Silver;
            DigIn2Indicator.BackgroundImage = null;
            DigIn2Indicator.Font = null;
            DigIn2Indicator.ImageLocation = null;
            DigIn2Indicator.Name = "DigIn2Indicator";
            DigIn2Indicator.TabStop = false;
            // 
            // stopComboBox
            // 
            stopComboBox.AccessibleDescription = null;
            stopComboBox.AccessibleName = null;
            stopComboBox.AllowReserved = false;
            resources.ApplyResources(stopComboBox, "stopComboBox");
            stopComboBox.BackgroundImage = null;
            stopComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            stopComboBox.Font = null;
            stopComboBox.HideReserved = true;
            stopComboBox.KeepFocusWhenInvalid = false;
            stopComboBox.Name = "stopComboBox";
            stopComboBox.ParameterNumber = 37;
            stopComboBox.PortNumber = 0;
            stopComboBox.SelectedEnum = -1;
            // 
            // startComboBox
            // 
            startComboBox.AccessibleDescription = null;
            startComboBox.AccessibleName = null;
            startComboBox.AllowReserved = false;
            resources.ApplyResources(startComboBox, "startComboBox");
            startComboBox.BackgroundImage = null;
            startComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            startComboBox.Font = null;
            startComboBox.HideReserved = true;
            startComboBox.KeepFocusWhenInvalid = false;
            startComboBox.Name = "startComboBox";
            startComboBox.ParameterNumber = 36;
            startComboBox.PortNumber = 0;
            startComboBox.SelectedEnum = -1;
            // 
            // DigIn3Indicator
            // 
            DigIn3Indicator.AccessibleDescription = null;
            DigIn3Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn3Indicator, "DigIn3Indicator");
            DigIn3Indicator.BackColor = Color.Silver;
            DigIn3Indicator.BackgroundImage = null;
            DigIn3Indicator.Font = null;
            DigIn3Indicator.ImageLocation = null;
            DigIn3Indicator.Name = "DigIn3Indicator";
            DigIn3Indicator.TabStop = false;
            // 
            // line7
            // 
            line7.AccessibleDescription = null;
            line7.AccessibleName = null;
            resources.ApplyResources(line7, "line7");
            line7.BackgroundImage = null;
            line7.BorderStyle = BorderStyle.FixedSingle;
            line7.Font = null;
            line7.ImageLocation = null;
            line7.Name = "line7";
            line7.TabStop = false;
            // 
            // digin3ComboBox
            // 
            digin3ComboBox.AccessibleDescription = null;
            digin3ComboBox.AccessibleName = null;
            digin3ComboBox.AllowReserved = false;
            resources.ApplyResources(digin3ComboBox, "digin3ComboBox");
            digin3ComboBox.BackgroundImage = null;
            digin3ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            digin3ComboBox.Font = null;
            digin3ComboBox.HideReserved = true;
            digin3ComboBox.KeepFocusWhenInvalid = false;
            digin3ComboBox.Name = "digin3ComboBox";
            digin3ComboBox.ParameterNumber = 53;
            digin3ComboBox.PortNumber = 0;
            digin3ComboBox.SelectedEnum = -1;
            // 
            // digin3Label
            // 
            digin3Label.AccessibleDescription = null;
            digin3Label.AccessibleName = null;
            resources.ApplyResources(digin3Label, "digin3Label");
            digin3Label.Font = null;
            digin3Label.Name = "digin3Label";
            // 
            // diginnum7
            // 
            diginnum7.AccessibleDescription = null;
            diginnum7.AccessibleName = null;
            resources.ApplyResources(diginnum7, "diginnum7");
            diginnum7.Name = "diginnum7";
            // 
            // DigIn4Indicator
            // 
            DigIn4Indicator.AccessibleDescription = null;
            DigIn4Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn4Indicator, "DigIn4Indicator");
            DigIn4Indicator.BackColor = Color.Silver;
            DigIn4Indicator.BackgroundImage = null;
            DigIn4Indicator.Font = null;
            DigIn4Indicator.ImageLocation = null;
            DigIn4Indicator.Name = "DigIn4Indicator";
            DigIn4Indicator.TabStop = false;
            // 
            // line8
            // 
            line8.AccessibleDescription = null;
            line8.AccessibleName = null;
            resources.ApplyResources(line8, "line8");
            line8.BackgroundImage = null;
            line8.BorderStyle = BorderStyle.FixedSingle;
            line8.Font = null;
            line8.ImageLocation = null;
            line8.Name = "line8";
            line8.TabStop = false;
            // 
            // digin4ComboBox
            // 
            digin4ComboBox.AccessibleDescription = null;
            digin4ComboBox.AccessibleName = null;
            digin4ComboBox.AllowReserved = false;
            resources.ApplyResources(digin4ComboBox, "digin4ComboBox");
            digin4ComboBox.BackgroundImage = null;
            digin4ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            digin4ComboBox.Font = null;
            digin4ComboBox.HideReserved = true;
            digin4ComboBox.KeepFocusWhenInvalid = false;
            digin4ComboBox.Name = "digin4ComboBox";
            digin4ComboBox.ParameterNumber = 54;
            digin4ComboBox.PortNumber = 0;
            digin4ComboBox.SelectedEnum = -1;
            // 
            // digin4Label
            // 
            digin4Label.AccessibleDescription = null;
            digin4Label.AccessibleName = null;
            resources.ApplyResources(digin4Label, "digin4Label");
            digin4Label.Font = null;
            digin4Label.Name = "digin4Label";
            // 
            // diginnum8
            // 
            diginnum8.AccessibleDescription = null;
            diginnum8.AccessibleName = null;
            resources.ApplyResources(diginnum8, "diginnum8");
            diginnum8.Name = "diginnum8";
            // 
            // line9
            // 
            line9.AccessibleDescription = null;
            line9.AccessibleName = null;
            resources.ApplyResources(line9, "line9");
            line9.BackgroundImage = null;
            line9.BorderStyle = BorderStyle.FixedSingle;
            line9.Font = null;
            line9.ImageLocation = null;
            line9.Name = "line9";
            line9.TabStop = false;
            // 
            // Label6
            // 
            Label6.AccessibleDescription = null;
            Label6.AccessibleName = null;
            resources.ApplyResources(Label6, "Label6");
            Label6.Font = null;
            Label6.Name = "Label6";
            // 
            // diginnum9
            // 
            diginnum9.AccessibleDescription = null;
            diginnum9.AccessibleName = null;
            resources.ApplyResources(diginnum9, "diginnum9");
            diginnum9.Name = "diginnum9";
            // 
            // line10
            // 
            line10.AccessibleDescription = null;
            line10.AccessibleName = null;
            resources.ApplyResources(line10, "line10");
            line10.BackgroundImage = null;
            line10.BorderStyle = BorderStyle.FixedSingle;
            line10.Font = null;
            line10.ImageLocation = null;
            line10.Name = "line10";
            line10.TabStop = false;
            // 
            // Label1
            // 
            Label1.AccessibleDescription = null;
            Label1.AccessibleName = null;
            resources.ApplyResources(Label1, "Label1");
            Label1.Font = null;
            Label1.Name = "Label1";
            // 
            // diginnum10
            // 
            diginnum10.AccessibleDescription = null;
            diginnum10.AccessibleName = null;
            resources.ApplyResources(diginnum10, "diginnum10");
            diginnum10.Name = "diginnum10";
            // 
            // PF400_DigitalIn_Page
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            BackgroundImage = null;
            Controls.Add(digin4ComboBox);
            Controls.Add(digin3ComboBox);
            Controls.Add(digin2ComboBox);
            Controls.Add(digin1ComboBox);
            Controls.Add(stopComboBox);
            Controls.Add(startComboBox);
            Controls.Add(line9);
            Controls.Add(Label6);
            Controls.Add(diginnum9);
            Controls.Add(DigIn4Indicator);
            Controls.Add(line8);
            Controls.Add(digin4Label);
            Controls.Add(diginnum8);
            Controls.Add(DigIn3Indicator);
            Controls.Add(line7);
            Controls.Add(digin3Label);
            Controls.Add(diginnum7);
            Controls.Add(DigIn2Indicator);
            Controls.Add(DigIn1Indicator);
            Controls.Add(preset3Label2);
            Controls.Add(preset3Label);
            Controls.Add(preset3TextBox);
            Controls.Add(preset2Label2);
            Controls.Add(preset2Label);
            Controls.Add(preset2TextBox);
            Controls.Add(preset1Label2);
            Controls.Add(preset1Label);
            Controls.Add(preset1TextBox);
            Controls.Add(preset0Label2);
            Controls.Add(preset0Label);
            Controls.Add(Label2);
            Controls.Add(preset0TextBox);
            Controls.Add(line6);
            Controls.Add(line5);
            Controls.Add(line4);
            Controls.Add(line3);
            Controls.Add(line2);
            Controls.Add(line1);
            Controls.Add(Label12);
            Controls.Add(digin2Label);
            Controls.Add(digin1Label);
            Controls.Add(directionLabel);
            Controls.Add(stopLabel);
            Controls.Add(startLabel);
            Controls.Add(titleLabel);
            Controls.Add(diginnum6);
            Controls.Add(diginnum5);
            Controls.Add(diginnum4);
            Controls.Add(diginnum3);
            Controls.Add(diginnum2);
            Controls.Add(diginnum1);
            Controls.Add(TerminalBlock);
            Controls.Add(line10);
            Controls.Add(Label1);
            Controls.Add(diginnum10);
            Font = null;
            Name = "PF400_DigitalIn_Page";
            ((System.ComponentModel.ISupportInitialize)TerminalBlock).EndInit();
            ((System.ComponentModel.ISupportInitialize)line1).EndInit();
            ((System.ComponentModel.ISupportInitialize)line2).EndInit();
            ((System.ComponentModel.ISupportInitialize)line3).EndInit();
            ((System.ComponentModel.ISupportInitialize)line4).EndInit();
            ((System.ComponentModel.ISupportInitialize)line5).EndInit();
            ((System.ComponentModel.ISupportInitialize)line6).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn1Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn2Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn3Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)line7).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn4Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)line8).EndInit();
            ((System.ComponentModel.ISupportInitialize)line9).EndInit();
            ((System.ComponentModel.ISupportInitialize)line10).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer only the base handler runs, so the wizard cast and parameter lookups
            // below are skipped.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Forces each bordered picture box to 2 pixels high so it draws as a thin line,
            // whatever height the resources gave it.
            line1.Height = 2;
            line2.Height = 2;
            line3.Height = 2;
            line4.Height = 2;
            line5.Height = 2;
            line6.Height = 2;
            line7.Height = 2;
            line8.Height = 2;
            line9.Height = 2;
            line10.Height = 2;

            // The hosting wizard must be a RADrvAPIForm. Each tooltip reads like "[P36 - name]",
            // with the name taken from that parameter's cached info on this page's port.
            RADrvAPIForm apiForm = (RADrvAPIForm)Wizard;
            apiForm.WizardToolTip.SetToolTip(startLabel, "[P36 - " + apiForm.GetCachedParameter(portNumber, 36).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(stopLabel, "[P37 - " + apiForm.GetCachedParameter(portNumber, 37).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(digin1Label, "[P51 - " + apiForm.GetCachedParameter(portNumber, 51).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(digin2Label, "[P52 - " + apiForm.GetCachedParameter(portNumber, 52).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(digin3Label, "[P53 - " + apiForm.GetCachedParameter(portNumber, 53).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(digin4Label, "[P54 - " + apiForm.GetCachedParameter(portNumber, 54).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(preset0Label, "[P143 - " + apiForm.GetCachedParameter(portNumber, 143).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(preset1Label, "[P144 - " + apiForm.GetCachedParameter(portNumber, 144).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(preset2Label, "[P145 - " + apiForm.GetCachedParameter(portNumber, 145).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(preset3Label, "[P146 - " + apiForm.GetCachedParameter(portNumber, 146).pi.strName + "]");
            // Cleared after the setup above so the page starts out unmodified.
            Dirty = false;
            base.OnLoad(e);
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        /// <summary>
        /// Runs on IndicatorThread until IndicatorUpdate goes false. It reads parameter 302 as a
        /// string and tests characters counted from its end. Length-4 drives DigIn1, -5 DigIn2, -6
        /// DigIn3, -7 DigIn4; '0' means silver, anything else lime green. For a 10-character string
        /// those are indices 6, 5, 4 and 3. A string shorter than seven characters throws
        /// IndexOutOfRangeException on this thread.
        /// </summary>
        protected void IndicatorUpdater()
        {
            string InputVal = "";
            while (IndicatorUpdate == true)
            {
                int returnVal = DeviceAccessObj.GetParameterEngineerValueString(portNumber, 302, out InputVal);
                if (returnVal == 0)
                {
                    if (InputVal[InputVal.Length - 4] == '0')
                    {
                        // A property cannot be passed by ref, so the indicator is copied to a
                        // local, passed, and written back.
                        var pic = DigIn1Indicator;
                        SetBackColorPicBox(ref pic, Color.Silver);
                        DigIn1Indicator = pic;
                    }
                    else
                    {
                        var pic = DigIn1Indicator;
                        SetBackColorPicBox(ref pic, Color.LimeGreen);
                        DigIn1Indicator = pic;
                    }

                    if (InputVal[InputVal.Length - 5] == '0')
                    {
                        var pic = DigIn2Indicator;
                        SetBackColorPicBox(ref pic, Color.Silver);
                        DigIn2Indicator = pic;
                    }
                    else
                    {
                        var pic = DigIn2Indicator;
                        SetBackColorPicBox(ref pic, Color.LimeGreen);
                        DigIn2Indicator = pic;
                    }

                    if (InputVal[InputVal.Length - 6] == '0')
                    {
                        var pic = DigIn3Indicator;
                        SetBackColorPicBox(ref pic, Color.Silver);
                        DigIn3Indicator = pic;
                    }
                    else
                    {
                        var pic = DigIn3Indicator;
                        SetBackColorPicBox(ref pic, Color.LimeGreen);
                        DigIn3Indicator = pic;
                    }

                    if (InputVal[InputVal.Length - 7] == '0')
                    {
                        var pic = DigIn4Indicator;
                        SetBackColorPicBox(ref pic, Color.Silver);
                        DigIn4Indicator = pic;
                    }
                    else
                    {
                        var pic = DigIn4Indicator;
                        SetBackColorPicBox(ref pic, Color.LimeGreen);
                        DigIn4Indicator = pic;
                    }

                    // Only a successful read waits here, so polls come roughly every half second
                    // plus read time.
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    // A nonzero return ends the loop without sleeping. Any LastError text is shown
                    // in a message box raised from this worker thread.
                    IndicatorUpdate = false;
                    if (DeviceAccessObj.LastError.Length > 0)
                    {
                        Interaction.MsgBox(DeviceAccessObj.LastError);
                    }
                }
            }
        }

        /// <summary>
        /// Called from the poller. If the picture box belongs to another thread, it re-enters
        /// itself on the UI thread through Invoke, which blocks the poller until the UI thread runs
        /// it. When the page has no window handle yet, or no longer has one, the update is dropped.
        /// </summary>
        protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
        {
            if (pic.InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), pic, ToColor);
                }
            }
            else
                pic.BackColor = ToColor;
        }

        /// <summary>
        /// Clears the loop flag and waits up to one second for the poller to finish. After that it
        /// tries Abort and ignores any exception. IndicatorThread is reset to null either way, so
        /// the next OnPageShow can start a fresh thread.
        /// </summary>
        public void CloseThread()
        {
            IndicatorUpdate = false;
            if (IndicatorThread != null)
            {
                // Wait for Thread to stop
                if (!IndicatorThread.Join(1000))
                {
                    // If Thread still has not stopped, abort it
                    try
                    {
                        IndicatorThread.Abort();
                    }
                    catch (Exception)
                    {
                    }
                }

                IndicatorThread = null;
            }
        }

        /// <summary>
        /// Matches SetBackColorPicBox's signature so Invoke can call it; the arguments travel in
        /// Invoke's object array.
        /// </summary>
        protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);

        /// <summary>
        /// The flag is set before the null check. Only CloseThread resets IndicatorThread, so a
        /// poller that stopped after a failed read is replaced only after the page has been
        /// unshown. The new thread gets the caller's UI culture.
        /// </summary>
        public override void OnPageShow()
        {
            IndicatorUpdate = true;
            if (IndicatorThread == null)
            {
                IndicatorThread = new System.Threading.Thread(IndicatorUpdater);
                IndicatorThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                IndicatorThread.Start();
            }
        }

        /// <summary>
        /// Stops polling so no device reads or indicator updates happen while another page is
        /// shown.
        /// </summary>
        public override void OnPageUnshow()
        {
            CloseThread();
        }
    }
}
