using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF40PStepLogicWizard
{
	/// <summary>
	/// The settings every step uses: the speed reference (P38, to be set to positioning), the
	/// maximum frequency (P35) and the two sets of ramp times (P39/P40, A67/A68). The step pages
	/// read the maximum frequency from the wizard and the ramp times from the drive's values.
	/// </summary>
	public class CommonSettingsPage : WizardPage
	{
		private readonly PF40PStepLogicWizard m_Wizard;
		private readonly ParameterTextBox MaxFreqTextBox;
		private int row;

		public CommonSettingsPage(TreeWizardForm parent)
		{
			m_Wizard = (PF40PStepLogicWizard)parent;
			portNumber = m_Wizard.m_Port;
			PageTitle = My.Resources.Resources.CommonSettingsTitle;
			Controls.Add(new Label { Name = "descriptionLabel", Text = My.Resources.Resources.CommonSettingsText, Location = new Point(8, 8), Size = new Size(520, 40) });
			AddRow(38, My.Resources.Resources.SpeedReference, new ParameterComboBox());
			MaxFreqTextBox = (ParameterTextBox)AddRow(35, My.Resources.Resources.MaxFreq, new ParameterTextBox());
			AddRow(39, My.Resources.Resources.Accel1, new ParameterTextBox());
			AddRow(40, My.Resources.Resources.Decel1, new ParameterTextBox());
			AddRow(167, My.Resources.Resources.Accel2, new ParameterTextBox());
			AddRow(168, My.Resources.Resources.Decel2, new ParameterTextBox());
			MaxFreqTextBox.TextChanged += (s, e) => CopyToWizard();
		}

		private Control AddRow(int parameter, string text, Control box)
		{
			Controls.Add(new Label { Text = text, Location = new Point(8, 60 + row * 30), Size = new Size(220, 20) });
			box.Name = "P" + parameter + "Box";
			box.Location = new Point(232, 58 + row * 30);
			box.Size = new Size(160, 22);
			IParameterControl pc = (IParameterControl)box;
			pc.PortNumber = m_Wizard.m_Port;
			pc.ParameterNumber = parameter;
			Controls.Add(box);
			row++;
			return box;
		}

		/// <summary>Copies a valid maximum frequency into the wizard.</summary>
		private void CopyToWizard()
		{
			double d;
			if (MaxFreqTextBox.Text.Length != 0 && MaxFreqTextBox.IsValid() && double.TryParse(MaxFreqTextBox.Text, out d))
				m_Wizard.MaxFreq = d;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			CopyToWizard();
		}
	}

	/// <summary>
	/// The positioning settings of the steps: how positions are counted (positioning mode),
	/// the encoder counts per unit, the homing frequency and the position regulator.
	/// </summary>
	public class CommonSettings2 : WizardPage
	{
		private readonly PF40PStepLogicWizard m_Wizard;
		private int row;

		public CommonSettings2(TreeWizardForm parent)
		{
			m_Wizard = (PF40PStepLogicWizard)parent;
			portNumber = m_Wizard.m_Port;
			PageTitle = My.Resources.Resources.PositioningTitle;
			Controls.Add(new Label { Name = "descriptionLabel", Text = My.Resources.Resources.PositioningText, Location = new Point(8, 8), Size = new Size(520, 40) });
			AddRow(196, My.Resources.Resources.PositioningMode, new ParameterComboBox());
			AddRow(197, My.Resources.Resources.CountsPerUnit, new ParameterTextBox());
			AddRow(198, My.Resources.Resources.EncoderPosTolerance, new ParameterTextBox());
			AddRow(199, My.Resources.Resources.FindHomeFreq, new ParameterTextBox());
			AddRow(220, My.Resources.Resources.PosRegFilter, new ParameterTextBox());
			AddRow(221, My.Resources.Resources.PosRegGain, new ParameterTextBox());
		}

		private void AddRow(int parameter, string text, Control box)
		{
			Controls.Add(new Label { Text = text, Location = new Point(8, 60 + row * 30), Size = new Size(220, 20) });
			box.Name = "P" + parameter + "Box";
			box.Location = new Point(232, 58 + row * 30);
			box.Size = new Size(160, 22);
			IParameterControl pc = (IParameterControl)box;
			pc.PortNumber = m_Wizard.m_Port;
			pc.ParameterNumber = parameter;
			Controls.Add(box);
			row++;
		}
	}
}
