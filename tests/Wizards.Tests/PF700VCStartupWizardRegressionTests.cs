using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF700VCStartupWizardRegressionTests
    {
        [Fact]
        public void MotorControlPageKeepsSpeedUnitsTwoThatItShowsAsTheFirstChoice()
        {
            // Family 104 shows the speed units; P79 holds 2, which the page shows as index 0.
            StandInDrive drive = new StandInDrive { FamilyCode = 104 };
            drive.Add(79, "Speed Units", "", 2, 0, 2, 0, "Hz", "RPM", "Convert Hz");
            using (var wizard = new PF700VCStartupWizard.PF700VCStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType().Name == "PF700VC_MotorControl_Page");
                wizard.SetCurrentPage(page);
                Assert.Equal(2, wizard.GetCachedParameter(0, 79).InternalValue);
                page.ApplyChanges();
                Assert.Equal(2, drive[79].Value);
            }
        }

        [Fact]
        public void DirectionTestPageRestoresTheDigitalInputsThatJogZeroed()
        {
            // Digital input 1 (P361) is set to 5; jogging zeroes it while the drive runs, and
            // leaving the page must put it back.
            StandInDrive drive = new StandInDrive();
            drive.Add(361, "Digital In1 Sel", "", 5, 0, 60);
            drive.Add(210, "Drive Status 2", "", 0, 0, 0xFFFF);
            using (var wizard = new PF700VCStartupWizard.PF700VCStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType().Name == "PF700VC_DirectionTest_Page");
                wizard.SetCurrentPage(page);
                Button jog = (Button)page.Controls.Find("jogBtn", true).Single();
                MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
                var click = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
                down.Invoke(jog, new object[] { click });
                up.Invoke(jog, new object[] { click });
                Assert.Equal(0, drive[361].Value);
                wizard.SetCurrentPage(wizard.Pages.First(p => p.GetType().Name == "PF700VC_AutoTune_Page"));
                Assert.Equal(5, drive[361].Value);
            }
        }
    }
}
