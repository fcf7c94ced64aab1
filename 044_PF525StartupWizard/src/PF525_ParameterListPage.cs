using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF525StartupWizard
{
    /// <summary>
    /// Page that shows one row per parameter: a label, the parameter control and its units. The
    /// Motor Control and Digital In pages are built on it.
    /// </summary>
    public class PF525_ParameterListPage : WizardPage
    {
        private int rows;

        protected PF525_ParameterListPage(TreeWizardForm parent, string title)
        {
            portNumber = parent.PortNumber;
            PageTitle = title;
            Controls.Add(new Label { Name = "titleLabel", Text = title, Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
        }

        protected void AddRow(string label, Control parameterControl, int parameterNumber)
        {
            int top = 40 + rows++ * 30;
            Controls.Add(new Label { Text = label, Location = new Point(8, top + 3), Size = new Size(200, 20) });
            IParameterControl pc = (IParameterControl)parameterControl;
            pc.PortNumber = portNumber;
            pc.ParameterNumber = parameterNumber;
            ParameterDescUnits units = new ParameterDescUnits { Location = new Point(210, top), Size = new Size(300, 26) };
            parameterControl.Location = new Point(0, 0);
            parameterControl.Width = 200;
            units.Controls.Add(parameterControl);
            Controls.Add(units);
        }
    }

    /// <summary>Motor control mode (P39 Torque Perf Mode).</summary>
    public class PF525_MotorControl_Page : PF525_ParameterListPage
    {
        public PF525_MotorControl_Page(TreeWizardForm parent) : base(parent, "Motor Control")
        {
            AddRow("Motor control mode", new ParameterComboBox { Name = "cmbMotorControl" }, 39);
        }
    }

    /// <summary>Functions of the digital inputs DigIn TermBlk 02 to 08 (P62 to P68).</summary>
    public class PF525_DigitalIn_Page : PF525_ParameterListPage
    {
        public PF525_DigitalIn_Page(TreeWizardForm parent) : base(parent, "Digital Inputs")
        {
            for (int input = 2; input <= 8; input++)
                AddRow("Digital input " + input, new ParameterComboBox { Name = "cmbDigIn" + input, HideReserved = true }, 60 + input);
        }
    }
}
