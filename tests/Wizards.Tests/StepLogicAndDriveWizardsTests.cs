using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using ZenmeTro;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The step logic, PowerFlex 70 EC / 700VC / 700S and Kinetix 3 wizards through their
    /// own classes, then the library rules they rest on.</summary>
    public class StepLogicAndDriveWizardsTests
    {
        /// <summary>A stand-in drive of the given family that reports a product revision.</summary>
        private class FamilyDrive : StandInDrive
        {
            public int Major;

            public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
            {
                nMajorRev = Major;
                nMinorRev = 0;
                strProductRev = Major + ".00";
                return NoError;
            }
        }

        private static string[] Titles(TreeWizardForm wizard)
        {
            return wizard.Pages.Select(p => p.GetType().Name).ToArray();
        }

        [Fact]
        public void PF525PositionStepLogicPagesAndTheParametersOfEachStep()
        {
            using (var wizard = new PF525StepLogicWizard.PF525StepLogicWizard(new StandInDrive()))
            {
                string[] titles = Titles(wizard);
                Assert.Equal(new[] { "WelcomePage", "CommonSettingsPage", "CommonSettings2" }, titles.Take(wizard.StepsBeforeFirstStepLogicPage));
                Assert.Equal(Enumerable.Repeat("StepLogicPage", 8), titles.Skip(3).Take(8));
                Assert.Equal("PendingChangesPage", titles.Last());
                // Step 3: preset frequency 413, step units 206/207, time 193, logic word 183.
                WizardPage step3 = wizard.GetPage(6);
                int[] numbers = step3.GetParameterControlsInControl(step3).Select(c => c.ParameterNumber).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { 183, 193, 206, 207, 413 }, numbers);
            }
        }

        [Fact]
        public void PF40PStepPageWritesTheLogicWordOfItsChoices()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(35, "Maximum Freq", "Hz", 60, 0, 400);
            drive.Add(39, "Accel Time 1", "Secs", 100, 0, 6000, 1);
            drive.Add(70, "Preset Freq 0", "Hz", 100, 0, 4000, 1);
            drive.Add(140, "Stp Logic 0", "", 0x00F1, 0, 0xBFFF);
            drive.Add(150, "Stp Logic Time 0", "Secs", 100, 0, 9999, 1);
            drive.Add(200, "Step Units 0", "", 5, 0, 1000);
            drive.Add(201, "Step Units F 0", "", 0, 0, 99);
            using (var wizard = new PF40PStepLogicWizard.PF40PStepLogicWizard(drive))
            {
                wizard.Show();
                WizardPage step0 = wizard.GetPage(wizard.StepsBeforeFirstStepLogicPage);
                wizard.SetCurrentPage(step0);
                ComboBox[] lists = Descendants(step0).OfType<ComboBox>().ToArray();
                // The lists: ramp set, direction, output, move next, jump logic, jump target.
                Assert.Equal(0, lists[0].SelectedIndex);
                lists[0].SelectedIndex = 1;      // Accel/Decel 2
                lists[1].SelectedIndex = 1;      // Reverse
                lists[3].SelectedIndex = 1;      // after the step time
                Assert.Equal(0x70F1, wizard.GetCachedParameter(0, 140).InternalValue);
                Assert.False(((TreeWizardForm)wizard).ApplyChanges(false).HasMajorErrors);
                Assert.Equal(0x70F1, drive[140].Value);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        [Theory]
        [InlineData(50, 2, true)]
        [InlineData(50, 1, false)]
        [InlineData(48, 2, false)]
        public void PF70ECWizardAddsTheInertiaTunePageForThePF70ECOnly(int family, int major, bool inertiaPage)
        {
            using (var wizard = new PF70ECStartupWizard.PF70ECStartupWizard(new FamilyDrive { FamilyCode = family, Major = major }))
            {
                Assert.Equal(inertiaPage, Titles(wizard).Contains("PF70_PF70EC_InertiaAutoTune_Page"));
                Assert.Equal("PF70_PF70EC_AutoTune_Page", Titles(wizard)[6]);
                Assert.Equal("PendingChangesPage", Titles(wizard).Last());
            }
        }

        [Fact]
        public void PF700VCResetPageMakesEveryPageReadTheDriveAgain()
        {
            StandInDrive drive = new FamilyDrive { FamilyCode = 104 };
            drive.Add(197, "Reset To Defalts", "", 0, 0, 2, 0, "Ready", "Factory", "Low Voltage");
            drive.Add(61, "Autotune", "", 0, 0, 3, 0, "Ready", "Static Tune", "Rotate Tune", "Calculate");
            using (var wizard = new PF700VCStartupWizard.PF700VCStartupWizard(drive))
            {
                string[] titles = Titles(wizard);
                Assert.Contains("PF700VC_InertiaAutoTune_Page", titles);
                Assert.Contains("PF700VC_Torque_Page", titles);
                WizardPage reset = wizard.GetPage(1);
                wizard.Show();
                wizard.SetCurrentPage(reset);
                // The drive's value changes behind the wizard's back; the reset then rereads it.
                wizard.GetCachedParameter(0, 61);
                drive[61].Value = 2;
                wizard.GetCachedParameter(0, 197).SetInternalValue(1);
                Assert.Equal(1, reset.ApplyChanges().WriteCount);
                Assert.Equal(1, drive[197].Value);
                Assert.Equal(2, wizard.GetCachedParameter(0, 61).InternalValue);
            }
        }

        [Fact]
        public void PF700STestConfigurationWritesBothReferencesOrStaysOpen()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(74, "Autotune Speed", "RPM", 100, 0, 1750);
            drive.Add(129, "Autotune Torque", "%", 500, 0, 1000, 1);
            using (TreeWizardForm wizard = new TreeWizardForm(drive))
            using (var form = new PF700S_StartupWizard.PF700S2_TestConfigForm { Wizard = wizard, Param1Number = 74, Param2Number = 129 })
            {
                form.Show();
                TextBox[] boxes = form.Controls.OfType<ParameterTextBox>().ToArray();
                Button ok = form.Controls.OfType<Button>().First(b => b.Text == "OK");
                boxes[0].Text = "9000";
                boxes[1].Text = "60.0";
                ok.PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(100, drive[74].Value);
                boxes[0].Text = "900";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(900, drive[74].Value);
                Assert.Equal(600, drive[129].Value);
                Assert.Equal(900, wizard.GetCachedParameter(0, 74).InternalValue);
            }
        }

        [Fact]
        public void K3OperationModePageWritesModeAndFollowerCommand()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(34, "Operation Mode", "", 2, 0, 12);
            drive.Add(300, "Follower Config", "", 0x0010, 0, 0xFFFF);
            using (var wizard = new Kinetix3_Setup_Wizard.K3StartupWizard { DeviceAccessObj = drive })
            {
                var page = new Kinetix3_Setup_Wizard.Operation_Mode_Page.OperationModePage(wizard);
                RadioButton stepDirectionNegative = page.Controls.OfType<RadioButton>().Single(b => b.Name == "ModeRadioButton4");
                stepDirectionNegative.Checked = true;
                Assert.Equal(Kinetix3_Setup_Wizard.Operation_Mode_Page.OperationMode.StepDirectionNeg, page.OperationMode);
                Assert.Equal(1, drive[34].Value);
                // Only digit 0 of the follower configuration changes.
                Assert.Equal(0x0013, drive[300].Value);
            }
        }

        private class ThreadStartingPage : WizardPage
        {
            public bool? WorkerSawOtherThread;

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                Thread worker = new Thread(() => WorkerSawOtherThread = InvokeRequired);
                worker.Start();
                worker.Join();
            }
        }

        [Fact]
        public void APageThatStartsAThreadWhileItLoadsIsAlreadyOwnedByTheWizard()
        {
            using (TreeWizardForm wizard = new TreeWizardForm(new StandInDrive()))
            {
                ThreadStartingPage first = new ThreadStartingPage(), second = new ThreadStartingPage();
                wizard.AddPage(first);
                wizard.AddPage(second);
                wizard.Show();
                wizard.SetCurrentPage(second);
                Assert.True(first.WorkerSawOtherThread);
                Assert.True(second.WorkerSawOtherThread);
            }
        }

        [Fact]
        public void PagesInsertedBeforeAPageKeepTheOrderOfTheCallsAndAreNotAddedTwice()
        {
            using (TreeWizardForm wizard = new TreeWizardForm(new StandInDrive()))
            {
                WizardPage motor = new WizardPage { Name = "motor" }, braking = new WizardPage { Name = "braking" };
                WizardPage direction = new WizardPage { Name = "direction" }, tune = new WizardPage { Name = "tune" }, feedback = new WizardPage { Name = "feedback" };
                wizard.AddPage(motor);
                wizard.AddPage(braking);
                wizard.InsertPage(direction, wizard.GetPage("braking"), true);
                wizard.InsertPage(tune, wizard.GetPage("braking"), true);
                wizard.InsertPage(feedback, motor, false);
                wizard.InsertPage(tune, motor, false);
                Assert.Equal(new[] { "motor", "feedback", "direction", "tune", "braking" }, wizard.Pages.Select(p => p.Name));
            }
        }

        [Fact]
        public void AComboBoxWithItsDesignerTextsTakesNoChoiceUntilItReadsTheDrive()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(6, "Mtr NP Pwr Units", "", 1, 0, 1, 0, "Horsepower", "kiloWatts");
            using (TreeWizardForm wizard = new TreeWizardForm(drive))
            {
                WizardPage page = new WizardPage();
                ParameterComboBox units = new ParameterComboBox { ParameterNumber = 6 };
                units.Items.AddRange(new object[] { "Horsepower", "kiloWatts" });
                units.SelectedEnum = -1;
                Assert.Equal(-1, units.SelectedIndex);
                page.Controls.Add(units);
                wizard.AddPage(page);
                units.LoadFromCache();
                Assert.Equal(1, units.SelectedEnum);
                Assert.Equal(1, units.FindEnum(1));
            }
        }
    }
}
