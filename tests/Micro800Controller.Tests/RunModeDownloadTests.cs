using ControllerStandIn;
using SELDALOR.CommServer;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// Run-mode download (308) is a feature of the Developer edition: on any other edition it is not
    /// offered, even with the controller online and running.
    /// </summary>
    [Collection("controller")]
    public class RunModeDownloadTests
    {
        [Fact]
        public void OutsideTheDeveloperEditionRunModeDownloadIsNotOffered()
        {
            Workbench.OpenProject();
            // A controller without a password, in program, key switch in remote.
            StandInController device = StandInController.Controllers[Workbench.ControllerPath];
            device.PassKey = new Micro800Authentication().DefaultPassKey;
            device.KeyedState = StandInController.IdleUnprotected;
            device.Mode = 8;
            device.Remote = 1;
            var host = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host.Start());
            try
            {
                ConnectedController.Instance.GoOnline(UserAction.OnlineChange);
                Assert.True(ConnectedController.Instance.SetControllerModeToRun());
                var querier = RmdFacade.GetRmdStatusQuerier();
                Assert.False(querier.IsDeveloperEdition());
                Assert.False(querier.IsRmcSupported());
                Assert.False(querier.IsRmcAvailable());
                Assert.False(querier.IsInRmd());
            }
            finally
            {
                ConnectedController.Instance.SetControllerModeToProgram();
                ConnectedController.Instance.GoOffline();
                host.Stop();
            }
        }
    }
}
