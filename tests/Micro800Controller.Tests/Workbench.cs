using System;
using System.IO;
using System.Threading;
using LogicEngineStandIn;
using SELDALOR.CommServer;
using SELDALOR.PipeBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// What the installation and the workbench set up before the controller's jobs run: the driver
    /// list (read from CommonProgramFiles, empty under Mono, so relative to the working folder), the
    /// expansion-module plug-ins, the connection path of the preferences, the bridge manager and the
    /// open project, whose controller is a 2080-LC50-24QWB at 12.11 (the controller stand-in's). The run is a command-line one: no
    /// dialogs, the password comes from the command line.
    /// </summary>
    internal static class Workbench
    {
        public const string ControllerPath = "AB_ETHIP-1\\127.0.0.1";
        private static bool opened_;

        public static void OpenProject()
        {
            if (opened_)
                return;
            opened_ = true;
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Directory.SetCurrentDirectory(folder);
            // The communication server's pipe is a socket in the temporary folder: this run keeps its own.
            string temp = Path.Combine(folder, "tmp") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(temp);
            Environment.SetEnvironmentVariable("TMPDIR", temp);
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.Copy(Path.Combine(folder, "CommConfig.xml"), config, true);

            // The expansion-module plug-ins, installed in ModulesToLoad beside the workbench's folder.
            string modules = Directory.CreateDirectory(Path.Combine(Directory.GetParent(folder.TrimEnd(Path.DirectorySeparatorChar)).FullName, "ModulesToLoad")).FullName;
            foreach (string plugIn in new[] { "SELDALOR.Expansion.OF4.dll", "SELDALOR.Expansion.IQx.dll", "SELDALOR.Expansion.OV16.dll", "SELDALOR.Expansion.IA8.dll", "SELDALOR.Expansion.EP24VDC.dll", "SELDALOR.Expansion.IM8.dll", "SELDALOR.Expansion.IFx.dll" })
                File.Copy(Path.Combine(folder, plugIn), Path.Combine(modules, plugIn), true);

            DteCommandLineFlags.IsCommandExecutedFromCommandLine = true;
            DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath = ControllerPath;
            CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWBridgeManager, CCWBridgeManager.Instance);
            // The connected controller keeps the workbench's UI context, which it first meets on the project's start.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            HostShell.Instance.NewProject(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "project")).FullName, "Project1.xml"), "2080-LC50-24QWB");
        }

        /// <summary>The open project's controller at firmware major.11, connected at path.</summary>
        public static void SelectController(string path, ushort major)
        {
            DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath = path;
            SuperTDB.Instance.Initialize(CIPProductID.ABPLCProductID("2080-LC50-24QWB", 0xC0, new MajorMinorRevision(major, 11)));
            DeviceInfo.Instance.Controller.Initialize("2080-LC50-24QWB", "test");
        }

        /// <summary>The communication server's trace, not kept.</summary>
        public sealed class Trace : ITraceProvider
        {
            public void WriteInfo(string info) { }
            public void WriteWarning(string warning) { }
            public void WriteError(string error) { }
            public void WriteMessage(SELDALOR.PipeBase.MessageType type, string message) { }
            public void Clear() { }
        }
    }
}
