using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF40StepLogicWizard
{
    /// <summary>
    /// The settings every step uses: the maximum frequency (P35) and the two sets of ramp times
    /// (P39/P40, A67/A68). The step pages read them from the wizard to draw and check the steps.
    /// </summary>
    public class CommonSettings : WizardPage
    {
        private readonly PF40StepLogicWizard m_Wizard;
        private readonly ParameterTextBox MaxFreqTextBox, Accel1TextBox, Decel1TextBox, Accel2TextBox, Decel2TextBox;

        public CommonSettings(TreeWizardForm parent)
        {
            m_Wizard = (PF40StepLogicWizard)parent;
            portNumber = m_Wizard.m_Port;
            PageTitle = My.Resources.Resources.CommonSettingsTitle;
            MaxFreqTextBox = AddRow(0, 35, My.Resources.Resources.MaxFreq);
            Accel1TextBox = AddRow(1, 39, My.Resources.Resources.Accel1);
            Decel1TextBox = AddRow(2, 40, My.Resources.Resources.Decel1);
            Accel2TextBox = AddRow(3, 167, My.Resources.Resources.Accel2);
            Decel2TextBox = AddRow(4, 168, My.Resources.Resources.Decel2);
        }

        private ParameterTextBox AddRow(int row, int parameter, string text)
        {
            Controls.Add(new Label { Text = text, Location = new Point(8, 12 + row * 30), Size = new Size(220, 20) });
            var box = new ParameterTextBox { Name = "P" + parameter + "TextBox", Location = new Point(232, 10 + row * 30), Size = new Size(120, 22) };
            box.PortNumber = m_Wizard.m_Port;
            box.ParameterNumber = parameter;
            box.TextChanged += (s, e) => CopyToWizard();
            Controls.Add(box);
            return box;
        }

        private static bool Read(ParameterTextBox box, out double value)
        {
            value = 0;
            return box.Text.Length != 0 && box.IsValid() && double.TryParse(box.Text, out value);
        }

        /// <summary>Copies the valid values into the wizard.</summary>
        private void CopyToWizard()
        {
            double d;
            if (Read(MaxFreqTextBox, out d)) m_Wizard.MaxFreq = d;
            if (Read(Accel1TextBox, out d)) m_Wizard.Accel1 = d;
            if (Read(Decel1TextBox, out d)) m_Wizard.Decel1 = d;
            if (Read(Accel2TextBox, out d)) m_Wizard.Accel2 = d;
            if (Read(Decel2TextBox, out d)) m_Wizard.Decel2 = d;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CopyToWizard();
        }
    }
}
