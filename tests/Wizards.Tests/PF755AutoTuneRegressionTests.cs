using System.Linq;
using System.Reflection;
using DriveStandIn;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class PF755AutoTuneRegressionTests
    {
        [Fact]
        public void PF755FinishedTuneFillsTheCalculatedBoxesFromTheParametersTheyEdit()
        {
            // The boxes edit IR Voltage Drop (P73) and Flux Current Ref (P75); P62 and P63 are the
            // break voltage and frequency of the motor control page.
            StandInDrive drive = new StandInDrive();
            drive.Add(62, "Break Voltage", "VAC", 1000, 0, 10000, 1);
            drive.Add(63, "Break Frequency", "Hz", 300, 0, 10000, 1);
            drive.Add(73, "IR Voltage Drop", "VAC", 123, 0, 10000, 1);
            drive.Add(75, "Flux Current Ref", "Amps", 456, 0, 10000, 1);
            using (var wizard = new PF755_StartupWizard.PF755_StartupWizard(drive))
            {
                wizard.Show();
                var page = (PF755_StartupWizard.PF755_AutoTune)wizard.Pages.First(p => p is PF755_StartupWizard.PF755_AutoTune);
                wizard.SetCurrentPage(page);

                // The drive has stopped after a test: the next status message runs the last step.
                const BindingFlags member = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(PF755_StartupWizard.PF755_AutoTune).GetField("TuneStep", member).SetValue(page, 6);
                typeof(PF755_StartupWizard.PF755_AutoTune).GetMethod("driveControl_ReceivedStatusMessage", member).Invoke(page, new object[] { null, null });

                var irDrop = (ParameterTextBox)typeof(PF755_StartupWizard.PF755_AutoTune).GetField("irvoltagedropTextBox", member).GetValue(page);
                var fluxRef = (ParameterTextBox)typeof(PF755_StartupWizard.PF755_AutoTune).GetField("fluxcurrentrefTextBox", member).GetValue(page);
                Assert.Equal("12.3", irDrop.Text);
                Assert.Equal("45.6", fluxRef.Text);

                // The box's check puts its text into its parameter, which then counts as a change
                // to write to the drive.
                Assert.True(irDrop.IsValid() && fluxRef.IsValid());
                Assert.False(wizard.GetCachedParameter(0, 73).IsChanged);
                Assert.False(wizard.GetCachedParameter(0, 75).IsChanged);
            }
        }
    }
}
