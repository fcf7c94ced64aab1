/*
 * Edits the speed-feedback settings for encoder 1 and an optional encoder 2 by moving values
 * between this page's controls and the wizard's cached drive parameters. The constructor that
 * takes the parent form must be used, because it supplies the port that every cached-parameter
 * lookup here relies on. Most parameters are handled by the bound parameter controls and the base
 * page. Parameter 27 (feedback mode) and parameters 32 and 37 (voltage monitoring) are mapped by
 * hand: UI handlers write them into the cache and set Dirty, while SetupFeedbackMode and
 * SetFeedbackVoltageMonitoring copy cached values back onto the controls at load, after
 * ApplyChanges and when parameter 27 changes. ApplyChanges and GetPendingChanges add those three
 * parameters to what the base page handles.
 */
using ZenmeTro;
namespace SafeSpeedMonitorStartupWizard {
    using System;
    using RADrvWizardControls;
    using System.Collections;
    using Microsoft.VisualBasic.CompilerServices;


    public  partial class SafeSpeedMonitor_Feedback_Mode_Page : WizardPage
    {
        /// <summary>
        /// Drive parameter numbers. 24 and 28 to 32 match the ParameterIDs the designer gives the
        /// encoder 1 controls, and 37 matches the second voltage-monitoring panel. Parameter 27 has
        /// no bound control: its value is held by EnableEncoder2 and the three radio buttons. The
        /// two voltage-monitoring values are held by plain ComboBoxes, so this page reads and
        /// writes all three itself.
        /// </summary>
        private const int Param_FeedbackMode = 27;
        private const int Param_1_OverSpeedResponse = 24;
        private const int Param_1_FeedbackType = 28;
        private const int Param_1_FeedbackUnits = 29;
        private const int Param_1_FeedbackResolution = 31;
        private const int Param_1_FeedbackPolarity = 30;
        private const int Param_1_FeedbackVoltageMonitoring = 32;
        private const int Param_2_FeedbackVoltageMonitoring = 37;

        /// <summary>
        /// The base Wizard is cast to RADrvAPIForm each time it is read; this page expects that
        /// type.
        /// </summary>
        private new RADrvAPIForm Wizard
        {
            // If the base Wizard is of any other type, the cast throws InvalidCastException. A
            // null base Wizard gives null, which several event handlers test for before using it.
            get { return (RADrvAPIForm)base.Wizard; }
        }

        //Constructor
        public SafeSpeedMonitor_Feedback_Mode_Page()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

        }

        //New Constructor to parent it on the Treeform's TabControl.
        //DO NOT USE The EMPTY Constructor
        public SafeSpeedMonitor_Feedback_Mode_Page(TreeWizardForm parent)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // The parent must be a SafeSpeedMonitorStartupWizard, or this cast throws. Its port is
            // stored in the inherited portNumber field, which every GetCachedParameter call on
            // this page uses.
            portNumber = ((RADrvAPIForm)(SafeSpeedMonitorStartupWizard)parent).PortNumber;

