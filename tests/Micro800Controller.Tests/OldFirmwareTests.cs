using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ControllerAccess.Tests;
using ControllerStandIn;
using LogicEngineStandIn;
using SELDALOR.CCWShellUtilities;
using SELDALOR.CommServer;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// A project and controller at firmware 6.11 (the stand-in's second controller): the download
    /// takes no options dialog, and the upload asks with a message box before it replaces the
    /// project's logic and saves the project.
    /// </summary>
    [Collection("controller")]
    public class OldFirmwareTests : IDisposable
    {
        private const string ControllerPath = "AB_ETHIP-1\\127.0.0.3";
        private readonly string file_ = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", "firmware6.xml");
        private readonly PipeServerHost host_;

        public OldFirmwareTests()
        {
            Workbench.OpenProject();
            StandInController.Controllers[ControllerPath].Mode = 8;
            host_ = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host_.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            File.Delete(file_);
        }

        public void Dispose()
        {
            HostShell.Instance.CloseProject();
            ConnectedController.Instance.GoOffline();
            host_.Stop();
            Workbench.SelectController(Workbench.ControllerPath, 12);
        }

        // The job: download at 6.11, edit, upload (answered Yes): the project holds the controller's
        // logic again, saved in its file.
        [Fact]
        public void TheDownloadRunsAndTheUploadAsksThenSavesTheProject()
        {
            HostProject project = HostShell.Instance.NewProject(file_, "2080-LC50-24QWB");
            Workbench.SelectController(ControllerPath, 6);
            project.SetGlobalVariable("Count", "1");
            ConnectedController controller = ConnectedController.Instance;
            controller.GoOnline(UserAction.Download);
            Thread.Sleep(1100);
            Micro800Utility.ExecuteDownload();
            bool versionMatch;
            Assert.True(controller.IsCrcMatchWithController(out versionMatch));

            project.SetGlobalVariable("Count", "2");
            using (var answer = new Setup.MessageBoxAnswer(DialogResult.Yes))
            {
                Micro800Utility.ExecuteUpload(false);
                Assert.Equal(1, answer.Shown);
            }
            Assert.Contains("<InitialValue>1</InitialValue>", File.ReadAllText(file_));
            Assert.True(controller.IsCrcMatchWithController(out versionMatch));
        }
    }
}
