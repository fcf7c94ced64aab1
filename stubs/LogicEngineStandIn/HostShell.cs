// Stands in for the IDE shell that hosts the logic engine: the global service provider that the
// shell sets up when it starts (Package.GetGlobalService: the automation object DTE, HostDte, and
// the logic engine's services, LogicEngine: image information, custom commands, data values), the shell's registration of the
// Micro800 project type (the bridge manager's Micro800CamLibraryType), and the opening of a project
// into the solution (HostSolution, HostProject). It keeps the packages it has loaded, and its
// asynchronous service provider answers the same services. Only one shell runs in a process.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Internal.Control;

namespace LogicEngineStandIn
{
    /// <summary>The shell's service provider, its solution and its project type registration.</summary>
    public sealed class HostShell : Microsoft.VisualStudio.OLE.Interop.IServiceProvider, IServiceProvider
    {
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private static HostShell instance;
        private readonly Dictionary<Guid, object> services_ = new Dictionary<Guid, object>();

        private HostShell()
        {
            Solution = new HostSolution();
            // The shell marks its main thread as the UI thread, which the SDK's lookups check.
            typeof(ThreadHelper).GetMethod("SetUIThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            services_[typeof(SVsActivityLog).GUID] = new ActivityLog();
            services_[typeof(EnvDTE.DTE).GUID] = new HostDte();
            services_[typeof(SAsyncServiceProvider).GUID] = new AsyncServices(this);
            services_[typeof(SIsa5CompiledImageInfoProvider).GUID] = LogicEngine.Instance;
            services_[typeof(SIsa5RunningImageInfoProvider).GUID] = LogicEngine.Instance;
            services_[typeof(SIsa5StoredImageInfoProvider).GUID] = LogicEngine.Instance;
            // The development environment's feature matrix, which its project system offers.
            services_[typeof(ZalveLia.Acf.Core.Rights.SAcfFeatureMatrix).GUID] = new ZalveLia.Acf.Core.Rights.AcfFeatureMatrix(this);
            services_[typeof(IIsa5CustomCommandWriter).GUID] = LogicEngine.Instance;
            services_[typeof(ZalveLia.DataUploadDownload.Api.SDataValueManager).GUID] = LogicEngine.Instance;
            ServiceProvider.CreateFromSetSite(this);
            CCWBridgeManager.Instance.SetValue(CCWBridgeManagerConstants.Micro800CamLibraryType, typeof(Micro800ProjectDocument));
        }

        public static HostShell Instance
        {
            get { return instance ?? (instance = new HostShell()); }
        }

        public HostSolution Solution { get; private set; }

        /// <summary>The packages the shell has loaded, in load order (the host adds each one as it sites it).</summary>
        public List<Package> Packages { get; } = new List<Package>();

        /// <summary>Answers for the services the shell doesn't hold itself (a shell host's stand-ins).</summary>
        public Func<Guid, object> OtherServices { get; set; }

        /// <summary>Opens a project: its file and its data, as the project database holds them.</summary>
        public HostProject OpenProject(string file, ProjectStructure data)
        {
            CloseProject(); // the solution holds one project
            var project = new HostProject(file, data);
            Solution.Open(project);
            return project;
        }

        /// <summary>
        /// Opens a new project for a controller, as the project template makes it: the elementary data
        /// types, the project, the controller (target), its configuration and its resource (Res1), with no
        /// POU yet.
        /// </summary>
        public HostProject NewProject(string file, string controller)
        {
            var data = new ProjectStructure();
            data.AddCustomColumns();
            int order = 0;
            foreach (string type in Isa5ToAcfAssociations.ElementaryDataTypes.Keys)
                Add(data.Definition_type, "Name", type, "RefDataType", 1, "Order", ++order);
            DataRow project = Add(data.Project, "Name", Path.GetFileNameWithoutExtension(file));
            DataRow target = Add(data.Target, "Name", controller);
            DataRow configuration = Add(data.Configurations, "Name", controller, "RefTarget", target["RefTarget"], "RefProject", project["RefProject"]);
            DataRow resource = Add(data.Resources, "Name", "Res1", "RefConfiguration", configuration["RefConfiguration"]);
            Add(data.Resource_properties, "RefResource", resource["RefResource"]);
            Add(data.ResIXDNet, "RefResource", resource["RefResource"]);
            return OpenProject(file, data);
        }

        private static DataRow Add(DataTable table, params object[] values)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            table.Rows.Add(row);
            return row;
        }

        /// <summary>Closes the open project: the solution is empty again.</summary>
        public void CloseProject()
        {
            Solution.Open(null);
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            object service;
            if (!services_.TryGetValue(guidService, out service) && OtherServices != null)
                service = OtherServices(guidService);
            return Query(service, out ppvObject);
        }

        internal static int Query(object service, out IntPtr ppvObject)
        {
            if (service == null)
            {
                ppvObject = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            ppvObject = Marshal.GetIUnknownForObject(service);
            return 0;
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            object service;
            return services_.TryGetValue(serviceType.GUID, out service) ? service : OtherServices?.Invoke(serviceType.GUID);
        }

        /// <summary>
        /// The shell's asynchronous service provider: the same services, at hand at once (its COM face, which a
        /// package keeps when sited, is not asked by the packages here).
        /// </summary>
        private sealed class AsyncServices : Microsoft.VisualStudio.Shell.IAsyncServiceProvider, Microsoft.VisualStudio.Shell.Interop.COMAsyncServiceProvider.IAsyncServiceProvider
        {
            private readonly IServiceProvider shell_;

            public AsyncServices(IServiceProvider shell) { shell_ = shell; }

            public System.Threading.Tasks.Task<object> GetServiceAsync(Type serviceType)
            {
                return System.Threading.Tasks.Task.FromResult(shell_.GetService(serviceType));
            }

            public IVsTask QueryServiceAsync(ref Guid guidService) { throw new NotImplementedException(); }
        }

        private sealed class ActivityLog : IVsActivityLog
        {
            public int LogEntry(uint actType, string pszSource, string pszDescription) { return 0; }
            public int LogEntryGuid(uint actType, string pszSource, string pszDescription, Guid guid) { return 0; }
            public int LogEntryHr(uint actType, string pszSource, string pszDescription, int hr) { return 0; }
            public int LogEntryGuidHr(uint actType, string pszSource, string pszDescription, Guid guid, int hr) { return 0; }
            public int LogEntryPath(uint actType, string pszSource, string pszDescription, string pszPath) { return 0; }
            public int LogEntryGuidPath(uint actType, string pszSource, string pszDescription, Guid guid, string pszPath) { return 0; }
            public int LogEntryHrPath(uint actType, string pszSource, string pszDescription, int hr, string pszPath) { return 0; }
            public int LogEntryGuidHrPath(uint actType, string pszSource, string pszDescription, Guid guid, int hr, string pszPath) { return 0; }
        }
    }
}
