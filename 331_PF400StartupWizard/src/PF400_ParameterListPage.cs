using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF400StartupWizard
{
    /// <summary>
    /// Page that shows one row per parameter: a label, the parameter control and its units. The
    /// Ramp Rates and Speed Control pages are built on it.
    /// </summary>
    public class PF400_ParameterListPage : WizardPage
    {
        private int rows;

        protected PF400_ParameterListPage(TreeWizardForm parent, string title)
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

    /// <summary>Frequency limits and ramp times (P34, P35, P39, P40).</summary>
    public class PF400_RampRates_Page : PF400_ParameterListPage
    {
        public PF400_RampRates_Page(TreeWizardForm parent) : base(parent, "Ramp Rates")
        {
            AddRow("Minimum frequency", new ParameterTextBox { Name = "txtMinFreq" }, 34);
            AddRow("Maximum frequency", new ParameterTextBox { Name = "txtMaxFreq" }, 35);
            AddRow("Accel time 1", new ParameterTextBox { Name = "txtAccel1" }, 39);
            AddRow("Decel time 1", new ParameterTextBox { Name = "txtDecel1" }, 40);
        }
    }

    /// <summary>Speed reference source (P38 Speed Reference).</summary>
    public class PF400_SpeedControl_Page : PF400_ParameterListPage
    {
        public PF400_SpeedControl_Page(TreeWizardForm parent) : base(parent, "Speed Control")
        {
            AddRow("Speed reference", new ParameterComboBox { Name = "cmbSpeedReference" }, 38);
        }
    }
}
