using System.Windows.Forms;
using RADrvWizardControls;

namespace PF525StartupWizard
{
    /// <summary>First page of the wizard: says what the wizard does.</summary>
    public class PF525_Welcome_Page : WizardPage
    {
        public PF525_Welcome_Page(TreeWizardForm parent)
        {
            portNumber = parent.PortNumber;
            PageTitle = "Welcome";
            Controls.Add(new Label
            {
                Name = "welcomeLabel",
                Dock = DockStyle.Fill,
                Text = "Welcome\r\n\r\nThis wizard takes the drive through its start-up settings, one page at a time. " +
                       "Changes are written to the drive when you press Finish; Cancel closes without writing them."
            });
        }
    }
}
