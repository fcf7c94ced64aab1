/*
 * Opens, creates, saves and closes one graphic terminal application inside a CCW solution, and
 * drives the external bridge services through BridgeServicesProvider for every step.
 * OpenGraphicTerminalApplication or CreateGraphicTerminalApplication must run first. Each one
 * creates and starts the local bridge services and then the bridge services, opens or creates the
 * application, and sets ChaFilePath. LoadInfo then rebuilds the five manager children that the
 * rest of the class enumerates and turns into data. Save stores the application and packs it into
 * ChaFilePath. Closing the solution disposes the local services and deletes the per-process data
 * folder. File transfer calls go to a PVcFileTransferAI instance that is created lazily.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.PVcBridgePackage.Interfaces;

namespace SELDALOR.AutomationInterface.GraphicTerminal {

    /// <summary>
    /// Concrete implementation of ICcwGraphicTerminalProject.
    /// </summary>
    public class CcwGraphicTerminalProject
        : CcwProjectBase
        , ICcwGraphicTerminalProject
    {
                /// <summary>
                /// File transfer helper used for download and upload.
                /// </summary>
                private PVcFileTransferAI m_PVcFileTransfer;

        #region Ctor & Dtor

        /// <summary>
        /// Initializes a new instance of the <see cref="CcwGraphicTerminalProject"/> class.
        /// </summary>
        /// <param name="graphicTerminalData">Graphic Terminal data.</param>
        /// <param name="solution">the solution the project in.</param>
        /// <param name="projGuid">The GUID.</param>
        /// <param name="creator">bridge service provider.</param>
        internal CcwGraphicTerminalProject(ICcwSolution solution, IGraphicTerminalData graphicTerminalData, Guid projGuid, IPVcBridgeServicesProvider creator = null)
            : base(solution, projGuid)
        {
            GraphicTerminalData = graphicTerminalData;
            // When no provider is passed, a new PVcBridgeServicesProvider is created, so
            // BridgeServicesProvider is never null after construction.
            BridgeServicesProvider = creator ?? new PVcBridgeServicesProvider();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CcwGraphicTerminalProject"/> class.
        /// </summary>
        /// <param name="graphicTerminalData">Graphic Terminal data.</param>
        /// <param name="creator">Bridge service provider.</param>
        internal CcwGraphicTerminalProject(IGraphicTerminalData graphicTerminalData = null, IPVcBridgeServicesProvider creator = null)
            : base(new CcwSolution(), Guid.Empty)
        {
            // With the defaults this project sits in a fresh CcwSolution with Guid.Empty, and
            // GraphicTerminalData is null. Several members read it: SetOrientation,
            // CreateGraphicTerminalApplication and the tag manager built by LoadInfo.
            GraphicTerminalData = graphicTerminalData;
            BridgeServicesProvider = creator ?? new PVcBridgeServicesProvider();
        }
        #endregion

        #region General method

        #region Project Control

        /// <inheritdoc />
        /// <summary>
        /// Save Graphic Terminal Application1 to CCW project
        /// </summary>
        public override void Save()
        {
            // Save reports nothing to its caller. Without an application manager, or when
            // SaveApplication returns false, it stops before Pack2CCW and leaves the .cha file as
            // it was.
            IPVcApplicationManager appMgr = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
            if (appMgr == null)
            {
                return;
            }

            // ApplicationName asks the application manager again and gives an empty string when
            // the name cannot be read, so the save is attempted with that value.
            if (!appMgr.SaveApplication(ApplicationName))
            {
                return;
            }
            // Packing runs only after a successful save, so the .cha file always holds what the
            // manager has just stored.
            Pack2CCW(ApplicationName);
        }

	    /// <summary>
        /// Occuring when solution is closing, need do something.
        /// </summary>
        protected override void OnSolutionClose()
        {
            // The bool result is ignored, so a failed close does not stop the solution from
            // closing.
            CloseGraphicTerminalApplication();
        }

	    /// <summary>
	    /// Close Graphic Terminal Application1
	    /// </summary>
	    /// <returns>true if success, else false</returns>
	    internal bool CloseGraphicTerminalApplication()
	    {
	        // The system info service supplies the process number, which selects the per-process
	        // data folder that is removed at the end.
	        IPVcSystemInfo sysInfo = BridgeServicesProvider.GetBridgeService<IPVcSystemInfo>();
	        if (sysInfo == null)
	        {
	            return false;
	        }

	        int processNumber = sysInfo.GetMvRTEProcessNumber();
	        // The process number is padded to two digits. For example, 3 gives "\CHMI_03\" and 12
	        // gives "\CHMI_12\". OpenGraphicTerminalApplication and Pack2CCW build the same folder
	        // name, and all three must agree.
	        string strDataFolderPath = string.Format(processNumber < 10 ? "\\CHMI_0{0}\\" : "\\CHMI_{0}\\", processNumber);
	        string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CHMI_01\\";
	        // The path starts as CommonDocuments plus "\CHMI_01\", and then that marker is swapped
	        // for the per-process folder. For process 3 the result is
	        // "<CommonDocuments>\CHMI_03\".
	        tempPath = tempPath.Replace("\\CHMI_01\\", strDataFolderPath);

	        var localBridgeServices = BridgeServicesProvider.GetBridgeServicesLocal();
	        if (localBridgeServices == null)
	        {
	            return false;
	        }
	        // Local services that are not IDisposable make the method return false without
	        // deleting the folder.
	        var disposable = localBridgeServices as IDisposable;
	        if (disposable == null)
	        {
	            return false;
	        }

	        // The folder is deleted only after the local services are disposed. Any exception from
	        // the recursive deletion propagates to the caller.
	        disposable.Dispose();
	        CleanupTempDirectory(tempPath);
	        return true;
	    }

        /// <summary>
        /// Cleans up temporary directory.
        /// </summary>
        /// <param name="path">The path.</param>
        private void CleanupTempDirectory(string path)
        {
            // The cleanup works depth first: subfolders are emptied and removed by the recursive
            // calls, then this folder's files are deleted, then the folder itself. A missing
            // folder is simply skipped.
            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                return;
            }

            foreach (var subdirectory in directory.GetDirectories())
            {
                CleanupTempDirectory(subdirectory.FullName);
            }

            foreach (var file in directory.GetFiles())
            {
                // The read-only flag is cleared first because FileInfo.Delete throws on a
                // read-only file.
                file.IsReadOnly = false;
                file.Delete();
                // The method pauses 5 ms after each file, so a folder of 200 files adds about one
                // second.
                System.Threading.Thread.Sleep(5);
            }

            // Only files are checked here, because subfolders were already handled by recursion.
            // DirectoryInfo.Delete() without the recursive flag throws if anything is left.
            if (directory.GetFiles().Length == 0)
            {
                directory.Delete();
            }
        }

        /// <summary>
        /// Disposes and resets the local bridge services.
        /// </summary>
        /// <returns>always false</returns>
        private bool ReleaseBridgeServicesLocal()
        {
            // Disposes the local services when they support IDisposable and then always resets
            // them in the provider. It always returns false, so each failure branch can write
            // "return ReleaseBridgeServicesLocal();".
            var disposable = BridgeServicesProvider.GetBridgeServicesLocal() as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            BridgeServicesProvider.ResetBridgeServicesLocal();
            return false;
        }

        /// <summary>
        /// Opens Graphic Terminal Application1 in Solution
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="projectPath">project folder path</param>
        /// <returns>true if success, else false</returns>
        public bool OpenGraphicTerminalApplication(string fileName, string projectPath)
        {
            // Both arguments are trimmed before the try block, so a null argument throws to the
            // caller instead of returning false.
            fileName = fileName.Trim();
            projectPath = projectPath.Trim();

            // Only one set of local bridge services may exist per provider. If one is already
            // there, the method returns false without changing any state.
            var localBridgeServices = BridgeServicesProvider.GetBridgeServicesLocal();
            if (localBridgeServices != null)
            {
                return false;
            }
            // This static flag is set before any step can fail and stays set even when opening
            // fails.
            JALROTIX.CommonLibrary.Designtime.Utility.Utility.IsAutomationInterfaceApp = true;
            // ChaFilePath is set before anything succeeds, so it keeps the new value after a
            // failure. For example, projectPath "C:\Sol\PVc Project" with fileName
            // "PVcApplication1" gives "C:\Sol\PVc Project\PVcApplication1.cha".
            ChaFilePath = Path.Combine(projectPath, fileName + ".cha");
            // unzip cha file
            try
            {
                if (!BridgeServicesProvider.CreateBridgeServicesLocal())
                {
                    // Nothing has been created yet at this point, so there is nothing to release.
                    return false;
                }

                var localService = BridgeServicesProvider.GetBridgeServicesLocal();
                if (localService == null)
                {
                    return false;
                }

                // From here on, every failed step disposes and resets the local services before
                // returning false.
                if (!localService.StartBridge())
                {
                    return ReleaseBridgeServicesLocal();
                }

                if (!BridgeServicesProvider.CreateBridgeServices())
                {
                    return ReleaseBridgeServicesLocal();
                }

                IPVcSystemInfo sysInfo = BridgeServicesProvider.GetBridgeService<IPVcSystemInfo>();
                if (sysInfo == null)
                {
                    return ReleaseBridgeServicesLocal();
                }
                int processNumber = sysInfo.GetMvRTEProcessNumber();
                string strDataFolderPath = string.Format(processNumber < 10 ? "\\CHMI_0{0}\\" : "\\CHMI_{0}\\", processNumber);
                // This path ends with a separator, so path + fileName names the application's own
                // folder, such as "<CommonDocuments>\CHMI_03\Applications\PVcApplication1".
                string path = (Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CHMI_01\\Applications\\").Replace("\\CHMI_01\\", strDataFolderPath);
                JALROTIX.CommonLibrary.Runtime.ApplicationManager.AppPackerDll appPacker = BridgeServicesProvider.CreateAppPackerDll();
                if (appPacker == null)
                {
                    return ReleaseBridgeServicesLocal();
                }

                // The .cha file named fileName in projectPath is unpacked into that application
                // folder, which is then opened by name below.
                if (!appPacker.AppUnPackage(fileName, projectPath, path + fileName, false))
                {
                    return ReleaseBridgeServicesLocal();
                }

                // open unzipped cha file
                IPVcApplicationManager appMgr = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
                if (appMgr == null)
                {
                    return ReleaseBridgeServicesLocal();
                }
                int appID;
                // The ID returned here is used only to read the application's platform, and that
                // platform is then made the current one.
                if (!appMgr.OpenExistingApplication(fileName, out appID))
                {
                    return ReleaseBridgeServicesLocal();
                }
                string platformType;
                if (!appMgr.GetApplicationPlatform(appID, out platformType))
                {
                    return ReleaseBridgeServicesLocal();
                }
                if (!appMgr.SetPlatformType(platformType))
                {
                    return ReleaseBridgeServicesLocal();
                }

                // must put it at the end of method, to make sure value correct
                LoadInfo();
                return true;
            }
            catch
            {
                // Any exception is swallowed and turned into false. Only ResetBridgeServicesLocal
                // runs here, with no Dispose call.
                BridgeServicesProvider.ResetBridgeServicesLocal();
                return false;
            }
        }

        /// <summary>
        /// Create Graphic Terminal Application1 in Solution
        /// </summary>
        /// <param name="projectFolderPath">project path</param>
        /// <param name="chaFileName">cha file name</param>
        /// <returns>true if success, else false</returns>
        public bool CreateGraphicTerminalApplication(string projectFolderPath, string chaFileName)
        {
            // Same single-application guard as opening; unlike opening, exceptions here reach the
            // caller.
            var localBridgeServices = BridgeServicesProvider.GetBridgeServicesLocal();
            if (localBridgeServices != null)
            {
                return false;
            }
            JALROTIX.CommonLibrary.Designtime.Utility.Utility.IsAutomationInterfaceApp = true;
            ChaFilePath = Path.Combine(projectFolderPath, chaFileName + ".cha");

            // These two calls sit outside the try block, so an exception from them reaches the
            // caller with nothing released.
            if (!BridgeServicesProvider.CreateBridgeServicesLocal())
            {
                return false;
            }

            var localService = BridgeServicesProvider.GetBridgeServicesLocal();
            if (localService == null)
            {
                return false;
            }

            try
            {
                if (!localService.StartBridge())
                {
                    return ReleaseBridgeServicesLocal();
                }

                if (!BridgeServicesProvider.CreateBridgeServices())
                {
                    return ReleaseBridgeServicesLocal();
                }

                IPVcApplicationManager appMgr = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
                if (appMgr == null)
                {
                    return ReleaseBridgeServicesLocal();
                }

                // A new application always starts with the platform CatalogId + "_L", the same
                // value SetOrientation uses for orientation 0. GraphicTerminalData must be an
                // IDeviceData, otherwise the cast throws, the catch releases the services and the
                // exception is rethrown.
                if (!appMgr.SetPlatformType(((IDeviceData)GraphicTerminalData).CatalogId + "_L"))
                {
                    return ReleaseBridgeServicesLocal();
                }

                int appId;
                if (!appMgr.CreateNewApplication(out appId))
                {
                    return ReleaseBridgeServicesLocal();
                }
            }
            catch
            {
                ReleaseBridgeServicesLocal();
                throw;
            }

            // Save writes the new application into ChaFilePath, but any failure inside it is
            // silent, so true is returned either way.
            Save();
            LoadInfo();
            return true;
        }

        /// <summary>
        /// Orientation 0 selects CatalogId + "_L" and any other value selects CatalogId + "_P"; for
        /// example, 1 with catalog "ABC" gives "ABC_P". The method does nothing without an
        /// application manager, and the result of SetPlatformType is ignored.
        /// </summary>
        public void SetOrientation(int orientation)
        {
            IPVcApplicationManager appMgr = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
            if (appMgr == null)
            {
                return;
            }
            if (0 == orientation)
                appMgr.SetPlatformType(((IDeviceData)GraphicTerminalData).CatalogId + "_L");
            else
                appMgr.SetPlatformType(((IDeviceData)GraphicTerminalData).CatalogId + "_P");
        }

        /// <summary>
        /// Load All Object Information, Need INIT once used.
        /// </summary>
        internal void LoadInfo()
        {
            // The children are rebuilt from scratch, so calling this again replaces every manager.
            // Their order (settings, tags, alarms, recipes, screens) is the order
            // CompareTerminalProject uses to label unnamed sections by position. All five share
            // the provider and use ID 0.
            children.Clear();
            children.Add(new GraphicTerminalSettingManager { BridgeServicesProvider = BridgeServicesProvider, ID = 0 });
            // Only the tag manager receives the data, through an as-cast, so any
            // IGraphicTerminalData that is not Catalog.GraphicTerminalData gives it null.
            children.Add(new GraphicTerminalTagManager { BridgeServicesProvider = BridgeServicesProvider, ID = 0, Data = GraphicTerminalData as Catalog.GraphicTerminalData });
            children.Add(new GraphicTerminalAlarmManager { BridgeServicesProvider = BridgeServicesProvider, ID = 0 });
            children.Add(new GraphicTerminalRecipeManager { BridgeServicesProvider = BridgeServicesProvider, ID = 0 });
            children.Add(new GraphicTerminalScreenManager { BridgeServicesProvider = BridgeServicesProvider, ID = 0 });
            foreach (var child in children)
            {
                // The results of LoadChildren are ignored, so a manager whose load fails stays in
                // the list with whatever it loaded.
                child.LoadChildren();
            }
        }

        /// <summary>
        /// Pack CCW information to application directory
        /// </summary>
        /// <param name="appName">application name</param>
        private void Pack2CCW(string appName)
        {
            // Like Save, packing returns silently when the system info service or the packer is
            // missing.
            IPVcSystemInfo sysInfo = BridgeServicesProvider.GetBridgeService<IPVcSystemInfo>();
            if (sysInfo == null)
            {
                return;
            }
            int processNumber = sysInfo.GetMvRTEProcessNumber();
            string strDataFolderPath = string.Format(processNumber < 10 ? "\\CHMI_0{0}\\" : "\\CHMI_{0}\\", processNumber);

            // This path has no trailing separator, but the replace still finds "\CHMI_01\" because
            // "Applications" follows the marker.
            string path = (Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CHMI_01\\Applications").Replace("\\CHMI_01\\", strDataFolderPath);
            var appPacker = BridgeServicesProvider.CreateAppPackerDll();
            if (appPacker == null)
            {
                return;
            }
                        // The named application folder under Applications is packed into
                        // ChaFilePath. The result of AppPackage is not checked.
                        appPacker.AppPackage(appName, path, ChaFilePath, false);
        }

        /// <summary>
        /// Get Graphic Terminal project data for Compare or other function
        /// </summary>
        /// <returns>GraphicTerminalDataBase object</returns>
        public IGraphicTerminalDataBase GetGraphicTerminalProjectData()
        {
            // The root node has empty properties and one child per manager, in the children order.
            // If LoadInfo never ran, it has no children at all.
            var data = new GraphicTerminalDataBase()
            {
                Children = new List<IGraphicTerminalDataBase>(),
                Properties = new Dictionary<string, string>()
            };
            foreach (var child in children)
            {
                var childData = child.LoadData();
                data.Children.Add(childData);
            }

            return data;
        }

        /// <summary>
        /// EnumChildren
        /// </summary>
        public IEnumerable<IGraphicTerminalTypeBase> EnumChildren()
        {
            // This is a lazy iterator over the live list. Calling LoadInfo while a caller is still
            // enumerating makes the List enumerator throw InvalidOperationException.
            foreach (var child in children)
            {
                yield return child;
            }
        }

        #endregion

        #region File Transfer
        /// <summary>
        /// Downloads the application.
        /// </summary>
        /// <param name="sourcePath">The source path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="devicePath">The device path.</param>
        /// <param name="password">The password.</param>
        public void DownloadApplication(string sourcePath, string applicationName, string devicePath, string password)
        {
            // Download and upload both go straight to PVcFileTransfer, which is created on first
            // use.
            PVcFileTransfer.DownloadApplication(sourcePath, applicationName, devicePath, password);
        }

        /// <summary>
        /// Uploads the application.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="password">The password.</param>
        public void UploadApplication(string devicePath, string applicationName, string targetPath, string password)
        {
            PVcFileTransfer.UploadApplication(devicePath, applicationName, targetPath, password);
        }
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Accesses the cha file path
        /// </summary>
        public string ChaFilePath { get; private set; }
        /// <summary>
        /// Accesses the bridgeServicesProvider
        /// </summary>
        internal IPVcBridgeServicesProvider BridgeServicesProvider { get; private set; }
        /// <summary>
        /// Accesses the Graphic Terminal data
        /// </summary>
        public IGraphicTerminalData GraphicTerminalData { get; private set; }

        /// <summary>
        /// Accesses the name of the shown Graphic Terminal project data.
        /// </summary>
        public sealed override string ProjectName { get; set; }

        /// <summary>
        /// Accesses the project file path.
        /// </summary>
        public sealed override string ProjectFolderName { get; set; }

        public sealed override string ProjectFileName { get; set; }

        /// <summary>
        /// Accesses Application Name.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // The name is fetched from the bridge on every read, and an empty string means it
                // could not be obtained.
                IPVcApplicationManager appMgr = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
                if (appMgr == null)
                {
                    return string.Empty;
                }
                string strName;
                if (!appMgr.GetApplicationName(out strName))
                {
                    return string.Empty;
                }
                return strName;
            }
        }

        /// <summary>
        /// Gets or sets the Pvc File Transfer.
        /// </summary>
        /// <value>
        /// The  Pvc File Transfer.
        /// </value>
        public PVcFileTransferAI PVcFileTransfer
        {
            // The first read creates the instance. Setting null makes the next read create a fresh
            // one, so this getter never returns null.
            get { return m_PVcFileTransfer ?? (m_PVcFileTransfer = new PVcFileTransferAI()); }
            set { m_PVcFileTransfer = value; }
        }
        #endregion

        #region Field
        /// <summary>
        /// Holds the managers built by LoadInfo; it stays empty until an open or create succeeds.
        /// </summary>
        private readonly List<GraphicTerminalTypeBase> children = new List<GraphicTerminalTypeBase>();

		#endregion

    }
}
