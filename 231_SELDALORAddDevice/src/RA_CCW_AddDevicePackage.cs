using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Reflection;
using SELDALOR.AddDevice.View;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Logger;

namespace SELDALOR.AddDevice
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the <see cref="Package"/> class that provides the default implementation
    /// of the IVsPackage interface use by the shell.This class
    /// also provides services for registry and globalization.
    /// </summary>
    /// <remarks>
    /// To get loaded into VS, the package must be registered with the shell. It is achieved by applying various attributes on this call.
    /// PackageRegistration attribute is used to register the information needed to show this package in the Help/About dialog of Visual Studio.
    /// ProvideMenuResource registers the menus resource (the resource contains the information about the menus for this package).
    /// </remarks>

    // In order be loaded inside Visual Studio in a machine that has not the VS SDK installed, 
    // the package needs to be registered as UseManagedResourcesOnly
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // In order to be shown in the Help/About dialog of Visual Studio
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    // This attribute is to register the menu resource, so the visual studio shell can load the menus from VSPackage when a command from this package got called.
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]

    // The guid used to identify this package.
    [Guid(GuidList.guidRA_CCW_AddDevicePkgString)]
   
    public sealed class RA_CCW_AddDevicePackage : Package
    {
        #region Fields
        private static CCWLogger logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Constructor
         /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public RA_CCW_AddDevicePackage()
        {
        }
        #endregion
        #region Methods
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // Call the base first; the menu command service is requested from the package only
            // after it.
            base.Initialize();
            // Add our command handlers for menu (commands must exist in the .ctc file)
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // When the service is unavailable no command is registered, so the menu item is never
            // handled by this package.
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandID = new CommandID(GuidList.guidRA_CCW_AddDeviceCmdSet, 260);
                var addDeviceMenuItem = new OleMenuCommand(OpenAddDevice, menuCommandID);
                // The shell raises BeforeQueryStatus whenever it asks for the command state, so
                // enablement is recomputed each time rather than fixed at startup.
                addDeviceMenuItem.BeforeQueryStatus += QueryFileAddDevice;

                mcs.AddCommand(addDeviceMenuItem);
            }

        }

        /// <summary>
        /// Enabled only with a solution open and no build, debug session or download running, so
        /// devices cannot be added while the project is busy.
        /// </summary>
        private void QueryFileAddDevice(object sender, EventArgs e)
        {
            // Any other sender leaves the command state unchanged.
            var mc = sender as OleMenuCommand;
            if (mc != null)
                mc.Enabled = (SolutionItemsUtil.IsSolutionOpen() && !SolutionItemsUtil.IsBuildingContext() && !SolutionItemsUtil.IsDebugging() && !SolutionItemsUtil.IsDownloading());
        }

        /// <summary>
        /// Every exception is caught and logged here, so a failure while opening the dialog never
        /// propagates into the shell's command dispatch.
        /// </summary>
        private void OpenAddDevice(object sender, EventArgs e)
        {
            try
            {
                var menuCommand = sender as MenuCommand;
                // A sender that is not a MenuCommand opens nothing.
                if (menuCommand != null)
                {
                    AddDeviceCreator addDeviceCreator = new AddDeviceCreator();
                    addDeviceCreator.ShowAddDeviceWindow(this);
                }
            }
            catch(Exception ex)
            {
                logger.ErrorFormat("Error while opening Add Device Window. {0}", ex.Message);
            }
        }

        #endregion

        #endregion
    }
}
