using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF70ECStartupWizard
{
	/// <summary>First page of the wizard: says what the wizard does.</summary>
	public class PF70_PF70EC_Welcome_Page : WizardPage
	{
		public PF70_PF70EC_Welcome_Page()
		{
			PageTitle = My.Resources.Resources.WelcomeTitle;
			Controls.Add(new Label { Name = "welcomeLabel", Dock = DockStyle.Fill, Text = My.Resources.Resources.WelcomeText });
		}
	}

	/// <summary>
	/// Resets the drive's parameters to their defaults (P197 Reset To Defalts). The reset is
	/// written with the other changes; once the drive took it, every page reads the drive again.
	/// </summary>
	public class PF70_PF70EC_ResetParameters_Page : WizardPage
	{
		private TreeWizardForm parentForm;
		private readonly ParameterComboBox resetComboBox;

		public PF70_PF70EC_ResetParameters_Page()
		{
			PageTitle = My.Resources.Resources.ResetTitle;
			Controls.Add(new Label { Name = "titleLabel", Text = PageTitle, Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
			Controls.Add(new Label { Text = My.Resources.Resources.ResetText, Location = new Point(8, 43), Size = new Size(200, 20) });
			resetComboBox = new ParameterComboBox { Name = "resetComboBox", Location = new Point(210, 40), Size = new Size(200, 22), ParameterNumber = 197 };
			Controls.Add(resetComboBox);
		}

		public void SetParent(ref TreeWizardForm wizardForm)
		{
			parentForm = wizardForm;
			resetComboBox.PortNumber = wizardForm.PortNumber;
		}

		public override WriteResult ApplyChanges()
		{
			WriteResult result = base.ApplyChanges();
			if (result.WriteCount > 0 && !result.HasMajorErrors && parentForm != null)
			{
				foreach (WizardPage page in parentForm.Pages)
					foreach (IParameterControl pc in page.GetParameterControlsInControl(page))
						if (pc.CachedParameter != null) pc.CachedParameter.Refresh();
				parentForm.RefreshPages();
			}
			return result;
		}
	}
}
