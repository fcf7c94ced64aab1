/*
 * Runs the ACF shell inside Visual Studio, taking services, the main window and the registry root
 * from the IDE rather than from the base shell. Installed Visual Studio packages are read from the
 * InstalledProducts and Packages keys under that root and loaded or looked up in the IDE. They
 * then become module infos that join the base shell's modules, with duplicate file paths dropped.
 * Logging uses a logger that also forwards Error and Fatal messages to the IAcfUIShell service. As
 * a source-control status provider, the shell rates each file only by its read-only attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Setup;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Acf.Core.Shell {
    public class AcfVsxShell : AcfShell, IAcfVscStatusInfoProvider {

        private const string VsxShellName = "VsxShell";

        /// <summary>
        /// Shared logger for the shell type, set once by the static constructor.
        /// </summary>
        public static IAcfLogger ShellLogger { get; private set; }

        /// <summary>
        /// Both CreateLogger overloads return the nested logger type, so Error and Fatal entries
        /// written through them also reach the UI shell.
        /// </summary>
        public static IAcfLogger CreateLogger(Type type) {
            return new AcfVsxLogger(type);
        }

        public static IAcfLogger CreateLogger(string name) {
            return new AcfVsxLogger(name);
        }

        /// <summary>
        /// Runs once before the type is first used. ShellLogger therefore exists, and the XML
        /// logging setup is applied before any instance or static member logs; that setup uses the
        /// embedded configuration resource and writes to VsxShell.log.
        /// </summary>
        static AcfVsxShell() {
            ShellLogger = new AcfVsxLogger(typeof (AcfVsxShell));
            Log.ConfigureXmlLogger("VsxShellLogConfig.xml","VsxShell.log",ZalveLia.Acf.Resources.VsxShellLogConfig);
        }

        public AcfVsxShell(IServiceProvider parentProvider) : base(parentProvider) {
        }

        /// <summary>
        /// The NativeWindow built in RetrieveMainFrameWindow only borrows the IDE's dialog owner
        /// handle. ReleaseHandle detaches it, so disposing leaves the window that Visual Studio
        /// owns untouched.
        /// </summary>
        protected override void Dispose(bool dispose) {
            NativeWindow win = MainFrameWindow as NativeWindow;
            if (win != null)
                win.ReleaseHandle();
            base.Dispose(dispose);
        }

        /// <summary>
        /// Returns null when the SLocalRegistry service is missing or GetLocalRegistryRoot fails.
        /// The settings and product lookups below check LocalRegistryRoot for null and then fall
        /// back to empty results.
        /// </summary>
        public override string GetLocalRegistryRootCore() {
            var localRegistry = GetService(typeof(SLocalRegistry)) as ILocalRegistry3;
            if (localRegistry == null)
                return null;
            string result;
            return localRegistry.GetLocalRegistryRoot(out result) == VSConstants.S_OK ? 
                result : null;
        }

        /// <summary>
        /// Wraps the IDE's dialog owner handle so dialogs can be parented to Visual Studio. Only a
        /// failing GetDialogOwnerHwnd falls back to the base lookup. When the IVsUIShell service is
        /// missing, hwnd stays IntPtr.Zero and a NativeWindow over a zero handle is returned.
        /// </summary>
        protected override IWin32Window RetrieveMainFrameWindow() {
            IntPtr hwnd = IntPtr.Zero;
            IVsUIShell uiShell = GetService<IVsUIShell>(typeof(SVsUIShell));
            if (uiShell != null){
                if (!ErrorHandler.Succeeded(uiShell.GetDialogOwnerHwnd(out hwnd)))
                    return base.RetrieveMainFrameWindow();
            }
            var win = new NativeWindow();
            win.AssignHandle(hwnd);
            return win;
        }

        /// <summary>
        /// Reads VisualStudioLocation under the current user's copy of the local registry root and
        /// expands environment variables in it, so %USERPROFILE%\Documents\Visual Studio becomes a
        /// full path. Each missing piece yields an empty string, never null.
        /// </summary>
        protected override string GetSettingsLocationCore() {
            string localRegistryRoot = LocalRegistryRoot;
            if (localRegistryRoot == null)
                return string.Empty;
            // OpenSubKey returns null for a missing key, and an empty location is then returned.
            using (var key = Registry.CurrentUser.OpenSubKey(localRegistryRoot)){
                if (key == null)
                    return string.Empty;
                var val = (string) key.GetValue("VisualStudioLocation");
                return string.IsNullOrEmpty(val) ? 
                    string.Empty : Environment.ExpandEnvironmentVariables(val);
            }
        }

        /// <summary>
        /// Builds one three-element entry for each InstalledProducts subkey that has a Package
        /// value: the package GUID text, the subkey name, and the display text read from
        /// ProductDetails. Subkeys without Package are skipped, and a missing root or
        /// InstalledProducts key gives an empty array.
        /// </summary>
        private string[][] GetProductsInfo(IVsShell vsShell) {
            string localRegistryRoot = LocalRegistryRoot;
            if (localRegistryRoot == null)
                return new string[0][];
            using (var key = Registry.LocalMachine.OpenSubKey(localRegistryRoot)){
                if (key == null)
                    return new string[0][];
                using (var packagesKey = key.OpenSubKey("InstalledProducts")){
                    if (packagesKey == null)
                        return new string[0][];
                    var result = new List<string[]>();
                    string[] subKeyNames = packagesKey.GetSubKeyNames();
                    foreach (var subKeyName in subKeyNames) {
                        using (var key2 = packagesKey.OpenSubKey(subKeyName)){
                            if (key2 != null) {
                                var packageGuid = key2.GetValue("Package") as string;
                                var packageName = key2.GetValue("ProductDetails") as string;
                                if (packageGuid != null) {
                                    // A ProductDetails value starting with # is a resource
                                    // reference. For example, #110 makes the package load its
                                    // string resource 110, and the loaded text replaces the value;
                                    // if loading fails, the third element becomes null. Any other
                                    // value is kept as written.
                                    if (!string.IsNullOrEmpty(packageName) && packageName.StartsWith("#")) {
                                        var clsid = new Guid(packageGuid);
                                        var resourceId = uint.Parse(packageName.Substring(1));
                                        if (vsShell.LoadPackageString(ref clsid, resourceId, out packageName) != VSConstants.S_OK) {
                                            packageName = null;
                                        }
                                    }
                                    var item = new string[]{
                                        packageGuid,
                                        subKeyName,
                                        packageName,
                                    };
                                    result.Add(item);
                                }
                            }
                        }
                    }
                    return result.ToArray();
                }
            }
        }
        
        /// <summary>
        /// Adds module infos for the products found by GetProductsInfo and skips the whole scan
        /// when IVsShell or the Packages key is missing. The moduleFilePaths set is shared with the
        /// caller and holds upper-cased full paths, so a file already in it is not added again.
        /// </summary>
        private void LoadVSPackages(HashSet<string> moduleFilePaths, List<IAcfModuleInfo> modules) {
            var vsShell = GetService(typeof(IVsShell)) as IVsShell;
            if (vsShell == null)
                return;
            using (var localMachineRootKey = Registry.LocalMachine.OpenSubKey(LocalRegistryRoot))
            {
                if (localMachineRootKey != null) {
                    using (var packagesKey = localMachineRootKey.OpenSubKey("Packages")) {
                        if (packagesKey != null) {
                            IVsPackage package = null;
                            string[][] productsInfo = GetProductsInfo(vsShell) ;
                            foreach (var productEntry in productsInfo) {
                                var packageGuid = new Guid(productEntry[0]);
                                var packageName = productEntry[1];
                                var packageDetails = productEntry[2];
                                // An already loaded package is reused; otherwise LoadPackage
                                // forces it to load. The product is skipped only when both calls
                                // fail.
                                if (vsShell.IsPackageLoaded(ref packageGuid, out package) != VSConstants.S_OK &&
                                    vsShell.LoadPackage(ref packageGuid, out package) != VSConstants.S_OK)
                                {
                                    package = null;
                                }
                                if (package != null) {
                                    AcfModuleInfo moduleInfo = null;
                                    // NativeVSPackageModuleInfo throws ArgumentException or
                                    // InvalidCastException for a package it cannot describe. Such
                                    // a package is left out rather than ending the scan.
                                    try {
                                        Assembly assembly = package.GetType().Assembly;
                                        // A package whose assembly lies under the Windows
                                        // directory is described from its COM registration and
                                        // IVsInstalledProduct. Any other package is described from
                                        // the managed assembly that defines the package type. The
                                        // subkey name and the ProductDetails text are passed on as
                                        // its title and description.
                                        if (NativeVSPackageModuleInfo.IsNativeVSPackage(assembly)) {
                                            moduleInfo = new NativeVSPackageModuleInfo(
                                                packagesKey,package,productEntry[0],packageName,packageDetails);
                                        }else {
                                            moduleInfo = new AcfAssemblyModuleInfo(assembly);
                                        }
                                    }
                                    catch (ArgumentException) {
                                        moduleInfo = null;
                                    }
                                    catch (InvalidCastException) {
                                        moduleInfo = null;
                                    }
                                    if (moduleInfo != null) {
                                        // Upper-casing makes the duplicate check ignore case, so
                                        // C:\X\Pkg.dll and c:\x\pkg.dll count as one module.
                                        string fullPath = moduleInfo.File.FullName.ToUpper();
                                        if (!moduleFilePaths.Contains(fullPath)) {
                                            modules.Add(moduleInfo);
                                            moduleFilePaths.Add(fullPath);
                                        }
                                    }
                                }
                            }//foreach
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// This assembly's path goes into the set first, so the package scan skips it. Visual
        /// Studio packages are scanned before the base loader runs, so their paths are already in
        /// the shared set by then. The resulting order is the base modules, then the package
        /// modules, then this shell's own module last.
        /// </summary>
        protected override void LoadInstalledModulesCore(HashSet<string> moduleFilePaths, List<IAcfModuleInfo> modules) {
            IAcfModuleInfo vsxShellModuleInfo = new AcfAssemblyModuleInfo(typeof(AcfVsxShell).Assembly);
            moduleFilePaths.Add(vsxShellModuleInfo.File.FullName.ToUpper());
            var vsModules = new List<IAcfModuleInfo>();
            LoadVSPackages(moduleFilePaths,vsModules);
            base.LoadInstalledModulesCore(moduleFilePaths, modules);
            modules.AddRange(vsModules);
            modules.Add(vsxShellModuleInfo);
        }

        /// <summary>
        /// Design mode means the debugger reports DBGMODE_Design, that is, no debug session is
        /// running or stopped at a break.
        /// </summary>
        protected override bool IsDesignModeCore() {
            DBGMODE debugMode = VsShellUtilities.GetDebugMode(this);
            return DBGMODE.DBGMODE_Design == debugMode;
        }

        protected override string GetNameCore() {
            return ZalveLia.Acf.Resources.AcfVsxShell_Name;
        }

        /// <summary>
        /// Queries the IDE's OLE service provider, under SyncRoot, for service clsid with interface
        /// iid; the GUIDs are copied because QueryService takes them by ref. The raw pointer
        /// carries its own reference, and GetObjectForIUnknown holds another for the returned
        /// wrapper. The finally block therefore releases the raw pointer whether or not wrapping
        /// succeeds.
        /// </summary>
        protected override object GetServiceCore(Guid iid, Guid clsid) {
            lock (SyncRoot) {
                Microsoft.VisualStudio.OLE.Interop.IServiceProvider p;
                p = GetServiceFromProvider<Microsoft.VisualStudio.OLE.Interop.IServiceProvider>(this);
                if (p == null)
                    return null;
                Guid uclsid = clsid;
                Guid uiid = iid;
                IntPtr pUnk = IntPtr.Zero;
                try {
                    int hr = p.QueryService(ref uclsid,ref uiid, out pUnk);
                    return !ErrorHandler.Succeeded(hr)? null : Marshal.GetObjectForIUnknown(pUnk);
                }
                finally {
                    if (pUnk != IntPtr.Zero){
                        Marshal.Release(pUnk);
                    }
                }
            }
        }

        /// <summary>
        /// Uses serviceType.GUID as both the service ID and the interface ID, so it only finds
        /// services registered under the same GUID as the interface they return. Returns null when
        /// application is not an OLE service provider, when the query fails or yields a null
        /// pointer, or when wrapping throws COMException.
        /// </summary>
        public static object GetService(object application, Type serviceType) {
            var isp = application as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
            if (isp == null)
                return null;
            var guid = serviceType.GUID;
            var iid = guid;
            var pUnk = IntPtr.Zero;
            int rc = isp.QueryService(ref guid, ref iid, out pUnk);
            if (rc != (int)VSConstants.S_OK || pUnk.Equals(IntPtr.Zero))
                return null;
            try {
                return Marshal.GetObjectForIUnknown(pUnk);
            }
            catch (COMException) {
                return null;
            }
            finally {
                Marshal.Release(pUnk);
            }
        }

        /// <summary>
        /// Supplies a manager whose loggers are AcfVsxLogger instances, so loggers obtained through
        /// the shell's log manager also report errors to the UI shell.
        /// </summary>
        protected override IAcfLogManager CreateLogManager() {
            return new AcfVsxLogManager();
        }

        private class AcfVsxLogManager : AcfLogManager {
            protected override IAcfLogger CreateLoggerCore(Type type) {
                return new AcfVsxLogger(type);
            }

            protected override IAcfLogger CreateLoggerCore(string name) {
                return new AcfVsxLogger(name);
            }
        }

        /// <summary>
        /// Each WriteCore overload reports to the UI shell first and then writes through the base
        /// logger, so an Error or Fatal entry is both shown and logged.
        /// </summary>
        private class AcfVsxLogger : AcfLogger  {
            private const string ErrorMsgNoIAcfUIShell = "Impossible report an error: no IAcfUIShell service";

            public AcfVsxLogger(Type type) : base(type) {
            }

            public AcfVsxLogger(string name) : base(name) {
            }

            protected override void WriteCore(string message, AcfLoggerKind acfLoggerKind) {
                reportError(message,acfLoggerKind,null,null);
                base.WriteCore(message, acfLoggerKind);
            }

            protected override void WriteCore(string message, AcfLoggerKind acfLoggerKind, Exception exception) {
                reportError(message,acfLoggerKind,null,exception);
                base.WriteCore(message, acfLoggerKind, exception);
            }

            protected override void WriteCore(string message, AcfLoggerKind acfLoggerKind, Type objectType) {
                reportError(message,acfLoggerKind,objectType,null);
                base.WriteCore(message, acfLoggerKind, objectType);
            }

            protected override void WriteCore(string message, AcfLoggerKind acfLoggerKind, Type objectType, Exception exception) {
                reportError(message,acfLoggerKind,objectType,exception);
                base.WriteCore(message, acfLoggerKind, objectType, exception);
            }

            /// <summary>
            /// Ignores every kind except Error and Fatal. The UI shell is fetched through
            /// Package.GetGlobalService on each call rather than cached.
            /// </summary>
            private void reportError(string message, AcfLoggerKind acfLoggerKind, Type objectType, Exception exception) {
                if(acfLoggerKind != AcfLoggerKind.Error && acfLoggerKind != AcfLoggerKind.Fatal){
                    return;
                }
                IAcfUIShell uiShell;
                uiShell = Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell == null){
                    // IAcfUIShell service not found.To avoid an infinite loop it will only write the error
                    // in the AcfVsxShell log file.
                    base.WriteCore(ErrorMsgNoIAcfUIShell,AcfLoggerKind.Error,GetType());
                    return;
                } 
                // Error goes to ReportError and Fatal to ReportFatalError. Each call passes on the
                // exception and object type from the write and uses an empty string as the last
                // argument.
                if(acfLoggerKind == AcfLoggerKind.Error){
                    uiShell.ReportError(message, exception, objectType, string.Empty);
                } else {
                    uiShell.ReportFatalError(message, exception, objectType, string.Empty);
                }
            }
        }
        
        /// <summary>
        /// Immutable pairing of a file with its status; the constructor rejects a null file.
        /// </summary>
        [Serializable]
        private sealed class AcfVscStatusInfo : AcfPart,IAcfVscStatusInfo {

            public AcfVscStatusInfo(FileInfo file,AcfElementStatus status) {
                if (file == null)
                    throw new ArgumentNullException("file");
                File = file;
                Status = status;
            }

            public FileInfo File { get; private set; }
            public AcfElementStatus Status { get; private set; }
        }

        private const AcfElementStatus ReadOnly = AcfElementStatus.ReadOnly;
        /// <summary>
        /// A writable file gets MultiUser and AvailableForEditing, without ReadOnly.
        /// </summary>
        private const AcfElementStatus ReadWrite = AcfElementStatus.MultiUser | AcfElementStatus.AvailableForEditing;
        
        /// <summary>
        /// Status comes only from the file's read-only attribute, with no source-control query: a
        /// read-only file gets ReadOnly, and any other file gets ReadWrite.
        /// </summary>
        private static AcfElementStatus EvaluateStatus(FileInfo file) {
            return file.IsReadOnly? ReadOnly: ReadWrite;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null file; otherwise it rates the file as
        /// EvaluateStatus does.
        /// </summary>
        public IAcfVscStatusInfo ScanFileStatus(FileInfo file) {
            if (file == null)
                throw new ArgumentNullException("file");
            return new AcfVscStatusInfo(file,EvaluateStatus(file));
        }

        /// <summary>
        /// Rates each file that AcfUtility.SelectVscFiles picks for vscInfo. Cast turns the
        /// elements into IAcfVscStatusInfo so that ToList builds the interface-typed list.
        /// AsReadOnly keeps callers from changing it, and adding or removing through the returned
        /// list throws NotSupportedException.
        /// </summary>
        public IList<IAcfVscStatusInfo> ScanVscInfoStatus(IAcfVscInfo vscInfo) {
            if (vscInfo == null)
                throw new ArgumentNullException("vscInfo");
            IEnumerable<FileInfo> files = AcfUtility.SelectVscFiles(vscInfo);
            List<IAcfVscStatusInfo> result = files.Select(
                (file) => new AcfVscStatusInfo(file,EvaluateStatus(file))).Cast<IAcfVscStatusInfo>().ToList();
            return result.AsReadOnly();
        }
    }
}
