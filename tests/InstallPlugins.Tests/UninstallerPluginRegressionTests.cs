extern alias Uninstaller;
using System.Threading.Tasks;
using Xunit;

namespace InstallPlugins.Tests
{
    /// <summary>The uninstaller plug-in (034) running an outside program, as its stages do.</summary>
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
    }
}
