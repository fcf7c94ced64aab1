using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF4FamilyWizardTests
    {
        private class Walk : PF400StartupWizard.PF400StartupWizard
        {
            public Walk(StandInDrive drive) : base(drive)
            {
            }

            public void Finish()
            {
                OnFinish();
            }
        }

        [Fact]
        public void PF400WizardWalksItsOwnPagesToFinishOverAPowerFlex400()
        {
            StandInDrive drive = WizardHostExample.Program.CreatePowerFlex400();
            using (Walk wizard = new Walk(drive))
            {
                wizard.Show();
                List<string> shown = new List<string>();
                for (int i = 0; i < wizard.Pages.Count - 1; i++)
                {
                    WizardPage page = wizard.CurrentPage;
                    shown.Add(page.PageTitle);
                    ParameterTextBox volts = page.GetParameterControlsInControl(page).OfType<ParameterTextBox>().FirstOrDefault(b => b.ParameterNumber == 31);
                    if (volts != null)
                    {
                        volts.Text = "900";
                        Assert.False(wizard.GoTo(i + 1));
                        volts.Text = "230";
                    }
                    Assert.True(wizard.GoTo(i + 1), page.PageTitle);
                }
                wizard.Finish();
                Assert.Equal(new[] { "Welcome", "ResetParameters", "Motor Data", "Stop Brake Modes", "Direction Test", "Ramp Rates", "Speed Control", "Digital In", "Relay Out", "Opto Out", "Analog Out" }, shown);
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.Equal(230, drive[31].Value);
            }
        }
    }
}
