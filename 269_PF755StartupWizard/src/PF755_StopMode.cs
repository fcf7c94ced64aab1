/*
 * Implements a wizard page that edits a drive's stop, DC brake, bus regulator and braking resistor
 * parameters through parameter-bound combo boxes and text boxes. When the page loads, it builds
 * each label's tooltip from the parameter's number and name and fills the units labels from the
 * cached parameter data. Selection changes then re-read cached parameter values and enable or
 * disable the dependent fields. A change of regulator mode can also overwrite the regen power
 * limit text. A flag that the power limit box sets on every text change controls when that
 * overwrite happens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{   
    /// <summary>
    /// Summary description for PF755_StopMode.
    /// </summary>
    public class PF755_StopMode : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Holds designer-created components; Dispose releases it when the page is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RADrvWizardControls.ParameterComboBox busRegulatorModeCB;
        private RADrvWizardControls.ParameterTextBox dbExtWattsTB;
        private RADrvWizardControls.ParameterTextBox dbExtResistanceTB;
        private RADrvWizardControls.ParameterTextBox dbExtPulseWattsTB;
        private RADrvWizardControls.ParameterTextBox dcBrakeTimeTB;
        private System.Windows.Forms.Label dbExtPulseWattsLabel;
        private RADrvWizardControls.ParameterComboBox stopBrakeModeCB;
        private System.Windows.Forms.Label dbResistorTypeLabel;
        private System.Windows.Forms.Label dcBrakeTimeLabel;
        private System.Windows.Forms.Label busRegulatorModeLabel;
        private System.Windows.Forms.Label dbExtWattsLabel;
        private System.Windows.Forms.Label dcBrakeLevelLabel;
        private System.Windows.Forms.Label dbExtResistanceLabel;
        private System.Windows.Forms.Label stopBrakeModeLabel;
        protected System.Windows.Forms.Label titleLabel;
        private RADrvWizardControls.ParameterTextBox dcBrakeLevelTB;
        private RADrvWizardControls.ParameterComboBox dbResistorTypeCB;
        private System.Windows.Forms.Label dcBrakeLevelUnitsLabel;
        private System.Windows.Forms.Label dcBrakeTimeUnitsLabel;
        private System.Windows.Forms.Label dbExtResistanceUnitsLabel;
        private System.Windows.Forms.Label dbExtWattsUnitsLabel;
        private System.Windows.Forms.Label dbExtPulseWattsUnitsLabel;
        private RADrvWizardControls.ParameterTextBox regenPowerLimitTB;
        private System.Windows.Forms.Label regenPowerLimitLabel;
        private System.Windows.Forms.Label label1;
        // Form used to launch this panel
        protected TreeWizardForm myparent;			
        /// <summary>
        /// Set by every TextChanged of the regen power limit box; while true, a regulator mode
        /// change leaves the power limit text alone.
        /// </summary>
        private bool m_bBusRegModeWasEdited;
        /// <summary>
        /// Design-time constructor
        /// </summary>
        public PF755_StopMode()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Default constructor, used by the StartupWizard framework
        /// </summary>
        /// <param name="mywizard">Master wizard form</param>
        public PF755_StopMode(TreeWizardForm mywizard)
        {
            InitializeComponent();
            // The wizard form reference is stored only when the page is not being hosted by the
            // designer.
            if (!DesignMode)
            {
                myparent = mywizard;                
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Every step below depends on the wizard's cached parameters, so the designer skips
            // them all.
            if (DesignMode) return;

            // Initialize the tooltips
            RADrvAPIForm wizard = (RADrvAPIForm)Wizard;
            ParameterID pid = stopBrakeModeCB.ParameterID;
            // Tooltip text joins the parameter number and cached name, e.g. parameter 370 named
            // "Stop Mode" gives "[P370 - Stop Mode]".
            wizard.WizardToolTip.SetToolTip(stopBrakeModeLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = dcBrakeLevelTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dcBrakeLevelLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            // Only text-box parameters get a units label; the combo-box parameters show just a
            // tooltip.
            dcBrakeLevelUnitsLabel.Text = wizard.GetCachedParameter(pid).pi.strUnit;
            pid = dcBrakeTimeTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dcBrakeTimeLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            dcBrakeTimeUnitsLabel.Text = wizard.GetCachedParameter(pid).pi.strUnit;
            pid = busRegulatorModeCB.ParameterID;
            wizard.WizardToolTip.SetToolTip(busRegulatorModeLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = regenPowerLimitTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(regenPowerLimitLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = dbResistorTypeCB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dbResistorTypeLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = dbExtResistanceTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dbExtResistanceLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            dbExtResistanceUnitsLabel.Text = wizard.GetCachedParameter(pid).pi.strUnit;
            pid = dbExtWattsTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dbExtWattsLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            dbExtWattsUnitsLabel.Text = wizard.GetCachedParameter(pid).pi.strUnit;
            pid = dbExtPulseWattsTB.ParameterID;
            wizard.WizardToolTip.SetToolTip(dbExtPulseWattsLabel, "[P" + pid.Number.ToString() + " - " + wizard.GetCachedParameter(pid).pi.strName + "]");
            dbExtPulseWattsUnitsLabel.Text = wizard.GetCachedParameter(pid).pi.strUnit;
            // Sets the regulator and resistor fields from the current cached values; the stop-mode
            // brake fields are set only when their combo's selection changes.
            ModifyEnabled();
            // Cleared after loading so that the first regulator mode change afterwards writes its
            // default power limit.
            m_bBusRegModeWasEdited = false;

        }
        private void stopBrakeModeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the cached parameter value rather than the combo's SelectedIndex, so the cases
            // below are parameter values and not list positions.
            int nStopBrakeMode = ((RADrvAPIForm)Wizard).GetCachedParameter(stopBrakeModeCB.ParameterID).pi.nValue;
            // Value 2 enables only the brake level; 3, 4, 6 and any unlisted value enable both
            // level and time; 0, 1 and 5 disable both.
            switch (nStopBrakeMode)
            {
                case 2:
                    dcBrakeLevelTB.Enabled = true;
                    dcBrakeTimeTB.Enabled = false;
                    break;
                case 3:
                case 4:
                case 6:
                    dcBrakeLevelTB.Enabled = true;
                    dcBrakeTimeTB.Enabled = true;
                    break;
                case 0:
                case 1:
                case 5:
                    dcBrakeLevelTB.Enabled = false;
                    dcBrakeTimeTB.Enabled = false;
                    break;
                default:
                    dcBrakeLevelTB.Enabled = true;
                    dcBrakeTimeTB.Enabled = true;
                    break;
            }
        }
        private void busRegulatorModeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The default power limit is written only when the flag is false.
            if (!m_bBusRegModeWasEdited)
            {
                int nRegModeP372 = ((RADrvAPIForm)Wizard).GetCachedParameter(busRegulatorModeCB.ParameterID).pi.nValue;
                //If regen mode isn't set, set the pwr limit to the minimum.  Otherwise, it's the maximum
                if ((nRegModeP372 == 0) || (nRegModeP372 == 1))
                {
                    // For example, a regulator mode of 0 or 1 gives "-50", while a mode of 3 gives
                    // "-200".
                    regenPowerLimitTB.Text = "-50";
                }
                else
                {
                    regenPowerLimitTB.Text = "-200";
                }
                // Writing Text above raises TextChanged, which sets the flag to true; clearing it
                // here keeps this handler's own write from counting as an edit.
                m_bBusRegModeWasEdited = false;
            }
            // Runs whether or not the power limit was rewritten, so the resistor fields always
            // follow the new mode.
            ModifyEnabled();
        }

        private void regenPowerLimitTB_TextChanged(object sender, EventArgs e)
        {
            // Fires on any change of text, including changes made by code, not only typing.
            m_bBusRegModeWasEdited = true;
        }

        /// <summary>
        /// The external resistor fields depend on the resistor type, so a change in type re-runs
        /// the shared enable logic.
        /// </summary>
        private void dbResistorTypeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModifyEnabled();
        }

        /// <summary>
        /// Shared by OnLoad and both regulator and resistor-type handlers; it only toggles Enabled
        /// and never changes values.
        /// </summary>
        private void ModifyEnabled()
        {
            // Store the regulator mode: we need it to determine which other controls to enable
            int nRegModeP372 = ((RADrvAPIForm)Wizard).GetCachedParameter(busRegulatorModeCB.ParameterID).pi.nValue;
            // Values 0 and 1 disable the resistor type and all external resistor fields; every
            // other value enables the resistor type.
            switch (nRegModeP372)
            {
                case 0:
                case 1:
                    // No regenerating, so disallow specification of resistors
                    dbResistorTypeCB.Enabled = false;

                    // The resistor isn't needed, so disallow them
                    dbExtResistanceTB.Enabled = false;
                    dbExtWattsTB.Enabled = false;
                    dbExtPulseWattsTB.Enabled = false;
                    break;
                case 2:
                case 3:
                case 4:
                // Cases 2, 3 and 4 share the default branch, so any value other than 0 or 1
                // behaves the same.
                default:
                    // Regenerating, so we need a resistor parameters
                    dbResistorTypeCB.Enabled = true;

                    // Allow specification of an external resistor
                    if (((RADrvAPIForm)Wizard).GetCachedParameter(dbResistorTypeCB.ParameterID).pi.nValue == 1)
                    {
                        // External resistance and both watt fields open only when the regulator
                        // mode is not 0 or 1 and the cached resistor type value is 1.
                        dbExtResistanceTB.Enabled = true;
                        dbExtWattsTB.Enabled = true;
                        dbExtPulseWattsTB.Enabled = true;
                    }
                    else
                    {
                        dbExtResistanceTB.Enabled = false;
                        dbExtWattsTB.Enabled = false;
                        dbExtPulseWattsTB.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not from finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_StopMode));
            this.busRegulatorModeCB = new RADrvWizardControls.ParameterComboBox();
            this.dbExtWattsTB = new RADrvWizardControls.ParameterTextBox();
            this.dbExtResistanceTB = new RADrvWizardControls.ParameterTextBox();
            this.dbExtPulseWattsTB = new RADrvWizardControls.ParameterTextBox();
            this.dcBrakeTimeTB = new RADrvWizardControls.ParameterTextBox();
            this.dbExtPulseWattsLabel = new System.Windows.Forms.Label();
            this.stopBrakeModeCB = new RADrvWizardControls.ParameterComboBox();
            this.dbResistorTypeLabel = new System.Windows.Forms.Label();
            this.dcBrakeTimeLabel = new System.Windows.Forms.Label();
            this.busRegulatorModeLabel = new System.Windows.Forms.Label();
            this.dbExtWattsLabel = new System.Windows.Forms.Label();
            this.dcBrakeLevelLabel = new System.Windows.Forms.Label();
            this.dbExtResistanceLabel = new System.Windows.Forms.Label();
            this.stopBrakeModeLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.dcBrakeLevelTB = new RADrvWizardControls.ParameterTextBox();
            this.dbResistorTypeCB = new RADrvWizardControls.ParameterComboBox();
            this.dcBrakeLevelUnitsLabel = new System.Windows.Forms.Label();
            this.dcBrakeTimeUnitsLabel = new System.Windows.Forms.Label();
            this.dbExtResistanceUnitsLabel = new System.Windows.Forms.Label();
            this.dbExtWattsUnitsLabel = new System.Windows.Forms.Label();
            this.dbExtPulseWattsUnitsLabel = new System.Windows.Forms.Label();
            this.regenPowerLimitTB = new RADrvWizardControls.ParameterTextBox();
            this.regenPowerLimitLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // busRegulatorModeCB
            // 
            this.busRegulatorModeCB.AccessibleDescription = null;
            this.busRegulatorModeCB.AccessibleName = null;
            this.busRegulatorModeCB.AllowReserved = false;
            resources.ApplyResources(this.busRegulatorModeCB, "busRegulatorModeCB");
            this.busRegulatorModeCB.BackgroundImage = null;
            this.busRegulatorModeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.busRegulatorModeCB.Font = null;
            this.busRegulatorModeCB.FormattingEnabled = true;
            this.busRegulatorModeCB.HideReserved = true;
            this.busRegulatorModeCB.KeepFocusWhenInvalid = false;
            this.busRegulatorModeCB.Name = "busRegulatorModeCB";
            this.busRegulatorModeCB.ParameterID = new ParameterID(0, 372, ParameterType.RealParameter);
            this.busRegulatorModeCB.ParameterNumber = 372;
            this.busRegulatorModeCB.PortNumber = 0;
            this.busRegulatorModeCB.SelectedEnum = -1;
            this.busRegulatorModeCB.SelectedIndexChanged += new System.EventHandler(this.busRegulatorModeCB_SelectedIndexChanged);
            // 
            // dbExtWattsTB
            // 
            this.dbExtWattsTB.AccessibleDescription = null;
            this.dbExtWattsTB.AccessibleName = null;
            resources.ApplyResources(this.dbExtWattsTB, "dbExtWattsTB");
            this.dbExtWattsTB.BackgroundImage = null;
            this.dbExtWattsTB.Font = null;
            this.dbExtWattsTB.KeepFocusWhenInvalid = false;
            this.dbExtWattsTB.Name = "dbExtWattsTB";
            this.dbExtWattsTB.OverrideParameterBounds = false;
            this.dbExtWattsTB.ParameterID = new ParameterID(0, 384, ParameterType.RealParameter);
            this.dbExtWattsTB.ParameterNumber = 384;
            this.dbExtWattsTB.PortNumber = 0;
            this.dbExtWattsTB.UserEngMaxValue = "0";
            this.dbExtWattsTB.UserEngMinValue = "0";
            this.dbExtWattsTB.UserInternalMaxValue = 0;
            this.dbExtWattsTB.UserInternalMinValue = 0;
            // 
            // dbExtResistanceTB
            // 
            this.dbExtResistanceTB.AccessibleDescription = null;
            this.dbExtResistanceTB.AccessibleName = null;
            resources.ApplyResources(this.dbExtResistanceTB, "dbExtResistanceTB");
            this.dbExtResistanceTB.BackgroundImage = null;
            this.dbExtResistanceTB.Font = null;
            this.dbExtResistanceTB.KeepFocusWhenInvalid = false;
            this.dbExtResistanceTB.Name = "dbExtResistanceTB";
            this.dbExtResistanceTB.OverrideParameterBounds = false;
            this.dbExtResistanceTB.ParameterID = new ParameterID(0, 383, ParameterType.RealParameter);
            this.dbExtResistanceTB.ParameterNumber = 383;
            this.dbExtResistanceTB.PortNumber = 0;
            this.dbExtResistanceTB.UserEngMaxValue = "0";
            this.dbExtResistanceTB.UserEngMinValue = "0";
            this.dbExtResistanceTB.UserInternalMaxValue = 0;
            this.dbExtResistanceTB.UserInternalMinValue = 0;
            // 
            // dbExtPulseWattsTB
            // 
            this.dbExtPulseWattsTB.AccessibleDescription = null;
            this.dbExtPulseWattsTB.AccessibleName = null;
            resources.ApplyResources(this.dbExtPulseWattsTB, "dbExtPulseWattsTB");
            this.dbExtPulseWattsTB.BackgroundImage = null;
            this.dbExtPulseWattsTB.Font = null;
            this.dbExtPulseWattsTB.KeepFocusWhenInvalid = false;
            this.dbExtPulseWattsTB.Name = "dbExtPulseWattsTB";
            this.dbExtPulseWattsTB.OverrideParameterBounds = false;
            this.dbExtPulseWattsTB.ParameterID = new ParameterID(0, 385, ParameterType.RealParameter);
            this.dbExtPulseWattsTB.ParameterNumber = 385;
            this.dbExtPulseWattsTB.PortNumber = 0;
            this.dbExtPulseWattsTB.UserEngMaxValue = "0";
            this.dbExtPulseWattsTB.UserEngMinValue = "0";
            this.dbExtPulseWattsTB.UserInternalMaxValue = 0;
            this.dbExtPulseWattsTB.UserInternalMinValue = 0;
            // 
            // dcBrakeTimeTB
            // 
            this.dcBrakeTimeTB.AccessibleDescription = null;
            this.dcBrakeTimeTB.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeTimeTB, "dcBrakeTimeTB");
            this.dcBrakeTimeTB.BackgroundImage = null;
            this.dcBrakeTimeTB.Font = null;
            this.dcBrakeTimeTB.KeepFocusWhenInvalid = false;
            this.dcBrakeTimeTB.Name = "dcBrakeTimeTB";
            this.dcBrakeTimeTB.OverrideParameterBounds = false;
            this.dcBrakeTimeTB.ParameterID = new ParameterID(0, 395, ParameterType.RealParameter);
            this.dcBrakeTimeTB.ParameterNumber = 395;
            this.dcBrakeTimeTB.PortNumber = 0;
            this.dcBrakeTimeTB.UserEngMaxValue = "0";
            this.dcBrakeTimeTB.UserEngMinValue = "0";
            this.dcBrakeTimeTB.UserInternalMaxValue = 0;
            this.dcBrakeTimeTB.UserInternalMinValue = 0;
            // 
            // dbExtPulseWattsLabel
            // 
            this.dbExtPulseWattsLabel.AccessibleDescription = null;
            this.dbExtPulseWattsLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtPulseWattsLabel, "dbExtPulseWattsLabel");
            this.dbExtPulseWattsLabel.Font = null;
            this.dbExtPulseWattsLabel.Name = "dbExtPulseWattsLabel";
            // 
            // stopBrakeModeCB
            // 
            this.stopBrakeModeCB.AccessibleDescription = null;
            this.stopBrakeModeCB.AccessibleName = null;
            this.stopBrakeModeCB.AllowReserved = false;
            resources.ApplyResources(this.stopBrakeModeCB, "stopBrakeModeCB");
            this.stopBrakeModeCB.BackgroundImage = null;
            this.stopBrakeModeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBrakeModeCB.Font = null;
            this.stopBrakeModeCB.FormattingEnabled = true;
            this.stopBrakeModeCB.HideReserved = true;
            this.stopBrakeModeCB.KeepFocusWhenInvalid = false;
            this.stopBrakeModeCB.Name = "stopBrakeModeCB";
            this.stopBrakeModeCB.ParameterID = new ParameterID(0, 370, ParameterType.RealParameter);
            this.stopBrakeModeCB.ParameterNumber = 370;
            this.stopBrakeModeCB.PortNumber = 0;
            this.stopBrakeModeCB.SelectedEnum = -1;
            this.stopBrakeModeCB.SelectedIndexChanged += new System.EventHandler(this.stopBrakeModeCB_SelectedIndexChanged);
            // 
            // dbResistorTypeLabel
            // 
            this.dbResistorTypeLabel.AccessibleDescription = null;
            this.dbResistorTypeLabel.AccessibleName = null;
            resources.ApplyResources(this.dbResistorTypeLabel, "dbResistorTypeLabel");
            this.dbResistorTypeLabel.Font = null;
            this.dbResistorTypeLabel.Name = "dbResistorTypeLabel";
            // 
            // dcBrakeTimeLabel
            // 
            this.dcBrakeTimeLabel.AccessibleDescription = null;
            this.dcBrakeTimeLabel.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeTimeLabel, "dcBrakeTimeLabel");
            this.dcBrakeTimeLabel.Font = null;
            this.dcBrakeTimeLabel.Name = "dcBrakeTimeLabel";
            // 
            // busRegulatorModeLabel
            // 
            this.busRegulatorModeLabel.AccessibleDescription = null;
            this.busRegulatorModeLabel.AccessibleName = null;
            resources.ApplyResources(this.busRegulatorModeLabel, "busRegulatorModeLabel");
            this.busRegulatorModeLabel.Font = null;
            this.busRegulatorModeLabel.Name = "busRegulatorModeLabel";
            // 
            // dbExtWattsLabel
            // 
            this.dbExtWattsLabel.AccessibleDescription = null;
            this.dbExtWattsLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtWattsLabel, "dbExtWattsLabel");
            this.dbExtWattsLabel.Font = null;
            this.dbExtWattsLabel.Name = "dbExtWattsLabel";
            // 
            // dcBrakeLevelLabel
            // 
            this.dcBrakeLevelLabel.AccessibleDescription = null;
            this.dcBrakeLevelLabel.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeLevelLabel, "dcBrakeLevelLabel");
            this.dcBrakeLevelLabel.Font = null;
            this.dcBrakeLevelLabel.Name = "dcBrakeLevelLabel";
            // 
            // dbExtResistanceLabel
            // 
            this.dbExtResistanceLabel.AccessibleDescription = null;
            this.dbExtResistanceLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtResistanceLabel, "dbExtResistanceLabel");
            this.dbExtResistanceLabel.Font = null;
            this.dbExtResistanceLabel.Name = "dbExtResistanceLabel";
            // 
            // stopBrakeModeLabel
            // 
            this.stopBrakeModeLabel.AccessibleDescription = null;
            this.stopBrakeModeLabel.AccessibleName = null;
            resources.ApplyResources(this.stopBrakeModeLabel, "stopBrakeModeLabel");
            this.stopBrakeModeLabel.Font = null;
            this.stopBrakeModeLabel.Name = "stopBrakeModeLabel";
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // dcBrakeLevelTB
            // 
            this.dcBrakeLevelTB.AccessibleDescription = null;
            this.dcBrakeLevelTB.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeLevelTB, "dcBrakeLevelTB");
            this.dcBrakeLevelTB.BackgroundImage = null;
            this.dcBrakeLevelTB.Font = null;
            this.dcBrakeLevelTB.KeepFocusWhenInvalid = false;
            this.dcBrakeLevelTB.Name = "dcBrakeLevelTB";
            this.dcBrakeLevelTB.OverrideParameterBounds = false;
            this.dcBrakeLevelTB.ParameterID = new ParameterID(0, 394, ParameterType.RealParameter);
            this.dcBrakeLevelTB.ParameterNumber = 394;
            this.dcBrakeLevelTB.PortNumber = 0;
            this.dcBrakeLevelTB.UserEngMaxValue = "0";
            this.dcBrakeLevelTB.UserEngMinValue = "0";
            this.dcBrakeLevelTB.UserInternalMaxValue = 0;
            this.dcBrakeLevelTB.UserInternalMinValue = 0;
            // 
            // dbResistorTypeCB
            // 
            this.dbResistorTypeCB.AccessibleDescription = null;
            this.dbResistorTypeCB.AccessibleName = null;
            this.dbResistorTypeCB.AllowReserved = false;
            resources.ApplyResources(this.dbResistorTypeCB, "dbResistorTypeCB");
            this.dbResistorTypeCB.BackgroundImage = null;
            this.dbResistorTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbResistorTypeCB.Font = null;
            this.dbResistorTypeCB.FormattingEnabled = true;
            this.dbResistorTypeCB.HideReserved = true;
            this.dbResistorTypeCB.KeepFocusWhenInvalid = false;
            this.dbResistorTypeCB.Name = "dbResistorTypeCB";
            this.dbResistorTypeCB.ParameterID = new ParameterID(0, 382, ParameterType.RealParameter);
            this.dbResistorTypeCB.ParameterNumber = 382;
            this.dbResistorTypeCB.PortNumber = 0;
            this.dbResistorTypeCB.SelectedEnum = -1;
            this.dbResistorTypeCB.SelectedIndexChanged += new System.EventHandler(this.dbResistorTypeCB_SelectedIndexChanged);
            // 
            // dcBrakeLevelUnitsLabel
            // 
            this.dcBrakeLevelUnitsLabel.AccessibleDescription = null;
            this.dcBrakeLevelUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeLevelUnitsLabel, "dcBrakeLevelUnitsLabel");
            this.dcBrakeLevelUnitsLabel.Font = null;
            this.dcBrakeLevelUnitsLabel.Name = "dcBrakeLevelUnitsLabel";
            // 
            // dcBrakeTimeUnitsLabel
            // 
            this.dcBrakeTimeUnitsLabel.AccessibleDescription = null;
            this.dcBrakeTimeUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.dcBrakeTimeUnitsLabel, "dcBrakeTimeUnitsLabel");
            this.dcBrakeTimeUnitsLabel.Font = null;
            this.dcBrakeTimeUnitsLabel.Name = "dcBrakeTimeUnitsLabel";
            // 
            // dbExtResistanceUnitsLabel
            // 
            this.dbExtResistanceUnitsLabel.AccessibleDescription = null;
            this.dbExtResistanceUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtResistanceUnitsLabel, "dbExtResistanceUnitsLabel");
            this.dbExtResistanceUnitsLabel.Font = null;
            this.dbExtResistanceUnitsLabel.Name = "dbExtResistanceUnitsLabel";
            // 
            // dbExtWattsUnitsLabel
            // 
            this.dbExtWattsUnitsLabel.AccessibleDescription = null;
            this.dbExtWattsUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtWattsUnitsLabel, "dbExtWattsUnitsLabel");
            this.dbExtWattsUnitsLabel.Font = null;
            this.dbExtWattsUnitsLabel.Name = "dbExtWattsUnitsLabel";
            // 
            // dbExtPulseWattsUnitsLabel
            // 
            this.dbExtPulseWattsUnitsLabel.AccessibleDescription = null;
            this.dbExtPulseWattsUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.dbExtPulseWattsUnitsLabel, "dbExtPulseWattsUnitsLabel");
            this.dbExtPulseWattsUnitsLabel.Font = null;
            this.dbExtPulseWattsUnitsLabel.Name = "dbExtPulseWattsUnitsLabel";
            // 
            // regenPowerLimitTB
            // 
            this.regenPowerLimitTB.AccessibleDescription = null;
            this.regenPowerLimitTB.AccessibleName = null;
            resources.ApplyResources(this.regenPowerLimitTB, "regenPowerLimitTB");
            this.regenPowerLimitTB.BackgroundImage = null;
            this.regenPowerLimitTB.Font = null;
            this.regenPowerLimitTB.KeepFocusWhenInvalid = false;
            this.regenPowerLimitTB.Name = "regenPowerLimitTB";
            this.regenPowerLimitTB.OverrideParameterBounds = false;
            this.regenPowerLimitTB.ParameterID = new ParameterID(0, 426, ParameterType.RealParameter);
            this.regenPowerLimitTB.ParameterNumber = 426;
            this.regenPowerLimitTB.PortNumber = 0;
            this.regenPowerLimitTB.UserEngMaxValue = "0";
            this.regenPowerLimitTB.UserEngMinValue = "0";
            this.regenPowerLimitTB.UserInternalMaxValue = 0;
            this.regenPowerLimitTB.UserInternalMinValue = 0;
            this.regenPowerLimitTB.TextChanged += new System.EventHandler(this.regenPowerLimitTB_TextChanged);
            // 
            // regenPowerLimitLabel
            // 
            this.regenPowerLimitLabel.AccessibleDescription = null;
            this.regenPowerLimitLabel.AccessibleName = null;
            resources.ApplyResources(this.regenPowerLimitLabel, "regenPowerLimitLabel");
            this.regenPowerLimitLabel.Font = null;
            this.regenPowerLimitLabel.Name = "regenPowerLimitLabel";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // PF755_StopMode
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.regenPowerLimitTB);
            this.Controls.Add(this.dbExtPulseWattsUnitsLabel);
            this.Controls.Add(this.dbExtWattsUnitsLabel);
            this.Controls.Add(this.dbExtResistanceUnitsLabel);
            this.Controls.Add(this.dcBrakeTimeUnitsLabel);
            this.Controls.Add(this.dcBrakeLevelUnitsLabel);
            this.Controls.Add(this.dbResistorTypeCB);
            this.Controls.Add(this.dcBrakeLevelTB);
            this.Controls.Add(this.busRegulatorModeCB);
            this.Controls.Add(this.dbExtWattsTB);
            this.Controls.Add(this.dbExtResistanceTB);
            this.Controls.Add(this.dbExtPulseWattsTB);
            this.Controls.Add(this.dcBrakeTimeTB);
            this.Controls.Add(this.dbExtPulseWattsLabel);
            this.Controls.Add(this.stopBrakeModeCB);
            this.Controls.Add(this.dbResistorTypeLabel);
            this.Controls.Add(this.dcBrakeTimeLabel);
            this.Controls.Add(this.regenPowerLimitLabel);
            this.Controls.Add(this.busRegulatorModeLabel);
            this.Controls.Add(this.dbExtWattsLabel);
            this.Controls.Add(this.dcBrakeLevelLabel);
            this.Controls.Add(this.dbExtResistanceLabel);
            this.Controls.Add(this.stopBrakeModeLabel);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "PF755_StopMode";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion        
    }
}
