using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class WizardsRegressionTests
    {
        [Fact]
        public void PF70ECMotorControlPageOpensTheEncoderChoiceFromTheFeedbackSelect()
        {
            // A drive of family 0x32, revision 2: feedback select (P80) is 3, the encoder; the
            // motor feedback type (P412) is 0.
            StandInDrive drive = new StandInDrive { FamilyCode = 0x32, MajorRev = 2 };
            drive.Add(53, "Motor Control", "", 4, 0, 4, 0, "Mode 0", "Mode 1", "Mode 2", "Mode 3", "Mode 4");
            drive.Add(80, "Feedback Select", "", 3, 0, 3, 0, "Open Loop", "Slip Comp", "Process PI", "Encoder");
            drive.Add(412, "Motor Feedback", "", 0, 0, 3, 0, "Type 0", "Type 1", "Type 2", "Type 3");
            using (var wizard = new PF70ECStartupWizard.PF70ECStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType().Name == "PF70_PF70EC_MotorControl_Page");
                wizard.SetCurrentPage(page);
                ComboBox encoder = (ComboBox)page.Controls.Find("encoderComboBox", true).Single();
                Assert.Equal(0, encoder.SelectedIndex);
                Assert.Equal(3, wizard.GetCachedParameter(0, 80).InternalValue);
            }
        }

        [Fact]
        public void SafeDirectionMonitoringPageResetsADuringModeThatTheSafetyModeRefuses()
        {
            // Safety mode (P21) 1 allows direction monitoring only "always"; P42 3 is forward
            // "during", which the page must reset to 0.
            StandInDrive drive = new StandInDrive();
            drive.Add(21, "Safety Mode", "", 1, 0, 8, 0, "Disabled", "Safe Stop", "Safe Stop DM", "Lim Speed", "Lim Spd DM", "Lim Spd Enbl", "Lim Spd Stat", "Slave Safe Stop", "Slave Lim Spd");
            drive.Add(29, "Fdbk 1 Units", "", 0, 0, 1, 0, "Rotary", "Linear");
            drive.Add(42, "Direction Mon", "", 3, 0, 4, 0, "Disabled", "Pos Always", "Neg Always", "Pos Limit", "Neg Limit");
            using (var wizard = new SafeSpeedMonitorStartupWizard.SafeSpeedMonitorStartupWizard(drive))
            {
                wizard.Show();
                wizard.SetCurrentPage(wizard.Pages.First(p => p.GetType().Name == "SafeSpeedMonitor_Safe_Direction_Monitoring_Page"));
                Assert.Equal(0, wizard.GetCachedParameter(0, 42).InternalValue);
            }
        }
    }
}
