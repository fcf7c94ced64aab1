using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace PanelComms.Tests
{
    /// <summary>
    /// The little of the IDE shell that the panel editor packages ask for: the services they get
    /// with Package.GetGlobalService, found by the GUID of their service type. The shell SDK takes
    /// one provider per process, so the tests share this one and set the services they need.
    /// </summary>
    public sealed class PanelShell : Microsoft.VisualStudio.OLE.Interop.IServiceProvider
    {
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private static PanelShell instance;
        private readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        private PanelShell()
        {
            // The shell marks its main thread as the UI thread, which the SDK's lookups check.
            typeof(ThreadHelper).GetMethod("SetUIThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            services[typeof(SVsActivityLog).GUID] = new ActivityLog();
            ServiceProvider.CreateFromSetSite(this);
        }

        public static PanelShell Instance
        {
            get { return instance ?? (instance = new PanelShell()); }
        }

        public void Set(Type serviceType, object service)
        {
            services[serviceType.GUID] = service;
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            object service;
            if (!services.TryGetValue(guidService, out service) || service == null)
            {
                ppvObject = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            ppvObject = Marshal.GetIUnknownForObject(service);
            return 0;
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
