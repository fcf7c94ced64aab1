using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF700SAnalogOutRegressionTests
    {
        [Fact]
        public void PF700SAnalogOutputLinkWithMoreDigitsThanAnIntIsReportedNotThrown()
        {
            // Output source (P831) 0 makes the link boxes editable.
            StandInDrive drive = new StandInDrive();
            drive.Add(821, "Anlg Out Config", "", 0, 0, 0x1FFFF);
            drive.Add(831, "Anlg Out1 Sel", "", 0, 0, 2, 0, "User Select", "Speed", "Torque");
            drive.Add(832, "Anlg Out1 DInt", "", 0, 0, 999999);
            drive.Add(833, "Anlg Out1 Real", "", 0, 0, 999999);
            drive.Add(834, "Anlg Out1 Offset", "V", 0, -200, 200, 1);
            drive.Add(835, "Anlg Out1 Scale", "", 10, 0, 100);
            drive.Add(836, "Anlg Out1 Zero", "V", 0, -200, 200, 1);
            using (var wizard = new PF700S_StartupWizard.PF700S2_StartupWizardForm(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType() == typeof(PF700S_StartupWizard.PF700S2_AnalogOutPage));
                wizard.SetCurrentPage(page);
                TextBox link = (TextBox)page.Controls.Find("analogOutputDINTLinkTextBox", true).Single();
                link.Text = "99999999999";

                WriteResult result = page.ApplyChanges();

                Assert.Same(link, result.ControlWithError);
                Assert.NotEqual(0, (int)(result.ResultType & WriteResult.WriteResultType.Range));
            }
        }
    }
}
