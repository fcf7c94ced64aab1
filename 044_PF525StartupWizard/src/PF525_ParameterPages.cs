using RADrvWizardControls;

namespace PF525StartupWizard
{
    /// <summary>Motor control mode (P39 Torque Perf Mode).</summary>
    public class PF525_MotorControl_Page : ParameterListPage
    {
        public PF525_MotorControl_Page(TreeWizardForm parent) : base("Motor Control")
        {
            AddRow("Motor control mode", new ParameterComboBox { Name = "cmbMotorControl" }, 39);
        }
    }

    /// <summary>Functions of the digital inputs DigIn TermBlk 02 to 08 (P62 to P68).</summary>
    public class PF525_DigitalIn_Page : ParameterListPage
    {
        public PF525_DigitalIn_Page(TreeWizardForm parent) : base("Digital Inputs")
        {
            for (int input = 2; input <= 8; input++)
                AddRow("Digital input " + input, new ParameterComboBox { Name = "cmbDigIn" + input, HideReserved = true }, 60 + input);
        }
    }
}
