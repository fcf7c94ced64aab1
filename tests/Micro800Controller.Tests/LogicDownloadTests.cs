using System;
using System.IO;
using System.Threading;
using ControllerStandIn;
using LogicEngineStandIn;
using SELDALOR.CCWShellUtilities;
using SELDALOR.CommServer;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The download of a project with its logic, as the IDE runs it: the download command goes to the
    /// logic engine (its stand-in), which has the controller connection (074) download the
    /// configuration, moves the project's logic to the controller stand-in, and has the connection
    /// finish; the CRC of the project's logic then matches the one read back from the controller.
    /// </summary>
    [Collection("controller")]
    public class LogicDownloadTests : IDisposable
    {
        private readonly PipeServerHost host_;
        private readonly ConnectedController controller_;
        private readonly HostProject project_;

        public LogicDownloadTests()
        {
            Workbench.OpenProject();
            StandInController device = StandInController.Controllers[Workbench.ControllerPath];
            device.PassKey = new Micro800Authentication().DefaultPassKey;
            device.KeyedState = StandInController.IdleUnprotected;
            device.Mode = 8;
            device.Remote = 1;
            host_ = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host_.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            controller_ = ConnectedController.Instance;
            project_ = HostShell.Instance.NewProject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", "logic.xml"), "2080-LC50-24QWB");
        }

        public void Dispose()
        {
            HostShell.Instance.CloseProject();
            controller_.GoOffline();
            host_.Stop();
        }

        // The job: download, the logic CRCs match; the logic changes, they differ until the next download.
        [Fact]
        public void DownloadedLogicMatchesTheProjectsUntilItChanges()
        {
            project_.SetGlobalVariable("Count", "1");
            controller_.GoOnline(UserAction.Download);
            Assert.True(controller_.IsOnline);
            bool versionMatch;

            Download();
            Assert.True(controller_.IsCrcMatchWithController(out versionMatch));
            Assert.Equal(Micro800Utility.GetCompiledImageInfo().Crc, controller_.StoredImageInfo.Crc);
            Assert.Equal(ControllerMode.Program, controller_.GetCurrentControllerMode());

            project_.SetGlobalVariable("Count", "2");
            Assert.False(controller_.IsCrcMatchWithController(out versionMatch));
            Download();
            Assert.True(controller_.IsCrcMatchWithController(out versionMatch));
        }

        // A command-line download whose controller goes offline before program mode stops, as the user's "No" does.
        [Fact]
        public void ACommandLineDownloadStopsWhenTheControllerGoesOfflineBeforeProgramMode()
        {
            controller_.GoOnline(UserAction.Download);
            DownloadUploadManager manager = controller_.DownloadUploadMgr;
            // The controller is taken away once the download has left Idle, as a failed scan does.
            EventHandler takeAway = (s, e) => { if (manager.InProgress) controller_.GoOffline(); };
            bool stoppedByWatchdog = false;
            manager.InProgressChanged += takeAway;
            // A download that would hand out program-mode transactions for ever is stopped here.
            using (new Timer(_ => { stoppedByWatchdog = manager.InProgress; manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop); }, null, 20000, Timeout.Infinite))
            {
                try { Micro800Utility.ExecuteDownload(); }
                finally { manager.InProgressChanged -= takeAway; }
            }
            Assert.False(stoppedByWatchdog);
            Assert.False(manager.InProgress);
            Assert.False(controller_.IsOnline);
            Assert.False(controller_.Downloading);
        }

        private void Download()
        {
            // The build comes after the last edit: its report is dated later than the sources.
            Thread.Sleep(1100);
            Micro800Utility.ExecuteDownload();
            Assert.False(controller_.Downloading);
        }
    }
}
