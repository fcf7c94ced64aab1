using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using ControllerStandIn;
using SELDALOR.CommServer;
using SELDALOR.FeatureMatrix;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using SELDALOR.Micro800Feature;
using SELDALOR.RunModeDownload;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The controller's features (186) in the feature matrix service (142): registered there, they
    /// follow the connected controller's state through the event listener; the run-mode download
    /// package (172) finds its feature there and reads the run-mode download status (308).
    /// </summary>
    [Collection("controller")]
    public class Micro800FeatureTests
    {
        // The job: the I/O lock is open while the key switch is in remote and closed once it is
        // turned to run; the run-mode download features stay off outside the Developer edition.
        [Fact]
        public void FeaturesFollowTheKeySwitchThroughTheFeatureMatrix()
        {
            Workbench.OpenProject();
            StandInController device = StandInController.Controllers[Workbench.ControllerPath];
            device.PassKey = new Micro800Authentication().DefaultPassKey;
            device.KeyedState = StandInController.IdleUnprotected;
            device.Mode = 8;
            device.Remote = 1;

            IAcfFeatureMatrix acf = new AcfFeatureMatrix(new ServiceContainer());
            IAcfGlobalFeatureMatrix global = acf.GetGlobalFeatureMatrix();
            var project = (IAcfCamProject)new IdOnly(typeof(IAcfCamProject), global.New(Guid.NewGuid())).GetTransparentProxy();
            var acfDevice = (IAcfDeviceInfo)new IdOnly(typeof(IAcfDeviceInfo), global.New(Guid.NewGuid())).GetTransparentProxy();
            IAcfGlobalFeatureMatrix deviceMatrix = acf.GetGlobalFeatureMatrix(project.Id, acfDevice.Id);
            ICcwFeatureMatrixService service = new FeatureMatrixPackage().CcwFeatureMatrixService;
            Assert.True(service.Register(new IoLockFeature(acf, project, acfDevice)));
            Assert.True(service.Register(new RmdFeature(null, acf)));

            var host = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                ConnectedController.Instance.GoOnline(UserAction.OnlineChange);
                Assert.True(ConnectedController.Instance.IsOnline);
                Assert.Equal(AcfFeaturePermissionAccess.AllAccess, deviceMatrix.Single().Value.FeaturePermissionAccess);

                device.Remote = 0;
                device.Mode = 3;
                for (int i = 0; i < 40 && ConnectedController.Instance.ControllerState.CurrentMechSWPosition != MechSwitchPosition.Run; i++)
                    Thread.Sleep(250);
                Assert.Equal(AcfFeaturePermissionAccess.NoAccess, deviceMatrix.Single().Value.FeaturePermissionAccess);

                // The package's status service and command queries: run-mode download is not offered.
                var rmd = service.Find(RmdFeature.RmdFeatureName) as RmdFeature;
                Assert.NotNull(rmd.GlobalFeatureMatrix);
                Assert.Equal(FeatureState.Hidden, service.GetState(RmdFeature.RmdFeatureName));
                Assert.False(RmdFacade.GetRmdStatusQuerier().IsInRmd());
                Assert.True(RmdFacade.Subscribe<RmdModeChangedEventArgs>(RmdEventTypes.ModeChanged, (o, e) => { }));
            }
            finally
            {
                service.Unregister(IoLockFeature.IoLockFeatureName);
                service.Unregister(RmdFeature.RmdFeatureName);
                device.Remote = 1;
                device.Mode = 8;
                ConnectedController.Instance.GoOffline();
                host.Stop();
            }
        }

        /// <summary>The project and the device as the shell hands them over: only their ids are read.</summary>
        private sealed class IdOnly : RealProxy
        {
            private readonly object id_;
            public IdOnly(Type type, object id) : base(type) { id_ = id; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(id_, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
