/*
 * Shows a motor data page whose boxes and combo box are each tied to a drive parameter number on
 * port 0, and fills in two derived values as the user types. Changing Hz or rpm recomputes the
 * pole count as 120 × Hz ÷ rpm. Changing the power value or its units recomputes the torque enable
 * delay from horsepower, unless cached parameter 485 reads 2, in which case parameter 501's
 * default is used. Parameters are reloaded each time the page is shown. On leaving, changes are
 * applied unless a cancel has set closeClicked first.
 */
namespace PF700S_StartupWizard
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using RADrvWizardControls;

    /// <summary>
    /// PF700S, MotorDataPage
    /// </summary>
    public class PF700S2_MotorDataPage : WizardPage
    {
        // Required designer variable.
        protected IContainer components;

        /// <summary>
        /// Overload Factor (Startup Wizard)
        /// </summary>
        protected ParameterTextBox overloadFactorTextBox;

        /// <summary>
        /// Motor Poles (Startup Wizard)
        /// </summary>
        protected ParameterTextBox motorPolesTextBox;

        /// <summary>
        /// Motor Power Units (Startup Wizard)
        /// </summary>
        protected ParameterComboBox powerUnitsComboBox;

        /// <summary>
        /// Full Load Amps (Startup Wizard)
        /// </summary>
        protected ParameterTextBox fullLoadAmpsTextBox;

        /// <summary>
        /// Full Load Amps (Startup Wizard)
        /// </summary>
        protected Label fullLoadAmpsLabel;

        /// <summary>
        /// Motor Nameplate Rated Volts (Startup Wizard)
        /// </summary>
        protected ParameterTextBox voltsTextBox;

        /// <summary>
        /// Motor Nameplate Rated Volts (Startup Wizard)
        /// </summary>
        protected Label voltsLabel;

        /// <summary>
        /// Motor Nameplate Rated Hz (Startup Wizard)
        /// </summary>
        protected ParameterTextBox hertzTextBox;

        /// <summary>
        /// Motor Nameplate Rated Hz (Startup Wizard)
        /// </summary>
        protected Label hertzLabel;
        
        /// <summary>
        /// Motor Nameplate Rated rpm (Startup Wizard)
        /// </summary>
        protected Label rpmLabel;

        /// <summary>
        /// Motor Nameplate Rated rpm (Startup Wizard)
        /// </summary>
        protected ParameterTextBox rpmTextBox;

        /// <summary>
        /// Motor Nameplate Rated Kilowatts (Startup Wizard)
        /// </summary>
        protected ParameterTextBox powerTextBox;

        /// <summary>
        /// Motor Nameplate Rated Kilowatts (Startup Wizard)
        /// </summary>
        protected Label powerLabel;

        /// <summary>
        /// Motor Poles (Startup Wizard)
        /// </summary>
        protected Label motorPolesLabel;

        /// <summary>
        /// Overload Factor (Startup Wizard)
        /// </summary>
        protected Label overloadFactorLabel;

        /// <summary>
        /// Page Description
        /// </summary>
        protected Label PageDescriptionLabel;

        /// <summary>
        /// Torque Enable Delay (Startup Wizard)
        /// </summary>
        private ParameterTextBox torqueEnableDelayTextBox;

        /// <summary>
        /// Motor Power Units (Startup Wizard)
        /// </summary>
        protected Label powerUnitsLabel;

        /// <summary>
        /// &lt;Spanish name missing: Startup Wizard,Motor Power Rating Label&gt;
        /// </summary>
        protected Label motorPowerRatingLabel;

        /// <summary>
        /// Hz
        /// </summary>
        protected Label label2;

        /// <summary>
        /// rpm
        /// </summary>
        protected Label label3;

        /// <summary>
        /// kW
        /// </summary>
        protected Label label4;

        /// <summary>
        /// HP
        /// </summary>
        protected Label label5;

        /// <summary>
        /// &lt;Spanish name missing: Startup Wizard,label6&gt;
        /// </summary>
        protected Label label6;

        /// <summary>
        /// True if the user selects Close from the Wizard button bar
        /// </summary>
        private bool closeClicked;

        /// <summary>
        /// Constructor
        /// </summary>
        public PF700S2_MotorDataPage()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container can be null when the designer created no components that need it,
                // so it is only disposed when present.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows.Forms Designer support -
        /// do not modify the contents with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_MotorDataPage));
            this.overloadFactorTextBox = new RADrvWizardControls.ParameterTextBox();
            this.motorPolesTextBox = new RADrvWizardControls.ParameterTextBox();
            this.powerUnitsComboBox = new RADrvWizardControls.ParameterComboBox();
            this.fullLoadAmpsTextBox = new RADrvWizardControls.ParameterTextBox();
            this.fullLoadAmpsLabel = new System.Windows.Forms.Label();
            this.voltsTextBox = new RADrvWizardControls.ParameterTextBox();
            this.voltsLabel = new System.Windows.Forms.Label();
            this.hertzTextBox = new RADrvWizardControls.ParameterTextBox();
            this.hertzLabel = new System.Windows.Forms.Label();
            this.rpmLabel = new System.Windows.Forms.Label();
            this.rpmTextBox = new RADrvWizardControls.ParameterTextBox();
            this.powerTextBox = new RADrvWizardControls.ParameterTextBox();
            this.powerLabel = new System.Windows.Forms.Label();
            this.motorPolesLabel = new System.Windows.Forms.Label();
            this.overloadFactorLabel = new System.Windows.Forms.Label();
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.torqueEnableDelayTextBox = new RADrvWizardControls.ParameterTextBox();
            this.powerUnitsLabel = new System.Windows.Forms.Label();
            this.motorPowerRatingLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // overloadFactorTextBox
            // 
            this.overloadFactorTextBox.AccessibleDescription = null;
            this.overloadFactorTextBox.AccessibleName = null;
            resources.ApplyResources(this.overloadFactorTextBox, "overloadFactorTextBox");
            this.overloadFactorTextBox.BackgroundImage = null;
            this.overloadFactorTextBox.Font = null;
            this.overloadFactorTextBox.KeepFocusWhenInvalid = false;
            this.overloadFactorTextBox.Name = "overloadFactorTextBox";
            this.overloadFactorTextBox.OverrideParameterBounds = false;
            this.overloadFactorTextBox.ParameterNumber = 336;
            this.overloadFactorTextBox.PortNumber = ((ushort)(0));
            this.overloadFactorTextBox.UserEngMaxValue = "0";
            this.overloadFactorTextBox.UserEngMinValue = "0";
            this.overloadFactorTextBox.UserInternalMaxValue = 0;
            this.overloadFactorTextBox.UserInternalMinValue = 0;
            // 
            // motorPolesTextBox
            // 
            this.motorPolesTextBox.AccessibleDescription = null;
            this.motorPolesTextBox.AccessibleName = null;
            resources.ApplyResources(this.motorPolesTextBox, "motorPolesTextBox");
            this.motorPolesTextBox.BackgroundImage = null;
            this.motorPolesTextBox.Font = null;
            this.motorPolesTextBox.KeepFocusWhenInvalid = false;
            this.motorPolesTextBox.Name = "motorPolesTextBox";
            this.motorPolesTextBox.OverrideParameterBounds = false;
            this.motorPolesTextBox.ParameterNumber = 7;
            this.motorPolesTextBox.PortNumber = ((ushort)(0));
            this.motorPolesTextBox.UserEngMaxValue = "0";
            this.motorPolesTextBox.UserEngMinValue = "0";
            this.motorPolesTextBox.UserInternalMaxValue = 0;
            this.motorPolesTextBox.UserInternalMinValue = 0;
            // 
            // powerUnitsComboBox
            // 
            this.powerUnitsComboBox.AccessibleDescription = null;
            this.powerUnitsComboBox.AccessibleName = null;
            this.powerUnitsComboBox.AllowReserved = false;
            resources.ApplyResources(this.powerUnitsComboBox, "powerUnitsComboBox");
            this.powerUnitsComboBox.BackgroundImage = null;
            this.powerUnitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.powerUnitsComboBox.Font = null;
            this.powerUnitsComboBox.HideReserved = true;
            this.powerUnitsComboBox.Items.AddRange(new object[] {
            resources.GetString("powerUnitsComboBox.Items"),
            resources.GetString("powerUnitsComboBox.Items1")});
            this.powerUnitsComboBox.KeepFocusWhenInvalid = false;
            this.powerUnitsComboBox.Name = "powerUnitsComboBox";
            this.powerUnitsComboBox.ParameterNumber = 6;
            this.powerUnitsComboBox.PortNumber = ((ushort)(0));
            this.powerUnitsComboBox.SelectedEnum = -1;
            this.powerUnitsComboBox.SelectedIndexChanged += new System.EventHandler(this.powerUnitsComboBox_SelectedIndexChanged);
            // 
            // fullLoadAmpsTextBox
            // 
            this.fullLoadAmpsTextBox.AccessibleDescription = null;
            this.fullLoadAmpsTextBox.AccessibleName = null;
            resources.ApplyResources(this.fullLoadAmpsTextBox, "fullLoadAmpsTextBox");
            this.fullLoadAmpsTextBox.BackgroundImage = null;
            this.fullLoadAmpsTextBox.Font = null;
            this.fullLoadAmpsTextBox.KeepFocusWhenInvalid = false;
            this.fullLoadAmpsTextBox.Name = "fullLoadAmpsTextBox";
            this.fullLoadAmpsTextBox.OverrideParameterBounds = false;
            this.fullLoadAmpsTextBox.ParameterNumber = 2;
            this.fullLoadAmpsTextBox.PortNumber = ((ushort)(0));
            this.fullLoadAmpsTextBox.UserEngMaxValue = "0";
            this.fullLoadAmpsTextBox.UserEngMinValue = "0";
            this.fullLoadAmpsTextBox.UserInternalMaxValue = 0;
            this.fullLoadAmpsTextBox.UserInternalMinValue = 0;
            // 
            // fullLoadAmpsLabel
            // 
            this.fullLoadAmpsLabel.AccessibleDescription = null;
            this.fullLoadAmpsLabel.AccessibleName = null;
            resources.ApplyResources(this.fullLoadAmpsLabel, "fullLoadAmpsLabel");
            this.fullLoadAmpsLabel.Font = null;
            this.fullLoadAmpsLabel.Name = "fullLoadAmpsLabel";
            // 
            // voltsTextBox
            // 
            this.voltsTextBox.AccessibleDescription = null;
            this.voltsTextBox.AccessibleName = null;
            resources.ApplyResources(this.voltsTextBox, "voltsTextBox");
            this.voltsTextBox.BackgroundImage = null;
            this.voltsTextBox.Font = null;
            this.voltsTextBox.KeepFocusWhenInvalid = false;
            this.voltsTextBox.Name = "voltsTextBox";
            this.voltsTextBox.OverrideParameterBounds = false;
            this.voltsTextBox.ParameterNumber = 1;
            this.voltsTextBox.PortNumber = ((ushort)(0));
            this.voltsTextBox.UserEngMaxValue = "0";
            this.voltsTextBox.UserEngMinValue = "0";
            this.voltsTextBox.UserInternalMaxValue = 0;
            this.voltsTextBox.UserInternalMinValue = 0;
            // 
            // voltsLabel
            // 
            this.voltsLabel.AccessibleDescription = null;
            this.voltsLabel.AccessibleName = null;
            resources.ApplyResources(this.voltsLabel, "voltsLabel");
            this.voltsLabel.Font = null;
            this.voltsLabel.Name = "voltsLabel";
            // 
            // hertzTextBox
            // 
            this.hertzTextBox.AccessibleDescription = null;
            this.hertzTextBox.AccessibleName = null;
            resources.ApplyResources(this.hertzTextBox, "hertzTextBox");
            this.hertzTextBox.BackgroundImage = null;
            this.hertzTextBox.Font = null;
            this.hertzTextBox.KeepFocusWhenInvalid = false;
            this.hertzTextBox.Name = "hertzTextBox";
            this.hertzTextBox.OverrideParameterBounds = false;
            this.hertzTextBox.ParameterNumber = 3;
            this.hertzTextBox.PortNumber = ((ushort)(0));
            this.hertzTextBox.UserEngMaxValue = "0";
            this.hertzTextBox.UserEngMinValue = "0";
            this.hertzTextBox.UserInternalMaxValue = 0;
            this.hertzTextBox.UserInternalMinValue = 0;
            this.hertzTextBox.TextChanged += new System.EventHandler(this.hertzTextBox_TextChanged);
            // 
            // hertzLabel
            // 
            this.hertzLabel.AccessibleDescription = null;
            this.hertzLabel.AccessibleName = null;
            resources.ApplyResources(this.hertzLabel, "hertzLabel");
            this.hertzLabel.Font = null;
            this.hertzLabel.Name = "hertzLabel";
            // 
            // rpmLabel
            // 
            this.rpmLabel.AccessibleDescription = null;
            this.rpmLabel.AccessibleName = null;
            resources.ApplyResources(this.rpmLabel, "rpmLabel");
            this.rpmLabel.Font = null;
            this.rpmLabel.Name = "rpmLabel";
            // 
            // rpmTextBox
            // 
            this.rpmTextBox.AccessibleDescription = null;
            this.rpmTextBox.AccessibleName = null;
            resources.ApplyResources(this.rpmTextBox, "rpmTextBox");
            this.rpmTextBox.BackgroundImage = null;
            this.rpmTextBox.Font = null;
            this.rpmTextBox.KeepFocusWhenInvalid = false;
            this.rpmTextBox.Name = "rpmTextBox";
            this.rpmTextBox.OverrideParameterBounds = false;
            this.rpmTextBox.ParameterNumber = 4;
            this.rpmTextBox.PortNumber = ((ushort)(0));
            this.rpmTextBox.UserEngMaxValue = "0";
            this.rpmTextBox.UserEngMinValue = "0";
            this.rpmTextBox.UserInternalMaxValue = 0;
            this.rpmTextBox.UserInternalMinValue = 0;
            this.rpmTextBox.TextChanged += new System.EventHandler(this.rpmTextBox_TextChanged);
            // 
            // powerTextBox
            // 
            this.powerTextBox.AccessibleDescription = null;
            this.powerTextBox.AccessibleName = null;
            resources.ApplyResources(this.powerTextBox, "powerTextBox");
            this.powerTextBox.BackgroundImage = null;
            this.powerTextBox.Font = null;
            this.powerTextBox.KeepFocusWhenInvalid = false;
            this.powerTextBox.Name = "powerTextBox";
            this.powerTextBox.OverrideParameterBounds = false;
            this.powerTextBox.ParameterNumber = 5;
            this.powerTextBox.PortNumber = ((ushort)(0));
            this.powerTextBox.UserEngMaxValue = "0";
            this.powerTextBox.UserEngMinValue = "0";
            this.powerTextBox.UserInternalMaxValue = 0;
            this.powerTextBox.UserInternalMinValue = 0;
            this.powerTextBox.TextChanged += new System.EventHandler(this.powerTextBox_TextChanged);
            // 
            // powerLabel
            // 
            this.powerLabel.AccessibleDescription = null;
            this.powerLabel.AccessibleName = null;
            resources.ApplyResources(this.powerLabel, "powerLabel");
            this.powerLabel.Font = null;
            this.powerLabel.Name = "powerLabel";
            // 
            // motorPolesLabel
            // 
            this.motorPolesLabel.AccessibleDescription = null;
            this.motorPolesLabel.AccessibleName = null;
            resources.ApplyResources(this.motorPolesLabel, "motorPolesLabel");
            this.motorPolesLabel.Font = null;
            this.motorPolesLabel.Name = "motorPolesLabel";
            // 
            // overloadFactorLabel
            // 
            this.overloadFactorLabel.AccessibleDescription = null;
            this.overloadFactorLabel.AccessibleName = null;
            resources.ApplyResources(this.overloadFactorLabel, "overloadFactorLabel");
            this.overloadFactorLabel.Font = null;
            this.overloadFactorLabel.Name = "overloadFactorLabel";
            // 
            // PageDescriptionLabel
            // 
            this.PageDescriptionLabel.AccessibleDescription = null;
            this.PageDescriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // torqueEnableDelayTextBox
            // 
            this.torqueEnableDelayTextBox.AccessibleDescription = null;
            this.torqueEnableDelayTextBox.AccessibleName = null;
            resources.ApplyResources(this.torqueEnableDelayTextBox, "torqueEnableDelayTextBox");
            this.torqueEnableDelayTextBox.BackgroundImage = null;
            this.torqueEnableDelayTextBox.Font = null;
            this.torqueEnableDelayTextBox.KeepFocusWhenInvalid = false;
            this.torqueEnableDelayTextBox.Name = "torqueEnableDelayTextBox";
            this.torqueEnableDelayTextBox.OverrideParameterBounds = false;
            this.torqueEnableDelayTextBox.ParameterNumber = 501;
            this.torqueEnableDelayTextBox.PortNumber = ((ushort)(0));
            this.torqueEnableDelayTextBox.TabStop = false;
            this.torqueEnableDelayTextBox.UserEngMaxValue = "0";
            this.torqueEnableDelayTextBox.UserEngMinValue = "0";
            this.torqueEnableDelayTextBox.UserInternalMaxValue = 0;
            this.torqueEnableDelayTextBox.UserInternalMinValue = 0;
            // 
            // powerUnitsLabel
            // 
            this.powerUnitsLabel.AccessibleDescription = null;
            this.powerUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.powerUnitsLabel, "powerUnitsLabel");
            this.powerUnitsLabel.Font = null;
            this.powerUnitsLabel.Name = "powerUnitsLabel";
            // 
            // motorPowerRatingLabel
            // 
            this.motorPowerRatingLabel.AccessibleDescription = null;
            this.motorPowerRatingLabel.AccessibleName = null;
            resources.ApplyResources(this.motorPowerRatingLabel, "motorPowerRatingLabel");
            this.motorPowerRatingLabel.Font = null;
            this.motorPowerRatingLabel.Name = "motorPowerRatingLabel";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // PF700S2_MotorDataPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.motorPowerRatingLabel);
            this.Controls.Add(this.powerUnitsLabel);
            this.Controls.Add(this.torqueEnableDelayTextBox);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Controls.Add(this.overloadFactorTextBox);
            this.Controls.Add(this.motorPolesTextBox);
            this.Controls.Add(this.powerUnitsComboBox);
            this.Controls.Add(this.fullLoadAmpsTextBox);
            this.Controls.Add(this.fullLoadAmpsLabel);
            this.Controls.Add(this.voltsTextBox);
            this.Controls.Add(this.voltsLabel);
            this.Controls.Add(this.hertzTextBox);
            this.Controls.Add(this.hertzLabel);
            this.Controls.Add(this.rpmLabel);
            this.Controls.Add(this.rpmTextBox);
            this.Controls.Add(this.powerTextBox);
            this.Controls.Add(this.powerLabel);
            this.Controls.Add(this.motorPolesLabel);
            this.Controls.Add(this.overloadFactorLabel);
            this.Font = null;
            this.Name = "PF700S2_MotorDataPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Handles the form's Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The tooltip comes from the page's resource class, not from the designer resources
            // applied in InitializeComponent.
            WizardToolTip.SetToolTip(this.powerUnitsComboBox, My.Resources.PF700S2_MotorDataPage2.PowerUnitsToolTip);

            // The unit label below is read after base.OnLoad, so it shows whatever selection is in
            // place once base loading has run.
            base.OnLoad(e);

            // Dynamically set between kW or HP label
            motorPowerRatingLabel.Text = this.powerUnitsComboBox.Items[this.powerUnitsComboBox.SelectedIndex].ToString();
        }

        /// <summary>
        /// This routine is called each time the page is displayed
        /// </summary>
        public override void OnPageShow()
        {
            // Load from devices
            this.RefreshPageParameters();
        }

        /// <summary>
        /// Called by the ProjectWizard when the page is cancelled by the user.
        /// </summary>
        public override void OnWizardCancel()
        {
            // The flag is set before the base call, so any OnPageUnshow that follows sees it and
            // skips ApplyChanges.
            this.closeClicked = true;
            base.OnWizardCancel();
        }

        /// <summary>
        /// Called when leaving the page.
        /// </summary>
        public override void OnPageUnshow()
        {
            // Don't save changes if the Wizard is cancelled
            if (!this.closeClicked)
            {
                this.ApplyChanges();
            }
            // Dirty is cleared on both paths, so a cancelled page leaves no pending-change state
            // behind.
            Dirty = false;
        }        

        private void hertzTextBox_TextChanged(object sender, System.EventArgs e)
        {
         // Both handlers call the same method, which reads both boxes, so it does not matter which
         // one changed.
         this.CalculateMotorPoles();
        }

        private void rpmTextBox_TextChanged(object sender, System.EventArgs e)
        {
         this.CalculateMotorPoles();
        }

        private void powerTextBox_TextChanged(object sender, System.EventArgs e)
        {
         // The delay depends on both the power value and its unit, so this handler and the units
         // handler share one recalculation.
         this.CalculateTorqueEnableDelay();
        }

        private void powerUnitsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
         // The delay is recomputed before the label changes, because switching units changes the
         // horsepower the formula sees.
         this.CalculateTorqueEnableDelay();    
         // Dynamically set between kW or HP label
         motorPowerRatingLabel.Text = this.powerUnitsComboBox.Items[this.powerUnitsComboBox.SelectedIndex].ToString();
        }

        /// <summary>
        /// Example: 60 Hz and 1750 rpm give 7200 ÷ 1750 = 4.11, which rounds to 4 poles.
        /// </summary>
        private void CalculateMotorPoles()
        {
            const double SIXTYHZ_POLEPERRPM = 120.0;
            
            double rpm;
            // Uses the current culture's number format. If parsing fails, TryParse leaves rpm at
            // 0, which the guard below catches.
            double.TryParse(this.rpmTextBox.Text, System.Globalization.NumberStyles.Float, Thread.CurrentThread.CurrentCulture.NumberFormat, out rpm);
            double hz;
            double.TryParse(this.hertzTextBox.Text, System.Globalization.NumberStyles.Float, Thread.CurrentThread.CurrentCulture.NumberFormat, out hz);

            // An empty or unparseable field leaves the poles box untouched. Checking rpm here also
            // prevents division by zero.
            if (rpm == 0.0 || hz == 0.0) {
                return;          // Don't calculate
            }

            double poles = (SIXTYHZ_POLEPERRPM * hz) / rpm;
            // Math.Round with no mode rounds a midpoint to even, so 2.5 becomes 2 and 3.5 becomes
            // 4.
            poles = Math.Round(poles,0);

            // The format writes a whole number with at least one digit and no group separators.
            this.motorPolesTextBox.Text = poles.ToString("######0");
            return;
        }

        /// <summary>
        /// Fills the delay box in milliseconds, using a linear formula on horsepower that has a
        /// different slope below and above 40 hp.
        /// </summary>
        private void CalculateTorqueEnableDelay()
        {
            // Get Setting Parameter Value
            int torqueProving = (int) ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, 485).InternalValue; 

            // When cached parameter 485 is 2, the box gets parameter 501's default read from the
            // drive instead of the formula.
            if (torqueProving == 2)
            {
                    string defaultValue = string.Empty;
                    ((RADrvAPIForm)this.Wizard).GetDefaultValue(501, ref defaultValue, 0);
                    this.torqueEnableDelayTextBox.Text = defaultValue;
                    return;
            }

            double hp;
            int delay;
            // If parsing fails, hp stays 0, which gives the minimum delay of 109 ms.
            double.TryParse(this.powerTextBox.Text, System.Globalization.NumberStyles.Float, Thread.CurrentThread.CurrentCulture.NumberFormat, out hp);
            // Combo index 1 is treated as kW and divided by 0.746 kW per hp. For example, 15 kW
            // becomes about 20.1 hp.
            if (this.powerUnitsComboBox.SelectedIndex == 1) // kW
            {
                // convert to hp
                hp /= 0.746;
            }
            if (hp < 40.0)
            {
                // Adding 0.5 before the int cast rounds to the nearest millisecond for positive
                // values. For example, 20 hp gives 236 + 109 + 0.5 = 345.5, which becomes 345.
                delay = (int) (hp * 11.8 + 109.0 + 0.5); // msec
            }
            else
            {
                // The slope is flatter from 40 hp upward. For example, 40 hp gives 108 + 472 + 0.5
                // = 580.5, which becomes 580, compared with 581 ms from the lower formula at the
                // same point.
                delay = (int) (hp * 2.7 + 472.0 + 0.5); // msec
            }
            // The integer is written using the current culture's default formatting.
            this.torqueEnableDelayTextBox.Text = delay.ToString();
        }
    }
}
