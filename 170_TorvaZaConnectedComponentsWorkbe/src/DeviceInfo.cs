#define CODE_ANALYSIS

using SELDALOR.CCWShellUtilities;
using SELDALOR.DataAccessor;
using SELDALOR.IOFramework;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public sealed class DeviceInfo : TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IDeviceInfo, IDisposable, INotifyPropertyChanged
    {
        private bool disposed = false;

        public static IXLConfigClass UploadIXLConfigClass()
        {
            IXLConfigClass retVal = new IXLConfigClass();

            // When the upload fails, a fresh object is returned, so partly filled data never
            // reaches the caller.
            if (AdHocUploadCIPObject(retVal)) return retVal;

            return new IXLConfigClass();
        }

        public static IXLConfiguration UploadIXLConfig()
        {
            IXLConfiguration retVal = new IXLConfiguration();

            if (AdHocUploadCIPObject(retVal)) return retVal;

            return new IXLConfiguration();
        }

        public static IdentityObject AdHocUploadIdentity()
        {
            IdentityObject retVal = new IdentityObject();

            // The result is ignored, so a failed upload returns a default identity.
            AdHocUploadCIPObject(retVal);

            return retVal;
        }

        public static bool AdHocUploadSystemStatus(out SystemStatus statusFile)
        {
            statusFile = new SystemStatus();
            return AdHocUploadCIPObject(statusFile);
        }

        private SystemStatus AdHocUploadSystemStatus()
        {
            SystemStatus statusFile;
            if (AdHocUploadSystemStatus(out statusFile)) return statusFile;

            return new SystemStatus();
        }

        public static bool AdHocDownloadSystemStatus(SystemStatus statusFile)
        {
            return AdHocDownloadCIPObject(statusFile);
        }

        public static bool AdHocUploadCIPObject(ICIPConfigObject obj)
        {
            // Only the first upload verb is run. A null upload info, or a non-zero return code,
            // reports failure.
            IUploadDownloadInfo uploadDownloadInfo = obj.GetUploadDownloadInfo(eUploadDownload.Upload);
            if (uploadDownloadInfo == null) return false;

            // the approach of cycling through the verbs and issuing database.ExecuteAction(verbID, from DeviceConfigurationPlugin.UploadConfiguration
            // just doesn't work for this lowly early-bird
            return CIPConnectionWrapper.ExecuteAction(uploadDownloadInfo.Verbs.FirstOrDefault(), obj) == 0;
        }

        public static bool AdHocGetandClearCIPObject(ICIPConfigObject obj)
        {
            // This is the same return-code rule as the upload, with zero meaning success, using
            // the get-and-clear verb.
            return CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_GetAndClear, obj) == 0;
        }

        public static bool AdHocDownloadCIPObject(ICIPConfigObject obj)
        {
            // Only the first download verb is run. Missing download info reports failure.
            IUploadDownloadInfo uploadDownloadInfo = obj.GetUploadDownloadInfo(eUploadDownload.Download);
            if (uploadDownloadInfo == null) return false;

            // the approach of cycling through the verbs and issuing database.ExecuteAction(verbID, from DeviceConfigurationPlugin.DownloadConfiguration
            // just doesn't work for this lowly early-bird
            return CIPConnectionWrapper.ExecuteAction(uploadDownloadInfo.Verbs.FirstOrDefault(), obj) == 0;
        }

        public static IDeviceInfo Instance { get; private set; }

        /// <summary>
        /// The static constructor registers a first instance, and every constructor call also
        /// registers itself with the CCW singleton. Dispose clears Instance.
        /// </summary>
        static DeviceInfo()
        {
            Instance = new DeviceInfo();
        }

        private List<ICIPConfigObject> workingConfiguration = new List<ICIPConfigObject>();
        /// <summary>
        /// This is an alias of the working list, so every lookup and change acts on one shared
        /// list.
        /// </summary>
        private List<ICIPConfigObject> CurrentConfiguration
        {
            get { return WorkingConfiguration; }
        }

        public List<ICIPConfigObject> WorkingConfiguration
        {
            get { return workingConfiguration; }
            set { workingConfiguration = value; }
        }

        public CIPTypeInfo CurrentLinkType
        {
            get { return currLinkType_; }
        }

        public object SyncRoot { get; private set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // The logger is created lazily on first use. Concurrent first calls may each
                    // create one, and the last one wins.
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        private bool SupportDataValueUploadDownload = false;
        private ScanPriorityParser scanParser = null;
        private ScanPriorityParser ScanParser
        {
            get
            {
                if (scanParser == null)
                {
                    scanParser = new ScanPriorityParser();
                }
                return scanParser;
            }
        }

        /// <summary>
        /// Every construction registers this object as the DeviceInfo service provider and as an
        /// event listener, so a later instance replaces the registration.
        /// </summary>
        public DeviceInfo()
        {
            // The format writes the remoting context ID, not the managed thread ID.
            Logger.InfoFormat("Constructing {0} - Thread ID: 0x{1:8X}", GetType().Name,
                                System.Threading.Thread.CurrentContext.ContextID);

            internalLock_ = new object();

            _downloadErrors = new List<string>();

            CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_DeviceInfo, this);

            //Register Device Info events in ICWH Shell to notify
            Micro800Utility.RegisterToEventListener(this);
        }

        private string defaultPersistencePath_ = null;

        ~DeviceInfo()  
        {  
            Dispose(false);  
        }  

        public void Dispose()  
        {  
            Dispose(true);  
            GC.SuppressFinalize(this);           
        }  

        /// <summary>
        /// Only the explicit Dispose clears SyncRoot and the static Instance. The finalizer just
        /// marks the object disposed, because it must not touch other objects.
        /// </summary>
        private void Dispose(bool isDisposing)  
        {  
            if(!this.disposed)  
            {  
                if(isDisposing)  
                {
                    Logger.InfoFormat(".............DeviceInfo object disposed.............");
                    lock (internalLock_)
                    {
                        SyncRoot = null;
                        DeviceInfo.Instance = null;
                    }
                 }  
  
                disposed = true;  
           }  
        }
  
        #region Event Handlers

        [field: NonSerialized]
        public event EventHandler<CIPObjectChangedEventArgs> CIPObjectDataChanged;

        private void OnCIPObjectDataChanged(CIPObjectChangedEventArgs e)
        {
            if (CIPObjectDataChanged != null)
            {
                CIPObjectDataChanged(this, e);
            }
        }

        [field: NonSerialized]
        public event EventHandler ConfigurationRefreshing;

        private void OnConfigurationRefreshing(EventArgs e)
        {
            Logger.Info("Raising ConfigurationRefreshing...");
            if (ConfigurationRefreshing != null)
            {
                ConfigurationRefreshing(this, e);
            }
        }
        [field: NonSerialized]
        public event EventHandler CIPObjectsRefreshed;

        /// <summary>
        /// The handler is read once before it is invoked, so a subscriber removed in the meantime
        /// cannot cause a null call.
        /// </summary>
        private void OnCIPObjectsRefreshed(EventArgs e)
        {
            Logger.Info("Raising CIPObjectsRefreshed...");
            EventHandler handler = null;
            Interlocked.Exchange(ref handler, CIPObjectsRefreshed);
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [field: NonSerialized]
        public event EventHandler ConfigurationRefreshed;

        private void OnConfigurationRefreshed(EventArgs e)
        {
            Logger.Info("Raising ConfigurationRefreshed...");
            if (ConfigurationRefreshed != null)
            {
                ConfigurationRefreshed(this, e);
            }
        }

        [field: NonSerialized]
        public event EventHandler UPConfigurationRefreshed;

        private void OnUPConfigurationRefreshed(EventArgs e)
        {
            if (UPConfigurationRefreshed != null)
            {
                UPConfigurationRefreshed(this, e);
            }
        }

        [field: NonSerialized]
        public event EventHandler UnInitialized;

        private void OnUnInitialized(EventArgs e)
        {
            Logger.Info("Raising UnInitialized...");
            if (UnInitialized != null)
            {
                UnInitialized(this, e);
            }

            NotifyPropertyChanged("DeviceInfo.Uninitialized");
        }

        public event EventHandler ModuleAutoDiscovered;

        private void OnModuleAutoDiscovered(EventArgs e)
        {
            Logger.Info("Raising ModuleAutoDiscovered...");
            if (ModuleAutoDiscovered != null)
            {
                ModuleAutoDiscovered(this, e);
            }

            NotifyPropertyChanged("DeviceInfo.ModuleAutoDiscovered");
        }

        public event EventHandler ConfigurationRestored;

        public void OnConfigurationRestored(EventArgs e)
        {
            Logger.Info("Raising ConfigurationRestored...");
            if (ConfigurationRestored != null)
            {
                ConfigurationRestored(this, e);
            }
        }

        #endregion

        #region IDeviceInfo members
        public IMicro800Controller Controller { get; private set; }

        public string UserDefinedConfigName { get; set; }

        /// <summary>
        /// Initialize the DeviceInfo from the plugin.
        /// </summary>
        public void Initialize(CIPProductID productID, string userName, string path)
        {
            lock (internalLock_)
            {
                Logger.InfoFormat("Initializing {0}; userName = {1}", GetType().Name, userName);

                // Use newly given path if one was provided; otherwise, use previously provided path if it exists.
                defaultPersistencePath_ = path ?? defaultPersistencePath_;
                Utility.VerifyParamNotNullOrEmpty(defaultPersistencePath_, "this.defaultPersistencePath_");

                Controller = new Micro800Controller();

                // The SuperTDB product must be set before Controller.Initialize and before the
                // default configuration is built from it.
                SuperTDB.Instance.Initialize(productID);
                Controller.Initialize(productID.Name, userName);

                this.InitializeBridgeObjects();

                workingConfiguration = Controller.GetDefaultConfiguration();
                // A freshly built default configuration counts as clean.
                IsWorkingConfigDirty = false;

                bool isMicro870 = false;

                // Data value upload and download is enabled only for firmware major revision 7 or
                // later, and never on a Micro810.
                SupportDataValueUploadDownload = (Controller.FWOSRevision.MajorRev >= 7) && !Controller.IsMicro810();

                Micro800Utility.SetTargetSupportsOptimizedTicCode(isMicro870);
                Micro800Utility.EnableDataValueUploadDownload(SupportDataValueUploadDownload);

                initialized = true;
                CurrentDeviceInfoState = DeviceInfoState.Initialized;

                NotifyPropertyChanged("DeviceInfo.Initialized");
            }

            IIOModuleManager ioModuleMgr = this.GetIOModuleManager();

            if (ioModuleMgr != null)
            {
                // The handler is removed before it is added, so repeated Initialize calls leave
                // one subscription.
                ioModuleMgr.IOModuleConfigChanged -= new EventHandler<ModuleConfigChangedEventArgs>(this.OnIOModuleConfigChanged);
                ioModuleMgr.IOModuleConfigChanged += new EventHandler<ModuleConfigChangedEventArgs>(this.OnIOModuleConfigChanged);
            }
        }

        private bool initialized { get; set; }

        private void InitializeBridgeObjects()
        {
            Micro800Utility.SetModbusCompileStatus(true);
            Micro800Utility.SetDatalogCompileStatus(true);
            Micro800Utility.SetRecipeCompileStatus(true);
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        public void Uninitialize()
        {
            lock (internalLock_)
            {
                Logger.InfoFormat("Uninitializing {0}", GetType().Name);

                CurrentDeviceInfoState = DeviceInfoState.Uninitalized;

                Controller = null;
                IsWorkingConfigDirty = false;

                SuperTDB.Instance.Initialize(null);

                workingConfiguration = null;
                // All dirty-flag subscribers are dropped, so listeners must subscribe again after
                // the next Initialize.
                IsWorkingConfigDirtyChanged = null;
                initialized = false;

                IIOModuleManager ioModuleMgr = this.GetIOModuleManager();
                if (ioModuleMgr != null)
                {
                    ioModuleMgr.IOModuleConfigChanged -= new EventHandler<ModuleConfigChangedEventArgs>(this.OnIOModuleConfigChanged);
                }

                OnUnInitialized(EventArgs.Empty);
            }
        }

        public bool ClearMajorError() 
        {
            Logger.Debug("*** Downloading System Status (clear MajorErrorHalted)");
            // Downloading a default-constructed status clears the major error halt and any other
            // status field at the same time.
            return DeviceInfo.AdHocDownloadSystemStatus(new SystemStatus());
        }

        public bool SetMajorErrorHalt(byte majorErrorHalt)
        {
            // When the status upload fails, a default status is changed and downloaded. The
            // download result is ignored and true is always returned.
            SystemStatus statusFile = AdHocUploadSystemStatus();
            statusFile.MajorErrorHalted = majorErrorHalt;
            DeviceInfo.AdHocDownloadSystemStatus(statusFile);

            return true;
        }

        public void AfterImport(string persistenceFilename)
        {
            if (persistenceFilename != null)
            {
                TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility.VerifyParamNotNullOrEmpty(persistenceFilename, "Import PersistenceFilename");
                this.Read(persistenceFilename);

                lock (internalLock_)
                {
                    this.IsWorkingConfigDirty = true;
                }
            }
        }

        /// <summary>
        /// Add the given CIP object into the Device Info module.  If the object
        /// already exists (based on its service number, class, instance)
        /// then the new value will replace the old value.
        /// </summary>
        public void SetObject(ICIPConfigObject cfgObject)
        {
            // Objects the feature strategy does not support for this product are dropped without
            // notice.
            if (!FeatureStrategyManager.Instance.IsCipObjectSupported(SuperTDB.Instance.UniqueKey, cfgObject.GetGuid()))
                return;

            lock (internalLock_)
            {
                // An existing object that matches is replaced in place, and otherwise the new one
                // is appended. The change event is raised outside the lock.
                CurrentConfiguration.ReplaceOrAdd(delegate(ICIPConfigObject cipObj)
                    {
                        return cipObj.Matches(cfgObject);
                    }
                    , cfgObject);
            }

            OnCIPObjectDataChanged(new CIPObjectChangedEventArgs(cfgObject, objectWasRemoved: false));
        }

        /// <summary>
        /// Remove the given CIP object from the Device Info module.
        /// </summary>
        /// <param name="cfgObject">Given CIP object to remove</param>
        public void RemoveObject(ICIPConfigObject cfgObject)
        {
            lock (internalLock_)
            {
                // Removal goes by list equality. When nothing is removed, the removal event is
                // still raised.
                CurrentConfiguration.Remove(cfgObject);
            }

            OnCIPObjectDataChanged(new CIPObjectChangedEventArgs(cfgObject, objectWasRemoved: true));
        }

        public bool UpdateIdentityObject()
        {
            IdentityObject identityObj = DeviceInfo.AdHocUploadIdentity();
            SetObject(identityObj);

            return true;
        }

        public bool UpdateSystemStatus()
        {
            SystemStatus systemStatus = this.AdHocUploadSystemStatus();
            SetObject(systemStatus);

            return true;
        }

        public void NotifyConfigurationChanging()
        {
            OnConfigurationRefreshing(EventArgs.Empty);
        }

        /// <summary>
        /// As in Read and UploadConfiguration, ConfigurationRefreshed is raised before and after
        /// the state becomes DataReady.
        /// </summary>
        public void NotifyConfigurationChanged()
        {
            OnCIPObjectsRefreshed(EventArgs.Empty);
            OnConfigurationRefreshed(EventArgs.Empty);

            CurrentDeviceInfoState = DeviceInfoState.DataReady;
            OnConfigurationRefreshed(EventArgs.Empty);
        }

        /// <summary>
        /// Get all the instances of the given object with this particular class ID.
        /// </summary>
        /// <returns>List of all objects of given type</returns>
        public List<ICIPConfigObject> FindObjects(Guid guid)
        {
            List<ICIPConfigObject> confiselmeBexList = new List<ICIPConfigObject>();

            // FindObjects reads without the lock and returns a new list. An uninitialized instance
            // gives an empty list.
            if (CurrentConfiguration != null)
            {
                confiselmeBexList = CurrentConfiguration.FindAll(delegate(ICIPConfigObject obj) { return obj.GetGuid() == guid; });
            }
            return confiselmeBexList;
        }

        /// <summary>
        /// Get the instance of the given object with this particular class ID.
        /// </summary>
        /// <returns>Configuration object of given type</returns>
        public T FindObject<T>(Func<ICIPConfigObject, bool> predicate) where T : class, ICIPConfigObject
        {
            lock (internalLock_)
            {
                if (CurrentConfiguration == null) return null;

                return CurrentConfiguration.FirstOrDefault(predicate) as T;
            }
        }

        /// <summary>
        /// Get the instance of the given object with this particular class ID.
        /// </summary>
        /// <returns>Configuration object of given type</returns>
        public T FindObject<T>(Guid classID) where T : class, ICIPConfigObject
        {
            lock (internalLock_)
            {
                if (CurrentConfiguration == null) return null;

                return CurrentConfiguration.OfType<T>().FirstOrDefault(obj => obj.GetGuid() == classID);
            }
        }

        /// <summary>
        /// Get the instance of the given CIP object class/instance.
        /// </summary>
        /// <param name="classID">CIP object class ID</param>
        /// <param name="instance">Instance number; use 65535 to match any instance</param>
        /// <returns>Configuration object of given type/instance</returns>
        public ICIPConfigObject FindObject(Guid classID, ushort instance)
        {
            lock (internalLock_)
            {
                // An empty class GUID or an uninitialized configuration gives null, and instance
                // 65535 matches the first object of the class.
                if (classID == Guid.Empty || CurrentConfiguration == null) return null;

                return CurrentConfiguration.FirstOrDefault(cipObj =>
                                (cipObj != null) && (cipObj.GetGuid() == classID) &&
                                ((instance == ushort.MaxValue) || (instance == cipObj.CIPInstance())) );
            }
        }

        /// <summary>
        /// Get the instance of the given CIP object class/instance.
        /// </summary>
        /// <param name="classCode">CIP object class code</param>
        /// <param name="instance">Instance number; use 65535 to match any instance</param>
        /// <returns>Configuration object of given type/instance</returns>
        public ICIPConfigObject FindObject(ushort classCode, ushort instance)
        {
            lock (internalLock_)
            {
                return CurrentConfiguration != null ? CurrentConfiguration.FirstOrDefault(cipObj =>
                                (cipObj != null) && (cipObj.CIPClass() == classCode) &&
                                ((instance == ushort.MaxValue) || (instance == cipObj.CIPInstance())) ) : null;
            }
        }

        /// <summary>
        /// Upload the current configuration into the Device Info module.  This method
        /// will use the active channel and controller provided by the shell.
        /// </summary>
        /// <returns>Whether upload succeeded</returns>
        public bool UploadConfiguration(bool discoverModules)
        {
            // Notify that the current configuration will be redownloaded ...
            OnConfigurationRefreshing(EventArgs.Empty);

            // PRQA S 3200 1
            SyncCommunicationObjects();

            lock (internalLock_)
            {
                // Order the communication as uploaded last.
                var cipObjs = from o in CurrentConfiguration
                              where ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Upload) != null
                              orderby ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Upload).SequenceNumber
                              select new { CIPObject = o, VerbIds =
                                  ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Upload) != null ?
                                  ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Upload).Verbs : null };

                // Depending on the upload situation, one might not want to issue IdentityObject GSV.  I'm not
                // sure that one would ever want to issue "Default Config Upload," because that seems to suggest
                // that CCW will take advantage of the defaults, but I'm not so dogmatic that I want to 
                // exclude the possibility so I'll leave IdentityObject as part of the UploadAll/download 
                // process and permit this behavior unless someone comes forward with a compelling reason to not
                // download the IdentityObject.
                CurrentDeviceInfoState = DeviceInfoState.UploadStarted;

                // PRQA S 5417 1
                foreach (var objToUpload in cipObjs)
                {
                    if (objToUpload == null || objToUpload.VerbIds == null)
                    {
                        Logger.InfoFormat(String.Format("*** Not Uploading {0}", objToUpload.CIPObject.GetType().Name));
                        continue;
                    }
                    // A copy of the object is taken before the upload so that a difference
                    // between the controller and the working configuration can be detected.
                    ICIPObject copyOnline = null;
                    // A snapshot is taken only for serializable types, because DeepCopy is used.
                    // Non-serializable objects never affect the dirty flag.
                    if (objToUpload.CIPObject.GetType().IsSerializable)
                    {
                        copyOnline = (ICIPObject)objToUpload.CIPObject.DeepCopy();
                    }
                    //
                    //  - If this is a Modbus, ASCII or DF1 objects we need to make sure that the serial port driver is set to the correct driver before
                    //    upload it.

                    Guid classCode = objToUpload.CIPObject.GetGuid();
                    // An ASCII, DF1 or Modbus object is uploaded only when the serial port on the
                    // same instance is set to that same driver. With no port, a zero driver or a
                    // different driver, the object is skipped. For example, when port instance 2
                    // uses DF1, the Modbus object for instance 2 is not uploaded.
                    if (classCode == SuperTDBConstants.GUID_ASCII || classCode == SuperTDBConstants.GUID_DF1 || classCode == SuperTDBConstants.GUID_Modbus)
                    {
                        SerialPortObject s = (SerialPortObject)Instance.FindObject(SuperTDBConstants.GUID_SerialPort, objToUpload.CIPObject.CIPInstance());
                        if (s == null || s.ComDriver == 0 ||
                            (s.ComDriver == SerialPortObject.eComDriver.DF1 && objToUpload.CIPObject.GetGuid() != SuperTDBConstants.GUID_DF1) ||
                            (s.ComDriver == SerialPortObject.eComDriver.ASCII && objToUpload.CIPObject.GetGuid() != SuperTDBConstants.GUID_ASCII) ||
                            (s.ComDriver == SerialPortObject.eComDriver.MODBUS_RTU && objToUpload.CIPObject.GetGuid() != SuperTDBConstants.GUID_Modbus))
                        {
                            continue;
                        }
                    }

                    // Each upload verb is run in order. The ExecuteAction return code is ignored
                    // here, and only exceptions abort the upload. An exception is logged and
                    // rethrown while the lock is still held, and the later events are not raised.
                    objToUpload.VerbIds.ForEach(
                        delegate(Guid verbID)
                        {
                            string objectTypeName = objToUpload.CIPObject.GetType().Name;
                            Logger.InfoFormat("*** Uploading {0}", objectTypeName);
                            
                            try
                            {
                                CIPConnectionWrapper.ExecuteAction(verbID, (ICIPObject)objToUpload.CIPObject);
                            }
                            catch (Exception ex)
                            {
                                Logger.ErrorFormat("Exception thrown while uploading {0}-{1}", objectTypeName, ex);
                                throw; //PRQA S 3201
                            }
                        });
                    //
                    // The idea of detecting changes after upload:
                    //  - If we are working on an existing project and are online, the Online object and the one in working configuration should be identical
                    //    at the end of each upload.  We detect this situation by deep copying the object before the upload and when we are online we set the ..
                    //    .. isDirty flag in case the state of the controller is different then that of the connected project. We perform this action once, only ..
                    //    .. for the non Exception logging CIP Objects.
                    //
                    if (copyOnline != null && !(copyOnline is TechnicalSupportFaultLog) && !(copyOnline is TechnicalSupportFaultLogEnhanced))
                    {
                        // Once the flag is set, it is not recomputed for later objects. Any single
                        // difference between the controller and the project is enough.
                        if (!IsWorkingConfigDirty) { IsWorkingConfigDirty = !copyOnline.Equals((ICIPObject)objToUpload.CIPObject); }
                    }
                }
                //Update Controller Catalog HW capabilities which define from connected controller.

                if (Controller.IsMicro810())
                {
                    MemoryModule memModule = this.FindObject<MemoryModule>(SuperTDBConstants.GUID_MemoryModule);
                    LCDObject lcdObject = this.FindObject<LCDObject>(SuperTDBConstants.GUID_LCDOBJ);
                    if (memModule != null && lcdObject != null)
                    {
                        lcdObject.LCDPresent = memModule.MemoryModulePresent;
                    }
                }


                // Auto discovery runs only when requested and only after all objects are uploaded,
                // because it syncs against the uploaded universal port and expansion IO objects.
                if (discoverModules)
                {
                    string output = string.Empty;
                    ModuleAutoDiscover(ref output);
                    if (!string.IsNullOrEmpty(output))
                    {
                        this.WriteOutputPane(output + "\n");
                    }
                }

                // The scan parameters are recalculated after discovery, so that newly discovered
                // expansion modules are included.
                this.CalculateExpansionModuleScanParameter();

                CurrentDeviceInfoState = DeviceInfoState.UploadEnded;
            }

            OnCIPObjectsRefreshed(EventArgs.Empty);
            OnConfigurationRefreshed(EventArgs.Empty);

            //Update User-defined Name.
            if (!string.IsNullOrEmpty(this.UserDefinedConfigName))
            {
                this.FindObject<IdentityObject>(SuperTDBConstants.GUID_Identify).Assigned_Name = this.UserDefinedConfigName;
                UserDefinedConfigName = null;
            }

            // As in Read, ConfigurationRefreshed is raised again once the state is DataReady,
            // followed by UPConfigurationRefreshed.
            CurrentDeviceInfoState = DeviceInfoState.DataReady;
            OnConfigurationRefreshed(EventArgs.Empty);
            OnUPConfigurationRefreshed(EventArgs.Empty);

            // The method always returns true. Failure is reported only by a propagated exception.
            return true;
        }

        private void ModuleAutoDiscover(ref string outputMessage)
        {
            bool isConfiggDirty = false;

            // The universal port configuration must exist here, because its sync count is read
            // without a null check. A positive count means modules were added to the project.
            int discoveredModules = FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig).SyncWithUPAutoConfig();
            if (discoveredModules > 0)
            {
                isConfiggDirty = true;
                outputMessage = string.Format(PresentationAndUIRes.DiscoveredModuleMessage, discoveredModules, PresentationAndUIRes.DeviceInfoTreePluginsCaption) + "\n";
            }

            // Expansion IO discovery applies only to Micro850 and Micro870. The message from it is
            // appended to any universal port message.
            if (Controller.IsMicro850() || Controller.IsMicro870())
            {
                ExpansionIOAutoConfig autoConfig = FindObject<ExpansionIOAutoConfig>(SuperTDBConstants.GUID_ExpansionIOAutoConfig);
                if (autoConfig != null)
                {
                    discoveredModules = autoConfig.SyncWithExpansionIOConfig();
                    if (discoveredModules > 0)
                    {
                        isConfiggDirty = true;
                        outputMessage = outputMessage + string.Format(PresentationAndUIRes.DiscoveredModuleMessage, discoveredModules, PresentationAndUIRes.DeviceInfoTreeExpansionIOCaption) + "\n";
                    }
                }
            }

            // The dirty flag and ModuleAutoDiscovered are raised once, even when both discovery
            // passes found modules.
            if (isConfiggDirty)
            {
                IsWorkingConfigDirty = true;
                OnModuleAutoDiscovered(null);
            }
        }

        /// <summary>
        /// Download the current configuration from the Device Info module.  This method
        /// will use the active channel and controller provided by the shell.
        /// </summary>
        /// <returns>Whether download succeeded</returns>
        public bool DownloadConfiguration()
        {
            // Order the communication as downloaded last.
            List<ICIPConfigObject> commsConfiguration = GetCommsObjects(CurrentLinkType);
            List<ICIPConfigObject> configuration = new List<ICIPConfigObject>();
            lock (internalLock_)
            {
                configuration.AddRange(CurrentConfiguration);
                // The removal goes by list membership, meaning reference equality unless Equals is
                // overridden. It works because GetCommsObjects returns the very instances held in
                // the working configuration.
                configuration.RemoveAll(obj => commsConfiguration.Contains(obj));
            }

            return DownloadConfigurationInternal(configuration);
        }

        private List<string> _downloadErrors;
        public List<string> DownloadErrors
        {
            get { return _downloadErrors; }
        }

        private const int MajorRev10 = 10;

        private bool DownloadConfigurationInternal(List<ICIPConfigObject> configuration)
        {
            lock (internalLock_)
            {
                // Order the communication as downloaded last.
                var cipObjs = from o in configuration
                              where ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Download) != null
                              orderby ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Download).SequenceNumber
                              select new
                              {
                                  CIPObject = o,
                                  VerbIds = ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Download) != null ? ((ICIPObject)o).GetUploadDownloadInfo(eUploadDownload.Download).Verbs : null
                              };

                foreach (var objToDownload in cipObjs)
                {
                    // For controllers that don't support downloading real-time clock,
                    // we need to jump through hoops to detect whether this will raise an
                    // error while downloading.
                    if (objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_RTCFile)
                    {
                        RealTimeClock rtc = objToDownload.CIPObject as RealTimeClock;
                        if (this.IsRTCDownloadSkipped(rtc))
                        {
                            continue;
                        }
                    }

                    // Don't download universal port configuration to Micro810 controllers
// Begin Mantis 47624, Mantis 47625, Mantis 49060
                    if (objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_UPConfig && Controller.IsMicro810())
                    {
                        continue;
                    }
// End Mantis 47624, Mantis 47625, Mantis 49060

                    if (objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_MotionHSCApplicationCIP && !SuperTDB.Instance.IsFeedbackMotionSupported)
                    {
                        continue;
                    }

					// Don't download Wall Clock CIP objects.
                    if (objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_WallClockTime)
                    {
                        continue;
                    }

                    bool objectSuccess = true;
                    objToDownload.VerbIds.ForEach(
                        delegate(Guid verbID)
                        {
                            string objectTypeName = objToDownload.CIPObject.GetType().Name;
                            Logger.InfoFormat(string.Format("*** Downloading {0}", objectTypeName));
                            // PreDownload is called once per verb, not once per object. An object
                            // with two verbs is prepared twice.
                            objToDownload.CIPObject.PreDownload();

                            int success;
                            try
                            {
                                success = CIPConnectionWrapper.ExecuteAction(verbID, (ICIPObject)objToDownload.CIPObject);
                            }
                            catch (Exception ex)
                            {
                                Logger.ErrorFormat("Exception thrown while downloading {0}-{1}", objectTypeName, ex);
                                throw; //PRQA S 3201
                            }

                            // A zero return code means success, and only then is OnDownloaded
                            // called. Any non-zero code for any verb marks the whole object as
                            // failed, but the remaining verbs still run.
                            if (success == 0)
                            {
                                ((ICIPObject)objToDownload.CIPObject).OnDownloaded();
                            }
                            else
                            {
                                objectSuccess = false;
                            }
                        });
                    // Skip notifying user in case of any failure
                    if (!objectSuccess && objToDownload.CIPObject.GetGuid() != SuperTDBConstants.GUID_RTCFile)
                    {
                        //Ignore the download errors for serial objects other than those of the embedded serial port
// Begin Mantis 47629, Mantis 49313, Mantis 49315, Mantis 11563
                        if (!(objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_SerialPort ||
                            objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_Modbus ||
                            objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_ASCII ||
                            objToDownload.CIPObject.GetGuid() == SuperTDBConstants.GUID_DF1) || 
                            objToDownload.CIPObject.CIPInstance() == PPICDConstants.COMMSChannelID_EMBD_SERIAL_1)
                        {
                            _downloadErrors.Add(objToDownload.CIPObject.GetDescription() + " " + PresentationAndUIRes.DownloadfailedMessage + "\r\n");
                            this.WriteOutputPane(objToDownload.CIPObject.GetDescription() + " " + PresentationAndUIRes.DownloadfailedMessage + "\r\n");
                        }
// End Mantis 47629, Mantis 49313, Mantis 49315, Mantis 11563
                    }
                }

            }
            // The _downloadErrors list is never cleared here and accumulates across calls. A
            // single recorded failure from an earlier download keeps later calls returning false.
            return _downloadErrors.Count == 0;
        }

        /// <summary>
        /// Sync communication configurations objects with the PortClass object
        /// before uploading since the communication entry type determines
        /// the objects to be included in uploaded communication configuration.
        /// </summary> 
        private void SyncCommunicationObjects()
        {
            PortClass portObject = new PortClass();
            CIPConnectionWrapper.ExecuteAction(portObject.GetUploadDownloadInfo(eUploadDownload.Upload).Verbs.FirstOrDefault(),
                                            portObject);
        }

        /// <summary>
        /// Method to determine whether the download of a Real time clock should be skipped based
        /// on real time clock functionality supported by the device. M800 devices having Rev 1 and
        /// Rev2 don't have real time clock functionality, Therefore downloading a project containing
        /// real time clock will cause a CIP exception.
        /// </summary>
        /// <param name="offlineRTCObj">Project's RTC CIP object.</param>
        /// <returns>true - Skip download, false - Don't skip</returns>
        private bool IsRTCDownloadSkipped(RealTimeClock offlineRTCObj)
        {
            // A missing RTC object, or one that is not a RealTimeClock, is skipped.
            if (offlineRTCObj == null)
            {
                return true;
            }

            // There is no point in attempting the scheme that we used to use for
            // the M800 Rev 1 and Rev 2, so eliminate that here.
            if (offlineRTCObj.IsFreeRunningRtcSupported)
            {
                offlineRTCObj.UpdateRTC = false;
                return false;
            }

            // A copy is uploaded so the project's own object keeps its offline values. When the
            // project enables the RTC and the controller reports it disabled, the clock is forced
            // on through UpdateRTC.
            RealTimeClock realTimeClock = offlineRTCObj.DeepCopy() as RealTimeClock;
            if (DeviceInfo.AdHocUploadCIPObject(realTimeClock))
            {
                if (offlineRTCObj.RTCEnable && (realTimeClock.RTCEnable == false))
                {
                    offlineRTCObj.UpdateRTC = true;
                    return false;
                }
            }

            // Otherwise the download proceeds without a clock update only when run-mode clock
            // change is configurable. In every other case the object is skipped. A failed upload
            // also falls through to this point.
            if (offlineRTCObj.IsRunModeClockChangeConfigurable)
            {
                offlineRTCObj.UpdateRTC = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determine supported CIP objects based on the connected controller revision.
        /// </summary> 
        /// <param name="cipObj">CIP object to be verified</param> 
        /// <returns>CIP Object supported or not</returns>
        public bool IsCIPObjectSupported(ICIPConfigObject cipObj)
        {
            // These rules add to the FeatureStrategyManager filter that SetObject uses. They are
            // applied to objects read from a file.
            if (cipObj.GetGuid() == SuperTDBConstants.GUID_ASCII && SuperTDB.Instance.IsMicro810)
                return false;

            if (cipObj.GetGuid() == SuperTDBConstants.GUID_CIPMotion && !SuperTDB.Instance.IsMotionSupported)
                return false;

            // The HSC instruction object is excluded only when the firmware major revision is
            // exactly 10.
            if (cipObj.GetGuid() == SuperTDBConstants.GUID_HSCInstructionCIP && SuperTDB.Instance.FWOSRevision.MajorRev == MajorRev10)
                return false;

            return true;
        }

        /// <summary>
        /// Get the entry port CIP object from MicroController ComDriver.
        /// </summary> 
        /// <returns>Current link object type info</returns>
        private CIPTypeInfo GetCurrentLinkType()
        {
            Logger.InfoFormat("Get type information for current link object.");

            // A throwaway port object is uploaded to learn the entry port. When that upload fails,
            // the entry type comes from the object as it was constructed.
            PortClass tempPort = new PortClass(true);

            DeviceInfo.AdHocUploadCIPObject(tempPort);

            return tempPort.GetEntryPortType();
        }

        /// <summary>
        /// Check type information of current CIP link obejct.
        /// </summary> 
        /// <param name="info">compared CIP link type info</param>
        /// <returns>type matched</returns>
        public bool IsCurrentLinkType(CIPTypeInfo info)
        {
            // The info argument matches any object in the current link group, for example the
            // Ethernet link object as well as TCP/IP.
            return GetCommsObjects(CurrentLinkType).Exists(obj => info.Equals(obj.GetTypeInfo()));
        }

        /// <summary>
        /// Propose comms download requirement.
        /// </summary> 
        /// <param name="goOffline">whether to downoad comms change</param>
        /// <param name="message">message shown in download warning</param>
        /// <returns>do comms download or not</returns>
        public bool ProposeCommsDownload(out bool goOffline, ref string message)
        {
            logger.DebugFormat("Propose communication configuration download - STARTED.");

            goOffline = false;
            bool commsChanged = true;

            // When the project has no object for the current link class and instance, no
            // communication download is proposed.
            ICIPConfigObject offlineCommObj = this.FindObject(CurrentLinkType.ClassCode, CurrentLinkType.Instance);
            if (offlineCommObj == null)
                return false;

            if (offlineCommObj.GetGuid() == SuperTDBConstants.GUID_TCPIP)
            {
                List<ICIPConfigObject> commsConfiguration = GetCommsObjects(CurrentLinkType);
                string ethernetMessage;
                bool commsChange = false;

                // For TCP/IP, each object in the link group is compared with a freshly uploaded
                // copy. One changed object is enough to require going offline. When an upload
                // fails, commsChange keeps the value from the previous object.
                foreach (ICIPConfigObject commObj in commsConfiguration)
                {
                    ICIPConfigObject copyOnline = ((ICIPObject)commObj).DeepCopy() as ICIPConfigObject;
                    if (DeviceInfo.AdHocUploadCIPObject(copyOnline) && (copyOnline != null))
                        DeviceInfo.GetEthernetSettingsChange(copyOnline, commObj, out commsChange, out ethernetMessage);

                    if (commsChange)
                        goOffline = true;
                }

                commsChanged = true;
                message = ControllerStatusRes.ConnectedControllerDownloadEthernetWarning;
            }
            else if (offlineCommObj.GetGuid() == SuperTDBConstants.GUID_USB)
            {
                // USB settings are proposed only above the R7 major firmware revision. Going
                // offline is needed only when the project disables the USB driver.
                if (this.Controller.FWOSRevision.MajorRev > PPICDConstants.R7_MAJORVERSION)
                {
                    USBComDriverObject offlineUSBObj = offlineCommObj as USBComDriverObject;
                    if (offlineUSBObj != null)
                    {
                        goOffline = offlineUSBObj.Status == USBComDriverObject.eStatus.Disabled;
                        commsChanged = true;
                        message = String.Format(ControllerStatusRes.ConnectedControllerDownloadUSBWarning, Environment.NewLine);
                    }
                    else
                    {
                        commsChanged = false;
                    }
                }
                else
                {
                    commsChanged = false;
                }
            }
            else if (offlineCommObj.GetGuid() == SuperTDBConstants.GUID_SerialPort)
            {
                // Serial settings are never proposed for a Micro810. Any non-DF1 driver on another
                // controller always requires going offline.
                commsChanged = !this.Controller.IsMicro810();
                SerialPortObject serial = offlineCommObj as SerialPortObject;
                if (serial != null && serial.ComDriver != SerialPortObject.eComDriver.DF1 && !this.Controller.IsMicro810())
                {
                    goOffline = true;
                }
                else if (serial != null && serial.ComDriver == SerialPortObject.eComDriver.DF1)
                {
                    bool serialChanged = false;
                    bool df1Changed = false;

                    // Fetch the settings of the connected controller
                    SerialPortObject copyOnline = serial.DeepCopy() as SerialPortObject;
                    if (DeviceInfo.AdHocUploadCIPObject(copyOnline) && (copyOnline != null))
                        serialChanged = DetectSerialSettingsChange(copyOnline, serial);

                    // The DF1 settings are compared only when the port settings match, because a
                    // port change already requires going offline. The DF1 object for the port's
                    // instance must exist in the project.
                    if (!serialChanged)
                    {
                        DF1ComDriverObject offlineDF1Obj = FindObject(SuperTDBConstants.GUID_DF1, serial.Instance) as DF1ComDriverObject;
                        DF1ComDriverObject copyOnlineDF1 = offlineDF1Obj.DeepCopy() as DF1ComDriverObject;

                        if (DeviceInfo.AdHocUploadCIPObject(copyOnlineDF1) && (copyOnlineDF1 != null))
                            df1Changed = DetectDF1SettingsChange(offlineDF1Obj, copyOnlineDF1);
                    }
                    // With a DF1 driver, going offline is needed only when the controller actually
                    // differs.
                    goOffline = serialChanged || df1Changed;
                }

                // The serial warning is set even on a Micro810, where no download is proposed.
                message = ControllerStatusRes.ConnectedControllerDownloadSerialPortWarning;
            }
            else
            {
                commsChanged = false;
            }

            logger.DebugFormat("Propose communication configuration download: YesToDownload = {0}, GoOffline = {1}.", commsChanged, goOffline);
            logger.DebugFormat("Propose communication configuration download - COMPLETED.");
            return commsChanged;
        }

        /// <summary>
        /// Check whether Serial communication settings are different 
        /// between the Connected controller and working configuration in CCW
        /// </summary> 
        /// <param name="offline">working configuration serial port object</param>
        /// <param name="online">connected controller serial port object</param>
        /// <returns>whether change existing</returns>
        private bool DetectSerialSettingsChange(SerialPortObject offline, SerialPortObject online)
        {
            // When either object is null, the result is no change. The fields are compared in a
            // fixed order, and the first difference returns.
            if (offline != null && online != null)
            {
                if (offline.ComDriver != online.ComDriver)
                    return true;

                if (offline.StopBits != online.StopBits)
                    return true;

                if (offline.BaudRate != online.BaudRate)
                    return true;

                if (offline.DataBits != online.DataBits)
                    return true;

                if (offline.Parity != online.Parity)
                    return true;

                if (offline.ControlLine != online.ControlLine)
                    return true;

                if (offline.RTSOffDelay != online.RTSOffDelay)
                    return true;

                if (offline.RTSSendDelay != online.RTSSendDelay)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether DF1 communication settings are different 
        /// between the Connected controller and working configuration in CCW
        /// </summary> 
        /// <param name="offline">working configuration DF1 port object</param>
        /// <param name="online">connected controller DF1 port object</param>
        /// <returns>whether change existing</returns>
        private bool DetectDF1SettingsChange(DF1ComDriverObject offline, DF1ComDriverObject online)
        {
            // As with the serial comparison, a null object on either side counts as no change.
            if (offline != null && online != null)
            {
                if (offline.ErrorDetection != online.ErrorDetection)
                    return true;

                if (offline.AckTimeout != online.AckTimeout)
                    return true;

                if (offline.StationAddress != online.StationAddress)
                    return true;

                if (offline.DuplicateDetection != online.DuplicateDetection)
                    return true;

                if (offline.EmbeddedResponseEnable != online.EmbeddedResponseEnable)
                    return true;

                if (offline.NakReceiveLimit != online.NakReceiveLimit)
                    return true;

                if (offline.DF1ENQTransmitLimit != online.DF1ENQTransmitLimit)
                    return true;

                if (offline.TransmitRetries != online.TransmitRetries)
                    return true;

                if (offline.ReplyMessageWait != online.ReplyMessageWait)
                    return true;

                if (offline.EOTSupression != online.EOTSupression)
                    return true;

                if (offline.PollingMode != online.PollingMode)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Check Ethernet settings change, compare two objects of same type,
        /// whether online settings is different from those in workign configuration 
        /// </summary> 
        /// <param name="onlineObj">online communication object</param>
        /// <param name="offlineObj">offlineworking configuration communication object</param>
        /// <param name="goOffline">need controller to switch to program mode</param>
        /// <param name="changeMsg">change message</param>
        /// <returns>whether have ethernet config change</returns>
        public static bool GetEthernetSettingsChange(ICIPConfigObject onlineObj, ICIPConfigObject offlineObj,
                                                            out bool goOffline, out string changeMsg)
        {
            bool settingChange = false;
            goOffline = false;
            changeMsg = String.Empty;

            // Only TCP/IP and Ethernet link objects are compared. Any other class gives no change,
            // with goOffline false and an empty message.
            if (onlineObj == null || offlineObj == null)
                return false;

            if (onlineObj.GetGuid() == SuperTDBConstants.GUID_TCPIP)
            {
                TCPIPObject onlineTCPObj = onlineObj as TCPIPObject;
                TCPIPObject offlineTCPObj = offlineObj as TCPIPObject;
                settingChange = TCPIPObject.GetInternetProtocolChange(onlineTCPObj, offlineTCPObj, out goOffline, out changeMsg);
            }
            else if (onlineObj.GetGuid() == SuperTDBConstants.GUID_EthernetLink)
            {
                EthernetLinkObject onlineEthLink = onlineObj as EthernetLinkObject;
                EthernetLinkObject offlineEthLink = offlineObj as EthernetLinkObject;
                settingChange = EthernetLinkObject.GetEthernetLinkChange(onlineEthLink, offlineEthLink, out goOffline, out changeMsg);
            }

            return settingChange;
        }

        /// <summary>
        /// Download communication configurations from working configuration 
        /// to controller.
        /// </summary> 
        /// <returns>download successful or not</returns>
        public bool DownloadCommsConfiguration()
        {
            // Order the communication as downloaded last.
            List<ICIPConfigObject> commsConfiguration = GetCommsObjects(CurrentLinkType);
            return DownloadConfigurationInternal(commsConfiguration);
        }

        /// <summary>
        /// Search all the communication configurations from working configuration.
        /// </summary> 
        /// <param name="typeInfo">comms entry port type</param>
        /// <returns>all comms objects</returns>
        public List<ICIPConfigObject> GetCommsObjects(CIPTypeInfo typeInfo)
        {
            List<ICIPConfigObject> commsObjs = new List<ICIPConfigObject>();
            // Lookups go by the current link and ignore typeInfo, so the result depends on
            // UpdateCommsData having set the link type first. An empty list means the project has
            // no object for the link.
            ICIPConfigObject commsObj = FindObject(CurrentLinkType.ClassCode, CurrentLinkType.Instance);

            if (commsObj != null)
            {
                commsObjs.Add(commsObj);

                if (commsObj.GetGuid() == SuperTDBConstants.GUID_TCPIP)
                {
                    ICIPConfigObject linkObj = FindObject(SuperTDBConstants.GUID_EthernetLink, CurrentLinkType.Instance);
                    // The Ethernet link object for the same instance is added when it exists.
                    if (linkObj != null)
                    {
                        commsObjs.Add(linkObj);
                    }
                }
                else if (commsObj.GetGuid() == SuperTDBConstants.GUID_SerialPort)
                {
                    SerialPortObject serialPortObj = commsObj as SerialPortObject;
                    if (serialPortObj != null)
                    {
                        // Only the driver object that matches the port's selected driver is
                        // included. The other serial driver objects on the same channel are left
                        // out.
                        switch (serialPortObj.ComDriver)
                        {
                            case SerialPortObject.eComDriver.DF1:
                                {
                                    ICIPConfigObject df1Obj = FindObject(SuperTDBConstants.GUID_DF1, CurrentLinkType.Instance);
                                    if (df1Obj != null)
                                    {
                                        commsObjs.Add(df1Obj);
                                    }
                                }
                                break;

                            case SerialPortObject.eComDriver.ASCII:
                                {
                                    ICIPConfigObject asciiObj = FindObject(SuperTDBConstants.GUID_ASCII, CurrentLinkType.Instance);
                                    if (asciiObj != null)
                                    {
                                        commsObjs.Add(asciiObj);
                                    }
                                }
                                break;

                            case SerialPortObject.eComDriver.MODBUS_RTU:
                                {
                                    ICIPConfigObject modbusObj = FindObject(SuperTDBConstants.GUID_Modbus, CurrentLinkType.Instance);
                                    if (modbusObj != null)
                                    {
                                        commsObjs.Add(modbusObj);
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                        
                    }
                }
            }

            return commsObjs;
        }

        /// <summary>
        /// Update communication configuration data from communication entry port point.
        /// </summary> 
        public void UpdateCommsData()
        {
            // The link type is cached here. CurrentLinkType, GetCommsObjects and
            // ProposeCommsDownload all read this cached value until the next call.
            currLinkType_ = GetCurrentLinkType();

            logger.DebugFormat("Update communication data: ClassCode = {0}, Instance = {1}",
                                        currLinkType_.ClassCode, currLinkType_.Instance);


            // Ethernet reconciliation runs only for Micro850, Micro820 and Micro870.
            if (SuperTDB.Instance.IsMicro850 || SuperTDB.Instance.IsMicro820 || SuperTDB.Instance.IsMicro870)
            {
                UpdateEthernetConfiguration();
            }
        }

        /// <summary>
        /// Update Ethernet configuration with matched TCPIP configurations after opening the project file,
        /// if CCW doesn't match the Ethernet configurations (Startup Configuration and ACD) in your project to the 
        /// connected device, CCW changes the project Ethernet configuration to match the type 
        /// that the device supports (and that you've selected in RSLinx). 
        /// If CCW makes a change, you receive a confirmation message asking if you want to allow the change.
        /// </summary> 
        public void UpdateEthernetConfiguration()
        {
            logger.DebugFormat("Update Ethernet capabilities: START");

            IList<ICIPConfigObject> iList = CurrentConfiguration.FindAll(
                cipObj => (cipObj != null) && (cipObj.GetGuid() == SuperTDBConstants.GUID_TCPIP));

            foreach (ICIPConfigObject configObject in iList)
            {
                ICIPConfigObject hardwareCapObj = ((ICIPObject)configObject).DeepCopy() as ICIPConfigObject;
                // Each project TCP/IP object is compared with an uploaded copy of itself. When the
                // upload fails, that object is left untouched.
                if (DeviceInfo.AdHocUploadCIPObject(hardwareCapObj))
                {
                    TCPIPObject projectTCPObj = configObject as TCPIPObject;
                    TCPIPObject hardwareCapTCPObj = hardwareCapObj as TCPIPObject;

                    // The user is asked before the project's startup mode is replaced with the
                    // device's. On Yes, a static project also takes the device's interface
                    // settings, and a No keeps the project's values.
                    if (!TCPIPObject.IsStartupAvailable(projectTCPObj.ConfControl.StartupConfig, hardwareCapTCPObj.ConfigCapability))
                    {
                        // Determine all messages concerned startup configuration can't match to connected device
                        string mismatchMessages = TCPIPObject.GetStartupMessage(projectTCPObj.ConfControl.StartupConfig);
                        string confirmMessage = string.Format(DataAndMetadataRes.DeviceInfoCapabilityMismatch, mismatchMessages);

                        // Confirm use communications or user will lose the changes on startup configuration options
                        string caption = "Connected Components Workbench";
                        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                        DialogResult resOption = MessageBox.Show(confirmMessage, caption, buttons);
                        if (resOption == DialogResult.Yes)
                        {
                            if (projectTCPObj.ConfControl.StartupConfig == TCPIPObject.eStartupConfig.StoreStartup)
                                projectTCPObj.InterfaceConfiguration = hardwareCapTCPObj.InterfaceConfiguration;

                            projectTCPObj.ConfControl.StartupConfig = hardwareCapTCPObj.ConfControl.StartupConfig;
                        }
                    }

                    // ACD is turned off only when the user agrees. The capability, name servers,
                    // domain and host name are copied from the device whatever the answers were.
                    if (projectTCPObj.SelectACD && !hardwareCapTCPObj.ConfigCapability.AcdCapable)
                    {
                        // Determine message concerned Address Conflict (ACD) can't match to connected device
                        string confirmMessage = DataAndMetadataRes.DeviceInfoACDCapabilityMismatch;

                        // Confirm use communications or user will lose the changes on startup configuration options
                        string caption = "Connected Components Workbench";
                        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                        DialogResult resOption = MessageBox.Show(confirmMessage, caption, buttons);
                        if (resOption == DialogResult.Yes)
                        {
                            projectTCPObj.SelectACD = hardwareCapTCPObj.SelectACD;
                        }
                    }
					
		    //Hardware capabilities must be updated as well in either case.
                    projectTCPObj.ConfigCapability = hardwareCapTCPObj.ConfigCapability; 

                    //Copy only Name Server and domain Name from the connected device. IP address, subnet and gateway address is displayed based on user selection between
                    //Static or BOOTP OR DHCP.  
                    projectTCPObj.InterfaceConfiguration.NameServer = hardwareCapTCPObj.InterfaceConfiguration.NameServer;
                    projectTCPObj.InterfaceConfiguration.NameServer2 = hardwareCapTCPObj.InterfaceConfiguration.NameServer2;
                    projectTCPObj.InterfaceConfiguration.DomainName = hardwareCapTCPObj.InterfaceConfiguration.DomainName;

                    projectTCPObj.HostName = hardwareCapTCPObj.HostName;
                }
            }

            logger.DebugFormat("Update Ethernet capabilities: COMPLETE");
        }
        #endregion

        private bool isWorkingConfigDirty = false;
        public bool IsWorkingConfigDirty
        {
            get 
            {
                return this.isWorkingConfigDirty;
            }
            // The setter raises events only on an actual change. Setting the same value twice
            // notifies subscribers once.
            private set 
            {
                if (value != this.isWorkingConfigDirty)
                {
                    this.isWorkingConfigDirty = value;
                    this.OnIsWorkingConfigDirtyChanged(EventArgs.Empty);

                    NotifyPropertyChanged("DeviceInfo.WorkingConfigDirtyChanged");
                }
            }
        }
        
        public event EventHandler IsWorkingConfigDirtyChanged;

        private void OnIsWorkingConfigDirtyChanged(EventArgs e)
        {
            if (IsWorkingConfigDirtyChanged != null)
            {
                this.IsWorkingConfigDirtyChanged(this, e);
            }
        }

        public void EditedConfiguationChanged(ICIPConfigObject cfgObject)
        {
            lock (internalLock_)
            {
                // Any edit invalidates the stored CRC entries, so they are recalculated before the
                // next download.
                IsWorkingConfigDirty = true;
                // For Mantis 32190 which occurs because of using old cip file. We are trying
                // to get rid of this by reseting CRC entries and auto calculation of CRC entries
                // before cip is downloaded to the controller. This is applicable only for native cip file,
                // for any additional cip file that we read while reading the project
                this.ResetControllerConfigCipFile();
            }
        }

        private void ResetControllerConfigCipFile()
        {
            MiscellaneousConfiguration miscConfig = this.FindObject<MiscellaneousConfiguration>(SuperTDBConstants.GUID_MiscellaneousConfig);
            if (miscConfig != null)
            {
                miscConfig.ResetCrcEntries();
            }
        }

        /// <summary>
        /// Write the contents to a file using the default path.  Typically, this is done at the end
        /// of a project and followed by a shell save.
        /// </summary>
        public void Write()
        {
            lock (internalLock_)
            {
                if (!initialized)
                    return;
            }

            // The dirty flag is cleared only after the write completes. An exception from Write
            // leaves the project dirty.
            Write(defaultPersistencePath_);
            IsWorkingConfigDirty = false;
        }
        /// <summary>
        /// Write the contents to the given file.
        /// </summary>
        /// <param name="fileName">Filename to write to</param>
        public void Write(string fileName)
        {
            Utility.VerifyParamNotNullOrEmpty(fileName, "path");

            lock (internalLock_)
            {
                if (!initialized)
                    return;
            }

            Logger.InfoFormat("Writing persisted objects to: {0}", fileName);
            Logger.InfoFormat("    Controller user name = {0}", Controller.UserName);

            lock (internalLock_)
            {
                using (IObjectStore objectStore = ObjectStore.Open(fileName, true))
                {
                    // The store is opened with the true argument before this check. An empty
                    // working configuration throws inside the using block.
                    if (WorkingConfiguration.Count == 0)
                        throw new InvalidOperationException("WorkingConfiguration is empty.  (Was Initialize() called?)");

                    // The controller header, meaning user name, catalog and firmware major and
                    // minor revision, is written before the objects. Read later filters on
                    // hardware but not on the OS major revision.
                    objectStore.Write(
                        Controller.UserName,
                        Controller.CatalogID,
                        (int)Controller.FWOSRevision.MajorRev,
                        (int)Controller.FWOSRevision.MinorRev);
                    objectStore.Write(Controller.UserName, WorkingConfiguration.ToArray());


                    // Perform CFG file matching and copying tasks for Modbus, Data log and Recipe.

                    // Modbus 
                    ICIPConfigObject modbusCfgfile = this.WorkingConfiguration.Find(
                                                    O => O.GetGuid() == SuperTDBConstants.GUID_MODBUSMAP);
                    if (modbusCfgfile != null)
                    {
                        MB_Server mbServer = modbusCfgfile as MB_Server;
                        if (mbServer != null)
                        {
                            MappingUtility.SaveToXMLFile(mbServer, null);
                        }
                    }

                    //Datalog cfg
                    ICIPConfigObject datalogCfgfile = this.WorkingConfiguration.Find(
                                                        O => O.GetGuid() == SuperTDBConstants.GUID_DatalogConfig);
                    if (datalogCfgfile != null)
                    {
                        DatalogObject dlgObject = datalogCfgfile as DatalogObject;
                        if (dlgObject != null)
                        {
                            dlgObject.DLG_Manager.SaveToXMLFile(null);
                        }
                    }

                    //Recipe cfg
                    ICIPConfigObject recipeCfgfile = this.WorkingConfiguration.Find(
                                                O => O.GetGuid() == SuperTDBConstants.GUID_RecipeConfig);
                    if (recipeCfgfile != null)
                    {
                        RecipeObject rcpObject = recipeCfgfile as RecipeObject;
                        if (rcpObject != null)
                        {
                           rcpObject.RCP_Manager.SaveToXMLFile(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read from the default path into the Device Info module.  This method
        /// will NOT download.
        /// </summary>
        public void Read()
        {
            Read(defaultPersistencePath_);
        }

        /// <summary>
        /// Read from the given file into the Device Info module.  This method
        /// will not download.
        /// </summary>
        /// <param name="filename"></param>
        public void Read(string filename)
        {
            Utility.VerifyParamNotNullOrEmpty(filename, "filename");

            Logger.InfoFormat("Reading persisted objects from: {0}", filename);
            Logger.InfoFormat("    Controller user name = {0}", Controller.UserName);

            // Notify that the current configuration will be redownloaded ...
            OnConfigurationRefreshing(EventArgs.Empty);

            lock (internalLock_)
            {
                CurrentDeviceInfoState = DeviceInfoState.ReadStarted;

                using (IObjectStore objectStore = ObjectStore.Open(filename))
                {
                    // Only the CIP objects stored for this controller user name are read.
                    foreach (object objIterator in objectStore.Read(Controller.UserName, includeCIPObjects: true, includeNonCIPObjects: false))
                    {
                        ICIPConfigObject cipObj = (ICIPConfigObject)objIterator;

                        if (IsCIPObjectSupported(cipObj))
                        {
                            // An object read from the file replaces a matching working object,
                            // except the Modbus map, recipe and datalog configuration objects.
                            // Those never match here, so the working instances of those types are
                            // kept.
                            if (WorkingConfiguration.Replace(co => (co.Matches(cipObj) && (co.GetGuid() != SuperTDBConstants.GUID_MODBUSMAP) && 
                                            (co.GetGuid() != SuperTDBConstants.GUID_RecipeConfig) && (co.GetGuid() != SuperTDBConstants.GUID_DatalogConfig)), cipObj))
                            {
                                OnCIPObjectDataChanged(new CIPObjectChangedEventArgs(cipObj, objectWasRemoved: false));
                            }
                            else if (cipObj.GetGuid() != SuperTDBConstants.GUID_MODBUSMAP)
                            {
                                WorkingConfiguration.Add(cipObj);
                            }
                        }
                    }
                }

                // Duplicated plug-in serial objects are pruned only after every file object has
                // been merged. Otherwise the duplicates brought in by the file would survive.
                this.CheckAndClearInvalidSerialisolCIPObjects();
                // Loading a file gives a clean state, even when objects were replaced. AfterImport
                // sets the dirty flag again afterwards, because an import counts as an edit.
                IsWorkingConfigDirty = false;

                CurrentDeviceInfoState = DeviceInfoState.ReadEnded;
                // Device preferences are read while still under the lock, after the state has
                // become DownloadComplete.
                DevicePreferenceManager.Instance.Read();


                // The expansion scan parameters are recomputed from the configuration that was
                // just loaded, before the refresh events are raised.
                CalculateExpansionModuleScanParameter();
            }

            // Events are raised outside the lock so that handlers can call back into FindObject
            // and other locked members without blocking.
            OnCIPObjectsRefreshed(EventArgs.Empty);
            OnConfigurationRefreshed(EventArgs.Empty);

            // ConfigurationRefreshed is raised twice. The first time the state is still
            // DownloadComplete, and the second time it is DataReady, so handlers that wait on
            // IsDevInfoStateDataReady see the ready state on the second call.
            CurrentDeviceInfoState = DeviceInfoState.DataReady;
            OnConfigurationRefreshed(EventArgs.Empty);
        }

        private void CalculateExpansionModuleScanParameter()
        {
            if (!this.Controller.IsMicro870())
            {
                return;
            }

            if (this.GetIOModuleManager() == null)
            {
                return;
            }

            // The scan parameters apply only to Micro870 with an IO module manager available.
            ExpansionIOConfig config = this.FindObject<CIPObject>(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;

            List<ExpansionIOConfigElement> ioConfigElements = new List<ExpansionIOConfigElement>();

            if (config != null)
            {
                foreach (IOObject io in config.ExpansionIOConfigs)
                {
                    if (!(io is PowerSupplyObjectExpansion))
                    {
                        // Exclude Power supply while evaluating.
                        ExpansionIOConfigElement element = io.GetConfigElement() as ExpansionIOConfigElement;
                        // Power supplies and modules with a zero scan interval are ignored. The
                        // first remaining module's interval becomes the custom priority.
                        if (element != null && element.ScanInterval > 0)
                        {
                            ioConfigElements.Add(element);
                        }
                    }
                }

                if (ioConfigElements.Count > 0)
                {
                    config.CustomScanPriority = this.ScanParser.UnParse(ioConfigElements.First().ScanInterval);
                    // The initial sync is set only when at least two modules are counted and all
                    // of them have ScanInit 0. With a single module it is false.
                    config.IsSyncInitial = (ioConfigElements.Count > 1) && ioConfigElements.All(i => i.ScanInit == 0);
                }
            }
        }

        /// <summary>
        /// This method addresses a specific scenario that occurs in certain
        /// configurations.  The scenario is that after a download/upload of
        /// serial port (built-in communication port - channel 1) configuration from
        /// a controller, the Serial Port, Modbus, ASCII, and DF1 objects will have
        /// been unnecessarily duplicated.  After this happens, users can change
        /// ad inifinitum between modbus/ascii/df1 without the underlying RTU objects
        /// being affected.  Therefore this method is intended to detect this scenario
        /// and eliminate the unnecessarily duplicated objects.
        /// </summary>
        private void CheckAndClearInvalidSerialisolCIPObjects()
        {
            // The upConfig value is dereferenced for every object whose slot is non-negative. The
            // universal port configuration must therefore be present whenever slot-based serial
            // objects are read.
            UniversalPortConfig upConfig = this.FindObject<UniversalPortConfig>(Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_UPConfig);

            List<ICIPConfigObject> ObjToCheck = new List<ICIPConfigObject>();
            ObjToCheck.AddRange(this.FindObjects(SuperTDBConstants.GUID_SerialPort));
            ObjToCheck.AddRange(this.FindObjects(SuperTDBConstants.GUID_DF1));
            ObjToCheck.AddRange(this.FindObjects(SuperTDBConstants.GUID_ASCII));
            ObjToCheck.AddRange(this.FindObjects(SuperTDBConstants.GUID_Modbus));

            foreach (ICIPConfigObject p in ObjToCheck)
            {
                // The CIP instance is turned into a zero-based universal port slot by subtracting
                // the lowest plug-in slot channel ID. Objects whose instance is below that minimum
                // give a negative slot and are kept as they are; this covers the embedded serial
                // channel.
                int slot = p.CIPInstance() - PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN;
                if (slot < 0)
                {
                   continue;
                }
                // A serial-family object in a plug-in slot is kept only when that slot's module
                // name is exactly "2080-SERIALISOL", compared ordinally. Otherwise it is removed
                // from the working configuration.
                if (!String.Equals(UniversalPortConfig.GetModuleNameString(upConfig.GetUPModuleModuleID(slot)), "2080-SERIALISOL", StringComparison.Ordinal))
                {
                   // This removes objects from the backing list while iterating ObjToCheck.
                   // ObjToCheck is a separate list filled from FindObjects, so the loop is not
                   // disturbed.
                   this.workingConfiguration.Remove(p);
                }
            }
        }

        /// <summary>
        /// Open a pdf file with the application associated to it.
        /// </summary>
        /// <param name="manualFileName">Path of the PDF file</param>
         [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public void OpenManualFile(string manualFileName)
        {
            // Only paths containing ".pdf" are opened with the shell's associated application.
            // Missing-file and access errors are shown to the user, and other Win32 errors are
            // swallowed.
            if (manualFileName.Contains(".pdf"))
            {
                try
                {
                    System.Diagnostics.Process.Start(manualFileName);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    if (ex.NativeErrorCode == (int)eWin32ErrorCode.FileNotFound)
                    {
                        MessageBox.Show(string.Format(DataAndMetadataRes.DeviceInfoErrorFileNotFoundMessage, ex.Message, manualFileName), "Connected Components Workbench", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (ex.NativeErrorCode == (int)eWin32ErrorCode.AccessDenied)
                    {
                        MessageBox.Show(string.Format(DataAndMetadataRes.DeviceInfoErrorAccessDeniedMessage, ex.Message, manualFileName), "Connected Components Workbench", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private void OnIOModuleConfigChanged(object sender, ModuleConfigChangedEventArgs e)
        {
            lock (internalLock_)
            {
                this.IsWorkingConfigDirty = true;
            }
        }

        private IIOModuleManager GetIOModuleManager()
        {
            IIOModuleManager ioModuleMgr = null;

            // This is one way to get an instance of IModuleKeeper.
            // A better way would be to use the factory objects that are returned
            // from CCW APIs when createing the controller object.
            IModuleKeeper moduleKeeper = (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
            if (moduleKeeper != null)
            {
                ioModuleMgr = moduleKeeper.IOModuleMgr;
            }

            return ioModuleMgr;
        }

        #region Thread Safety

        public DeviceInfoState CurrentDeviceInfoState 
        {
            get
            {
                // The state is logged before the lock is taken, so the logged value may differ
                // from the value returned.
                Logger.InfoFormat("Current DeviceInfo state:{0}", currDevState.ToString());
                lock (internalLock_)
                {
                    return currDevState;
                }
            }
            private set
            {
                lock (internalLock_)
                {
                    currDevState = value;
                }

                // The log line re-reads the field after the lock is released, so a concurrent set
                // may be logged instead of this one.
                Logger.InfoFormat("Setting Current DeviceInfo state:{0}", currDevState.ToString());
            }
        }

        /// <summary>
        /// The lock is NonSerialized, so it is null on a deserialized instance. It is created only
        /// in the constructor.
        /// </summary>
        [NonSerialized]
        private object internalLock_;
        private CIPTypeInfo currLinkType_;
        private DeviceInfoState currDevState = DeviceInfoState.Uninitalized;

        //Check for Data Ready state, notify whether it's safe to perfrom any operations that relies on upload.
        //Or check for NOT Data Ready state before performing operations that rely on download.
        public bool IsDevInfoStateDataReady
        {
            get
            {
                lock (internalLock_)
                {
                    return this.currDevState == DeviceInfoState.DataReady;
                }
            }
        }

        /// <summary>
        /// Write the message to the output pane of the Primary Environment (PE).
        /// This function should not append a new line to the message.
        /// </summary>
        /// <param name="message">Message to be displayed in Output Window-General</param>
        public void WriteOutputPane(string message)
        {
            OutputWindowUtility.WriteToGeneralOutputPane(message, false, false);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            var eh = PropertyChanged;

            if (eh != null)
            {
                var eventArgs = new PropertyChangedEventArgs(propertyName);
                eh(this, eventArgs);
            }
        }
        #endregion

    }
}
