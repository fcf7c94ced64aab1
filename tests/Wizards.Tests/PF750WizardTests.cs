using System;
using System.Linq;
using DriveStandIn;
using RADrvWizardControls;
using ZenmeTro;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The PowerFlex 750-series wizards (755, 753, 755 high horsepower) through their own
    /// classes, then the library rules they share: the welcome page's running check, indirect
    /// (selector) parameters and REAL parameters.</summary>
    public class PF750WizardTests
    {
        private static StandInDrive Drive()
        {
            StandInDrive d = new StandInDrive();
            d.Add(25, "Motor NP Volts", "VAC", 4600, 100, 6900, 1);
            d.Add(305, "Voltage Class", "", 1, 0, 1, 0, "Low Voltage", "High Voltage");
            d.Add(306, "Duty Rating", "", 0, 0, 2, 0, "Normal Duty", "Heavy Duty", "Light Duty");
            return d;
        }

        private static string[] Pages(TreeWizardForm wizard)
        {
            return wizard.Pages.Select(p => p.GetType().Name).ToArray();
        }

        [Fact]
        public void PF755WizardPagesInTheirOrder()
        {
            using (var wizard = new PF755_StartupWizard.PF755_StartupWizard(Drive()))
            {
                Assert.Equal(new[] { "PF755_WelcomePage", "PF755_ResetParameters_Page", "PF755_DateTime", "PF755_MotorControl", "PF755_MotorData",
                    "PF755_StopMode", "PF755_DirectionTest", "PF755_AutoTune", "PF755_InertiaAutoTune", "PF755_RampSpeedLimits", "PF755_Reference",
                    "PF755_TorqueReference", "PF755_PtPtPositionReference", "PF755_StartStop", "PF755_DIOther", "PF755_ENetDataLinksIn",
                    "PF755_ENetDataLinksOut", "PendingChangesPage" }, Pages(wizard));
            }
        }

        [Fact]
        public void PF753WizardAddsItsOwnIOPagesOverTheDrivesParameters()
        {
            using (var wizard = new PF753_StartupWizard.PF753_StartupWizard(Drive()))
            {
                string[] pages = Pages(wizard);
                Assert.Equal("PF753_WelcomePage", pages[0]);
                Assert.Equal(2, pages.Count(p => p == "PF755_DigitalOutputs"));
                Assert.Equal("PF755_AnalogOutputs", pages[pages.Length - 2]);
                Assert.Equal("PendingChangesPage", pages.Last());
                Assert.Equal(new[] { "Digital Output Port 0", "Digital Output Port 0", "Analog Output Port 0" },
                    wizard.Pages.Where(p => p is PF755_StartupWizard.PF755_DigitalOutputs || p is PF755_StartupWizard.PF755_AnalogOutputs).Select(p => p.TreeItemText).ToArray());
            }
        }

        [Fact]
        public void PF755HHPWizardLeavesOutTheDataLinkPagesForItsConfigurationTool()
        {
            StandInDrive drive = new HostDrive(eClientApp.eHHPConfigWiz);
            using (var wizard = new PF755HHP_StartupWizard.PF755HHP_StartupWizard(drive))
            {
                Assert.Equal("PF755HHP_WelcomePage", Pages(wizard)[0]);
                Assert.DoesNotContain("PF755_ENetDataLinksIn", Pages(wizard));
            }
            using (var wizard = new PF755HHP_StartupWizard.PF755HHP_StartupWizard(new HostDrive(eClientApp.DriveTools)))
                Assert.Contains("PF755_ENetDataLinksIn", Pages(wizard));
        }

        [Fact]
        public void PF755HPCWizardShowsThePagesOfItsTorqueModeAndFollowsItsChanges()
        {
            StandInDrive drive = new StandInDrive();
            drive.AddPort(10, 161, 0);
            drive.Add(65, "Torque Mode", "", 5, 0, 7);
            using (var wizard = new PF755HPC_StartupWizard.PF755HPC_StartupWizardClass(drive))
            {
                Assert.Equal(new[] { "IntroPage", "PF755HPC_PreferencesPage", "PF755HPC_ControlModePage", "PF755HPC_MotorDataPage", "PF755HPC_StopModePage",
                    "PF755HPC_DirectionTest", "PF755HPC_MotorID", "PF755HPC_StartStopPage", "PF755HPC_ReferencePage", "PF755HPC_RampRatesPage",
                    "PF755HPC_DigitalInputsPage", "PF755HPC_SummaryPage" }, Pages(wizard));
                // Torque mode 2 has no speed reference: the page leaves the tree, and comes back.
                wizard.GetCachedParameter(0, 65).SetInternalValue(2);
                Assert.DoesNotContain("PF755HPC_ReferencePage", Pages(wizard));
                wizard.GetCachedParameter(0, 65).SetInternalValue(1);
                Assert.Equal(8, Array.IndexOf(Pages(wizard), "PF755HPC_ReferencePage"));
            }
        }

        private class HostDrive : StandInDrive
        {
            public HostDrive(eClientApp host) : base()
            {
                Host = host;
            }

            public eClientApp Host;
            public override eClientApp ClientAppType { get { return Host; } }
        }

        /// <summary>A drive whose logic status reports the given bits.</summary>
        private class StatusDrive : StandInDrive
        {
            public int Status;

            public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
            {
                nLogicStatusValue = Status;
                nFeedBackValue = 0;
                return NoError;
            }
        }

        private class TestWelcome : PF755_StartupWizard.PF755_WelcomePage
        {
            public void Load()
            {
                OnLoad(EventArgs.Empty);
            }
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, false)]
        [InlineData(2, true)]
        [InlineData(3, true)]
        public void WelcomePageRefusesToStartWhileLogicStatusBit1IsSet(int status, bool refused)
        {
            using (TreeWizardForm wizard = new TreeWizardForm(new StatusDrive { Status = status }))
            {
                TestWelcome page = new TestWelcome();
                wizard.AddPage(page);
                Exception e = Record.Exception(() => page.Load());
                Assert.Equal(refused, e != null);
                if (refused) Assert.Contains("running", e.Message);
            }
        }

        [Fact]
        public void IndirectControlReadsAndSetsTheParameterItPointsAt()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(571, "Preset Speed 1", "Hz", 0, -600, 600, 1);
            drive.Add(137, "Open Loop Fdbk", "Hz", 0, -600, 600, 1);
            drive.AddIndirect(545, "Speed Ref A Sel", 571, 0, 571, 137);
            using (TreeWizardForm wizard = new TreeWizardForm(drive))
            {
                WizardPage page = new WizardPage();
                ParameterIndirectControl select = new ParameterIndirectControl { ParameterID = new ParameterID(0, 545, ParameterType.RealParameter) };
                PopupParameterHolder holder = new PopupParameterHolder { CollapsibleControl = select };
                page.Controls.Add(holder);
                wizard.AddPage(page);
                ParameterLinkEventArgs changed = null;
                select.ParameterLinkChangeEvent += (s, e) => changed = e;
                select.LoadFromCache();
                Assert.Equal(new ParameterID(0, 571, ParameterType.RealParameter), select.ParameterLinkID);
                Assert.Equal(new[] { "Disabled", "Preset Speed 1", "Open Loop Fdbk" }, select.Items.Cast<ParameterName_ID>().Select(i => i.Name).ToArray());

                select.SelectedIndex = 2;
                Assert.Equal(137, wizard.GetCachedParameter(0, 545).InternalValue);
                Assert.Equal(137, changed.ParameterLinkID.Number);
                Assert.Equal(571, changed.PreviousParameterLinkID.Number);
                Assert.Equal("Open Loop Fdbk", select.DisplayString);
                Assert.Single(select.GetPendingChanges());
                Assert.False(select.WriteToParameter().HasMajorErrors);
                Assert.Equal(137, drive[545].Value);

                // A selector's value on another port: port * 10000 + number.
                wizard.GetCachedParameter(0, 545).SetInternalValue(40005);
                Assert.Equal(new ParameterID(4, 5, ParameterType.RealParameter), select.ParameterLinkID);
            }
        }

        [Fact]
        public void RealParameterLimitsCompareAsFloats()
        {
            StandInDrive drive = new StandInDrive();
            drive.AddReal(546, "Spd Ref A Stpt", "Hz", 0, -10, 10, 2);
            using (TreeWizardForm wizard = new TreeWizardForm(drive))
            {
                WizardPage page = new WizardPage();
                ParameterTextBox box = new ParameterTextBox { ParameterNumber = 546 };
                page.Controls.Add(box);
                wizard.AddPage(page);
                box.Text = "-5.00";
                Assert.True(box.IsValid());
                Assert.Equal(-5f, BitConverter.ToSingle(BitConverter.GetBytes(wizard.GetCachedParameter(0, 546).InternalValue), 0));
                box.Text = "-20.00";
                Assert.False(box.IsValid());
                Assert.Equal(StandInDrive.OutOfRange, drive.SetParameterValue(0, 546, StandInDrive.Bits(12.5)));
            }
        }
    }
}
