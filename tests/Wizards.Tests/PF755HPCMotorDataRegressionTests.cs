using System.Linq;
using DriveStandIn;
using Xunit;

namespace Wizards.Tests
{
    public class PF755HPCMotorDataRegressionTests
    {
        [Fact]
        public void PF755HPCClearedOrNonNumericPoleCountIsInvalid()
        {
            StandInDrive drive = new StandInDrive();
            drive.AddPort(10, 161, 0);
            drive.Add(65, "Torque Mode", "", 5, 0, 7);
            using (var wizard = new PF755HPC_StartupWizard.PF755HPC_StartupWizardClass(drive))
            {
                var page = (PF755HPC_StartupWizard.PF755HPC_MotorDataPage)wizard.Pages.First(p => p is PF755HPC_StartupWizard.PF755HPC_MotorDataPage);

                Assert.False(page.ValidPoles(""));
                Assert.False(page.ValidPoles("four"));
                Assert.True(page.ValidPoles("4"));
            }
        }
    }
}
