using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF525RampAndInputScalingRegressionTests
    {
        private static StandInDrive Drive()
        {
            StandInDrive d = new StandInDrive();
            d.Add(31, "Motor NP Volts", "V", 230, 20, 600);
            d.Add(41, "Accel Time 1", "Secs", 20, 0, 6000, 1);
            d.Add(42, "Decel Time 1", "Secs", 50, 0, 6000, 1);
            d.Add(43, "Minimum Freq", "Hz", 0, 0, 5000, 2);
            d.Add(44, "Maximum Freq", "Hz", 6000, 0, 50000, 2);
            d.Add(83, "S Curve %", "%", 20, 0, 100);
            d.Add(439, "S Curve %", "%", 20, 0, 100);
            d.Add(544, "Reverse Disable", "", 0, 0, 1, 0, "Rev Enabled", "Rev Disabled");
            d.Add(91, "Anlg In 0-10V Lo", "%", 0, 0, 1000, 1);
            d.Add(92, "Anlg In 0-10V Hi", "%", 1000, 0, 1000, 1);
            d.Add(95, "Anlg In4-20mA Lo", "%", 200, 0, 1000, 1);
            d.Add(96, "Anlg In4-20mA Hi", "%", 900, 0, 1000, 1);
            d.Add(94, "Anlg In V Loss", "", 0, 0, 2, 0, "Disabled", "Fault", "Hold");
            d.Add(97, "Anlg In mA Loss", "", 2, 0, 2, 0, "Disabled", "Fault", "Hold");
            return d;
        }

        private static Control Find(WizardPage page, string name)
        {
            return page.Controls.Find(name, true).Single();
        }

        [Fact]
        public void RampRatesPageFillsAndFollowsTheEffectiveTimes()
        {
            using (var wizard = new PF525StartupWizard.PF525StartupWizard(Drive()))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p is PF525StartupWizard.PF525_RampRates_Page);
                wizard.SetCurrentPage(page);
                // Base 2.0 s and 5.0 s stretched by an S-curve of 20 %.
                Assert.Equal("2.4", Find(page, "acceltime2TextBox").Text);
                Assert.Equal("6.0", Find(page, "deceltime2TextBox").Text);
                Find(page, "acceltime1TextBox").Text = "3.0";
                Assert.Equal("3.6", Find(page, "acceltime2TextBox").Text);
            }
        }

        [Fact]
        public void CurrentInputScalingShowsAndWritesTheCurrentInputParameters()
        {
            StandInDrive drive = Drive();
            using (var wizard = new PF525StartupWizard.PF525StartupWizard(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p is PF525StartupWizard.PF525_SpeedControl_Page);
                wizard.SetCurrentPage(page);
                var low = (ParameterTextBox)Find(page, "txtLineLowA");
                Assert.Equal("20.0", low.Text);
                Assert.Equal("90.0", Find(page, "txtLineHighA").Text);
                Assert.Equal(2, ((ParameterComboBox)Find(page, "cmbAnalogALoss")).SelectedEnum);
                low.Text = "25.0";
                Assert.False(low.WriteToParameter().HasMajorErrors);
                Assert.Equal(250, drive[95].Value);
                Assert.Equal(0, drive[91].Value);
            }
        }
    }
}
