using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading;
using ControllerStandIn;
using LogicEngineStandIn;
using SELDALOR.CommServer;
using SELDALOR.FeatureMatrix;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using SELDALOR.Micro800Feature;
using SELDALOR.RunModeDownload;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;
using ZalveLia.Acf.Core.Rights;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The controller's features (186) in the feature matrix service (142): registered there by the
    /// project's start, they follow the connected controller's state through the event listener; the run-mode download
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

            // A 12.11 project: its start registers the controller's features, the I/O lock one for the project's controller.
            var document = HostShell.Instance.NewProject(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", "features.xml"), "2080-LC50-24QWB").Document;
            IAcfGlobalFeatureMatrix deviceMatrix = new AcfFeatureMatrix(new ServiceContainer()).GetGlobalFeatureMatrix(document.Id, document.DeviceInfos.First().Id);
            ICcwFeatureMatrixService service = new FeatureMatrixPackage().CcwFeatureMatrixService;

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

                // The run-mode download package's lookup (GetRmdFeature), its status service and
                // command queries: run-mode download is not offered.
                var rmd = service.Find("Run_Mode_Download") as RmdFeature;
                Assert.NotNull(rmd.GlobalFeatureMatrix);
                Assert.Equal(FeatureState.Hidden, service.GetState(RmdFeature.RmdFeatureName));
                Assert.False(RmdFacade.GetRmdStatusQuerier().IsInRmd());
                Assert.True(RmdFacade.Subscribe<RmdModeChangedEventArgs>(RmdEventTypes.ModeChanged, (o, e) => { }));
            }
            finally
            {
                device.Remote = 1;
                device.Mode = 8;
                ConnectedController.Instance.GoOffline();
                host.Stop();
                HostShell.Instance.CloseProject();
            }
        }
    }
}
