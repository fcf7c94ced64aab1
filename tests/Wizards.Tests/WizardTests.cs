using System.Linq;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class WizardTests
    {
        private static StandInDrive Drive()
        {
            StandInDrive d = new StandInDrive();
            d.Add(31, "Motor NP Volts", "V", 230, 20, 600);
            return d;
        }

        [Fact]
        public void ParameterTextBoxRefusesValueOutsideLimitsAndWritesLegalOne()
        {
            StandInDrive drive = Drive();
            using (TreeWizardForm wizard = new TreeWizardForm(drive))
            {
                WizardPage page = new WizardPage();
                ParameterTextBox box = new ParameterTextBox { ParameterNumber = 31 };
                page.Controls.Add(box);
                wizard.AddPage(page);
                box.LoadFromCache();
                Assert.Equal("230", box.Text);

                box.Text = "900";
                Assert.False(box.IsValid());
                Assert.False(page.IsPageLegal());
                Assert.Equal(230, wizard.GetCachedParameter(0, 31).InternalValue);

                box.Text = "460";
                Assert.True(box.IsValid());
                Assert.Equal(230, drive[31].Value);
                Assert.False(box.WriteToParameter().HasMajorErrors);
                Assert.Equal(460, drive[31].Value);
            }
        }

        private class TestWizard : TreeWizardForm
        {
            public TestWizard(StandInDrive drive) : base(drive)
            {
            }

            public void Finish()
            {
                OnFinish();
            }

            public void Cancel()
            {
                OnCancel();
            }
        }

        [Theory]
        [InlineData(true, 460)]
        [InlineData(false, 230)]
        public void FinishWritesTheEditsAndCancelWritesNothing(bool finish, int expected)
        {
            StandInDrive drive = Drive();
            using (TestWizard wizard = new TestWizard(drive))
            {
                WizardPage page = new WizardPage();
                ParameterTextBox box = new ParameterTextBox { ParameterNumber = 31 };
                page.Controls.Add(box);
                wizard.AddPage(page);
                wizard.Show();
                Assert.True(page.WizardPageLoaded);
                box.Text = "460";
                Assert.True(box.IsValid());
                if (finish) wizard.Finish(); else wizard.Cancel();
                Assert.Equal(expected, drive[31].Value);
            }
        }

        [Fact]
        public void PF525WizardPagesComeInOrderAndNextMoves()
        {
            StandInDrive drive = Drive();
            using (PF525StartupWizard.PF525StartupWizard wizard = new PF525StartupWizard.PF525StartupWizard(drive))
            {
                string[] first = wizard.Pages.Take(5).Select(p => p.GetType().Name).ToArray();
                Assert.Equal(new[] { "PF525_Welcome_Page", "PF525_ResetParameters_Page", "PF525_Language_Page", "PF525_MotorControl_Page", "PF525_MotorData_Page" }, first);
                Assert.IsType<PendingChangesPage>(wizard.Pages.Last());
                Assert.Contains(wizard.Pages, p => p is PF525StartupWizard.PF525_DirectionTest_Page);
                Assert.True(wizard.GoTo(1));
                Assert.Same(wizard.Pages[1], wizard.CurrentPage);
            }
        }
    }
}
