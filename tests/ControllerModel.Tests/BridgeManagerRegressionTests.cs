using System;
using System.Threading.Tasks;
using LogicEngineStandIn;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The workbench's bridge manager (115), which the controller parts share values through.
    /// </summary>
    public class BridgeManagerRegressionTests
    {
        [Fact]
        public void AFailingSubscriberLeavesTheBridgeUsableFromOtherThreads()
        {
            // The shell's start makes the bridge manager and registers it, as the program does.
            Assert.NotNull(HostShell.Instance);
            const string key = "BridgeManagerRegressionTests.Value";
            Action<object> failing = value => { throw new InvalidOperationException(); };
            CCWBridgeManager.Instance.SetValue(key, 1);
            CCWBridgeManager.Instance.Subscribe(key, failing);
            try
            {
                Assert.Throws<InvalidOperationException>(() => CCWBridgeManager.Instance.SetValue(key, 2));
            }
            finally
            {
                CCWBridgeManager.Instance.Unsubscribe(key, failing);
            }

            Task<object> read = Task.Run(() => CCWBridgeManager.Instance.GetValue(key));
            Assert.True(read.Wait(5000));
            Assert.Equal(2, read.Result);
        }
    }
}
