using System.Windows.Forms;
using RADrvWizardControls;

namespace DataLoggingWizard
{
    /// <summary>First page of the wizard: says what the wizard does (the page was lost).</summary>
    public class WelcomePage : WizardPage
    {
        public WelcomePage()
        {
            PageTitle = "Welcome";
            Controls.Add(new Label
            {
                Name = "welcomeLabel",
                Dock = DockStyle.Fill,
                Text = "Welcome\r\n\r\nThis wizard logs drive parameters: choose the parameters and how often to read them, " +
                       "then the wizard reads them from the drive and saves the values to a file."
            });
        }
    }
}
