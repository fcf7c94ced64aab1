using System.Threading;
using SELDALOR.CommServer;
using SELDALOR.CommsUtility;
using Xunit;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLStandard;

namespace CommServer.Tests
{
    /// <summary>
    /// The comms utility's controller connection (060) as the IDE makes it: permission, then its pipe
    /// client (014) to the running server (259) with the controller stand-in below.
    /// </summary>
    [Collection("pipe")]
    public class ConnectionManagerTests
    {
        [Fact]
        public void ConnectionPermissionGivesAPipeClientThatReachesTheController()
        {
            // PipeServerTests places the browser list where CommBrowser reads it, and takes the trace.
            var host = new PipeServerHost(new PipeServerTests());
            Assert.Equal(0, host.Start());
            // The IDE's UI thread context, which the manager takes when it is first made.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            CCWControllerConnectionManager manager = CCWControllerConnectionManager.Instance;
            try
            {
                Assert.True(manager.RequestConnPermission());
                Assert.True(manager.PipeClient.SetCIPPath("AB_ETHIP-1\\127.0.0.1", "ControllerStandIn.StandInCommBrowser"));
                Assert.True(manager.Connected);
                Assert.Equal(IXLStandard.ControllerOperatingState.RemoteProgram, manager.PipeClient.GetControllerMode());
                manager.ReleaseConnPermission();
                Assert.False(manager.Connected);
            }
            finally
            {
                manager.Dispose();
                host.Stop();
            }
        }

        [Fact]
        public void InstanceAfterDisposeGivesAManagerThatWorks()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            CCWControllerConnectionManager.Instance.Dispose();
            CCWControllerConnectionManager manager = CCWControllerConnectionManager.Instance;
            try
            {
                Assert.False(manager.HasConnPermission);
            }
            finally
            {
                manager.Dispose();
            }
        }
    }
}
