using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Process = System.Diagnostics.Process;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </para>
    /// <para>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid("0b7c38ff-9fb5-45f2-b1d7-4e346418cf34")]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    public sealed class RA_CCW_ControlFlashPackage : Package
    {
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public RA_CCW_ControlFlashPackage()
        {
        }

        /// <summary>
        /// Gets the update firmwareservice.
        /// </summary>
        /// <value>
        /// The update firmwareservice.
        /// </value>
        public FirmwareUpdateService FirmwareUpdateService
        {
            get
            {
                return _firmwareUpdateService;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The command is added only when the menu command service is available; the firmware
            // service is registered either way.
            var mcs = GetService(typeof (IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                // Create the command for the menu item.
                var menuCommandID = new CommandID(GuidList.guidRA_CCW_ControlFlashCmdSet, 0x0100);
                // Command id 0x0100 in the command set must match the one declared in the menu
                // resource Menus.ctmenu.
                var menuItem = new OleMenuCommand(OpenControlFlash, menuCommandID);
                // Visibility is recomputed each time the menu is queried, so the item follows
                // build, debug and download state as well as whether the executable exists.
                menuItem.BeforeQueryStatus += QueryControlFlashExist;
                mcs.AddCommand(menuItem);
            }
            RegisterServices();
        }

        /// <summary>
        /// Registers the services.
        /// </summary>
        private void RegisterServices()
        {
            _messageBoxWrapper = new MessageBoxWrapper();
            _iControlFlashPathProvider = new ControlFlashPathProvider();
            IDeviceConnectionBrowserWrapper iDeviceConnectionBrowserWrapper = new DeviceConnectionBrowserWrapper();
            // A single FirmwareUpdateService instance is created here and handed out by
            // CreateService to every caller.
            _firmwareUpdateService = new FirmwareUpdateService(iDeviceConnectionBrowserWrapper, _messageBoxWrapper, _iControlFlashPathProvider);
            ((IServiceContainer)this).AddService(typeof(SFirmwareUpdateService), CreateService, true);
        }

        #region Service creation
        /// <summary>
        /// Create Service
        /// </summary>
        /// <param name="container"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // The service is supplied only for requests made to this package and only for
            // SFirmwareUpdateService; any other request gets null.
            if (container != this)
            {
                return null;
            }

           if (typeof (SFirmwareUpdateService) != serviceType)
            {
                return null;
            }
            return _firmwareUpdateService;
        }
        #endregion

        #region IVsPackage Members
        /// <summary>
        /// Opens ControlFlash.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OpenControlFlash(object sender, EventArgs e)
        {
            try
            {
                // A null or empty path means the tool is not installed, so an error box is shown
                // instead of starting a process.
                if (string.IsNullOrEmpty(_iControlFlashPathProvider.ControlFlashExecutablePath))
                {
                    _messageBoxWrapper.ShowError(SELDALOR.Core.Globalization.ControlFlash.ControlFLASHMissingMessage, SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                    return;
                }
                Process.Start(_iControlFlashPathProvider.ControlFlashExecutablePath);
            }
            catch (Exception ex)
            {
                // Launch failures are only logged; no message is shown to the user.
                _logger.Error("Failed to start control flash :" + ex.Message);
            }
        }

        /// <summary>
        /// Queries Control Flash Exist.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void QueryControlFlashExist(object sender, EventArgs e)
        {
            var menuCommand = sender as OleMenuCommand;
            if (null != menuCommand)
            {
                // The item is hidden during builds, debugging and downloads, and whenever the
                // executable file is missing.
                menuCommand.Visible = !SolutionItemsUtil.IsBuildingContext() && !SolutionItemsUtil.IsDebugging()
                    && !SolutionItemsUtil.IsDownloading() && File.Exists(_iControlFlashPathProvider.ControlFlashExecutablePath);
            }
        }
        #endregion

        #region Fields
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private FirmwareUpdateService _firmwareUpdateService;
        private IControlFlashPathProvider _iControlFlashPathProvider;
        private IMessageBoxWrapper _messageBoxWrapper;
        #endregion
    }
}
