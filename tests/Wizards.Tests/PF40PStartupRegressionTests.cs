using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF40PStartupRegressionTests
    {
        /// <summary>A stand-in drive that the tool reaches on another port than 0.</summary>
        private class DriveOnPort : StandInDrive
        {
            public int Port;

            public override int GetPortValue(out int InitializePortValue)
            {
                InitializePortValue = Port;
                return NoError;
            }
        }

        [Fact]
        public void PF40PMotorDataPageOnAnotherPortShowsThatDrivesFullLoadAmps()
        {
            // The drive is on port 2; port 0 holds another device with its own P126.
            DriveOnPort drive = new DriveOnPort { Port = 2 };
            drive.AddAt(2, 31, "Motor NP Volts", "VAC", 460, 20, 600);
            drive.AddAt(2, 32, "Motor NP Hertz", "Hz", 60, 15, 400);
            drive.AddAt(2, 33, "Motor OL Current", "Amps", 48, 0, 100, 1);
            drive.AddAt(2, 126, "Motor NP FLA", "Amps", 42, 0, 100, 1);
            drive.Add(126, "Other Device", "Amps", 99, 0, 100, 1);
            using (var wizard = new PF40PStartupWizard.PF40PStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p is PF40PStartupWizard.PF40P_MotorData_Page);
                wizard.SetCurrentPage(page);
                var fla = (ParameterTextBox)page.Controls.Find("motorNPFLATextBox", true).Single();
                Assert.Equal("4.2", fla.Text);
            }
        }
    }
}
