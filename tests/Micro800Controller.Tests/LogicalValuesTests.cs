using System;
using System.IO;
using System.Linq;
using System.Threading;
using ControllerStandIn;
using LogicEngineStandIn;
using SELDALOR.CCWShellUtilities;
using SELDALOR.CommServer;
using SELDALOR.Micro800.Security;
using SELDALOR.Framework.Types;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.LogicalValues;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The logical values of a project's variables: the workbench's logical-values port (as the shell
    /// offers it once the shell example has sited the workbench package, which registers it) holds them, the download with project
    /// values sends them to the controller through the logic engine's data value manager, the upload
    /// of values brings them back, and a controller change carries them to the new resource.
    /// </summary>
    [Collection("controller")]
    public class LogicalValuesTests : IDisposable
    {
        private ILogicalValueProvider values_;
        private PipeServerHost host_;

        public LogicalValuesTests()
        {
            Workbench.OpenProject();
        }

        /// <summary>The job runs with the workbench package sited, the logical values as the shell offers them; the driver list is read from the working folder.</summary>
        private void InShell(Action job)
        {
            ObviFen.Tests.Ide.Run(project =>
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                values_ = (ILogicalValueProvider)((IServiceProvider)HostShell.Instance).GetService(typeof(SLogicalValues));
                job();
                return 0;
            }, "ZalveLiaWorkbenchVsx.dll");
        }

        public void Dispose()
        {
            HostShell.Instance.OtherServices = null;
            DteCommandLineFlags.IsDownloadWithProjectValue = false;
            HostShell.Instance.CloseProject();
            if (host_ != null)
            {
                ConnectedController.Instance.GoOffline();
                host_.Stop();
            }
        }

        private static IAcfVariable Variable(string name)
        {
            return ((IAcfVariableCollectionProvider)Micro800Utility.GetMicro800Resource()).Variables.First(v => v.Name == name);
        }

        /// <summary>A new project for the controller, with a global variable that the resource makes, as the variable editor adds it.</summary>
        private static void NewProject(string file, string controller, string variable)
        {
            HostShell.Instance.NewProject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", file), controller);
            var resource = (IAcfVariableCollectionProvider)Micro800Utility.GetMicro800Resource();
            IAcfVariable added = resource.CreateVariable();
            added.Name = variable;
            resource.Variables.Add(added);
        }

        private string LogicalValue(string name)
        {
            return values_.GetAllVariableAccess().Single(a => a.Variable == Variable(name)).LogicalValue.ToString();
        }

        [Fact]
        public void LogicalValuesGoDownWithTheProjectAndComeBackWithTheUpload()
        {
            InShell(() =>
            {
                StandInController device = StandInController.Controllers[Workbench.ControllerPath];
                device.PassKey = new Micro800Authentication().DefaultPassKey;
                device.KeyedState = StandInController.IdleUnprotected;
                device.Mode = 8;
                device.Remote = 1;
                host_ = new PipeServerHost(new Workbench.Trace());
                Assert.Equal(0, host_.Start());
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                NewProject("values.xml", "2080-LC50-24QWB", "Count");
                values_.SetLogicalValue(Variable("Count").FullName, new AcfValue("5"));
                DteCommandLineFlags.IsDownloadWithProjectValue = true;
                ConnectedController controller = ConnectedController.Instance;
                controller.GoOnline(UserAction.Download);
                Thread.Sleep(1100);

                Micro800Utility.ExecuteDownload();
                // The download's last step had the engine reset download mode.
                Assert.False(controller.IsInDownload);
                Assert.Equal(ControllerMode.Program, controller.GetCurrentControllerMode());

                values_.SetLogicalValue(Variable("Count").FullName, new AcfValue("7"));
                // The upload takes the values with the controller's scans stopped, as around any transfer.
                controller.ScanManager.Stop();
                Assert.Equal(ZalveLia_RESULT.SUCCESS, Micro800Utility.ExecuteLogicalValueUploadDownload(true));
                Assert.Equal("5", LogicalValue("Count"));
            });
        }

        [Fact]
        public void ALogicalValueFollowsItsVariableToTheChangedController()
        {
            InShell(() =>
            {
                NewProject("before.xml", "2080-LC50-24QWB", "Speed");
                values_.SetLogicalValue(Variable("Speed").FullName, new AcfValue("12"));
                string oldScope = Micro800Utility.GetMicro800Resource().FullName;
                object saved = Micro800Utility.SaveLogicalValue();

                // The project comes back on the new controller: a new resource with the same variables.
                HostShell.Instance.CloseProject();
                NewProject("after.xml", "2080-LC30-48QWB", "Speed");
                Assert.True(Micro800Utility.RestoreLogicalValue(saved, oldScope, Micro800Utility.GetMicro800Resource().FullName));
                Assert.Equal("12", LogicalValue("Speed"));
            });
        }
    }
}
