using System.Windows.Forms;
using DiagramWizard;
using DriveStandIn;
using Microsoft.Win32;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The diagram wizard's form and its help on a machine without the wizards' help
    /// folder in the registry.</summary>
    public class DiagramWizardRegressionTests
    {
        [Fact]
        public void DiagramFormOpens_WhenTheHelpFolderIsNotInTheRegistry()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\Common", true))
                key?.DeleteValue("Wizards Path", false);
            using (DiagramForm form = new DiagramForm(new StandInDrive()))
                Assert.Equal("Diagrams", form.Text);
        }

        [Fact]
        public void HelpAskedForAControlWithoutHelpShowsNothing()
        {
            using (AutoHelp help = new AutoHelp())
            using (Button button = new Button())
                help.RequestHelp(button);
        }
    }
}
