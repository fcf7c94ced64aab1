/*
 * Builds and runs one wizard page that sets up drive homing and, when shown, common bus and
 * encoder settings and the profile starting step. Every control reads and writes wizard-cached
 * drive parameters. OnLoad subscribes to parameter change events, then runs the Update methods
 * once. After that, the feedback-select, home-limit and motor-position events, together with the
 * checkbox and radio handlers, re-run UpdateHomingEnabledStuff and UpdateHomeDetailsText to reset
 * enablement, error icons and the homing description text. Feedback card checks (IsEncoder,
 * UpdateEncoderPPR, UpdateZChannelEnable) share one port, family code and config code test. The
 * starting step packs into the low five bits of parameter 1213 and keeps its upper bits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using ZenmeTro;
using StartupWizardControls;

namespace PF755ProfileWizard
{
	public class PF755_HomeCommon_Page : RADrvWizardControls.WizardPage
	{
        #region Class Variables
            #region Enums
            /// <summary>
            /// Event data carrying a single ParameterID. RaiseParameterIDChange uses it to publish
            /// the encoder PPR parameter that the page is currently bound to.
            /// </summary>
            public class ParameterIDEventArgs:EventArgs
            {
                private ParameterID m_PID;
                public ParameterIDEventArgs(ParameterID pid)
                {
                    m_PID = pid;
                }
                public ParameterID ParameterID
                {
                    get { return m_PID; }
                    set { m_PID = value;}
                }
            }
            /// <summary>
            /// Signature of OnParamaterIDChangeEvent; the sender is the page itself.
            /// </summary>
            public delegate void ParameterID_Change_EventHandler(object obj, ParameterIDEventArgs e);
            /// <summary>
            /// Internal values of the bus regulation mode selection. Only DynamicBrake (2) is
            /// compared, in BusRegModeAComboBox_SelectedIndexChanged.
            /// </summary>
            protected enum BusRegModeEnums 
            { Disabled = 0, AdjustFreq = 1, DynamicBrake = 2, BothDB1st = 3, BothFrq1st = 4 }
            /// <summary>
            /// Motor control modes in the order of their internal values 0 to 8; MotorControl casts
            /// any value in that range straight to this enum.
            /// </summary>
            public enum MotorControlTypes
            { InductionV_per_Hz = 0, Induction_SV = 1, Induction_Econ = 2, Induction_FV = 3,
              PMV_per_Hz = 4, PM_SV = 5, PM_FV = 6,
              SyncRelV_per_Hz = 7, SyncRel_SV = 8}
            public enum FeedbackSelectTypes
            { OpenLoop = 137, SimulatorFdbk = 138 }
            /// <summary>
            /// Speed unit selection read from parameter 300: internal value 1 means RPM and any
            /// other value is treated as Hz.
            /// </summary>
            public enum SpeedUnitsTypes
            { Hz = 0, RPM = 1 }
            #endregion Enums
		    #region Constants
            /// <summary>
            /// Port 0 parameter read by SpeedUnits to pick the units text for the find-home speed.
            /// </summary>
            private const int m_SpeedUnits_param = 300;
			/// <summary>
			/// Port 0 parameter read by MotorControl. It is refreshed from the device on every
			/// read, not taken from the cache alone.
			/// </summary>
			private const int m_MotorCntrl_param = 35;
            /// <summary>
            /// Unit calculation dialog, created on the first UnitCalcToolButton click and reused
            /// for later clicks.
            /// </summary>
            private UnitCalcTool m_UCT;
            /// <summary>
            /// Packed parameter: bits 0 to 4 hold the starting step, bit 11 drives
            /// EnableHomingRadioButton and bit 12 drives ProfileRunAlarmCheckBox, as set in
            /// InitializeComponent.
            /// </summary>
            private const int m_nStartStepParam = 1213;
            #endregion Constants
            /// <summary>
            /// Wizard reference saved in OnLoad; DisableAllControls and the unit calc tool use it.
            /// </summary>
            private RADrvWizardControls.TreeWizardForm m_GenericWizard;
            /// <summary>
            /// Set by ShowProfileControls; GetPendingChanges only adds its own start-step
            /// comparison when this is true.
            /// </summary>
            private bool ProfileControlsShown;
            /// <summary>
            /// Backing field for SetPCAMControls; setting it also sets DisableStartStep.
            /// </summary>
            private bool m_bPCAMControls;
            /// <summary>
            /// When true, Update_StartingStep_Errors neither validates nor writes the starting
            /// step.
            /// </summary>
            private bool m_bDisableStartStep;
            #region Form Variables
			// Required designer variable.
			private System.ComponentModel.IContainer components;
            internal Label TitleLabel;
            private Label HomingRoutineLabel;
            private Button HomingDetailsButton;
            private Label HomingTitleLabel;
            private GroupBox groupBox3;
            private Label NoteLabel;
            private RADrvWizardControls.ParameterDescUnits FindHomeSpeedDescUnits;
            private RADrvWizardControls.ParameterTextBox FindHomeSpeedTextBox;
            private RADrvWizardControls.ParameterDescUnits FindHomeRampDescUnits;
            private RADrvWizardControls.ParameterDescUnits UserHomePositionDescUnits;
            private RADrvWizardControls.ParameterTextBox UserHomePositionTextBox;
            private RADrvWizardControls.ParameterIndirectControl FeedbackSelectIC;
            private RADrvWizardControls.PopupParameterHolder FeedbackSelectHolder;
            private RADrvWizardControls.ParameterDescUnits FeedbackSelectDescUnits;
            private RADrvWizardControls.ParameterCheckBox HomeDICheckBox;
            private RADrvWizardControls.ParameterCheckBox HomeMarkerCheckBox;
            private RADrvWizardControls.ParameterCheckBox HomeDIInvCheckBox;
            private RADrvWizardControls.ParameterDescUnits DIFindHomeDescUnits;
            private RADrvWizardControls.PopupParameterHolder popupParameterHolder1;
            private RADrvWizardControls.ParameterIndirectControl DIFindHomeIndirectControl;
            private RADrvWizardControls.ParameterDescUnits DIOLHomeLimitDescUnits;
            private RADrvWizardControls.ParameterDescUnits DIRedefinePositionDescUnits;
            private RADrvWizardControls.PopupParameterHolder popupParameterHolder3;
            private RADrvWizardControls.ParameterIndirectControl DIRedefinePositionIndirectControl;
            private Button InputDetailsButton;
            public RADrvWizardControls.PopupParameterHolder DIOLHomeLimitHolder;
            private RADrvWizardControls.ParameterIndirectControl DIOLHomeLimitIndirectControl;
            private RADrvWizardControls.ParameterTextBox parameterTextBox1;
            private RADrvWizardControls.ParameterDescUnits MotorPsnFdbkDescUnits;
            private RADrvWizardControls.PopupParameterHolder MotorPsnFdbkHolder;
            private RADrvWizardControls.ParameterCheckBox HoldAtHomeCheckBox;
            private RADrvWizardControls.ParameterCheckBox HomingAlarmCheckBox;
            private RADrvWizardControls.ParameterCheckBox ZChannelEnableCheckBox;
            private Label HomingInputSelectionLabel;
            private RADrvWizardControls.ParameterCheckBox ZeroPositionCheckBox;
            private Label AbsolutePositionModeLabel;
            private Button ZeroPositionButton;
            private RADrvWizardControls.ParameterIndirectControl MotorPsnFdbkIndirectControl;
            private GroupBox groupBox1;
            private RADrvWizardControls.ParameterCheckBox ProfileRunAlarmCheckBox;
            private Label EncoderExampleLabel;
            private RADrvWizardControls.ParameterDescUnits EncoderPPRDescUnits;
            private RADrvWizardControls.ParameterTextBox EncPPRTextBox;
            private Button UnitCalcToolButton;
            private RADrvWizardControls.ParameterDescUnits CountsPerUnitDescUnits;
            private RADrvWizardControls.ParameterTextBox CountsPerUnitTextBox;
            private RADrvWizardControls.ParameterDescUnits NegativeTorqueLimitDescUnits;
            private RADrvWizardControls.ParameterTextBox NegativeTorqueLimitTextBox;
            private RADrvWizardControls.ParameterDescUnits RegenPowerLimitDescUnits;
            private RADrvWizardControls.ParameterTextBox RegenPowerLimitTextBox;
            private RADrvWizardControls.ParameterDescUnits DBResistorTypeDescUnits;
            private RADrvWizardControls.ParameterComboBox DBResistorComboBox;
            private RADrvWizardControls.ParameterDescUnits BusRegulationModeADescUnits;
            private RADrvWizardControls.ParameterComboBox BusRegulationModeAComboBox;
            private NumericUpDown StartingStepNumericUpDown;
            private Label StartingStepLabel;
            private GroupBox groupBox2;
            private RADrvWizardControls.ParameterRadioButton EnableHomingRadioButton;
            /// <summary>
            /// Popup that shows the homing description text. SetSwitchMarkerDescText,
            /// UpdateHomeDetailsText and UpdateHomingEnabled fill it, and HomingDetailsButton
            /// toggles it.
            /// </summary>
            private DescriptionForm m_HomingDetails = new DescriptionForm();
            /// <summary>
            /// Popup with the input bit explanations, filled once in OnLoad and toggled by
            /// InputDetailsButton.
            /// </summary>
            private DescriptionForm m_InputDetails = new DescriptionForm();
            /// <summary>
            /// Popup with the zero position explanation, filled once in OnLoad and toggled by
            /// ZeroPositionButton.
            /// </summary>
            private DescriptionForm m_ZeroPosition = new DescriptionForm();
            /// <summary>
            /// Parameters already subscribed by SubscribeToEncoderValueChangeEvents. It keeps
            /// repeated card updates from attaching the same handler twice.
            /// </summary>
            private List<ParameterID> m_EncoderCards = new List<ParameterID>();
            #endregion Form Variables
        #endregion Class Variables

        #region Constructor
        /// <summary>
        /// Builds the controls only; all wizard-dependent setup waits for OnLoad, because Wizard is
        /// not used here.
        /// </summary>
        public PF755_HomeCommon_Page()
		{
            // Add any constructor code after InitializeComponent call
            InitializeComponent();
		}
        #endregion Constructor

        #region Method Overrides
        /****************************************************************
         The replacement for OnSetActive is Refresh Display Parameters
         If you need specialized handling since your page is going to
         be shown then you should also override OnPageShow
        ****************************************************************/
        protected override void OnLoad(EventArgs e)
        {
            // Base OnLoad runs first. In design mode the method returns before touching Wizard or
            // the device.
            base.OnLoad(e);
            if (DesignMode == true) return;

            // Saved here because DisableAllControls and UnitCalcToolButton_Click use this field
            // rather than the Wizard property.
            m_GenericWizard = this.Wizard;
            // Keeps any open description popups aligned to their buttons when the wizard window
            // moves.
            Wizard.Move += new EventHandler(Wizard_Move);
            // Any Preset Item settings need to be done here
            Wizard.GetCachedParameter(FeedbackSelectIC.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(FeedbackSelectValueChangeEvent);
            // A change to the home limit input or the motor position feedback re-runs
            // UpdateHomingEnabledStuff, so error icons and enablement follow the new value.
            Wizard.GetCachedParameter(DIOLHomeLimitIndirectControl.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(HomeCommonPageValueChangeEvents);
            Wizard.GetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(HomeCommonPageValueChangeEvents);

            // Set up the helpful tooltips
            int nStartStepPNum = m_nStartStepParam;
            // Fetched only for its parameter name, which goes into the starting step label tooltip
            // as "[P1213 - name]".
            RADrvWizardControls.CachedParameter cpStartStep = Wizard.GetCachedParameter(0, nStartStepPNum);
            // The numeric control gets both tooltip strings joined by a newline. The second string
            // is also the error text that Update_StartingStep_Errors shows for an out-of-range
            // step.
            Wizard.WizardToolTip.SetToolTip(StartingStepNumericUpDown, My.Resources.PF755_HomeCommon_Page2.StartStepToolTip + System.Environment.NewLine + My.Resources.PF755_HomeCommon_Page2.StartStepToolTip2);
            Wizard.WizardToolTip.SetToolTip(StartingStepLabel, "[P" + nStartStepPNum.ToString() + " - " + cpStartStep.pi.strName + "]");

            // The three bit explanations are separated by blank lines and never change after load.
            m_InputDetails.Text = My.Resources.PF755_HomeCommon_Page2.Bit1_Home_DI + System.Environment.NewLine + System.Environment.NewLine
                                 + My.Resources.PF755_HomeCommon_Page2.Bit2_Home_Marker + System.Environment.NewLine + System.Environment.NewLine
                                 + My.Resources.PF755_HomeCommon_Page2.Bit6_Home_DI_Inv;
            m_ZeroPosition.Text = My.Resources.PF755_HomeCommon_Page2.ZeroPositionInfo;

            // Setting the numeric value can raise ValueChanged, which writes the step back into
            // 1213. Dirty is therefore cleared at the end of OnLoad, after every initial update.
            UpdateStartStepValue();
            UpdateHomeDetailsText();
            // PPR and Z channel binding are resolved before UpdateHomingEnabled, whose encoder
            // checks and enablement depend on the card in use.
            UpdateEncoderPPR();
            UpdateZChannelEnable();
            UpdateHomingEnabled();
            UpdateHomeSpeedUnits();
            // Runs after UpdateHomingEnabled so the DI checkbox is corrected against the
            // parameter's original value last.
            HomeDIValueCheck();
            //Shut off common settings initially
            ShowCommonSettings(false);
            // This call also sets ProfileControlsShown, whatever the argument.
            ShowProfileControls(false);

            // Discards the edits that the setup calls above made, so the page opens unchanged.
            Dirty = false;
        }
        /// <summary>
        /// Shows or hides the bus regulation, DB resistor, regen, negative torque and encoder PPR
        /// controls as a group. OnLoad hides them, and callers outside this file can show them.
        /// </summary>
        public void ShowCommonSettings(bool show)
        {
            BusRegulationModeADescUnits.Visible = show;
            DBResistorTypeDescUnits.Visible = show;
            RegenPowerLimitDescUnits.Visible = show;
            NegativeTorqueLimitDescUnits.Visible = show;

            EncoderPPRDescUnits.Visible = show;
            EncoderExampleLabel.Visible = show;
            UnitCalcToolButton.Visible = show;
        }
        /// <summary>
        /// Shows or hides the profile-only controls. ProfileControlsShown is set to true on every
        /// call, even when show is false.
        /// </summary>
        public void ShowProfileControls(bool show)
        {
            ProfileRunAlarmCheckBox.Visible = show;
            StartingStepLabel.Visible = show;
            StartingStepNumericUpDown.Visible = show;
            CountsPerUnitDescUnits.Visible = show;
            ProfileControlsShown = true;
        }
        /// <summary>
        /// Turning this on also sets DisableStartStep, so the starting step stops being validated
        /// and written back to 1213.
        /// </summary>
        public bool SetPCAMControls
        {
            get { return m_bPCAMControls; }
            set { m_bPCAMControls = value;
                  DisableStartStep = value;}
        }
        public bool DisableStartStep
        {
            get { return m_bDisableStartStep; }
            // Setting either way clears any starting-step error icon. Errors return only when
            // Update_StartingStep_Errors runs again with the flag false.
            set
            {
                m_bDisableStartStep = value;
                Wizard.WizardErrorProvider.SetError(StartingStepNumericUpDown, "");
            }
        }
        #endregion Method Overrides

        #region Event Handlers
        /// <summary>
        /// Handles a change of the feedback select parameter. With homing off, only the PPR binding
        /// is refreshed. With homing on and an encoder card, the motor position feedback parameter
        /// is first copied from feedback select when the two differ. Then the PPR, Z channel,
        /// enablement and description are rebuilt.
        /// </summary>
        private void FeedbackSelectValueChangeEvent(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            if (!IsHomingEnabled)
            {
                UpdateEncoderPPR();
                return;
            }

            if (IsEncoder)
            {
                if (Wizard.GetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID).InternalValue !=
                    Wizard.GetCachedParameter(FeedbackSelectIC.ParameterID).InternalValue )
                {
                    // Writes the feedback select internal value as a string, so motor position
                    // feedback tracks the same card source.
                    Wizard.SetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID, wizardForm.GetCachedParameter(FeedbackSelectIC.ParameterID).InternalValue.ToString());
                }
            }

            UpdateEncoderPPR();
            UpdateZChannelEnable();

            UpdateHomingEnabledStuff();
            UpdateHomeDetailsText();
        }
        /// <summary>
        /// Reads the radio button, which is bound to bit 11 of parameter 1213.
        /// </summary>
        bool IsHomingEnabled
        {
            get
            { return EnableHomingRadioButton.Checked; }
        }
        private void EnableHomingValueChangeEvent(object sender, EventArgs e)
        {
            UpdateHomingEnabled();
        }
        /// <summary>
        /// Checks bit 1 (mask 2) of the DI checkbox parameter's original value, not its current
        /// value. If homing is enabled and that bit was clear, the DI checkbox is forced unchecked.
        /// </summary>
        private void HomeDIValueCheck()
        {
            bool bInputDI = (Wizard.GetCachedParameter(HomeDICheckBox.ParameterID).OriginalInternalValue & 
                             2) == 2;
            if (IsHomingEnabled && (bInputDI == false))
            {
                HomeDICheckBox.Checked = false;
            }
        }
        /// <summary>
        /// Homing on runs the full enablement and validation pass. Homing off greys out everything
        /// and replaces the title and details with the disabled text.
        /// </summary>
        private void UpdateHomingEnabled()
        {
            if (IsHomingEnabled)
            {
                UpdateHomingEnabledStuff();
            }
            else
            {
                DisableAllControls();
                HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Homing_DisabledTitle;
                m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.Homing_Disabled;
            }

        }
        /// <summary>
        /// Clears every error and info icon that UpdateHomingEnabledStuff can set, then disables
        /// the homing controls. Only the input and zero position popups are hidden; the homing
        /// details popup stays so it can show the disabled text.
        /// </summary>
        private void DisableAllControls()
        {
            bool bIsEnabled = false;

            Wizard.WizardErrorProvider.SetError(FeedbackSelectDescUnits, "");
            Wizard.WizardInfoProvider.SetError(MotorPsnFdbkDescUnits, "");
            Wizard.WizardErrorProvider.SetError(DIOLHomeLimitDescUnits, "");
            Wizard.WizardErrorProvider.SetError(HomingInputSelectionLabel, "");
            ZChannelEnableCheckBox.AuxiliaryError = "";

            MotorPsnFdbkDescUnits.Enabled = bIsEnabled;
            DIOLHomeLimitDescUnits.Enabled = bIsEnabled;

            HomingInputSelectionLabel.Enabled = bIsEnabled;
            InputDetailsButton.Enabled = bIsEnabled;
            HomeDICheckBox.Enabled = bIsEnabled;
            HomeMarkerCheckBox.Enabled = bIsEnabled;
            ZChannelEnableCheckBox.Enabled = bIsEnabled;
            HomeDIInvCheckBox.Enabled = bIsEnabled;

            HoldAtHomeCheckBox.Enabled = bIsEnabled;
            HomingAlarmCheckBox.Enabled = bIsEnabled;
            ProfileRunAlarmCheckBox.Enabled = bIsEnabled;

            m_InputDetails.Visible = bIsEnabled;

            DIFindHomeDescUnits.Enabled = bIsEnabled;
            DIRedefinePositionDescUnits.Enabled = bIsEnabled;
            FindHomeSpeedDescUnits.Enabled = bIsEnabled;
            FindHomeRampDescUnits.Enabled = bIsEnabled;
            UserHomePositionDescUnits.Enabled = bIsEnabled;
            NoteLabel.Enabled = bIsEnabled;

            AbsolutePositionModeLabel.Enabled = bIsEnabled;
            ZeroPositionCheckBox.Enabled = bIsEnabled;
            ZeroPositionButton.Enabled = bIsEnabled;

            m_ZeroPosition.Visible = bIsEnabled;

            // Passes false, so the wizard is not held on this page while homing is off.
            m_GenericWizard.LockWizardInCurrentPage = bIsEnabled;
        }
        // Is the feedback card a valid encoder card
        public bool IsEncoder
        {
            // Accepts only a selected, valid card link that is not on port 0, whose parameter
            // exists on the device, whose port family code is 160 and whose config code is 32, 33
            // or 36. Each failing step returns false. UpdateEncoderPPR and UpdateZChannelEnable
            // repeat the same tests before choosing parameters.
            get
            {
                //Check selection is an encoder card
                ParameterID pidFeedbackSelect = FeedbackSelectIC.ParameterID;
                ParameterID pidRealCard = FeedbackSelectIC.ParameterLinkID;
                if ((pidRealCard == null) || (pidFeedbackSelect == null) || 
                    (pidFeedbackSelect.IsValid == false) || (pidRealCard.IsValid == false))
                { return false; }

                // Port 0 is the drive itself, which the code treats as no feedback card.
                if ((pidRealCard.Port == 0) && (pidFeedbackSelect != null))
                {   // DI doesn't count.
                    return false;
                }

                bool bExists = false;
                DeviceAccessObj.GetDoesParameterExists(pidRealCard, out bExists);
                if (bExists == false) return false;

                int nportFamCode;
                DeviceAccessObj.GetFamilyCode(pidRealCard.Port, out nportFamCode);
                if (nportFamCode != 160) return false;

                int nportCnfCode;
                DeviceAccessObj.GetConfigCode(pidRealCard.Port, out nportCnfCode);
                if ((nportCnfCode == 32) || (nportCnfCode == 33) ||
                    (nportCnfCode == 36))
                { return true; }
                else 
                { return false; }
            }
        }
        /// <summary>
        /// True when bit 1 (mask 2) of the cached DI parameter is set. Unlike HomeDIValueCheck, it
        /// reads the current cached value, so unsaved edits count.
        /// </summary>
        private bool FindSwitch
        {
            get
            {
                if ((Wizard.GetCachedParameter(HomeDICheckBox.ParameterID).InternalValue &
                    2) == 2)
                { return true; }
                else
                { return false; }
            }
        }
        /// <summary>
        /// True when bit 2 (mask 4) of the cached marker parameter is set. For example, a value of
        /// 6 gives both FindSwitch and FindMarker.
        /// </summary>
        private bool FindMarker
        {
            get
            {
                if ((Wizard.GetCachedParameter(HomeMarkerCheckBox.ParameterID).InternalValue &
                    4) == 4)
                { return true; }
                else
                { return false; }
            }
        }
        /// <summary>
        /// Tests bit 0 of whichever parameter the Z channel checkbox is currently bound to.
        /// UpdateZChannelEnable rebinds it per card.
        /// </summary>
        private bool ZChannelEnable
        {
            get
            {
                if ((Wizard.GetCachedParameter(ZChannelEnableCheckBox.ParameterID).InternalValue &
                     1) == 1)
                {
                    return true;
                }
                else { return false; }
            }
        }
        /// <summary>
        /// Picks the homing title and details text for an encoder card. An unsupported motor
        /// control overrides everything. Otherwise the switch and marker bits select one of three
        /// routines, and the hold-at-home sentence is appended after a blank line. Neither bit set
        /// gives the input selection warning.
        /// </summary>
        private void SetSwitchMarkerDescText()
        {
            bool bSwitch = FindSwitch;
            bool bMarker = FindMarker;

            if (IsMotorControlOK == false)
            {
                HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Invalid_Configuration_Warning;
                m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.MotorControlError1 +
                                        My.Resources.PF755_HomeCommon_Page2.MotorControlError2 +
                                        My.Resources.PF755_HomeCommon_Page2.MotorControlError3;
                return;
            }

            // hold extra text.  Common to all.
            string strExtraText;
            // The hold sentence is chosen once, because the three valid routines share it.
            if (HoldAtHomeCheckBox.Checked)
            { strExtraText = My.Resources.PF755_HomeCommon_Page2.HoldAtHome_wFdbk; }
            else
            { strExtraText = My.Resources.PF755_HomeCommon_Page2.NotHoldAtHome_wFdbk; }
            // Set text based on combination of switches
            if (bSwitch)
            {
                if (bMarker)
                {
                    HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Homing_SwitchMarkerTitle;
                    m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.Homing_toSwitchMarker_wFdbk + System.Environment.NewLine
                                            + System.Environment.NewLine + strExtraText;
                    return;
                }
                else
                {
                    HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Homing_SwitchTitle;
                    m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.Homing_toSwitch_wFdbk + System.Environment.NewLine
                                            + System.Environment.NewLine + strExtraText;
                    return;
                }
            }
            else
            {
                if (bMarker)
                {
                    HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Homing_MarkerTitle;
                    m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.Homing_toMarker_wFdbk + System.Environment.NewLine
                                            + System.Environment.NewLine + strExtraText;
                    return;
                }
                else
                {
                    HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Invalid_Configuration_Warning;
                    m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.InputSelection_Warning;
                    return;
                }
            }
        }
        /// <summary>
        /// Sets the homing title and details from the feedback setup. With no valid card selected,
        /// it leaves the existing text alone. Port 0 means homing without feedback, which needs a
        /// home limit input and adds motor control notes. An encoder card defers to
        /// SetSwitchMarkerDescText. Any other card, including one that fails IsEncoder, gets the
        /// unrecognized card warning.
        /// </summary>
        private void UpdateHomeDetailsText()
        {
            //1. Determine config (No fdbk, etc)
            ParameterID pidFeedbackSelect = FeedbackSelectIC.ParameterID;
            ParameterID pidRealCard = FeedbackSelectIC.ParameterLinkID;
            // Don't show details until card feedback card has been selected
            if ((pidRealCard == null) || (pidFeedbackSelect == null) || 
                (pidFeedbackSelect.IsValid == false) || (pidRealCard.IsValid == false))
            { return;}

            if ((pidRealCard.Port == 0) && (pidFeedbackSelect != null))
            {   //No Fdbk Card
                // Without feedback, a home limit input of 0 makes the routine invalid, unless
                // IsDIOLHomeLimitOK treats the disabled-homing case as acceptable.
                if (IsDIOLHomeLimitOK == false)
                {
                    HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Invalid_Configuration_Warning;
                    m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.HomeLimit_Warning;
                    return;
                }
                string strExtraText = "";
                string strHoldAtHome = "";
                bool bHoldAtHome = false;
                if (HoldAtHomeCheckBox.Checked)
                { bHoldAtHome = true; }
                else
                { bHoldAtHome = false; }
                // Based on the motor control select the appropriate extra text
                if (MotorControl == MotorControlTypes.Induction_FV)
                {
                    if (bHoldAtHome)
                    { strHoldAtHome = My.Resources.PF755_HomeCommon_Page2.HoldAtHome_wFdbk; }
                    else
                    { strHoldAtHome = My.Resources.PF755_HomeCommon_Page2.NotHoldAtHome_wFdbk; }
                    strExtraText = My.Resources.PF755_HomeCommon_Page2.InductionFV_ExtraText
                                    + System.Environment.NewLine + System.Environment.NewLine + strHoldAtHome;
                }
                else if ((MotorControl == MotorControlTypes.InductionV_per_Hz) || (MotorControl == MotorControlTypes.Induction_SV))
                {
                    if (bHoldAtHome)
                    { strHoldAtHome = My.Resources.PF755_HomeCommon_Page2.InductionVHz_or_SV_HoldAtHome; }
                    else
                    { strHoldAtHome = My.Resources.PF755_HomeCommon_Page2.InductionVHz_or_SV_NotHoldAtHome; }
                    strExtraText = My.Resources.PF755_HomeCommon_Page2.InductionVHz_or_SV_ExtraText
                                    + System.Environment.NewLine + System.Environment.NewLine + strHoldAtHome;
                }
                HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Homing_woEnc_Title;
                m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.Homing_toSwitch_woFdbk + System.Environment.NewLine
                                        + System.Environment.NewLine + strExtraText;
                return;
            }
            //Determine the Switch and Marker the user wants.
            if (IsEncoder)
            {
                SetSwitchMarkerDescText();
                return;
            }
            // No recognized feedback option.
            //This also handles the Resolver case.  Only special cards are allowed.
            HomingTitleLabel.Text = My.Resources.PF755_HomeCommon_Page2.Invalid_Configuration_Warning;
            m_HomingDetails.Text = My.Resources.PF755_HomeCommon_Page2.UnrecognizedEncoder_Warning;
        }
        /// <summary>
        /// Switches the find-home speed units label between the Hz and RPM strings. The default
        /// label falls through to Hz for any other value.
        /// </summary>
        private void UpdateHomeSpeedUnits()
        {
            switch (SpeedUnits)
            {
                default:
                case SpeedUnitsTypes.Hz:
                    FindHomeSpeedDescUnits.Units = My.Resources.PF755_HomeCommon_Page2.P300_Hz;
                    break;
                case SpeedUnitsTypes.RPM:
                    FindHomeSpeedDescUnits.Units = My.Resources.PF755_HomeCommon_Page2.P300_RPM;
                    break;
            }
        }
        /// <summary>
        /// Port 0 parameter 300 equal to 1 gives RPM; 0 or any other value gives Hz.
        /// </summary>
        public SpeedUnitsTypes SpeedUnits
        {
            get
            {
                if (Wizard.GetCachedParameter(0, m_SpeedUnits_param).InternalValue == 1) return SpeedUnitsTypes.RPM;
                else return SpeedUnitsTypes.Hz;
            }
        }
        /// <summary>
        /// True when motor position feedback and feedback select hold the same internal value,
        /// meaning both point at the same source.
        /// </summary>
        private bool IsMotorFdbkOK
        {
            get
            {
                if (Wizard.GetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID).InternalValue == 
                    Wizard.GetCachedParameter(FeedbackSelectIC.ParameterID).InternalValue )
                { return true; }
                else 
                { return false; }
            }
        }
        /// <summary>
        /// Positioning with an encoder is only accepted for the two flux vector modes, Induction_FV
        /// and PM_FV.
        /// </summary>
        private bool IsMotorControlOK 
        { 
            get
            {
                if ((MotorControl == MotorControlTypes.Induction_FV) ||
                    (MotorControl == MotorControlTypes.PM_FV))
                { return true; }
                else
                { return false; }
            } 
        }
        public MotorControlTypes MotorControl
        {
            get
            {
                // Refreshes from the device before reading. A value outside 0 to 8, such as 9, is
                // reported as Induction_SV.
                int nParVal = Wizard.RefreshAndGetCachedParameter(0, m_MotorCntrl_param).InternalValue;
                if ((nParVal >= 0) && (nParVal <= 8))
                { return (MotorControlTypes)nParVal; }
                else
                { return MotorControlTypes.Induction_SV; }
            }
        }
        /// <summary>
        /// At least one of the DI and marker checkboxes must be set for homing to have a trigger.
        /// </summary>
        private bool IsInputSelectionOK {
            get
            {
                return ((HomeDICheckBox.Checked || HomeMarkerCheckBox.Checked));
            }
        }
        /// <summary>
        /// With homing off and the limit control enabled, the limit is accepted without reading it.
        /// Otherwise a home limit internal value of 0 (none chosen) fails and anything else passes.
        /// </summary>
        private bool IsDIOLHomeLimitOK 
        {
            get
            {
                if ((IsHomingEnabled == false) && (DIOLHomeLimitIndirectControl.Enabled == true))
                { return true; }
                else if (Wizard.GetCachedParameter(DIOLHomeLimitIndirectControl.ParameterID).InternalValue == 0)
                { return false; }
                else {return true;}
            }
        }

        /// <summary>
        /// True only for a flux vector motor control together with an encoder card that passes
        /// IsEncoder.
        /// </summary>
        public bool IsPositioningAllowed
        {
            get
            {
                if (IsMotorControlOK && IsEncoder)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Main validation pass while homing is enabled. It clears the four error and info icons,
        /// then checks the setup and sets icons and forced values by case, then enables controls,
        /// then re-checks the Z channel and rebuilds the details text. For an encoder with a good
        /// motor control everything is enabled except the home limit. For an encoder with a bad
        /// motor control everything is disabled. Without an encoder, the home limit and the
        /// non-encoder controls are enabled.
        /// </summary>
        private void UpdateHomingEnabledStuff()
        {
            bool bIsEncoder = IsEncoder;
            bool bShowControls = true;    // Can't show controls if motor control incorrect
            
            Wizard.WizardErrorProvider.SetError(FeedbackSelectDescUnits, "");
            Wizard.WizardInfoProvider.SetError(MotorPsnFdbkDescUnits, "");
            Wizard.WizardErrorProvider.SetError(HomingInputSelectionLabel, "");
            Wizard.WizardErrorProvider.SetError(DIOLHomeLimitDescUnits, "");

            if (bIsEncoder)
            {
                if (IsMotorControlOK)
                {
                    //1. Setup MotorPositionFeedback
                    if (IsMotorFdbkOK == false)
                    {
                        //Updating feedback card accidently triggered change event for motor psn fdbk.                        
                        if (Wizard.GetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID).InternalValue == 0)
                        { Wizard.SetCachedParameter(MotorPsnFdbkIndirectControl.ParameterID, wizardForm.GetCachedParameter(FeedbackSelectIC.ParameterID).InternalValue.ToString()); }
                        else 
                        { Wizard.WizardInfoProvider.SetError(MotorPsnFdbkDescUnits, My.Resources.PF755_HomeCommon_Page2.MotorPsnFdbk_Warning); }
                    }
                    //2. Check for valid input selection
                    if (IsInputSelectionOK == false)
                    {
                        Wizard.WizardErrorProvider.SetError(HomingInputSelectionLabel, My.Resources.PF755_HomeCommon_Page2.InputSelection_Warning);
                    }
                    //3a. No need for EncoderPositionFeedback Select
                }
                else
                {
                    // The input and zero position popups are hidden because their controls are
                    // disabled in this case.
                    m_InputDetails.Visible = false;
                    m_ZeroPosition.Visible = false;
                    Wizard.WizardErrorProvider.SetError(FeedbackSelectDescUnits, My.Resources.PF755_HomeCommon_Page2.MotorControlError1 + System.Environment.NewLine
                                                        + My.Resources.PF755_HomeCommon_Page2.MotorControlError2 + System.Environment.NewLine
                                                        + My.Resources.PF755_HomeCommon_Page2.MotorControlError3);
                    
                    // if our Motor Control select isn't okay, we can't use any of these items
                    bShowControls = false;
                }
            }
            else
            {
                //Feedback card may have switch to none after doing card select
                // Set the known default if this has happened.
                if (FeedbackSelectIC.ParameterLinkID != null)
                {
                    HomeDICheckBox.Checked = true;
                    HomeMarkerCheckBox.Checked = false;
                    HoldAtHomeCheckBox.Checked = false;
                }
                //FeedbackSelect will never be invalid for this class
                //3c. Store value, no error chk unless IsDIOLHomeLimitOK is false
                if (IsDIOLHomeLimitOK)
                {
                    Wizard.WizardErrorProvider.SetError(DIOLHomeLimitDescUnits, "");
                }
                else
                {
                    Wizard.WizardErrorProvider.SetError(DIOLHomeLimitDescUnits, My.Resources.PF755_HomeCommon_Page2.HomeLimit_Warning + System.Environment.NewLine
                                                        + My.Resources.PF755_HomeCommon_Page2.HomeLimit_Warning2);
                }
            }
            //Enable/Disable Controls
            MotorPsnFdbkDescUnits.Enabled = (bIsEncoder && bShowControls); 
            DIOLHomeLimitDescUnits.Enabled = ((!bIsEncoder && bShowControls));
            HomingInputSelectionLabel.Enabled = bShowControls;
            InputDetailsButton.Enabled = bShowControls;
            HomeDICheckBox.Enabled = (bIsEncoder && bShowControls);
            HomeMarkerCheckBox.Enabled = (bIsEncoder && bShowControls);
            ZChannelEnableCheckBox.Enabled = (bIsEncoder && bShowControls);

            HomeDIInvCheckBox.Enabled = bShowControls;
            HoldAtHomeCheckBox.Enabled = (bIsEncoder && bShowControls);
            HomingAlarmCheckBox.Enabled = bShowControls;
            ProfileRunAlarmCheckBox.Enabled = bShowControls;

            DIFindHomeDescUnits.Enabled = bShowControls;
            DIRedefinePositionDescUnits.Enabled = bShowControls;
            FindHomeSpeedDescUnits.Enabled = bShowControls;
            FindHomeRampDescUnits.Enabled = bShowControls;
            UserHomePositionDescUnits.Enabled = bShowControls;
            NoteLabel.Enabled = bShowControls;

            AbsolutePositionModeLabel.Enabled = bShowControls;
            ZeroPositionCheckBox.Enabled = bShowControls;
            ZeroPositionButton.Enabled = bShowControls;
            ZChannelEnableErrorCheck();
            UpdateHomeDetailsText();
        }
        /// <summary>
        /// Attaches one change handler per card parameter. A parameter whose name contains "PR"
        /// gets the PPR handler and every other one gets the Z channel handler. Parameters already
        /// in m_EncoderCards are skipped.
        /// </summary>
        private void SubscribeToEncoderValueChangeEvents(ParameterID pid)
        {
            if (m_EncoderCards.Contains(pid))
            { return; }

            RADrvWizardControls.CachedParameter cp = Wizard.GetCachedParameter(pid);

            if (cp.pi.strName.Contains("PR"))
            { cp.ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(EncoderValueChangeEvent); }
            else
            { cp.ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(ZChannelEnableValueChangeEvent); }

            m_EncoderCards.Add(pid);
        }
        /// <summary>
        /// Binds the Z channel checkbox to the parameter that holds it on the selected card and
        /// reloads its checked state from bit 0. Port 0 disables the checkbox. Unselected, missing,
        /// wrong-family, and config 34, 35 or unknown cards return without rebinding. Config 36
        /// uses parameter 11 unless the card link number is 4, and every other accepted case uses
        /// parameter 1.
        /// </summary>
        private void UpdateZChannelEnable()
        {
            ParameterID pidFeedbackSelect = FeedbackSelectIC.ParameterID;
            ParameterID pidRealCard = FeedbackSelectIC.ParameterLinkID;
            // Don't show details until card feedback card has been selected
            if ((pidRealCard == null) || (pidFeedbackSelect == null) || 
                (pidFeedbackSelect.IsValid == false) || (pidRealCard.IsValid == false))
            { return; }

            if ((pidRealCard.Port == 0) && (pidFeedbackSelect != null))
            {   
                ZChannelEnableCheckBox.Enabled = false;
                return;
            }
            bool bExists = false;
            DeviceAccessObj.GetDoesParameterExists(pidRealCard, out bExists);
            if (bExists == false) return ;

            int nportFamCode;
            DeviceAccessObj.GetFamilyCode(pidRealCard.Port, out nportFamCode);
            if (nportFamCode != 160) return ;

            int nportCnfCode;
            DeviceAccessObj.GetConfigCode(pidRealCard.Port, out nportCnfCode);

            switch (nportCnfCode)
            {
                default:
                    return ;
                case 32:
                    ZChannelEnableCheckBox.ParameterID = new ParameterID(pidRealCard.Port, 1, ParameterType.RealParameter);
                    ZChannelEnableCheckBox.BitNumber = 0;
                    break;
                case 33:
                    if (pidRealCard.Number == 5)
                    {
                        ZChannelEnableCheckBox.ParameterID = new ParameterID(pidRealCard.Port, 1, ParameterType.RealParameter);
                        ZChannelEnableCheckBox.BitNumber = 0;
                    }
                    else
                    {
                        ZChannelEnableCheckBox.ParameterID = new ParameterID(pidRealCard.Port, 1, ParameterType.RealParameter);
                        ZChannelEnableCheckBox.BitNumber = 0;
                    }
                    break;
                case 36:
                    if (pidRealCard.Number == 4)
                    {
                        ZChannelEnableCheckBox.ParameterID = new ParameterID(pidRealCard.Port, 1, ParameterType.RealParameter);
                        ZChannelEnableCheckBox.BitNumber = 0;
                    }
                    else
                    {
                        ZChannelEnableCheckBox.ParameterID = new ParameterID(pidRealCard.Port, 11, ParameterType.RealParameter);
                        ZChannelEnableCheckBox.BitNumber = 0;
                    }
                    break;
                case 34:
                case 35:
                    return;
            }

            SubscribeToEncoderValueChangeEvents(ZChannelEnableCheckBox.ParameterID);
            // Reads bit 0 directly, because the checkbox was just rebound and its bit number was
            // set to 0.
            ZChannelEnableCheckBox.Checked = ((Wizard.GetCachedParameter(ZChannelEnableCheckBox.ParameterID).InternalValue
                                              & 1) == 1);
        }
        /// <summary>
        /// The parameter that EncPPRTextBox is currently bound to, which changes with the selected
        /// card.
        /// </summary>
        public ParameterID EncoderPPR { get { return EncPPRTextBox.ParameterID; } }
        /// <summary>
        /// Binds the PPR text box and its description to the card's pulses-per-revolution parameter
        /// and subscribes to its changes. Port 0 uses parameter 141 on port 0. Config 32 uses 2.
        /// Config 33 uses 15 if the link number is 5, else 45. Config 36 uses 2 if the link number
        /// is 4, else 12. Config 34, 35 or anything else keeps the previous binding.
        /// </summary>
        private void UpdateEncoderPPR()
        {
            ParameterID pidFeedbackSelect = FeedbackSelectIC.ParameterID;
            ParameterID pidRealCard = FeedbackSelectIC.ParameterLinkID;
            // Don't show details until card feedback card has been selected
            if ((pidRealCard == null) || (pidFeedbackSelect == null) ||
                (pidFeedbackSelect.IsValid == false) || (pidRealCard.IsValid == false))
            { return; }

            // Open/Closed loop will link to 1.141
            if ((pidRealCard.Port == 0) && (pidFeedbackSelect != null))
            {
                // Keeps the link's own parameter type here; the card cases below always use
                // RealParameter.
                EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 141, pidRealCard.Type);
                EncoderPPRDescUnits.ParameterID = EncPPRTextBox.ParameterID;
                SubscribeToEncoderValueChangeEvents(EncPPRTextBox.ParameterID);
                return;
            }

            bool bExists = false;
            DeviceAccessObj.GetDoesParameterExists(pidRealCard, out bExists);
            if (bExists == false) return ;

            int nportFamCode;
            DeviceAccessObj.GetFamilyCode(pidRealCard.Port, out nportFamCode);
            if (nportFamCode != 160) return ;

            int nportCnfCode;
            DeviceAccessObj.GetConfigCode(pidRealCard.Port, out nportCnfCode);

            switch(nportCnfCode)
            {
                default:
                    return ;
                case 32:
                    EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 2, ParameterType.RealParameter);
                    break;
                case 33:
                    if (pidRealCard.Number == 5)
                    { EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 15, ParameterType.RealParameter); }
                    else
                    { EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 45, ParameterType.RealParameter); }
                    break;
                case 36:
                    if (pidRealCard.Number == 4)
                    { EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 2, ParameterType.RealParameter); }
                    else
                    { EncPPRTextBox.ParameterID = new ParameterID(pidRealCard.Port, 12, ParameterType.RealParameter); }
                    break;
                case 34:
                case 35:
                    return;
            }
            EncoderPPRDescUnits.ParameterID = EncPPRTextBox.ParameterID;
            SubscribeToEncoderValueChangeEvents(EncPPRTextBox.ParameterID);
        }
        /// <summary>
        /// Shared handler for hold-at-home, home limit and motor position feedback changes; each
        /// re-runs the full homing validation.
        /// </summary>
        private void HomeCommonPageValueChangeEvents(object sender, EventArgs e)
        {
            UpdateHomingEnabledStuff();
        }
        /// <summary>
        /// The DI checkbox changes bit 1 of 731, so the input selection error, Z channel warning
        /// and description all follow.
        /// </summary>
        private void HomeDIValueChangeEvent(object sender, EventArgs e)
        {
            ZChannelEnableErrorCheck();
            InputSelectionErrorCheck();
            UpdateHomeDetailsText();
        }
        /// <summary>
        /// Setting ZChannelEnableCheckBox.Checked here raises its CheckedChanged handler, which
        /// re-runs ZChannelEnableErrorCheck before the explicit call below.
        /// </summary>
        private void HomeMarkerValueChangeEvent(object sender, EventArgs e)
        {
            // Enable the z channel when the marker pulse is chosen
            // it's a convenience thing.  Disable the z channel if he unselects the marker pulse.
            // All other marker options won't enable/disable the z channel
            if ((ZChannelEnableCheckBox.Checked) && (!HomeMarkerCheckBox.Checked))
            {
                ZChannelEnableCheckBox.Checked = false;
            }
            else if ((!ZChannelEnableCheckBox.Checked) && (HomeMarkerCheckBox.Checked))
            {
                ZChannelEnableCheckBox.Checked = true;
            }
            InputSelectionErrorCheck();
            ZChannelEnableErrorCheck();
            UpdateHomeDetailsText();
        }
        private void ZChannelEnableValueChangeEvent(object sender, EventArgs e)
        {
            ZChannelEnableErrorCheck();
        }
        /// <summary>
        /// Shows the input selection error while neither DI nor marker is checked, and clears it
        /// otherwise.
        /// </summary>
        private void InputSelectionErrorCheck()
        {
            if (!HomeDICheckBox.Checked && !HomeMarkerCheckBox.Checked)
            {
                Wizard.WizardErrorProvider.SetError(HomingInputSelectionLabel, My.Resources.PF755_HomeCommon_Page2.InputSelection_Warning);
            }
            else
            {
                Wizard.WizardErrorProvider.SetError(HomingInputSelectionLabel, "");
            }
        }
        /// <summary>
        /// Marker homing with the Z channel off puts a warning on the Z channel checkbox. Any other
        /// combination clears it.
        /// </summary>
        private void ZChannelEnableErrorCheck()
        {
            if((HomeMarkerCheckBox.Checked) && (!ZChannelEnableCheckBox.Checked))
            {
                ZChannelEnableCheckBox.AuxiliaryError = My.Resources.PF755_HomeCommon_Page2.ZChannelEnabled_Warning;
            }
            else
            {
                ZChannelEnableCheckBox.AuxiliaryError = "";
            }
        }
        /// <summary>
        /// Raised for every subscribed "PR" parameter. It only forwards when port and number match
        /// the PPR parameter currently bound to EncPPRTextBox, so stale subscriptions from an
        /// earlier card do nothing.
        /// </summary>
        void EncoderValueChangeEvent(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            ParameterID pidEnc = EncPPRTextBox.ParameterID;
            if ((pidEnc.Port != e.Port) || (pidEnc.Number != e.Parameter))
            { return; }
            RaiseParameterIDChange(pidEnc);
        }
        /// <summary>
        /// Any bus regulation mode other than DynamicBrake shows an info icon. Its text is
        /// formatted with the parameter description and the drive's own engineering name for value
        /// 2.
        /// </summary>
        private void BusRegModeAComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((int)BusRegulationModeAComboBox.SelectedEnum == (int)BusRegModeEnums.DynamicBrake)
            {
                Wizard.WizardInfoProvider.SetError(BusRegulationModeAComboBox, "");
            }
            else
            {
                string strEng = "";
                // Converts internal value 2 to the drive's display string, so the message names
                // the mode as the drive shows it.
                DeviceAccessObj.ConvertParameterInternalValueToEngineer(BusRegulationModeAComboBox.PortNumber, BusRegulationModeAComboBox.ParameterNumber, (int)BusRegModeEnums.DynamicBrake, out strEng);

                Wizard.WizardInfoProvider.SetError(BusRegulationModeAComboBox,
                         string.Format(My.Resources.PF755_HomeCommon_Page2.OverTravelWarning_Bus, BusRegulationModeADescUnits.Description, strEng));
            }
        }
        /// <summary>
        /// The first click creates the tool for the current PPR parameter. Later clicks reuse it
        /// and raise OnParamaterIDChangeEvent with the current PPR parameter, which may have
        /// changed since. Only an OK result copies the counts-per-unit internal value from the
        /// tool's cache into the wizard's.
        /// </summary>
        private void UnitCalcToolButton_Click(object sender, EventArgs e)
        {
            if (m_UCT == null)
            { m_UCT = new UnitCalcTool(DeviceAccessObj, m_GenericWizard, new ParameterID(EncPPRTextBox.PortNumber, EncPPRTextBox.ParameterNumber, EncPPRTextBox.ParameterID.Type)); }
            else
            { RaiseParameterIDChange(new ParameterID(EncPPRTextBox.PortNumber, EncPPRTextBox.ParameterNumber, EncPPRTextBox.ParameterID.Type)); }
            if (m_UCT.ShowDialog(Wizard) == DialogResult.OK)
            {
                Wizard.GetCachedParameter(CountsPerUnitTextBox.PortNumber, CountsPerUnitTextBox.ParameterNumber).
                    SetInternalValue(m_UCT.GetCachedParameter(CountsPerUnitTextBox.PortNumber,
                                    CountsPerUnitTextBox.ParameterNumber).InternalValue);
            }
        }
        public event ParameterID_Change_EventHandler OnParamaterIDChangeEvent;
        /// <summary>
        /// The handler copy is null-checked before the event is raised. With no subscribers the
        /// event args are built and dropped.
        /// </summary>
        public void RaiseParameterIDChange(ParameterID pid)
        {
            ParameterID_Change_EventHandler handler = OnParamaterIDChangeEvent;
            ParameterIDEventArgs e = new ParameterIDEventArgs(pid);
            if (handler != null)
            {
                OnParamaterIDChangeEvent(this, e);
            }
        }        
        /// <summary>
        /// Description display form events
        /// </summary>
        private void Wizard_Move(object sender, EventArgs e)   //moves all visible forms to where they should be
        {
            if (m_HomingDetails.Visible == true)
            { MoveDescriptions(HomingDetailsButton, m_HomingDetails); }
            if (m_InputDetails.Visible == true)
            { MoveDescriptions(InputDetailsButton, m_InputDetails); }
            if (m_ZeroPosition.Visible == true)
            { MoveDescriptions(ZeroPositionButton, m_ZeroPosition); }
        }
        /// <summary>
        /// Places the popup just below the control in screen coordinates. The start is the wizard
        /// frame size plus the control height and bottom margin, then every Location up the parent
        /// chain is added. For example, a 23-pixel-high button with margin 3 at (10,20) on a page
        /// at (200,50) in a wizard at (100,100), with frame differences 16 and 39: X =
        /// 16+10+200+100 = 326 and Y = 23+3+39+20+50+100 = 235.
        /// </summary>
        void MoveDescriptions(Control control, DescriptionForm descForm)
        {
            Point p = new Point((Wizard.Bounds.Width - Wizard.ClientRectangle.Width),
                (control.Height + control.Margin.Bottom + (Wizard.Bounds.Height - Wizard.ClientRectangle.Height)));
            while (control != null)
            {
                p.X += control.Location.X;
                p.Y += control.Location.Y;
                control = control.Parent;
            }
            descForm.Location = p;
        }
        private void ShowZeroPositionButton_Click(object sender, EventArgs e)
        {
            UpdateDescVisibility(ZeroPositionButton, m_ZeroPosition);
        }
        private void ShowInputDetailsButton_Click(object sender, EventArgs e)
        {
            UpdateDescVisibility(InputDetailsButton, m_InputDetails);
        }
        private void ShowHomingDetailsButton_Click(object sender, EventArgs e)
        {
            UpdateDescVisibility(HomingDetailsButton, m_HomingDetails);
        }
        /// <summary>
        /// Toggles a popup. Showing places it first and opens it owned by the wizard; hiding only
        /// clears Visible, so the same form instance is shown again later.
        /// </summary>
        void UpdateDescVisibility(Control control, DescriptionForm descForm)
        {
            if (descForm.Visible == false)
            {
                MoveDescriptions(control, descForm);
                descForm.Show(Wizard);
            }
            else
            {
                descForm.Visible = false;
            }
        }
        /// <summary>
        /// Hides all three popups. Used when the page is unshown or loses focus, so popups don't
        /// stay over other pages.
        /// </summary>
        void UnshowDetails()
        {
            m_HomingDetails.Visible = false;
            m_InputDetails.Visible = false;
            m_ZeroPosition.Visible = false;
        }
        #endregion Event Handlers

        /// <summary>
        /// Each edit first widens or narrows the control's range, then validates the value and
        /// writes it into the low five bits of 1213.
        /// </summary>
        private void StartingStepNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            UpdateStartStepMinMax();
            Update_StartingStep_Errors();
        }
        /// <summary>
        /// Loads the low five bits of 1213 (0 to 31) into the numeric control when they fit its
        /// range. A stored step of 0 or 17 to 31 shows the out-of-range error straight away.
        /// </summary>
        protected void UpdateStartStepValue()
        {
            int nStartStep = (Wizard.GetCachedParameter(portNumber, m_nStartStepParam).InternalValue) & 
                              31;
            if (((decimal)nStartStep <= StartingStepNumericUpDown.Maximum) && 
                ((decimal)nStartStep >= StartingStepNumericUpDown.Minimum))
            {
                StartingStepNumericUpDown.Value = (decimal)nStartStep;
            }
            if ((nStartStep < 1) || (nStartStep > 16))
            {
                //only happens when originally set up from 1213 and one of the bits are set.
                Update_StartingStep_Errors();
            }
        }
        /// <summary>
        /// Set once the range was already 1 to 16 on entry, after which UpdateStartStepMinMax
        /// returns immediately.
        /// </summary>
        bool m_bGoodStartStepMinMax;
        /// <summary>
        /// Moves the control's range toward 1 to 16 without cutting off the current value. With
        /// Minimum 0, Maximum 31 and Value 5, the first call sets 1 and 16. With Value 20, Maximum
        /// becomes 20 instead. The done flag is only set on a later call that finds exactly 1 and
        /// 16 already in place.
        /// </summary>
        protected void UpdateStartStepMinMax()
        {
            if (m_bGoodStartStepMinMax)
            { return; }
            bool bCorrectMin = false;
            bool bCorrectMax = false;

            int nStartStepVal = (int)Math.Round(StartingStepNumericUpDown.Value);
            int nStartStepMax = (int)Math.Round(StartingStepNumericUpDown.Maximum);
            int nStartStepMin = (int)Math.Round(StartingStepNumericUpDown.Minimum);
            if (nStartStepMin != 1)
            {
                nStartStepMin = Math.Min(1, nStartStepVal);
                StartingStepNumericUpDown.Minimum = (Decimal)nStartStepMin;
            }
            else
            {
                bCorrectMin = true;
            }

            if (nStartStepMax != 16)
            {
                nStartStepMax = Math.Max(16, nStartStepVal);
                StartingStepNumericUpDown.Maximum = (decimal)nStartStepMax;
            }
            else
            {
                bCorrectMax = true;
            }
            m_bGoodStartStepMinMax = bCorrectMin & bCorrectMax;
        }
        /// <summary>
        /// Skipped entirely while DisableStartStep is set. A step outside 1 to 16 shows the tooltip
        /// text as an error and writes nothing. A valid step is merged with bits 5 to 12 (mask
        /// 0x1FE0) of the cached 1213, keeping the homing and alarm bits. For example, cached 2053
        /// (bit 11 plus step 5) with a new step of 9 gives 9 + 2048 = 2057.
        /// </summary>
        private void Update_StartingStep_Errors()
        {
            if (m_bDisableStartStep == false)
            {
                int nStartStep = (int)Math.Round(StartingStepNumericUpDown.Value);
                if ((nStartStep < 1) || (nStartStep > 16))
                {
                    Wizard.WizardErrorProvider.SetError(StartingStepNumericUpDown, My.Resources.PF755_HomeCommon_Page2.StartStepToolTip2);
                    return;
                }
                else
                {
                    // Rebuild full value from original value
                    nStartStep = (nStartStep & 31) +
                                 ((Wizard.GetCachedParameter(portNumber, m_nStartStepParam).InternalValue) &
                                 0x1FE0);
                    Wizard.WizardErrorProvider.SetError(StartingStepNumericUpDown, "");
                    Wizard.GetCachedParameter(portNumber, m_nStartStepParam).SetInternalValue(nStartStep);
                }
            }
        }

        /// <summary>
        /// Adds a start-step entry to the base change list when the profile flag is set. Only the
        /// low five bits of 1213 are compared, against the drive value if changes were already
        /// applied, otherwise against the original value. Other bits of 1213 are left to the base
        /// comparison.
        /// </summary>
        public override System.Collections.ArrayList GetPendingChanges()
        {
            System.Collections.ArrayList pendingChanges = base.GetPendingChanges();

            // Do our own change comparison on 1.213
            if (ProfileControlsShown)
            {
                ParameterID pid213 = new ParameterID(portNumber, m_nStartStepParam, ParameterType.RealParameter);
                RADrvWizardControls.CachedParameter cp213 = Wizard.GetCachedParameter(pid213);
                int nOrig213 = (Wizard.GetAppliedChangesForParameter(pid213).Count > 0) ?
                                    (cp213.DriveInternalValue & 31)
                                    : (cp213.OriginalInternalValue & 31);
                int nNew213 = (Wizard.GetCachedParameter(pid213).InternalValue & 31);
                if (nOrig213 != nNew213)
                {
                    // The format receives the parameter number, its name, a bit-range label, a
                    // field label and the old and new step values.
                    pendingChanges.Add(string.Format(My.Resources.PF755_HomeCommon_Page2.change_start_step_val, m_nStartStepParam, cp213.pi.strName, "0-4", "StrStepSel", nOrig213, nNew213));
                }
            }

            return (pendingChanges);
        }

        /** called automatically whenever navigating to new page */
        public override void OnPageShow()
        {
            // Enablement is recomputed before the base shows the page, since feedback or motor
            // control may have changed on other pages.
            UpdateHomingEnabled();
            base.OnPageShow();
        }

        /// <summary>
        /// Hides the popups and re-enables the controls that the homing logic may have disabled
        /// before the base unshow runs, so those controls are not left greyed out while away from
        /// this page.
        /// </summary>
        public override void OnPageUnshow()
        {
            UnshowDetails();
            HomeDICheckBox.Enabled = true;
            HomeMarkerCheckBox.Enabled = true;
            ZChannelEnableCheckBox.Enabled = true;
            DIOLHomeLimitDescUnits.Enabled = true;
            
            DIFindHomeDescUnits.Enabled = true;
            DIRedefinePositionDescUnits.Enabled = true;
        
            base.OnPageUnshow();
        }
        
        protected override void OnLeave(EventArgs e)
        {
            UnshowDetails();
            base.OnLeave(e);
        }

        /// <summary>
        /// After the base reloads page parameters, the speed units label is recomputed because
        /// parameter 300 may have changed.
        /// </summary>
        public override void RefreshPageParameters()
        {
            base.RefreshPageParameters();
            UpdateHomeSpeedUnits();
        }

        private void UserHomePositionDescUnits_Paint(object sender, PaintEventArgs e)
        {

        }

        private void FindHomeSpeedDescUnits_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base is always called.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_HomeCommon_Page));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.HomingRoutineLabel = new System.Windows.Forms.Label();
            this.HomingDetailsButton = new System.Windows.Forms.Button();
            this.HomingTitleLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.NoteLabel = new System.Windows.Forms.Label();
            this.FindHomeSpeedDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.FindHomeSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.FindHomeRampDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.parameterTextBox1 = new RADrvWizardControls.ParameterTextBox();
            this.UserHomePositionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.UserHomePositionTextBox = new RADrvWizardControls.ParameterTextBox();
            this.FeedbackSelectIC = new RADrvWizardControls.ParameterIndirectControl();
            this.FeedbackSelectHolder = new RADrvWizardControls.PopupParameterHolder();
            this.FeedbackSelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.HomeDICheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.HomeMarkerCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.HomeDIInvCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.DIFindHomeDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.popupParameterHolder1 = new RADrvWizardControls.PopupParameterHolder();
            this.DIFindHomeIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.DIOLHomeLimitDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.DIOLHomeLimitHolder = new RADrvWizardControls.PopupParameterHolder();
            this.DIOLHomeLimitIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.DIRedefinePositionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.popupParameterHolder3 = new RADrvWizardControls.PopupParameterHolder();
            this.DIRedefinePositionIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.InputDetailsButton = new System.Windows.Forms.Button();
            this.MotorPsnFdbkDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.MotorPsnFdbkHolder = new RADrvWizardControls.PopupParameterHolder();
            this.MotorPsnFdbkIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.HoldAtHomeCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.HomingAlarmCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.ZChannelEnableCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.HomingInputSelectionLabel = new System.Windows.Forms.Label();
            this.ZeroPositionCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.AbsolutePositionModeLabel = new System.Windows.Forms.Label();
            this.ZeroPositionButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ProfileRunAlarmCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.EncoderExampleLabel = new System.Windows.Forms.Label();
            this.EncoderPPRDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.EncPPRTextBox = new RADrvWizardControls.ParameterTextBox();
            this.UnitCalcToolButton = new System.Windows.Forms.Button();
            this.CountsPerUnitDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.CountsPerUnitTextBox = new RADrvWizardControls.ParameterTextBox();
            this.NegativeTorqueLimitDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.NegativeTorqueLimitTextBox = new RADrvWizardControls.ParameterTextBox();
            this.RegenPowerLimitDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.RegenPowerLimitTextBox = new RADrvWizardControls.ParameterTextBox();
            this.DBResistorTypeDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.DBResistorComboBox = new RADrvWizardControls.ParameterComboBox();
            this.BusRegulationModeADescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.BusRegulationModeAComboBox = new RADrvWizardControls.ParameterComboBox();
            this.StartingStepNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StartingStepLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.EnableHomingRadioButton = new RADrvWizardControls.ParameterRadioButton();
            this.FindHomeSpeedDescUnits.SuspendLayout();
            this.FindHomeRampDescUnits.SuspendLayout();
            this.UserHomePositionDescUnits.SuspendLayout();
            this.FeedbackSelectDescUnits.SuspendLayout();
            this.DIFindHomeDescUnits.SuspendLayout();
            this.DIOLHomeLimitDescUnits.SuspendLayout();
            this.DIRedefinePositionDescUnits.SuspendLayout();
            this.MotorPsnFdbkDescUnits.SuspendLayout();
            this.EncoderPPRDescUnits.SuspendLayout();
            this.CountsPerUnitDescUnits.SuspendLayout();
            this.NegativeTorqueLimitDescUnits.SuspendLayout();
            this.RegenPowerLimitDescUnits.SuspendLayout();
            this.DBResistorTypeDescUnits.SuspendLayout();
            this.BusRegulationModeADescUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StartingStepNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // HomingRoutineLabel
            // 
            resources.ApplyResources(this.HomingRoutineLabel, "HomingRoutineLabel");
            this.HomingRoutineLabel.Name = "HomingRoutineLabel";
            // 
            // HomingDetailsButton
            // 
            resources.ApplyResources(this.HomingDetailsButton, "HomingDetailsButton");
            this.HomingDetailsButton.Name = "HomingDetailsButton";
            this.HomingDetailsButton.UseVisualStyleBackColor = true;
            this.HomingDetailsButton.Click += new System.EventHandler(this.ShowHomingDetailsButton_Click);
            // 
            // HomingTitleLabel
            // 
            resources.ApplyResources(this.HomingTitleLabel, "HomingTitleLabel");
            this.HomingTitleLabel.Name = "HomingTitleLabel";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // NoteLabel
            // 
            resources.ApplyResources(this.NoteLabel, "NoteLabel");
            this.NoteLabel.Name = "NoteLabel";
            // 
            // FindHomeSpeedDescUnits
            // 
            this.FindHomeSpeedDescUnits.Controls.Add(this.FindHomeSpeedTextBox);
            resources.ApplyResources(this.FindHomeSpeedDescUnits, "FindHomeSpeedDescUnits");
            this.FindHomeSpeedDescUnits.Name = "FindHomeSpeedDescUnits";
            this.FindHomeSpeedDescUnits.Paint += new System.Windows.Forms.PaintEventHandler(this.FindHomeSpeedDescUnits_Paint);
            // 
            // FindHomeSpeedTextBox
            // 
            this.FindHomeSpeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.FindHomeSpeedTextBox, "FindHomeSpeedTextBox");
            this.FindHomeSpeedTextBox.Name = "FindHomeSpeedTextBox";
            this.FindHomeSpeedTextBox.OverrideParameterBounds = false;
            this.FindHomeSpeedTextBox.ParameterID = new ParameterID(0, 735, ParameterType.RealParameter);
            this.FindHomeSpeedTextBox.ParameterNumber = 735;
            this.FindHomeSpeedTextBox.PortNumber = 0;
            this.FindHomeSpeedTextBox.UserEngMaxValue = "0";
            this.FindHomeSpeedTextBox.UserEngMinValue = "0";
            this.FindHomeSpeedTextBox.UserInternalMaxValue = 0;
            this.FindHomeSpeedTextBox.UserInternalMinValue = 0;
            // 
            // FindHomeRampDescUnits
            // 
            this.FindHomeRampDescUnits.Controls.Add(this.parameterTextBox1);
            resources.ApplyResources(this.FindHomeRampDescUnits, "FindHomeRampDescUnits");
            this.FindHomeRampDescUnits.Name = "FindHomeRampDescUnits";
            // 
            // parameterTextBox1
            // 
            this.parameterTextBox1.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.parameterTextBox1, "parameterTextBox1");
            this.parameterTextBox1.Name = "parameterTextBox1";
            this.parameterTextBox1.OverrideParameterBounds = false;
            this.parameterTextBox1.ParameterID = new ParameterID(0, 736, ParameterType.RealParameter);
            this.parameterTextBox1.ParameterNumber = 736;
            this.parameterTextBox1.PortNumber = 0;
            this.parameterTextBox1.UserEngMaxValue = "0";
            this.parameterTextBox1.UserEngMinValue = "0";
            this.parameterTextBox1.UserInternalMaxValue = 0;
            this.parameterTextBox1.UserInternalMinValue = 0;
            // 
            // UserHomePositionDescUnits
            // 
            this.UserHomePositionDescUnits.Controls.Add(this.UserHomePositionTextBox);
            resources.ApplyResources(this.UserHomePositionDescUnits, "UserHomePositionDescUnits");
            this.UserHomePositionDescUnits.Name = "UserHomePositionDescUnits";
            this.UserHomePositionDescUnits.Paint += new System.Windows.Forms.PaintEventHandler(this.UserHomePositionDescUnits_Paint);
            // 
            // UserHomePositionTextBox
            // 
            this.UserHomePositionTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.UserHomePositionTextBox, "UserHomePositionTextBox");
            this.UserHomePositionTextBox.Name = "UserHomePositionTextBox";
            this.UserHomePositionTextBox.OverrideParameterBounds = false;
            this.UserHomePositionTextBox.ParameterID = new ParameterID(0, 738, ParameterType.RealParameter);
            this.UserHomePositionTextBox.ParameterNumber = 738;
            this.UserHomePositionTextBox.PortNumber = 0;
            this.UserHomePositionTextBox.UserEngMaxValue = "0";
            this.UserHomePositionTextBox.UserEngMinValue = "0";
            this.UserHomePositionTextBox.UserInternalMaxValue = 0;
            this.UserHomePositionTextBox.UserInternalMinValue = 0;
            // 
            // FeedbackSelectIC
            // 
            this.FeedbackSelectIC.HideReserved = true;
            this.FeedbackSelectIC.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.FeedbackSelectIC, "FeedbackSelectIC");
            this.FeedbackSelectIC.Name = "FeedbackSelectIC";
            this.FeedbackSelectIC.ParameterID = new ParameterID(0, 125, ParameterType.RealParameter);
            this.FeedbackSelectHolder.CollapsibleControl = this.FeedbackSelectIC;
            resources.ApplyResources(this.FeedbackSelectHolder, "FeedbackSelectHolder");
            this.FeedbackSelectHolder.Name = "FeedbackSelectHolder";
            // 
            // FeedbackSelectDescUnits
            // 
            this.FeedbackSelectDescUnits.Controls.Add(this.FeedbackSelectHolder);
            resources.ApplyResources(this.FeedbackSelectDescUnits, "FeedbackSelectDescUnits");
            this.FeedbackSelectDescUnits.Name = "FeedbackSelectDescUnits";
            this.FeedbackSelectDescUnits.ParameterID = new ParameterID(0, 125, ParameterType.RealParameter);
            // 
            // HomeDICheckBox
            // 
            resources.ApplyResources(this.HomeDICheckBox, "HomeDICheckBox");
            this.HomeDICheckBox.BitNumber = 1;
            this.HomeDICheckBox.KeepFocusWhenInvalid = false;
            this.HomeDICheckBox.Name = "HomeDICheckBox";
            this.HomeDICheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.HomeDICheckBox.ParameterNumber = 731;
            this.HomeDICheckBox.UseVisualStyleBackColor = true;
            this.HomeDICheckBox.CheckedChanged += new System.EventHandler(this.HomeDIValueChangeEvent);
            // 
            // HomeMarkerCheckBox
            // 
            resources.ApplyResources(this.HomeMarkerCheckBox, "HomeMarkerCheckBox");
            this.HomeMarkerCheckBox.BitNumber = 2;
            this.HomeMarkerCheckBox.KeepFocusWhenInvalid = false;
            this.HomeMarkerCheckBox.Name = "HomeMarkerCheckBox";
            this.HomeMarkerCheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.HomeMarkerCheckBox.ParameterNumber = 731;
            this.HomeMarkerCheckBox.UseVisualStyleBackColor = true;
            this.HomeMarkerCheckBox.CheckedChanged += new System.EventHandler(this.HomeMarkerValueChangeEvent);
            // 
            // HomeDIInvCheckBox
            // 
            resources.ApplyResources(this.HomeDIInvCheckBox, "HomeDIInvCheckBox");
            this.HomeDIInvCheckBox.BitNumber = 6;
            this.HomeDIInvCheckBox.KeepFocusWhenInvalid = false;
            this.HomeDIInvCheckBox.Name = "HomeDIInvCheckBox";
            this.HomeDIInvCheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.HomeDIInvCheckBox.ParameterNumber = 731;
            this.HomeDIInvCheckBox.UseVisualStyleBackColor = true;
            // 
            // DIFindHomeDescUnits
            // 
            this.DIFindHomeDescUnits.Controls.Add(this.popupParameterHolder1);
            resources.ApplyResources(this.DIFindHomeDescUnits, "DIFindHomeDescUnits");
            this.DIFindHomeDescUnits.Name = "DIFindHomeDescUnits";
            this.DIFindHomeDescUnits.ParameterID = new ParameterID(0, 732, ParameterType.RealParameter);
            // 
            // popupParameterHolder1
            // 
            this.popupParameterHolder1.CollapsibleControl = this.DIFindHomeIndirectControl;
            resources.ApplyResources(this.popupParameterHolder1, "popupParameterHolder1");
            this.popupParameterHolder1.Name = "popupParameterHolder1";
            // 
            // DIFindHomeIndirectControl
            // 
            this.DIFindHomeIndirectControl.HideReserved = true;
            this.DIFindHomeIndirectControl.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DIFindHomeIndirectControl, "DIFindHomeIndirectControl");
            this.DIFindHomeIndirectControl.Name = "DIFindHomeIndirectControl";
            this.DIFindHomeIndirectControl.ParameterID = new ParameterID(0, 732, ParameterType.RealParameter);
            // 
            // DIOLHomeLimitDescUnits
            // 
            this.DIOLHomeLimitDescUnits.Controls.Add(this.DIOLHomeLimitHolder);
            resources.ApplyResources(this.DIOLHomeLimitDescUnits, "DIOLHomeLimitDescUnits");
            this.DIOLHomeLimitDescUnits.Name = "DIOLHomeLimitDescUnits";
            this.DIOLHomeLimitDescUnits.ParameterID = new ParameterID(0, 734, ParameterType.RealParameter);
            // 
            // DIOLHomeLimitHolder
            // 
            this.DIOLHomeLimitHolder.CollapsibleControl = this.DIOLHomeLimitIndirectControl;
            resources.ApplyResources(this.DIOLHomeLimitHolder, "DIOLHomeLimitHolder");
            this.DIOLHomeLimitHolder.Name = "DIOLHomeLimitHolder";
            // 
            // DIOLHomeLimitIndirectControl
            // 
            this.DIOLHomeLimitIndirectControl.HideReserved = true;
            this.DIOLHomeLimitIndirectControl.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DIOLHomeLimitIndirectControl, "DIOLHomeLimitIndirectControl");
            this.DIOLHomeLimitIndirectControl.Name = "DIOLHomeLimitIndirectControl";
            this.DIOLHomeLimitIndirectControl.ParameterID = new ParameterID(0, 734, ParameterType.RealParameter);
            // 
            // DIRedefinePositionDescUnits
            // 
            this.DIRedefinePositionDescUnits.Controls.Add(this.popupParameterHolder3);
            resources.ApplyResources(this.DIRedefinePositionDescUnits, "DIRedefinePositionDescUnits");
            this.DIRedefinePositionDescUnits.Name = "DIRedefinePositionDescUnits";
            this.DIRedefinePositionDescUnits.ParameterID = new ParameterID(0, 733, ParameterType.RealParameter);
            // 
            // popupParameterHolder3
            // 
            this.popupParameterHolder3.CollapsibleControl = this.DIRedefinePositionIndirectControl;
            resources.ApplyResources(this.popupParameterHolder3, "popupParameterHolder3");
            this.popupParameterHolder3.Name = "popupParameterHolder3";
            // 
            // DIRedefinePositionIndirectControl
            // 
            this.DIRedefinePositionIndirectControl.HideReserved = true;
            this.DIRedefinePositionIndirectControl.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DIRedefinePositionIndirectControl, "DIRedefinePositionIndirectControl");
            this.DIRedefinePositionIndirectControl.Name = "DIRedefinePositionIndirectControl";
            this.DIRedefinePositionIndirectControl.ParameterID = new ParameterID(0, 733, ParameterType.RealParameter);
            // 
            // InputDetailsButton
            // 
            resources.ApplyResources(this.InputDetailsButton, "InputDetailsButton");
            this.InputDetailsButton.Name = "InputDetailsButton";
            this.InputDetailsButton.UseVisualStyleBackColor = true;
            this.InputDetailsButton.Click += new System.EventHandler(this.ShowInputDetailsButton_Click);
            // 
            // MotorPsnFdbkDescUnits
            // 
            this.MotorPsnFdbkDescUnits.Controls.Add(this.MotorPsnFdbkHolder);
            resources.ApplyResources(this.MotorPsnFdbkDescUnits, "MotorPsnFdbkDescUnits");
            this.MotorPsnFdbkDescUnits.Name = "MotorPsnFdbkDescUnits";
            this.MotorPsnFdbkDescUnits.ParameterID = new ParameterID(0, 135, ParameterType.RealParameter);
            // 
            // MotorPsnFdbkHolder
            // 
            this.MotorPsnFdbkHolder.CollapsibleControl = this.MotorPsnFdbkIndirectControl;
            resources.ApplyResources(this.MotorPsnFdbkHolder, "MotorPsnFdbkHolder");
            this.MotorPsnFdbkHolder.Name = "MotorPsnFdbkHolder";
            // 
            // MotorPsnFdbkIndirectControl
            // 
            this.MotorPsnFdbkIndirectControl.HideReserved = true;
            this.MotorPsnFdbkIndirectControl.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MotorPsnFdbkIndirectControl, "MotorPsnFdbkIndirectControl");
            this.MotorPsnFdbkIndirectControl.Name = "MotorPsnFdbkIndirectControl";
            this.MotorPsnFdbkIndirectControl.ParameterID = new ParameterID(0, 135, ParameterType.RealParameter);
            // 
            // HoldAtHomeCheckBox
            // 
            resources.ApplyResources(this.HoldAtHomeCheckBox, "HoldAtHomeCheckBox");
            this.HoldAtHomeCheckBox.BitNumber = 7;
            this.HoldAtHomeCheckBox.KeepFocusWhenInvalid = false;
            this.HoldAtHomeCheckBox.Name = "HoldAtHomeCheckBox";
            this.HoldAtHomeCheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.HoldAtHomeCheckBox.ParameterNumber = 731;
            this.HoldAtHomeCheckBox.UseVisualStyleBackColor = true;
            this.HoldAtHomeCheckBox.CheckedChanged += new System.EventHandler(this.HomeCommonPageValueChangeEvents);
            // 
            // HomingAlarmCheckBox
            // 
            resources.ApplyResources(this.HomingAlarmCheckBox, "HomingAlarmCheckBox");
            this.HomingAlarmCheckBox.BitNumber = 5;
            this.HomingAlarmCheckBox.KeepFocusWhenInvalid = false;
            this.HomingAlarmCheckBox.Name = "HomingAlarmCheckBox";
            this.HomingAlarmCheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.HomingAlarmCheckBox.ParameterNumber = 731;
            this.HomingAlarmCheckBox.UseVisualStyleBackColor = true;
            // 
            // ZChannelEnableCheckBox
            // 
            resources.ApplyResources(this.ZChannelEnableCheckBox, "ZChannelEnableCheckBox");
            this.ZChannelEnableCheckBox.BitNumber = 2;
            this.ZChannelEnableCheckBox.KeepFocusWhenInvalid = false;
            this.ZChannelEnableCheckBox.Name = "ZChannelEnableCheckBox";
            this.ZChannelEnableCheckBox.ParameterID = new ParameterID(0, 731, ParameterType.RealParameter);
            this.ZChannelEnableCheckBox.ParameterNumber = 731;
            this.ZChannelEnableCheckBox.UseVisualStyleBackColor = true;
            this.ZChannelEnableCheckBox.CheckedChanged += new System.EventHandler(this.ZChannelEnableValueChangeEvent);
            // 
            // HomingInputSelectionLabel
            // 
            resources.ApplyResources(this.HomingInputSelectionLabel, "HomingInputSelectionLabel");
            this.HomingInputSelectionLabel.Name = "HomingInputSelectionLabel";
            // 
            // ZeroPositionCheckBox
            // 
            resources.ApplyResources(this.ZeroPositionCheckBox, "ZeroPositionCheckBox");
            this.ZeroPositionCheckBox.BitNumber = 4;
            this.ZeroPositionCheckBox.KeepFocusWhenInvalid = false;
            this.ZeroPositionCheckBox.Name = "ZeroPositionCheckBox";
            this.ZeroPositionCheckBox.ParameterID = new ParameterID(0, 721, ParameterType.RealParameter);
            this.ZeroPositionCheckBox.ParameterNumber = 721;
            this.ZeroPositionCheckBox.UseVisualStyleBackColor = true;
            // 
            // AbsolutePositionModeLabel
            // 
            resources.ApplyResources(this.AbsolutePositionModeLabel, "AbsolutePositionModeLabel");
            this.AbsolutePositionModeLabel.Name = "AbsolutePositionModeLabel";
            // 
            // ZeroPositionButton
            // 
            resources.ApplyResources(this.ZeroPositionButton, "ZeroPositionButton");
            this.ZeroPositionButton.Name = "ZeroPositionButton";
            this.ZeroPositionButton.UseVisualStyleBackColor = true;
            this.ZeroPositionButton.Click += new System.EventHandler(this.ShowZeroPositionButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ProfileRunAlarmCheckBox
            // 
            resources.ApplyResources(this.ProfileRunAlarmCheckBox, "ProfileRunAlarmCheckBox");
            this.ProfileRunAlarmCheckBox.BitNumber = 12;
            this.ProfileRunAlarmCheckBox.KeepFocusWhenInvalid = false;
            this.ProfileRunAlarmCheckBox.Name = "ProfileRunAlarmCheckBox";
            this.ProfileRunAlarmCheckBox.ParameterID = new ParameterID(0, m_nStartStepParam, ParameterType.RealParameter);
            this.ProfileRunAlarmCheckBox.ParameterNumber = m_nStartStepParam;
            this.ProfileRunAlarmCheckBox.UseVisualStyleBackColor = true;
            // 
            // EncoderExampleLabel
            // 
            resources.ApplyResources(this.EncoderExampleLabel, "EncoderExampleLabel");
            this.EncoderExampleLabel.Name = "EncoderExampleLabel";
            // 
            // EncoderPPRDescUnits
            // 
            this.EncoderPPRDescUnits.Controls.Add(this.EncPPRTextBox);
            resources.ApplyResources(this.EncoderPPRDescUnits, "EncoderPPRDescUnits");
            this.EncoderPPRDescUnits.Name = "EncoderPPRDescUnits";
            // 
            // EncPPRTextBox
            // 
            this.EncPPRTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EncPPRTextBox, "EncPPRTextBox");
            this.EncPPRTextBox.Name = "EncPPRTextBox";
            this.EncPPRTextBox.OverrideParameterBounds = false;
            this.EncPPRTextBox.ParameterID = new ParameterID(0, 141, ParameterType.RealParameter);
            this.EncPPRTextBox.ParameterNumber = 141;
            this.EncPPRTextBox.PortNumber = 0;
            this.EncPPRTextBox.UserEngMaxValue = "0";
            this.EncPPRTextBox.UserEngMinValue = "0";
            this.EncPPRTextBox.UserInternalMaxValue = 0;
            this.EncPPRTextBox.UserInternalMinValue = 0;
            // 
            // UnitCalcToolButton
            // 
            resources.ApplyResources(this.UnitCalcToolButton, "UnitCalcToolButton");
            this.UnitCalcToolButton.Name = "UnitCalcToolButton";
            this.UnitCalcToolButton.UseVisualStyleBackColor = true;
            this.UnitCalcToolButton.Click += new System.EventHandler(this.UnitCalcToolButton_Click);
            // 
            // CountsPerUnitDescUnits
            // 
            this.CountsPerUnitDescUnits.Controls.Add(this.CountsPerUnitTextBox);
            resources.ApplyResources(this.CountsPerUnitDescUnits, "CountsPerUnitDescUnits");
            this.CountsPerUnitDescUnits.Name = "CountsPerUnitDescUnits";
            // 
            // CountsPerUnitTextBox
            // 
            this.CountsPerUnitTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.CountsPerUnitTextBox, "CountsPerUnitTextBox");
            this.CountsPerUnitTextBox.Name = "CountsPerUnitTextBox";
            this.CountsPerUnitTextBox.OverrideParameterBounds = false;
            this.CountsPerUnitTextBox.ParameterID = new ParameterID(0, 1215, ParameterType.RealParameter);
            this.CountsPerUnitTextBox.ParameterNumber = 1215;
            this.CountsPerUnitTextBox.PortNumber = 0;
            this.CountsPerUnitTextBox.UserEngMaxValue = "0";
            this.CountsPerUnitTextBox.UserEngMinValue = "0";
            this.CountsPerUnitTextBox.UserInternalMaxValue = 0;
            this.CountsPerUnitTextBox.UserInternalMinValue = 0;
            // 
            // NegativeTorqueLimitDescUnits
            // 
            this.NegativeTorqueLimitDescUnits.Controls.Add(this.NegativeTorqueLimitTextBox);
            resources.ApplyResources(this.NegativeTorqueLimitDescUnits, "NegativeTorqueLimitDescUnits");
            this.NegativeTorqueLimitDescUnits.Name = "NegativeTorqueLimitDescUnits";
            // 
            // NegativeTorqueLimitTextBox
            // 
            this.NegativeTorqueLimitTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.NegativeTorqueLimitTextBox, "NegativeTorqueLimitTextBox");
            this.NegativeTorqueLimitTextBox.Name = "NegativeTorqueLimitTextBox";
            this.NegativeTorqueLimitTextBox.OverrideParameterBounds = false;
            this.NegativeTorqueLimitTextBox.ParameterID = new ParameterID(0, 671, ParameterType.RealParameter);
            this.NegativeTorqueLimitTextBox.ParameterNumber = 671;
            this.NegativeTorqueLimitTextBox.PortNumber = 0;
            this.NegativeTorqueLimitTextBox.UserEngMaxValue = "0";
            this.NegativeTorqueLimitTextBox.UserEngMinValue = "0";
            this.NegativeTorqueLimitTextBox.UserInternalMaxValue = 0;
            this.NegativeTorqueLimitTextBox.UserInternalMinValue = 0;
            // 
            // RegenPowerLimitDescUnits
            // 
            this.RegenPowerLimitDescUnits.Controls.Add(this.RegenPowerLimitTextBox);
            resources.ApplyResources(this.RegenPowerLimitDescUnits, "RegenPowerLimitDescUnits");
            this.RegenPowerLimitDescUnits.Name = "RegenPowerLimitDescUnits";
            // 
            // RegenPowerLimitTextBox
            // 
            this.RegenPowerLimitTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RegenPowerLimitTextBox, "RegenPowerLimitTextBox");
            this.RegenPowerLimitTextBox.Name = "RegenPowerLimitTextBox";
            this.RegenPowerLimitTextBox.OverrideParameterBounds = false;
            this.RegenPowerLimitTextBox.ParameterID = new ParameterID(0, 426, ParameterType.RealParameter);
            this.RegenPowerLimitTextBox.ParameterNumber = 426;
            this.RegenPowerLimitTextBox.PortNumber = 0;
            this.RegenPowerLimitTextBox.UserEngMaxValue = "0";
            this.RegenPowerLimitTextBox.UserEngMinValue = "0";
            this.RegenPowerLimitTextBox.UserInternalMaxValue = 0;
            this.RegenPowerLimitTextBox.UserInternalMinValue = 0;
            // 
            // DBResistorTypeDescUnits
            // 
            this.DBResistorTypeDescUnits.Controls.Add(this.DBResistorComboBox);
            resources.ApplyResources(this.DBResistorTypeDescUnits, "DBResistorTypeDescUnits");
            this.DBResistorTypeDescUnits.Name = "DBResistorTypeDescUnits";
            // 
            // DBResistorComboBox
            // 
            this.DBResistorComboBox.AllowReserved = false;
            this.DBResistorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DBResistorComboBox.FormattingEnabled = true;
            this.DBResistorComboBox.HideReserved = true;
            this.DBResistorComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DBResistorComboBox, "DBResistorComboBox");
            this.DBResistorComboBox.Name = "DBResistorComboBox";
            this.DBResistorComboBox.ParameterID = new ParameterID(0, 382, ParameterType.RealParameter);
            this.DBResistorComboBox.ParameterNumber = 382;
            this.DBResistorComboBox.PortNumber = 0;
            this.DBResistorComboBox.SelectedEnum = -1;
            // 
            // BusRegulationModeADescUnits
            // 
            this.BusRegulationModeADescUnits.Controls.Add(this.BusRegulationModeAComboBox);
            resources.ApplyResources(this.BusRegulationModeADescUnits, "BusRegulationModeADescUnits");
            this.BusRegulationModeADescUnits.Name = "BusRegulationModeADescUnits";
            // 
            // BusRegulationModeAComboBox
            // 
            this.BusRegulationModeAComboBox.AllowReserved = false;
            this.BusRegulationModeAComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BusRegulationModeAComboBox.FormattingEnabled = true;
            this.BusRegulationModeAComboBox.HideReserved = true;
            this.BusRegulationModeAComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.BusRegulationModeAComboBox, "BusRegulationModeAComboBox");
            this.BusRegulationModeAComboBox.Name = "BusRegulationModeAComboBox";
            this.BusRegulationModeAComboBox.ParameterID = new ParameterID(0, 372, ParameterType.RealParameter);
            this.BusRegulationModeAComboBox.ParameterNumber = 372;
            this.BusRegulationModeAComboBox.PortNumber = 0;
            this.BusRegulationModeAComboBox.SelectedEnum = -1;
            this.BusRegulationModeAComboBox.SelectedIndexChanged += new System.EventHandler(this.BusRegModeAComboBox_SelectedIndexChanged);
            // 
            // StartingStepNumericUpDown
            // 
            resources.ApplyResources(this.StartingStepNumericUpDown, "StartingStepNumericUpDown");
            this.StartingStepNumericUpDown.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.StartingStepNumericUpDown.Name = "StartingStepNumericUpDown";
            this.StartingStepNumericUpDown.ValueChanged += new System.EventHandler(this.StartingStepNumericUpDown_ValueChanged);
            // 
            // StartingStepLabel
            // 
            resources.ApplyResources(this.StartingStepLabel, "StartingStepLabel");
            this.StartingStepLabel.Name = "StartingStepLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // EnableHomingRadioButton
            // 
            this.EnableHomingRadioButton.BitNumber = 11;
            resources.ApplyResources(this.EnableHomingRadioButton, "EnableHomingRadioButton");
            this.EnableHomingRadioButton.KeepFocusWhenInvalid = false;
            this.EnableHomingRadioButton.Name = "EnableHomingRadioButton";
            this.EnableHomingRadioButton.ParameterID = new ParameterID(0, m_nStartStepParam, ParameterType.RealParameter);
            this.EnableHomingRadioButton.ParameterNumber = m_nStartStepParam;
            this.EnableHomingRadioButton.BitStateChanged += new System.EventHandler(this.EnableHomingValueChangeEvent);
            // 
            // PF755_HomeCommon_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DIFindHomeDescUnits);
            this.Controls.Add(this.EnableHomingRadioButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.StartingStepNumericUpDown);
            this.Controls.Add(this.StartingStepLabel);
            this.Controls.Add(this.EncoderExampleLabel);
            this.Controls.Add(this.EncoderPPRDescUnits);
            this.Controls.Add(this.UnitCalcToolButton);
            this.Controls.Add(this.CountsPerUnitDescUnits);
            this.Controls.Add(this.NegativeTorqueLimitDescUnits);
            this.Controls.Add(this.RegenPowerLimitDescUnits);
            this.Controls.Add(this.DBResistorTypeDescUnits);
            this.Controls.Add(this.BusRegulationModeADescUnits);
            this.Controls.Add(this.ProfileRunAlarmCheckBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ZeroPositionButton);
            this.Controls.Add(this.AbsolutePositionModeLabel);
            this.Controls.Add(this.ZeroPositionCheckBox);
            this.Controls.Add(this.HomingInputSelectionLabel);
            this.Controls.Add(this.ZChannelEnableCheckBox);
            this.Controls.Add(this.HomingAlarmCheckBox);
            this.Controls.Add(this.HoldAtHomeCheckBox);
            this.Controls.Add(this.MotorPsnFdbkDescUnits);
            this.Controls.Add(this.InputDetailsButton);
            this.Controls.Add(this.DIRedefinePositionDescUnits);
            this.Controls.Add(this.DIOLHomeLimitDescUnits);
            this.Controls.Add(this.HomeDIInvCheckBox);
            this.Controls.Add(this.HomeMarkerCheckBox);
            this.Controls.Add(this.HomeDICheckBox);
            this.Controls.Add(this.FeedbackSelectDescUnits);
            this.Controls.Add(this.UserHomePositionDescUnits);
            this.Controls.Add(this.FindHomeRampDescUnits);
            this.Controls.Add(this.FindHomeSpeedDescUnits);
            this.Controls.Add(this.NoteLabel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.HomingTitleLabel);
            this.Controls.Add(this.HomingDetailsButton);
            this.Controls.Add(this.HomingRoutineLabel);
            this.Controls.Add(this.TitleLabel);
            this.Name = "PF755_HomeCommon_Page";
            this.FindHomeSpeedDescUnits.ResumeLayout(false);
            this.FindHomeSpeedDescUnits.PerformLayout();
            this.FindHomeRampDescUnits.ResumeLayout(false);
            this.FindHomeRampDescUnits.PerformLayout();
            this.UserHomePositionDescUnits.ResumeLayout(false);
            this.UserHomePositionDescUnits.PerformLayout();
            this.FeedbackSelectDescUnits.ResumeLayout(false);
            this.DIFindHomeDescUnits.ResumeLayout(false);
            this.DIOLHomeLimitDescUnits.ResumeLayout(false);
            this.DIRedefinePositionDescUnits.ResumeLayout(false);
            this.MotorPsnFdbkDescUnits.ResumeLayout(false);
            this.EncoderPPRDescUnits.ResumeLayout(false);
            this.EncoderPPRDescUnits.PerformLayout();
            this.CountsPerUnitDescUnits.ResumeLayout(false);
            this.CountsPerUnitDescUnits.PerformLayout();
            this.NegativeTorqueLimitDescUnits.ResumeLayout(false);
            this.NegativeTorqueLimitDescUnits.PerformLayout();
            this.RegenPowerLimitDescUnits.ResumeLayout(false);
            this.RegenPowerLimitDescUnits.PerformLayout();
            this.DBResistorTypeDescUnits.ResumeLayout(false);
            this.BusRegulationModeADescUnits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StartingStepNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

	} // End Class

} // End Namespace
