using System.Linq;
using DriveStandIn;
using Xunit;

namespace Wizards.Tests
{
    public class PF753TorqueReferenceRegressionTests
    {
        [Fact]
        public void PF753SquareRootCurveOfACurrentInputIsNotClampedFlat()
        {
            // Torque reference A from analog input 0 (P260), a current input (P255 bit 0) with the
            // square root on (P256 bit 0), 0 to 20 mA scaled to 0 to 100.
            StandInDrive drive = new StandInDrive();
            drive.Add(255, "Anlg In Type", "", 1, 0, 3);
            drive.Add(256, "Anlg In Sqrt", "", 1, 0, 3);
            drive.Add(260, "Anlg In0 Value", "mA", 0, 0, 20);
            drive.Add(261, "Anlg In0 Hi", "mA", 20, 0, 20);
            drive.Add(262, "Anlg In0 Lo", "mA", 0, 0, 20);
            drive.Add(263, "Anlg In0 LssActn", "", 0, 0, 4);
            drive.Add(676, "Trq Ref A Stpt", "%", 0, -800, 800);
            drive.Add(677, "Trq Ref A AnlgHi", "%", 100, -800, 800);
            drive.Add(678, "Trq Ref A AnlgLo", "%", 0, -800, 800);
            drive.AddIndirect(675, "Trq Ref A Sel", 260, 0, 676, 260);
            using (var wizard = new PF753_StartupWizard.PF753_StartupWizard(drive))
            {
                wizard.Show();
                var page = (PF753_StartupWizard.PF753_TorqueReference)wizard.Pages.First(p => p is PF753_StartupWizard.PF753_TorqueReference);
                wizard.SetCurrentPage(page);

                // A quarter of full scale: the square root gives half the reference.
                Assert.Equal(50.0, page.LineEquation(5.0), 6);
            }
        }
    }
}
