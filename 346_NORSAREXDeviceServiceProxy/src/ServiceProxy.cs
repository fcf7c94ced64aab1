using NORSAREX.ContextHelper;
using NORSAREX.DeviceDiagnosticView;
using NORSAREX.DeviceParamaterList.View;
using NORSAREX.Device.DataManager;
using NORSAREX.Device.DataManager.LibraryFileStore;
using NORSAREX.Device.DataManager.ProjectFileStore;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.MetaData;
using NORSAREX.Device.Services;
using NORSAREX.Base;
using NORSAREX.CIPFactory;
using NORSAREX.CommBasis;
using NORSAREX.Dialogs;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.ServiceProvider;
using NORSAREX.ShellInterop;
using NORSAREX.Utilities;
using SELDALOR.ShellInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace NORSAREX.DeviceServiceProxy
{
    /// <summary>
    /// Service Proxy
    /// </summary>
    public static class ServiceProxy
    {
        #region Depedency Property

        /// <summary>
        /// Diagnostic Control
        /// </summary>
        private static DeviceDiagnosticCtrl DiagnosticCtrl { get; set; }

        /// <summary>
        /// Parameter Control
        /// </summary>
        private static DeviceParameterCtrl ParameterCtrl { get; set; }

        /// <summary>
        /// Control services for Device Data Manager
        /// </summary>
        public static IDevicesDataManager DevicesDataMgr
        {
            get
            {
                // Delegates to DeviceServices rather than to the instance registered in
                // AddService.
                return NORSAREX.Device.Services.DeviceServices.DevicesDataMgr;
            }
        }

        /// <summary>
        /// Control services for Device Meta Data
        /// </summary>
        public static IDeviceMetaData DevicesMetaData
        {
            get
            {
                return NORSAREX.Device.Services.DeviceServices.DevicesMetaData;
            }
        }

        /// <summary>
        /// Check selected catalog is light curtain or not.
        /// </summary>
        public static bool IsLightCurtainSelected
        {
            get
            {
                return NORSAREX.Utilities.CCWUtilities.IsLightCurtainSelected();
            }
        }

        /// <summary>
        /// Gets the Context Helper service.
        /// </summary>
        public static LcContextHelper ContextHelper
        {
            get
            {
                // Resolved on every access, so it yields null or fails until AddService has
                // registered the context helper.
                LcContextHelper contextHelper =
                    LcServicesProvider.Instance.GetServiceProvider<LcContextHelper>();
                return contextHelper;
            }
        }
        
        /// <summary>
        /// Verify whether lc service exists.
        /// </summary>
        private static bool isInitialized_;

        /// <summary>
        /// Add initialized services.
        /// </summary>
        public static void AddService()
        {
            // Guards against registering the shared services twice; once set, later calls are
            // no-ops for the life of the process.
            if (isInitialized_)
            {
                return;
            }

            // Captures the dispatcher of the calling thread, so this must run on the UI thread for
            // CloseToolWindow to marshal onto it later.
            LcServicesProvider.Instance
                .AddServiceProvider<Dispatcher>(Dispatcher.CurrentDispatcher);

            LcServicesProvider.Instance
                .AddServiceProvider<IDevicesDataManager>(new DevicesDataManager());

            LcServicesProvider.Instance
                .AddServiceProvider<IDeviceMetaData>(new DeviceMetaData());

            LcServicesProvider.Instance
                .AddServiceProvider<LcContextHelper>(new LcContextHelper());

            // Set only after all four registrations succeed; if one throws, the next call retries
            // the whole registration.
            isInitialized_ = true;
        }

        /// <summary>
        /// Find device name by device Id
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <returns>device name</returns>
        public static string GetWarningDeviceName(int deviceId)
        {
            return Device.Services.DeviceServices.GetDeviceName(deviceId);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Show lc message box
        /// </summary>
        /// <param name="msg">msg parameter</param>
        /// <param name="msgButton">message box button</param>
        /// <param name="msgImage">message box image</param>
        /// <returns>message result</returns>
        public static MessageBoxResult ShowLcMessageBox(string msg,
            MessageBoxButton msgButton, MessageBoxImage msgImage)
        {
            return LcMessageBox.Show(msg, msgButton, msgImage);
        }

        /// <summary>
        /// Gets the firmware revision.
        /// </summary>
        /// <returns>Firmware revision</returns>
        public static MajorMinorRevision GetFwRevision(string catalogItemName, ushort productCode)
        {
            // FW Rev Selection Dialog
            var metaParser = DevicesMetaData;

            // Reading supported FW revisions (Major and Minor)
            List<MajorMinorRevision> supportedRevisions =
                metaParser.MetaDataParser.GetSupportedFirmwares(catalogItemName, productCode);

            // Grouping selection by Major revision (based on maximum Minor revision in the list)
            List<MajorMinorRevision> outputList = (from r in supportedRevisions
                                                   group r by r.MajorRev into g
                                                   select g.Last()).ToList();

            // Stays null unless a revision is chosen through the view model; null is the cancel
            // result returned to callers.
            MajorMinorRevision selectedRevision = null;

            // if only one FW revision is available for one device created then Revision selection window is skipped. 
            if (outputList.Count == 1)
            {
                // A single remaining major revision skips the selection window entirely. An empty
                // list falls through to the window with nothing to pick from.
                return outputList[0];
            }
            else
            {
                LcRevisionWindowVM viewModel = new LcRevisionWindowVM(catalogItemName, outputList);
                var window = new LcRevisionSelectionWindow(viewModel);

                // When the always-latest option is set, the dialog is never shown and the latest
                // revision is taken without user input.
                if (viewModel.IsFirmwareRevisionAlawaysLatest)
                {
                    viewModel.SelectedRevision = viewModel.LatestRevision;
                }
                else
                {
                    window.ShowDialog();

                    // It will return null, if user cancels in the screen.
                    if (window.Result != SelectionWinDialogResult.Ok)
                    {
                        viewModel.IsFirmwareRevisionAlawaysLatest = false;
                        return null;
                    }
                }
                selectedRevision = viewModel.SelectedRevision;
            }

            return selectedRevision;
        }

        /// <summary>
        /// Use to close window
        /// </summary>
        /// <param name="guid">window guid</param>
        /// <param name="deviceId">device id</param>
        public static void CloseToolWindow(Guid guid, int deviceId)
        {
            // Null when AddService has not run, in which case the close request is silently
            // dropped.
            Dispatcher dispatcher = LcServicesProvider.Instance.GetServiceProvider<Dispatcher>();
            if (dispatcher != null)
            {
                // Invoke is synchronous, so the caller blocks until the UI thread has closed the
                // window.
                dispatcher.Invoke(new Action(() => ShellUtils.CloseToolWindow(guid, deviceId)));
            }
        }

        /// <summary>
        /// Create diagnostic control instance
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <returns>diagnostic control instance</returns>
        public static object CreateDiagnosticCtrlInstance(int deviceId)
        {
            // Only the most recent instance is kept in the static property; earlier instances are
            // not cleaned up here and must be passed to CleanDiagnosticCtrlInstance by the caller.
            DiagnosticCtrl = new DeviceDiagnosticCtrl(deviceId);
            return DiagnosticCtrl;
        }

        /// <summary>
        /// Create parameter control instance
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <returns>parameter control instance</returns>
        public static object CreateParameterCtrlInstance(int deviceId)
        {
            // Only the most recent instance is kept in the static property; earlier instances are
            // not cleaned up here and must be passed to CleanParameterCtrlInstance by the caller.
            ParameterCtrl = new DeviceParameterCtrl(deviceId);
            return ParameterCtrl;
        }

        /// <summary>
        /// Clear diagnostic control instance
        /// </summary>
        /// <param name="deviceDiagnosticCtrl">diagnostic control</param>
        public static void CleanDiagnosticCtrlInstance(object deviceDiagnosticCtrl)
        {
            (deviceDiagnosticCtrl as DeviceDiagnosticCtrl)?.Cleanup();
        }

        /// <summary>
        /// CleanParameterCtrlInstance
        /// </summary>
        /// <param name="deviceParameterCtrl"> parameter control</param>
        public static void CleanParameterCtrlInstance(object deviceParameterCtrl)
        {
            (deviceParameterCtrl as DeviceParameterCtrl)?.Cleanup();
        }

        /// <summary>
        /// Use to read project file
        /// </summary>
        /// <param name="lcFileName">current selected file</param>
        /// <param name="deviceId">device id</param>
        /// <returns>device data</returns>
        public static IDeviceData ReadDeviceData(string lcFileName, int deviceId)
        {
            return PersistenceOperater.Read(lcFileName, deviceId);
        }

        /// <summary>
        /// Write the device data.
        /// </summary>
        /// <param name="deviceData">device data</param>
        /// <param name="persistFileName">project file name</param>
        public static void WriteDeviceData(IDeviceData deviceData, string persistFileName)
        {
            PersistenceOperater.Write(deviceData, persistFileName);
        }

        /// <summary>
        /// Remove current project file.
        /// </summary>
        /// <param name="fileName">remove project file's name</param>
        /// <param name="filter">filter</param>
        public static void RemoveLcFiles(string fileName, string filter)
        {
            PersistenceOperater.RemoveLcFiles(fileName, filter);
        }

        /// <summary>
        /// Use to create store
        /// </summary>
        /// <param name="majorRev">major revision</param>
        /// <param name="path">path of file</param>
        /// <returns>store instance</returns>
        public static ILibraryFileStore CreateStore(ushort majorRev, string path)
        {
            return LibraryFileStoreFactory.CreateStore(majorRev, path);
        }

        /// <summary>
        /// Open store
        /// </summary>
        /// <param name="path">path of store</param>
        /// <returns>store instance</returns>
        public static ILibraryFileStore OpenStore(string path)
        {
            return LibraryFileStoreFactory.OpenStore(path);
        }

        /// <summary>
        /// Create config object
        /// </summary>
        /// <param name="objectKey">object key</param>
        /// <returns>config object instance</returns>
        public static IConfigObject CreateConfigObject(string objectKey)
        {
            return ConfigObjectFactory.CreateConfigObject(objectKey);
        }
        
        /// <summary>
        /// Creates the solution.
        /// Creates a solution if syne package fails to launch.
        /// </summary>
        public static int CreateSolution()
        {
            string projectPath = 
                CCWUtilities.ReadRegistryForDefaultProjectLocation();

            string projectName =
                CCWUtilities.GetLatestProjectFolder(projectPath);
            
            string projectFullPath = Path.Combine(projectPath, projectName);

            // The solution is created only if access to the full project path is granted;
            // otherwise an error is shown and no solution is made.
            bool hasPermission = Permission.RequestSlnAccess(projectFullPath);
            if (hasPermission == true)
            {
                // Passes 0u as the last argument together with the project folder and its name.
                return CCWUtilities.CreateSolution(projectFullPath, projectName, 0u);
            }
            else
            {
                string message = string.Format(GeneralRes.CmdPackageOpenSolutionErrorMessage, projectFullPath);
                LcMessageBox.Show(message, MessageBoxButton.OK, MessageBoxImage.Error);
                // Returned as the failure code when access is refused, distinct from the result of
                // CCWUtilities.CreateSolution.
                return -2147024891;
            }
        }

        /// <summary>
        /// To initialize RSLinx edition.
        /// </summary>
        public static void InitRsLinxEdition()
        {
            var rsLinxEdition = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
            // Stores a process-wide flag that is true only for the Classic edition; every other
            // edition maps to false.
            CCWUtilities.IsRsLinxClassic = (rsLinxEdition == RSLinxEdition.RSLC);
        }

        /// <summary>
        /// Use to load device type
        /// </summary>
        /// <param name="connectionPath">connection path</param>
        /// <returns>device type</returns>
        public static HwType? LoadDeviceHwType(out string connectionPath)
        {
            // The helper is disposed as soon as the hardware type is read, even if reading throws,
            // so the connection is not held afterwards.
            using (CommHelper helper = new CommHelper())
            {
                // Returns null when no hardware type could be loaded; connectionPath is still
                // assigned as an out value.
                return helper.UcmmLoadDeviceHwType(out connectionPath);
            }
        }
        #endregion
    }
}