            //Fix ParameterIDs
            FeedbackVoltageMonParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackVoltageMonParameterDescUnits.ParameterID.Number, FeedbackVoltageMonParameterDescUnits.ParameterID.Type);
            // The designer gives every ParameterID port 0. Each one is rebuilt with the real port
            // while keeping its number and type, and each bound parameter control also gets the
            // port. The voltage-monitoring panels only get a new ParameterID, because their inner
            // controls are plain ComboBoxes with no PortNumber.
            FeedbackPolarityParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackPolarityParameterDescUnits.ParameterID.Number, FeedbackPolarityParameterDescUnits.ParameterID.Type);
            FeedbackPolarityParameterComboBox.PortNumber = portNumber;
            FeedbackResolutionParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackResolutionParameterDescUnits.ParameterID.Number, FeedbackResolutionParameterDescUnits.ParameterID.Type);
            FeedbackResolutionParameterTextBox.PortNumber = portNumber;
            FeedbackUnitsParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackUnitsParameterDescUnits.ParameterID.Number, FeedbackUnitsParameterDescUnits.ParameterID.Type);
            FeedbackUnitsParameterComboBox.PortNumber = portNumber;
            FeedbackTypeParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackTypeParameterDescUnits.ParameterID.Number, FeedbackTypeParameterDescUnits.ParameterID.Type);
            FeedbackTypeParameterComboBox.PortNumber = portNumber;
            OverSpeed1ParameterDescUnits.ParameterID = new ParameterID(portNumber, OverSpeed1ParameterDescUnits.ParameterID.Number, OverSpeed1ParameterDescUnits.ParameterID.Type);
            OverSpeed1ParameterComboBox.PortNumber = portNumber;
            FeedbackVoltageMon2ParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackVoltageMon2ParameterDescUnits.ParameterID.Number, FeedbackVoltageMon2ParameterDescUnits.ParameterID.Type);
            FeedbackPolarity2ParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackPolarity2ParameterDescUnits.ParameterID.Number, FeedbackPolarity2ParameterDescUnits.ParameterID.Type);
            FeedbackPolarity2ParameterComboBox.PortNumber = portNumber;
            FeedbackUnits2ParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackUnits2ParameterDescUnits.ParameterID.Number, FeedbackUnits2ParameterDescUnits.ParameterID.Type);
            FeedbackUnits2ParameterComboBox.PortNumber = portNumber;
            FeedbackResolution2ParameterDescUnits.ParameterID = new ParameterID(portNumber, FeedbackResolution2ParameterDescUnits.ParameterID.Number, FeedbackResolution2ParameterDescUnits.ParameterID.Type);
            FeedbackResolution2ParameterTextBox.PortNumber = portNumber;
        }


        protected override void OnLoad(EventArgs e)
        {
            // At design time there is no wizard or drive to read, so only the base handling runs.
            if (DesignMode)
            {

                base.OnLoad(e);

                //don't want any runtime stuff happening at designtime
                return;

            }

            CachedParameter piFeedbackMode;

            //Setup Tool Tip (Parameter Number - Parameter Name) for panel(s)            
            Wizard.WizardToolTip.SetToolTip(FeedbackModeGroupBox,"[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).pi.strName + "]");
            // All five feedback-mode controls get the same tooltip: "[27 - ", then the cached
            // parameter name, then "]".
            Wizard.WizardToolTip.SetToolTip(EnableEncoder2, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_1, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_2, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(FeedbackModeRadioButton_3, "[" + Param_FeedbackMode.ToString() + " - " + Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).pi.strName + "]");
            
            piFeedbackMode = Wizard.GetCachedParameter(portNumber, Param_FeedbackMode);
            // With this subscription, any later change to parameter 27 in the cache redraws the
            // mode controls through ChangeEventFeedbackMode.
            piFeedbackMode.ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventFeedbackMode);
            int FeedbackMode = (int)Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue;
            // The mode controls are filled first and the voltage-monitoring boxes second. Either
            // step can replace an out-of-range cached value with 0 and mark the page dirty.
            SetupFeedbackMode(FeedbackMode);
            SetFeedbackVoltageMonitoring();

            base.OnLoad(e);
        }

        public override WriteResult ApplyChanges()
        {
            WriteResult results;

            // A page that was never loaded writes nothing and returns an empty WriteResult.
            if (!WizardPageLoaded)
            {
                results = new WriteResult();
            }
            else
            {
                // Both encoder 2 panels are enabled before base.ApplyChanges runs, whatever the
                // current mode. SetupFeedbackMode at the end disables them again when encoder 2 is
                // off.
                FeedbackPolarity2ParameterDescUnits.Enabled = true;
                FeedbackResolution2ParameterDescUnits.Enabled = true;

                // Each write stage returns as soon as a major error appears, so parameters later
                // in the sequence stay unwritten.
                results = base.ApplyChanges();
                if (results.HasMajorErrors)
                {
                    return results;
                }


                string FeedbackMode;
                // The cached internal value is turned into a string and back into a long before it
                // is written. For example, a cached mode of 2 becomes "2" and then 2L, which is
                // written to parameter 27.
                FeedbackMode = Conversions.ToString(Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue);
                results += Wizard.WriteInternalValueToParameter(Conversions.ToLong(FeedbackMode), Param_FeedbackMode);
                if (results.HasMajorErrors)
                {
                    return results;
                }


                string Param_1_FeedbackVoltageMonitoringValue;
                Param_1_FeedbackVoltageMonitoringValue = Conversions.ToString(Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue);
                results += Wizard.WriteInternalValueToParameter(Conversions.ToLong(Param_1_FeedbackVoltageMonitoringValue), Param_1_FeedbackVoltageMonitoring);


                if (results.HasMajorErrors)
                {
                    return results;
                }


                string Param_2_FeedbackVoltageMonitoringValue;

                Param_2_FeedbackVoltageMonitoringValue = Conversions.ToString(Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue);
                results += Wizard.WriteInternalValueToParameter(Conversions.ToLong(Param_2_FeedbackVoltageMonitoringValue), Param_2_FeedbackVoltageMonitoring);

                if (results.HasMajorErrors)
                {
                    return results;
                }

                // Minor errors leave Dirty set, so only a write sequence with no errors at all
                // clears it.
                if (!results.HasAnyErrors)
                {

                    //No Errors Reset dirty flag
                    Dirty = false;
                }

                //Re-Display screen with NEW updated values.
                int FeedbackModeValue = Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue;
                // Redisplaying from the cache runs the mode logic again, including the enabled
                // state and bounds of encoder 2's resolution.
                SetupFeedbackMode(FeedbackModeValue);
            }


            return results;
        }



        public override ArrayList GetPendingChanges()
        {
            // Starts from the base page's pending changes, then adds the three hand-mapped
            // parameters using their cached engineering strings.
            ArrayList parmList = new ArrayList();
            parmList.AddRange(base.GetPendingChanges());
            parmList.AddRange(this.Wizard.GetPendingChangesForParameter(Param_FeedbackMode, Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).piEng.strEngValue));
            parmList.AddRange(this.Wizard.GetPendingChangesForParameter(Param_1_FeedbackVoltageMonitoring, Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).piEng.strEngValue));
            parmList.AddRange(this.Wizard.GetPendingChangesForParameter(Param_2_FeedbackVoltageMonitoring, Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).piEng.strEngValue));

            // When encoder 2's polarity or resolution panel is disabled, that parameter is listed
            // here explicitly from its cached engineering value.
            if (!FeedbackPolarity2ParameterDescUnits.Enabled)
            {
                parmList.AddRange(this.Wizard.GetPendingChangesForParameter(FeedbackPolarity2ParameterDescUnits.ParameterID.Number, Wizard.GetCachedParameter(portNumber, FeedbackPolarity2ParameterDescUnits.ParameterID.Number).piEng.strEngValue));
            }

            if (!FeedbackResolution2ParameterDescUnits.Enabled)
            {
                parmList.AddRange(this.Wizard.GetPendingChangesForParameter(FeedbackResolution2ParameterDescUnits.ParameterID.Number, Wizard.GetCachedParameter(portNumber, FeedbackResolution2ParameterDescUnits.ParameterID.Number).piEng.strEngValue));
            }

            return parmList;

        }


        public override void InitializePageParameters()
        {

            // Adds nothing beyond the base page's initialisation.
            base.InitializePageParameters();

        }


        #region Screen Code

        //If Feedback 2 is enabled, enable Feedback Resolution(2),
        //bounded between 1 and the Feedback Resolution of Feedback 1.
        private void SetFeedback2Resolution()
        {
            CachedParameter piMotorFeedbackResolution;

            // With encoder 2 on, the resolution box uses its own bounds instead of the
            // parameter's: from 1 up to the cached engineering value of encoder 1's resolution
            // (parameter 31). For example, if encoder 1 is at 1024, encoder 2 accepts 1 to 1024.
            if(EnableEncoder2.Checked)
            {
                FeedbackResolution2ParameterDescUnits.Enabled = true;
                FeedbackResolution2ParameterTextBox.OverrideParameterBounds = true;

                FeedbackResolution2ParameterTextBox.UserEngMinValue = "1";
                piMotorFeedbackResolution = Wizard.GetCachedParameter(portNumber, FeedbackResolutionParameterTextBox.ParameterNumber);
                FeedbackResolution2ParameterTextBox.UserEngMaxValue = piMotorFeedbackResolution.piEng.strEngValue;

                // A 0 left over from the disabled state is below the new minimum of 1, so it is
                // raised to 1.
                if (FeedbackResolution2ParameterTextBox.Text== "0")
                {
                    FeedbackResolution2ParameterTextBox.Text = "1";
                }

            }
            else
            {
                // With encoder 2 off, the normal parameter bounds return, the panel is disabled
                // and the resolution text is forced to "0".
                FeedbackResolution2ParameterTextBox.OverrideParameterBounds = false;
                FeedbackResolution2ParameterDescUnits.Enabled = false;
                FeedbackResolution2ParameterTextBox.Text = "0";

            }

            this.Refresh();

        }

        private void FeedbackModeRadioButton_1_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being set, so
            // only a newly checked button acts. The cache is written and Dirty is set only when
            // the mode actually differs. This keeps SetupFeedbackMode from marking the page dirty
            // when it checks the button that already matches the cache.
            if (this.Wizard != null && FeedbackModeRadioButton_1.Checked )
            {
                if ((int)Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue != 1)
                {
                    Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(1);
                    this.Dirty = true;
                }
            }
        }

        private void FeedbackModeRadioButton_2_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as for button 1, for mode 2.
            if (this.Wizard != null && FeedbackModeRadioButton_2.Checked )
            {
                if ((int)Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue != 2)
                {
                    Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(2);
                    this.Dirty = true;
                }

            }
        }


        private void FeedbackModeRadioButton_3_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as for button 1, for mode 3.
            if (this.Wizard != null && FeedbackModeRadioButton_3.Checked)
            {
                if ((int)Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue != 3)
                {
                    Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(3);
                    this.Dirty = true;
                }

            }
        }


                #region Units Handlers

        private void FeedbackUnits2ParameterComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Reads the cached value of parameter 34 rather than the combo's text. Internal 0
            // labels encoder 2's resolution in pulses/rev, and any other value labels it in
            // pulses/mm.
            if (Wizard.GetCachedParameter(portNumber, FeedbackUnits2ParameterComboBox.ParameterNumber).InternalValue == 0)
            {
                FeedbackResolution2ParameterDescUnits.Units = "pulses/rev";
            }
            else
            {
                FeedbackResolution2ParameterDescUnits.Units = "pulses/mm";
            }

        }

        private void FeedbackUnitsParameterComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Same rule for encoder 1, reading parameter 29 and labelling encoder 1's resolution.
            if (Wizard.GetCachedParameter(portNumber, FeedbackUnitsParameterComboBox.ParameterNumber).InternalValue == 0)
            {
                FeedbackResolutionParameterDescUnits.Units = "pulses/rev";
            }
            else
            {
                FeedbackResolutionParameterDescUnits.Units = "pulses/mm";
            }

        }

        #endregion

        /// <summary>
        /// The designer attaches this handler to the text box's LostFocus event, not TextChanged.
        /// Encoder 2's resolution bounds therefore follow encoder 1's value each time that field
        /// loses focus.
        /// </summary>
        private void FeedbackResolutionParameterTextBox_TextChanged(object sender, System.EventArgs e)
        {
            SetFeedback2Resolution();
        }



        #region Change Event Handlers
        private void ChangeEventFeedbackMode(object sender, ParameterValueEventArgs e)
        {
            // Redraws the page from the new internal value whenever cached parameter 27 changes.
            SetupFeedbackMode(e.InternalValue);
        }

        private void SetupFeedbackMode(int FeedbackModeValue)
        {
            // Modes 1 to 3 turn encoder 2 on and check the matching radio button. Checking one
            // radio button in the group box clears the others. Mode 0 turns encoder 2 off and
            // clears all three buttons.
            switch (FeedbackModeValue)
            {
                case 0:
                    // If the check box was set, clearing it raises EnableEncoder2_CheckedChanged.
                    // That handler also sets the cached mode to 0 and resets encoder 2's polarity
                    // selection to enum 0.
                    EnableEncoder2.Checked = false;
                    Encoder2Panel.Visible = false;
                    FeedbackModeRadioButton_1.Checked = false;
                    FeedbackModeRadioButton_2.Checked = false;
                    FeedbackModeRadioButton_3.Checked = false;

                    FeedbackPolarity2ParameterDescUnits.Enabled = false;

                    break;

                case 1:
                    // If the check box was clear, setting it raises EnableEncoder2_CheckedChanged.
                    // That handler reads the cached mode, 1 here, and checks the same button.
                    EnableEncoder2.Checked = true;
                    Encoder2Panel.Visible = true;
                    FeedbackModeRadioButton_1.Checked = true;
                    FeedbackPolarity2ParameterDescUnits.Enabled = true;

                    break;

                case 2:
                    EnableEncoder2.Checked = true;
                    Encoder2Panel.Visible = true;
                    FeedbackModeRadioButton_2.Checked = true;

                    FeedbackPolarity2ParameterDescUnits.Enabled = true;

                    break;

                case 3:
                    EnableEncoder2.Checked = true;
                    Encoder2Panel.Visible = true;
                    FeedbackModeRadioButton_3.Checked = true;

                    FeedbackPolarity2ParameterDescUnits.Enabled = true;

                    break;

                default:

                    // Any value outside 0 to 3, for example 7, is replaced by 0 in the cache and
                    // marks the page dirty. The page is then drawn as mode 0.
                    if (Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue != 0 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(0);
                        this.Dirty = true;
                    }

                    EnableEncoder2.Checked = false;
                    Encoder2Panel.Visible = false;
                    FeedbackModeRadioButton_1.Checked = false;
                    FeedbackModeRadioButton_2.Checked = false;
                    FeedbackModeRadioButton_3.Checked = false;

                    FeedbackPolarity2ParameterDescUnits.Enabled = false;
                    break;
            }

            // Runs for every mode, so encoder 2's resolution panel and bounds match the check box
            // state just set.
            SetFeedback2Resolution();

        }


        private void EnableEncoder2_CheckedChanged(object sender, System.EventArgs e)
        {
            // Turning encoder 2 off hides its panel and clears the radio buttons. It also sets the
            // cached mode to 0 if it was not already 0, and resets encoder 2's polarity to enum 0.
            if(!EnableEncoder2.Checked)
            {
                Encoder2Panel.Visible = false;
                FeedbackModeRadioButton_1.Checked = false;
                FeedbackModeRadioButton_2.Checked = false;
                FeedbackModeRadioButton_3.Checked = false;
                if (Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue != 0)
                {
                    Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(0);
                    Dirty = true;
                }

                FeedbackPolarity2ParameterComboBox.SelectedEnum = 0;
                return ;
            }
            Encoder2Panel.Visible = true;
            // Turning encoder 2 on restores the radio button from the cached mode. A mode of 0, or
            // any other value outside 1 to 3, becomes mode 1 and marks the page dirty. For
            // example, checking the box while the mode is 0 checks button 1 and writes 1.
            switch (Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).InternalValue )
            {
                case 1:
                    FeedbackModeRadioButton_1.Checked = true;
                    break;
                case 2:
                    FeedbackModeRadioButton_2.Checked = true;
                    break;
                case 3:
                    FeedbackModeRadioButton_3.Checked = true;
                    break;
                default:
                    this.Wizard.GetCachedParameter(portNumber, Param_FeedbackMode).SetInternalValue(1);
                    FeedbackModeRadioButton_1.Checked = true;
                    this.Dirty = true;
                    break;
            }
        }

        private void FeedbackVoltageMonComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Wizard != null)
            {
                // Maps the selected text to parameter 32's internal value: "0V" to 0, "5V" to 5,
                // "9V" to 9, "12V" to 12 and "14V" to 14. Anything else, including no selection,
                // maps to 0. The item texts loaded from resources must equal these strings exactly
                // to map to their voltages. The cache is written and Dirty is set only when the
                // value changes.
                object value = FeedbackVoltageMonComboBox.SelectedItem;
                if (Equals(value, "0V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 0 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "5V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 5 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(5);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "9V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 9 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(9);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "12V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 12 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(12);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "14V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 14 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(14);
                        this.Dirty = true;
                    }
                }
                else
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).InternalValue != 0 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                        this.Dirty = true;
                    }
                }
            }

        }
        private void FeedbackVoltageMon2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Wizard != null)
            {
                // Same mapping as for encoder 1, written to parameter 37.
                object value = FeedbackVoltageMon2ComboBox.SelectedItem;
                if (Equals(value, "0V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 0 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "5V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 5 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(5);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "9V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 9 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(9);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "12V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 12 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(12);
                        this.Dirty = true;
                    }
                }
                else if (Equals(value, "14V"))
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 14 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(14);
                        this.Dirty = true;
                    }
                }
                else
                {
                    if (Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).InternalValue != 0 )
                    {
                        Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                        this.Dirty = true;
                    }
                }
            }

        }

        private void SetFeedbackVoltageMonitoring()
        {
            string param;

            // Selects the item that matches parameter 32's cached engineering string. Setting
            // SelectedItem can raise SelectedIndexChanged, but that handler writes nothing when
            // the value already matches. A valid cached value therefore does not mark the page
            // dirty.
            param = Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).piEng.strEngValue;
            switch (param)
            {
                case "0":
                    FeedbackVoltageMonComboBox.SelectedItem = "0V";
                    break;
                case "5":
                    FeedbackVoltageMonComboBox.SelectedItem = "5V";
                    break;
                case "9":
                    FeedbackVoltageMonComboBox.SelectedItem = "9V";
                    break;
                case "12":
                    FeedbackVoltageMonComboBox.SelectedItem = "12V";
                    break;
                case "14":
                    FeedbackVoltageMonComboBox.SelectedItem = "14V";
                    break;
                // An unlisted value, for example "3", is shown as 0V, forced to 0 in the cache,
                // and sets Dirty.
                default:
                    FeedbackVoltageMonComboBox.SelectedItem = "0V";
                    Wizard.GetCachedParameter(portNumber, Param_1_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                    break;
            }

            // Same mapping for encoder 2, from parameter 37.
            param = Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).piEng.strEngValue;
            switch (param)
            {
                case "0":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "0V";
                    break;
                case "5":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "5V";
                    break;
                case "9":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "9V";
                    break;
                case "12":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "12V";
                    break;
                case "14":
                    FeedbackVoltageMon2ComboBox.SelectedItem = "14V";
                    break;
                default:
                    FeedbackVoltageMon2ComboBox.SelectedItem = "0V";
                    Wizard.GetCachedParameter(portNumber, Param_2_FeedbackVoltageMonitoring).SetInternalValue(0);
                    Dirty = true;
                    break;
            }
            this.Refresh();
        }
        #endregion

        #endregion
    }
}
