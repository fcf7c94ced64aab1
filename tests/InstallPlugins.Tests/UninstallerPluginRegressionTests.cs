extern alias SerialNumber;
extern alias Uninstaller;
using System.Threading.Tasks;
using Xunit;

namespace InstallPlugins.Tests
{
    /// <summary>The uninstaller (034) and serial-number (203) plug-ins running an outside program, as their stages do.</summary>
    public class UninstallerPluginRegressionTests
    {
        [Fact]
        public void AProgramThatWritesMoreThanAPipeHoldsEndsWhenItsOutputIsNotRead()
        {
            int exitCode = -1;
            // seq writes about 590 KB, far more than the output pipe holds.
            Task<bool> run = Task.Run(() => Uninstaller::CommonInstallPlugin.Plugin.RunProcess("seq", "100000", out exitCode, false));

            Assert.True(run.Wait(60000), "RunProcess did not return");
            Assert.True(run.Result);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void TheSerialNumberPluginsProgramEndsWhenItsOutputIsNotRead()
        {
            int exitCode = -1;
            Task<bool> run = Task.Run(() => SerialNumber::CommonInstallPlugin.Plugin.RunProcess("seq", "100000", out exitCode, false));

            Assert.True(run.Wait(60000), "RunProcess did not return");
            Assert.True(run.Result);
            Assert.Equal(0, exitCode);
        }
    }
}
