using System.Reflection;
using System.Threading;
using ControllerStandIn;
using SELDALOR.CommServer;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using Xunit;
using KeyedState = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard.KeyedState;

namespace Micro800Controller.Tests
{
    [Collection("controller")]
    public class AccessAuthenticationRegressionTests
    {
        // 074 AccessAuthenticationTransaction: a password-protected R12 controller whose password still
        // has the older hash; the user cancels the password prompt and the connection is lost meanwhile,
        // so the state change (to offline) succeeds with no password entered. Execute completes.
        [Fact]
        public void ACancelledUnlockThatEndsOfflineCompletes()
        {
            Workbench.OpenProject();
            StandInController.Controllers[Workbench.ControllerPath].KeyedState = StandInController.IdleProtected;
            var host = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            ConnectedController controller = ConnectedController.Instance;
            var status = new IXLConfiguration();
            typeof(IXLConfiguration).GetField("keyedState_", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(status, KeyedState.Idle_Protected);
            object[] saved = { Field("onlineState_").GetValue(controller), Field("controllerPasswordStatus_").GetValue(controller), Field("connectedDeviceIdentity_").GetValue(controller) };
            PropertyInfo hash = typeof(ConnectedController).GetProperty("AuthenticationHashAlgorithm", BindingFlags.Instance | BindingFlags.NonPublic);
            object savedHash = hash.GetValue(controller);
            try
            {
                Field("onlineState_").SetValue(controller, new ConnectedController.AccessAuthenticationState(controller));
                Field("controllerPasswordStatus_").SetValue(controller, status);
                Field("connectedDeviceIdentity_").SetValue(controller, new IdentityObject { MajorRevision = 12 });
                hash.SetValue(controller, Micro800CryptographicCapability.Sha1);
                var transaction = new AccessAuthenticationTransaction(controller);

                transaction.Execute();

                Assert.True(transaction.Succeeded);
                Assert.False(controller.IsOnline);
            }
            finally
            {
                Field("onlineState_").SetValue(controller, saved[0]);
                Field("controllerPasswordStatus_").SetValue(controller, saved[1]);
                Field("connectedDeviceIdentity_").SetValue(controller, saved[2]);
                hash.SetValue(controller, savedHash);
                StandInController.Controllers[Workbench.ControllerPath].KeyedState = StandInController.IdleUnprotected;
                host.Stop();
            }
        }

        private static FieldInfo Field(string name)
        {
            return typeof(ConnectedController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}
