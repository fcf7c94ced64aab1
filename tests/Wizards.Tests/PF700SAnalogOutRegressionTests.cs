using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF700SAnalogOutRegressionTests
    {
        /// <summary>A stand-in drive that takes link writes and logs them as "P846 -> 5".</summary>
        private class LinkDrive : StandInDrive
        {
            public readonly List<string> Links = new List<string>();

            public override int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue)
            {
                Links.Add("P" + nParameterNumber + " -> " + nSinkValue);
                return NoError;
            }
        }

        [Fact]
        public void PF700SSecondAnalogOutputLinksTheRealParameterNotItsOffset()
        {
            // Output 2: source P837, DInt P838, Real P839, offset P840, scale P841, zero P842.
            LinkDrive drive = new LinkDrive();
            drive.Add(821, "Anlg Out Config", "", 0, 0, 0x1FFFF);
            drive.Add(837, "Anlg Out2 Sel", "", 0, 0, 2, 0, "User Select", "Speed", "Torque");
            drive.Add(838, "Anlg Out2 DInt", "", 0, 0, 999999);
            drive.Add(839, "Anlg Out2 Real", "", 0, 0, 999999);
            drive.Add(840, "Anlg Out2 Offset", "V", 0, -200, 200, 1);
            drive.Add(841, "Anlg Out2 Scale", "", 10, 0, 100);
            drive.Add(842, "Anlg Out2 Zero", "V", 0, -200, 200, 1);
            using (var wizard = new PF700S_StartupWizard.PF700S2_StartupWizardForm(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType() == typeof(PF700S_StartupWizard.PF700S2_AnalogOut2Page));
                wizard.SetCurrentPage(page);
                page.Controls.Find("analogOutputREALLinkTextBox", true).Single().Text = "5";

                page.ApplyChanges();

                Assert.Equal(new[] { "P839 -> 5" }, drive.Links);
            }
        }

        [Fact]
        public void PF700SDigitalOutputLinkSetBackToItsFirstValueIsWrittenAgain()
        {
            // Output 1: source P845 (0 makes the link editable), data link P846, bit P847.
            LinkDrive drive = new LinkDrive();
            drive.Add(845, "Dig Out1 Sel", "", 0, 0, 3, 0, "User Select", "Fault", "Alarm", "Running");
            drive.Add(846, "Dig Out1 Data", "", 0, 0, 99999);
            drive.Add(847, "Dig Out1 Bit", "", 0, 0, 31);
            using (var wizard = new PF700S_StartupWizard.PF700S2_StartupWizardForm(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType() == typeof(PF700S_StartupWizard.PF700S2_DigitalOutPage));
                wizard.SetCurrentPage(page);
                Control link = page.Controls.Find("digitalOutput1LinkTextBox", true).Single();
                link.Text = "5";
                page.ApplyChanges();
                link.Text = "0";
                page.ApplyChanges();

                Assert.Equal(new[] { "P846 -> 5", "P846 -> 0" }, drive.Links);
            }
        }

        [Fact]
        public void PF700SAnalogOutputLinkWithMoreDigitsThanAnIntIsReportedNotThrown()
        {
            // Output source (P831) 0 makes the link boxes editable.
            StandInDrive drive = new StandInDrive();
            drive.Add(821, "Anlg Out Config", "", 0, 0, 0x1FFFF);
            drive.Add(831, "Anlg Out1 Sel", "", 0, 0, 2, 0, "User Select", "Speed", "Torque");
            drive.Add(832, "Anlg Out1 DInt", "", 0, 0, 999999);
            drive.Add(833, "Anlg Out1 Real", "", 0, 0, 999999);
            drive.Add(834, "Anlg Out1 Offset", "V", 0, -200, 200, 1);
            drive.Add(835, "Anlg Out1 Scale", "", 10, 0, 100);
            drive.Add(836, "Anlg Out1 Zero", "V", 0, -200, 200, 1);
            using (var wizard = new PF700S_StartupWizard.PF700S2_StartupWizardForm(drive))
            {
                wizard.Show();
                WizardPage page = wizard.Pages.First(p => p.GetType() == typeof(PF700S_StartupWizard.PF700S2_AnalogOutPage));
                wizard.SetCurrentPage(page);
                TextBox link = (TextBox)page.Controls.Find("analogOutputDINTLinkTextBox", true).Single();
                link.Text = "99999999999";

                WriteResult result = page.ApplyChanges();

                Assert.Same(link, result.ControlWithError);
                Assert.NotEqual(0, (int)(result.ResultType & WriteResult.WriteResultType.Range));
            }
        }
    }
}
