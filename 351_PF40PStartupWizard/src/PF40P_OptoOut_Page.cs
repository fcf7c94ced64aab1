/*
 * Configures two opto outputs on one port, each a function selector (parameters 58 and 61) paired
 * with a level box (59 and 62), plus a logic selector (64). Both constructors build the designer
 * controls. The wizard-aware one also copies the wizard's port into every parameter control.
 * Whenever an output's selection changes, and once during InitializePageParameters, its handler
 * asks EnumValues for a unit and range for the selected code. An empty unit disables the level
 * box; any other unit enables it, and SetMinMax pulls the cached level into the new range and
 * stores that range on the box.
 */
using System.Windows.Forms;

namespace PF40PStartupWizard
{
    public partial class PF40P_OptoOut_Page : RADrvWizardControls.WizardPage
    {       
        /// <summary>
        /// Parameterless form keeps the designer's port 0 on every parameter control.
        /// </summary>
        public PF40P_OptoOut_Page()
        {
            InitializeComponent();
        }

        public PF40P_OptoOut_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            this.InitializeComponent();
            // The parent must be a PF40PStartupWizard, or this cast throws; the designer left each
            // control's PortNumber at 0, so all five are pointed at the wizard's port.
            this.portNumber = ((PF40PStartupWizard)parent).m_Port;
            optoout1levelTextBox.PortNumber = this.portNumber;
            optoout1ComboBox.PortNumber = this.portNumber;
            optoout2ComboBox.PortNumber = this.portNumber;
            optoout2levelTextBox.PortNumber = this.portNumber;
            optooutLogicComboBox.PortNumber = this.portNumber;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The designer has no wizard or parameter cache, so every lookup below is skipped
            // there.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // Each tooltip reads like "[P64 - name]", with the name taken from the cached
            // parameter info for this port.
            this.Wizard.WizardToolTip.SetToolTip(optooutLogicLabel,"[P64 - " + this.Wizard.GetCachedParameter(this.portNumber, 64).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(optoout1Label, "[P58 - " + this.Wizard.GetCachedParameter(this.portNumber, 58).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(optoout1levelLabel, "[P59 - " + this.Wizard.GetCachedParameter(this.portNumber, 59).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(optoout2Label, "[P61 - " + this.Wizard.GetCachedParameter(this.portNumber, 61).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(optoout2levelLabel, "[P62 - " + this.Wizard.GetCachedParameter(this.portNumber, 62).pi.strName + "]");
            
            // The page is marked clean once setup is done, and the level boxes are switched to the
            // per-selection limits that SetMinMax writes.
            this.Dirty = false;
            optoout1levelTextBox.OverrideParameterBounds = true;
            optoout2levelTextBox.OverrideParameterBounds = true;
            base.OnLoad(e);
        }

        public override void InitializePageParameters()
        {
            // Called directly with a null EventArgs so each output's unit, enable state and range
            // match the cached selection when the page is set up.
            digout1ComboBox_SelectedIndexChanged(this, null);
            optoout2ComboBox_SelectedIndexChanged(this, null);
            base.InitializePageParameters();
        }

        /// <summary>
        /// Runs only for a box bound to a parameter number above zero. Both the cached engineering
        /// value and the limits are parsed as doubles. Example: cached "300" with newMax "240"
        /// shows the NewMaxChange error, then sets the box text and cached value to "240". A value
        /// inside the range is left unchanged. The new limits are stored on the box in every case.
        /// </summary>
        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                if (System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.NewMaxChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.NewMinChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // These limits are written whether or not the value had to be clamped.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        /// <summary>
        /// Handler for output 1, also called directly with a null EventArgs; sender and e are not
        /// read.
        /// </summary>
        protected void digout1ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nMinValue = 0;
            int nMaxValue = 0;
            // EnumValues assigns sEnum on every path, so the label's old text only fills the ref
            // argument.
            string levelText = this.optooutlevel1Label.Text;
            this.EnumValues(this.optoout1ComboBox.SelectedEnum, 
                ref levelText, 
                ref nMinValue,
                ref nMaxValue);
            this.optooutlevel1Label.Text = levelText;

            // Only an unlisted selection gives "" here. The state selection gives a single space,
            // so its level box stays enabled with range 0 to 1.
            if (this.optooutlevel1Label.Text == "")
            {
                this.optoout1levelTextBox.Enabled = false;
                this.optoout1levelLabel.Enabled = false;
            }
            else
            {
                this.optoout1levelTextBox.Enabled = true;
                this.optoout1levelLabel.Enabled = true;
                // SetMinMax takes the box by ref, so a local copy is passed and then stored back
                // into the field.
                RADrvWizardControls.ParameterTextBox tmpTextBox = this.optoout1levelTextBox;
                this.SetMinMax(ref tmpTextBox,
                    Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nMaxValue),
                    Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nMinValue));
                this.optoout1levelTextBox = tmpTextBox;
                
            }
        }

        /// <summary>
        /// Same steps as the output 1 handler, applied to output 2's selector, unit label and level
        /// box.
        /// </summary>
        private void optoout2ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nMinValue = 0;
            int nMaxValue = 0;
            string levelText = this.optooutlevel2Label.Text;
            this.EnumValues(this.optoout2ComboBox.SelectedEnum,
                ref levelText,
                ref nMinValue,
                ref nMaxValue);
            this.optooutlevel2Label.Text = levelText;

            if (this.optooutlevel2Label.Text == "")
            {
                this.optoout2levelTextBox.Enabled = false;
                this.optoout2levelLabel.Enabled = false;
            }
            else
            {
                this.optoout2levelTextBox.Enabled = true;
                this.optoout2levelLabel.Enabled = true;
                RADrvWizardControls.ParameterTextBox tmpTextBox = this.optoout2levelTextBox;
                this.SetMinMax(ref tmpTextBox,
                    Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nMaxValue),
                    Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nMinValue));
                this.optoout2levelTextBox = tmpTextBox;
            }
        }

        /// <summary>
        /// Maps a selected function code to the unit text and integer range shown for the level
        /// box. Example: code 8 gives the Volts text with range 0 to 815, and code 6 gives Hz with
        /// 0 to 240. Every unit except the state one comes from PF40P_OptoOut_Page2 resources.
        /// </summary>
        protected void EnumValues(int enumval, ref string sEnum, ref int nMinValue, ref int nMaxValue)
        {
            string ohnDEF_OPTOOUT_VAL_FREQUENCY = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Hz;
            string ohnDEF_OPTOOUT_VAL_DUTYCYCLE = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Percent;
            string ohnDEF_OPTOOUT_VAL_VOLTAGE = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Volts;
            string ohnDEF_OPTOOUT_VAL_POWER = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Percent;
            string ohnDEF_OPTOOUT_VAL_SECONDS = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Sec;
            string ohnDEF_OPTOOUT_VAL_COUNTS = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Counts;
            string ohnDEF_OPTOOUT_VAL_DEGREES = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Degrees;
            string ohnDEF_OPTOOUT_VAL_STATE = " ";
            string ohnDEF_OPTOOUT_VAL_ENERGY = global::PF40PStartupWizard.My.Resources.PF40P_OptoOut_Page2.Hz;
            // Checked in order, and the first matching code wins.
            if (enumval == 6)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_FREQUENCY;
                nMinValue = 0;
                nMaxValue = 240; //240Hz
            }
            else if (enumval == 7)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_DUTYCYCLE;
                nMinValue = 0;
                nMaxValue = 180; //180 percent
            }
            else if (enumval == 8)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_VOLTAGE;
                nMinValue = 0;
                nMaxValue = 815; // 815 Volts
            }
            else if (enumval == 10)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_POWER;
                nMinValue = 0;
                nMaxValue = 100; // 100 percent
            }
            else if (enumval == 16)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_SECONDS;
                nMinValue = 0;
                nMaxValue = 9999; // 9999 Seconds
            }
            else if (enumval == 16)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_COUNTS;
                nMinValue = 1;
                nMaxValue = 9999; // 9999 Counts
            }
            else if (enumval == 18)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_DEGREES;
                nMinValue = 1;
                nMaxValue = 180; // 180 Degrees
            }
            else if (enumval == 20)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_STATE;
                nMinValue = 0;
                nMaxValue = 1;
            }
            else if (enumval == 23)
            {
                sEnum = ohnDEF_OPTOOUT_VAL_ENERGY;
                nMinValue = 0;
                nMaxValue = 400; // 400Hz
            }
            else
            {
                sEnum = "";
                nMinValue = 0;
                nMaxValue = 0;
            }
        }
    }
}
