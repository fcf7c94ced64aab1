using System.Windows.Forms;
using RADrvWizardControls;

namespace PF525StepLogicWizard
{
	/// <summary>First page of the wizard: says what the wizard does.</summary>
	public class WelcomePage : WizardPage
	{
		public WelcomePage()
		{
			PageTitle = My.Resources.Resources.WelcomeTitle;
			Controls.Add(new Label { Name = "welcomeLabel", Dock = DockStyle.Fill, Text = My.Resources.Resources.WelcomeText });
		}
	}
}
