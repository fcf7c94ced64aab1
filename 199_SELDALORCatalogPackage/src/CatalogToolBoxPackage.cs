/*
 * Runs as a Visual Studio package that offers a catalog service and a dockable catalog tool
 * window. The constructor creates the catalog manager and registers it as a service before the
 * package is sited. Initialize then wires two menu commands: one shows the tool window, and the
 * other asks that window to browse and connect. Both commands reach the window through
 * GetToolWindow, which creates it once and caches it. Dispose releases the catalog manager.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using System.Reflection;

using SELDALOR.Logger;
using SELDALOR.CatalogService;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CatalogPackage
{
    // This attribute registers the information needed to show this package in the Help/About dialog of Visual Studio
    [PackageRegistrationAttribute(UseManagedResourcesOnly = true)]
    [InstalledProductRegistrationAttribute("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("VSPackage.ctmenu", 1)]
    [ProvideToolWindow(typeof(CatalogToolWindow),
       MultiInstances = false,
       Style = VsDockStyle.Tabbed,
       Orientation = ToolWindowOrientation.Right,
       Transient = false,
       Width = 200)]
    [ProvideAutoLoad("{ADFC4E65-0397-11D1-9F4E-00A0C911004F}")]
    [Guid(GuidList.GuidCatalogToolBoxPkgString)]
    [ProvideService(typeof(SCatalogService))]
    public sealed class CatalogToolBoxPackage : Package, IDisposable
    {
        static readonly CCWLogger logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
        private CatalogToolWindow _catalogToolWindow;
        /// <summary>
        /// Created in the constructor and owned by the package, which disposes it in Dispose(bool).
        /// </summary>
        private CcwCatalogManager _catalogService;

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>

        public CatalogToolBoxPackage()
        {
            // The true argument to AddService promotes the service to the parent container, so
            // code outside this package can query it by SCatalogService.
            _catalogService = new CcwCatalogManager();

            ((IServiceContainer)this).AddService(typeof(SCatalogService), _catalogService, true);
        }

        private void ShowToolWindow(object sender, EventArgs e)
        {
            var winFrame = (IVsWindowFrame)GetToolWindow().Frame;
            var hr = winFrame.Show();

            // Any HRESULT other than S_OK, including success codes such as S_FALSE, is converted
            // to an exception, logged and rethrown to the command caller.
            if (hr != VSConstants.S_OK)
            {
                var ex = Marshal.GetExceptionForHR(hr);
                logger.ErrorFormat("Exception thrown when attempting to show window : {0}", ex.StackTrace);
                throw ex;
            }
        }

        private CatalogToolWindow GetToolWindow()
        {
            // The window is cached after the first successful lookup, so FindToolWindow runs at
            // most once.
            if (_catalogToolWindow != null)
                return _catalogToolWindow;

            // Instance id 0 with create set to true makes the single instance exist if it does not
            // yet, matching MultiInstances = false.
            var pane = FindToolWindow(typeof(CatalogToolWindow), 0, true);

            if (pane == null || pane.Frame == null)
                throw new NotSupportedException(Resources.CanNotCreateWindow);

            return _catalogToolWindow = pane as CatalogToolWindow;
        }
 
        #region Package Members

        protected override void Initialize()
        {
            base.Initialize();

            var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // When the menu command service is unavailable, neither command is registered and
            // Initialize still completes.
            if (null != mcs)
            {
                // Add our command for the tool window menu option
                var cmd = new CommandID(GuidList.GuidCatalogToolBoxCmdSet,(int)PkgCmdIDList.CmdIdDeviceToolbox);
                var menuToolWin = new OleMenuCommand(ShowToolWindow, cmd);
                mcs.AddCommand(menuToolWin);

                cmd = new CommandID(GuidList.GuidCatalogToolBoxCmdSet, (int)PkgCmdIDList.CmdDiscover);
                var cmdDiscover = new OleMenuCommand(FileDiscover, cmd);
                // BeforeQueryStatus lets QueryFileDiscover recompute the enabled state each time
                // the command's status is queried.
                cmdDiscover.BeforeQueryStatus += QueryFileDiscover;
                mcs.AddCommand(cmdDiscover);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;
        protected override void Dispose(bool disposing)
        {
            // Guards against repeated Dispose calls so the catalog manager is disposed at most
            // once.
            if (disposed)
                return;

            // Managed members are released only on the explicit Dispose path, not when called with
            // disposing false.
            if (disposing)
            {
                if (_catalogService != null)
                    _catalogService.Dispose();
            }
            disposed = true;

            base.Dispose(disposing);
        }

        #endregion

        #region Browse and Replace

        private void QueryFileDiscover(object sender, EventArgs e)
        {
            var cmd = sender as OleMenuCommand;
            if (cmd != null)
            {
                // Discover is enabled only when all three checks are false: no build, no debugging
                // session and no download in progress.
                cmd.Enabled = !SolutionItemsUtil.IsBuildingContext() && !SolutionItemsUtil.IsDebugging() && !SolutionItemsUtil.IsDownloading();
            }
        }

        private void FileDiscover(object sender, EventArgs e)
        {
            // Creates the tool window if needed, which throws NotSupportedException when it cannot
            // be created.
            GetToolWindow().BrowseAndConnect();
        }
        
        #endregion Browse and Replace
    }
}
