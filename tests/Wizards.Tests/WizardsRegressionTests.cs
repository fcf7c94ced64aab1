using System;
using System.Linq;
using System.Reflection;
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

        [Fact]
        public void LockMonitoringPageTurnsLockMonitoringOffOnTheLastCascadedDevice()
        {
            // Cascaded config (P20) 3 is the last device of a cascade (the Safety Mode page stores
            // the device mode less one: single, first, middle, last); like the middle device it
            // may not monitor the lock, so an enabled P59 must be reset and its box disabled.
            StandInDrive drive = new StandInDrive();
            drive.Add(20, "Cascaded Config", "", 3, 0, 3);
            drive.Add(21, "Safety Mode", "", 0, 0, 10);
            drive.Add(59, "Lock Mon Enable", "", 1, 0, 1, 0, "Disable", "Enable");
            drive.Add(60, "Lock Mon Input", "", 0, 0, 6);
            using (var wizard = new SafeSpeedMonitorStartupWizard.SafeSpeedMonitorStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType().Name == "SafeSpeedMonitor_Lock_Monitoring_Page");
                wizard.SetCurrentPage(page);
                Assert.Equal(0, wizard.GetCachedParameter(0, 59).InternalValue);
                Assert.False(page.Controls.Find("LockMonitoringCheckBox", true).Single().Enabled, "lock monitoring box enabled");
            }
        }

        [Fact]
        public void PF70ECInertiaTuneListsEachPassedTestOnItsOwnLineAfterTheSummaryWasShown()
        {
            // The inertia test passes (P67 back to 0, P210 shows the drive stopped), the pending
            // changes are shown, then the test is run and passes again.
            StandInDrive drive = new StandInDrive { FamilyCode = 0x32, MajorRev = 2 };
            drive.Add(67, "Autotune Inertia", "", 0, 0, 4);
            drive.Add(210, "Drive Status 2", "", 0, 0, 0xFFFF);
            using (var wizard = new PF70ECStartupWizard.PF70ECStartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType().Name == "PF70_PF70EC_InertiaAutoTune_Page");
                wizard.SetCurrentPage(page);
                const BindingFlags member = BindingFlags.NonPublic | BindingFlags.Instance;
                MethodInfo start = page.GetType().GetMethod("StartTest_Click", member);
                MethodInfo status = page.GetType().GetMethod("driveControl_ReceivedStatusMessage", member);
                string passed = null;
                for (int run = 0; run < 2; run++)
                {
                    start.Invoke(page, new object[] { null, null });
                    for (int message = 0; message < 6; message++)
                    {
                        status.Invoke(page, new object[] { null, null });
                        if (message == 1) drive[67].Value = 0; // the test has written 1 and the drive finishes
                    }
                    string tests = (string)page.GetPendingChanges()[0];
                    if (passed == null) passed = tests;
                    else Assert.Equal(passed + Environment.NewLine + passed, tests);
                }
            }
        }
    }
}
