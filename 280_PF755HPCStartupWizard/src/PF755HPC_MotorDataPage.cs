/*
 * Binds the motor nameplate fields to drive parameters and keeps the power units label and the
 * pole count consistent with them. When the page is shown, and whenever the combo box changes, the
 * power units handler runs. Calculate derives a pole count from the cached frequency and speed
 * values and writes it only if ValidPoles accepts it. The Validating handler applies the same
 * check to typed values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Resources;
using System.Globalization;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    public partial class PF755HPC_MotorDataPage : WizardPageHPC
    {
        #region Methods
        public PF755HPC_MotorDataPage()
            : base()
        {
            InitializeComponent();
        }

        public PF755HPC_MotorDataPage(TreeWizardFormHPC t) : base(t) { InitializeComponent(); }
        #endregion

        #region EventHandlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            PowerComboBox_SelectedIndexChanged(null, null); // Update Power UOMs based on current value
        }

        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
        }
        #endregion

        #region Help
        public override String HelpInfo()
        {
            return Properties.Resources.MotorDataRTF;
        }
        #endregion

        #region Event Handlers
        private void ButtonCalculate_Click(object sender, EventArgs e)
        {
            float hertz, rpm;
            // Both values are read from the cached parameters' engineering strings through the
            // Hertz box's SDKForm, not from the boxes' Text. Convert.ToSingle throws if a string
            // doesn't parse in the current culture.
            hertz = Convert.ToSingle(TextBoxHertz.SDKForm.GetCachedParameter(TextBoxHertz.ParameterID).piEng.strEngValue, CultureInfo.CurrentCulture);
            rpm = Convert.ToSingle(TextBoxHertz.SDKForm.GetCachedParameter(TextBoxRPM.ParameterID).piEng.strEngValue, CultureInfo.CurrentCulture);

            // (120*H)/N
            int calculate = (int)((120f * hertz) / rpm);

            // Clearing the error first means a stale error never survives a successful
            // calculation.
            TextBoxPoles.AuxiliaryError = String.Empty;

            // The cast truncates: 60 Hz at 1750 RPM gives 7200 / 1750 = 4.11, so 4, which passes
            // and is written to the poles parameter.
            if (ValidPoles(calculate.ToString(CultureInfo.CurrentCulture)))
            {
                RtlAwareMessageBox.Show(this, string.Format(CultureInfo.CurrentCulture,
                    Resources.PF755HPC_MotorDataPage.PolesCalcText, calculate),
                    Resources.PF755HPC_MotorDataPage.PolesCalcTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1, 0);

                TextBoxPoles.Text = calculate.ToString(CultureInfo.CurrentCulture);
                TextBoxPoles.WriteToParameter();
            }
            else
            {
                // On a rejected result the box keeps its old text. The box is flagged only if that
                // text also fails, but the message box appears either way.
                if (!ValidPoles(TextBoxPoles.Text))
                {
                    TextBoxPoles.AuxiliaryError = Resources.PF755HPC_MotorDataPage.PolesErrorText;
                }

                    RtlAwareMessageBox.Show(this, string.Format(CultureInfo.CurrentCulture,
                        Resources.PF755HPC_MotorDataPage.PolesErrorText, calculate), 
                        Resources.PF755HPC_MotorDataPage.PolesCalcTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1, 0);
            }
        }

        private void PowerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // nValue 0 selects the HP text and any other value selects kW. The sender and event
            // arguments go unused, so OnPageShow can pass nulls.
            if (((RADrvAPIForm)this.Wizard).GetCachedParameter(PowerComboBox.ParameterID).pi.nValue == 0)
            {
                DescUnitsPower.Units = Resources.PF755HPC_MotorDataPage.HPText;
            }
            else
            {
                DescUnitsPower.Units = Resources.PF755HPC_MotorDataPage.KwText;
            }
        }

        private void TextBoxPoles_Validating(object sender, CancelEventArgs e)
        {
            // This never sets e.Cancel, so focus can leave the box even when the value is
            // rejected.
            if (ValidPoles(TextBoxPoles.Text))
            {
                TextBoxPoles.AuxiliaryError = String.Empty;
            }
            else
            {
                TextBoxPoles.AuxiliaryError = Resources.PF755HPC_MotorDataPage.PolesErrorText;
            }
        }

        public bool ValidPoles(String polesText)
        {
            // Empty or non-numeric text is not a valid pole count.
            int poles;
            // Text that isn't an integer in the current culture fails, as does a value whose
            // remainder by 2 is 1: "7" fails, "4" passes.
            if (!int.TryParse(polesText, NumberStyles.Integer, CultureInfo.CurrentCulture, out poles) || (poles % 2) == 1)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
