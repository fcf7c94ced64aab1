using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The DC drive start-up wizard through its own form and pages.</summary>
    public class PFDCStartupWizardTests
    {
        [Fact]
        public void MotorDataPageWritesTheArmatureCurrentTypedInIt()
        {
            StandInDrive drive = new StandInDrive { ConnectedPort = 2 };
            drive.Add(382, "Drive Status 1", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            drive.Add(258, "Reset Defaults", "", 0, 0, 1, 0, "Ready", "Factory");
            drive.Add(179, "Nom Mtr Arm Amps", "Amps", 290, 1, 10000, 1);
            drive.Add(469, "Field Mode Sel", "", 0, 0, 2, 0, "Base Speed", "Field Weaken", "External");
            using (PFDCStartupWizard.PFDCStartupWizard wizard = new PFDCStartupWizard.PFDCStartupWizard(drive))
            {
                wizard.Show();
                Button next = (Button)wizard.Controls.Find("nextButton", true).Single();
                next.PerformClick();
                next.PerformClick();
                Assert.IsType<PFDCStartupWizard.PFDC_MotorData_Page.PFDC_MotorData_Page>(wizard.CurrentPage);

                ParameterTextBox armature = wizard.CurrentPage.GetParameterControlsInControl(wizard.CurrentPage).OfType<ParameterTextBox>().Single(b => b.ParameterNumber == 179);
                armature.Text = "25.0";
                Assert.True(armature.IsValid());
                Assert.False(wizard.ApplyChanges(false).HasMajorErrors);

                int value;
                drive.GetParameterValue(0, 179, out value);
                Assert.Equal(250, value);
                wizard.Close();
            }
        }
    }
}
