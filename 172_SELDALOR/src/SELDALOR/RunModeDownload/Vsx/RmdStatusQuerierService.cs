using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;


namespace SELDALOR.RunModeDownload.Vsx
{
    /// <summary>
    /// Service object other components query for controller mode; it holds no state of its own, so
    /// each call reflects the facade or package at call time.
    /// </summary>
    class RmdStatusQuerierService : IRmdStatusQuerierService
    {
        /// <summary>
        /// Set only in the constructor; RefreshButtonIcons depends on it not being null.
        /// </summary>
        private RunModeDownloadVsxPackage _runModeDownloadVsxPackage;

        /// <summary>
        /// The package passes itself in, tying this service's lifetime to that package instance.
        /// </summary>
        public RmdStatusQuerierService(RunModeDownloadVsxPackage package)
        {
            _runModeDownloadVsxPackage = package;
        }
    
#region IRmdStatusQuerierService Members

        /// <summary>
        /// Uses RmdFacade to find whether the target is in RMD to properly
        /// let the rest of the assemblies know of the current device state.
        /// </summary>
        /// <returns>
        ///     Return true if the target controller is in RMD, otherwise 
        ///     return false.
        /// </returns>
        public bool IsInRmd()
        {
            // A new querier is fetched from RmdFacade on every call rather than cached, so the
            // answer tracks whichever querier the facade currently supplies.
            return RmdFacade.GetRmdStatusQuerier().IsInRmd();
        }

        /// <summary>
        /// Uses RmdFacade to find whether the target is in TestLogic to properly
        /// let the rest of the assemblies know of the current device state.
        /// </summary>
        /// <returns>
        ///     Return true if the target controller is in TestLogic, otherwise 
        ///     return false.
        /// </returns>
        public bool IsInTestLogic()
        {
            // Same lookup as IsInRmd; the two flags are read in separate calls, so a caller
            // checking both may see a state change between them.
            return RmdFacade.GetRmdStatusQuerier().IsInTestLogic();
        }

        /// <summary>
        /// Uses package object to refresh the Run Mode Download
        /// button icons.
        /// </summary>
        public void RefreshButtonIcons()
        {
            // Icon refresh is delegated to the package that created this service, so it needs the
            // package reference given to the constructor.
            _runModeDownloadVsxPackage.RefreshButtonIcons();
        }
#endregion
    }
   
    /// <summary>
    /// Command ID list for the commands.
    /// </summary>
    static class PkgCmdIDList
    {
        /// <summary>
        /// Enter the RMD mode.
        /// </summary>
        public const uint CmdidEnterRmdMode         = 0x100;

        /// <summary>
        /// Exit RMD mode.
        /// </summary>
        public const uint CmdidExitRmdMode          = 0x101;

        /// <summary>
        /// Enter TestLogic Mode.
        /// </summary>
        public const uint CmdidEnterTestlogic       = 0x102;
        
        /// <summary>
        /// Exit TestLogic Mode.
        /// </summary>
        public const uint CmdidExitTestlogic        = 0x103;

        /// <summary>
        /// Accept the testLogic offsets.
        /// </summary>
        public const uint CmdidAccept               = 0x104;

        /// <summary>
        /// Cancel the testLogic offsets.
        /// </summary>
        public const uint CmdidCancel               = 0x105;
        
        /// <summary>
        /// Fake Command Id to visible menu that allow state changes.
        /// </summary>
        public const uint FakecmdidEnterRmdMode     = 0x106;
        
        /// <summary>
        /// Fake Command Id to visible menu that allow state changes.
        /// </summary>
        public const uint FakecmdidExitRmdMode      = 0x107;
        
        /// <summary>
        /// Fake Command Id to visible menu that allow state changes.
        /// </summary>
        public const uint FakecmdidEnterTestLogic   = 0x108;
        
        /// <summary>
        /// Fake Command Id to visible menu that allow state changes.
        /// </summary>
        public const uint FakecmdidExitTestLogic    = 0x109;
    }
}
