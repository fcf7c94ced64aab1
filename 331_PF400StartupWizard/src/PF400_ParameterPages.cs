using RADrvWizardControls;

namespace PF400StartupWizard
{
    /// <summary>Frequency limits and ramp times (P34, P35, P39, P40).</summary>
    public class PF400_RampRates_Page : ParameterListPage
    {
        public PF400_RampRates_Page(TreeWizardForm parent) : base("Ramp Rates")
        {
            AddRow("Minimum frequency", new ParameterTextBox { Name = "txtMinFreq" }, 34);
            AddRow("Maximum frequency", new ParameterTextBox { Name = "txtMaxFreq" }, 35);
            AddRow("Accel time 1", new ParameterTextBox { Name = "txtAccel1" }, 39);
            AddRow("Decel time 1", new ParameterTextBox { Name = "txtDecel1" }, 40);
        }
    }

    /// <summary>Speed reference source (P38 Speed Reference).</summary>
    public class PF400_SpeedControl_Page : ParameterListPage
    {
        public PF400_SpeedControl_Page(TreeWizardForm parent) : base("Speed Control")
        {
            AddRow("Speed reference", new ParameterComboBox { Name = "cmbSpeedReference" }, 38);
        }
    }
}
