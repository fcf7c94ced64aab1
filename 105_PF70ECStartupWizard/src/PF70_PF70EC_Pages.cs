using System.Windows.Forms;
using RADrvWizardControls;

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

	/// <summary>Resets the drive's parameters to their defaults (P197 Reset To Defalts).</summary>
	public class PF70_PF70EC_ResetParameters_Page : ResetParametersPage
	{
		public PF70_PF70EC_ResetParameters_Page() : base(My.Resources.Resources.ResetTitle, My.Resources.Resources.ResetText, 197)
		{
		}
	}
}
