namespace TORLELIX.DeviceDataManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;

    using TORLELIX.DeviceConfiguration;
    using TORLELIX.Logger;
    using TORLELIX.DeviceDataManager.CIPParser;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ProjectConverter;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Utility;

    using System.Threading;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// GSR device data manager
    /// </summary>
    public class GSRDeviceDataManager : IDeviceDataManager
    {
        // GSR logger
        private static GSRLogger logger_;

        #region Data members

        // Lock
        private object internalLock_;

        // GSR devices
        private Dictionary<string, CIPDevice> gSRDevices_;

        // device deleted event
        private EventHandler<EventArgs> deviceDeleted_;

        // device added event
        private EventHandler<EventArgs> deviceAdded_;

        /// <summary>
        /// Project upgrader object used by this data manager. Only initialized when first needed (this)
        /// </summary>
        private IProjectUpgrader projectUpgrader_;

        #endregion

        #region constructor destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GSRDeviceDataManager"/> class.
        /// </summary>
        public GSRDeviceDataManager()
        {
            // The single lock object guards the device dictionary, the active device id and the
            // persistence file name during create, read, write and cleanup.
            internalLock_ = new object();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the GSR logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                // The check and assignment run without a lock, so two threads may both create the
                // logger; the last one assigned is kept.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the Manager has been loaded with data through a call to Read()
        /// </summary>
        private bool Initialized
        {
            get
            {
                lock (internalLock_)
                {
                    // Initialization is inferred from the device count, so a manager whose devices
                    // were all cleaned up reports as not loaded, and Write then does nothing.
                    return GSRDevices.Count != 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the persistance file name.
        /// </summary>
        /// <value>The name of the store path.</value>
        private string PersistanceFileName { get; set; }

        /// <summary>
        /// Gets or sets the current device identity.
        /// </summary>
        /// <value>The current device id.</value>
        public string ActiveDeviceId { get; private set; }

        /// <summary>
        /// Gets the GSR devices.
        /// </summary>
        /// <value>The GSR devices.</value>
        private Dictionary<string, CIPDevice> GSRDevices
        {
            get
            {
                // Created on first access, and created again after CleanUp sets the field to null,
                // so callers never see a null dictionary.
                if (gSRDevices_ == null)
                {
                    gSRDevices_ = new Dictionary<string, CIPDevice>();
                }

                return gSRDevices_;
            }
        }

        /// <summary>
        /// Gets the current device meta data
        /// </summary>
        public IDeviceMetaData ActiveDeviceMetaData
        {
            get
            {
                // Returns null when no device is active or the active id was cleared by CleanUp;
                // callers that dereference this must check first.
                if (!string.IsNullOrWhiteSpace(ActiveDeviceId) && GSRDevices.ContainsKey(ActiveDeviceId))
                {
                    return GSRDevices[ActiveDeviceId].MetaData;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the current device configuration
        /// </summary>
        public IDeviceConfiguration ActiveDeviceConfiguration
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ActiveDeviceId) && GSRDevices.ContainsKey(ActiveDeviceId))
                {
                    return GSRDevices[ActiveDeviceId].Configuration;
                }

                return null;
            }
        }

        /// <summary>
        /// folder where the GSR project is located
        /// </summary>
        public string GSRProjectDirectory
        {
            get
            {
                // Throws if no persistence file name has been set yet, because
                // Path.GetDirectoryName rejects an empty path and returns null for a null one.
                return Path.GetDirectoryName(PersistanceFileName);
            }
        }

        /// <summary>
        /// Gets the device profile manager
        /// </summary>
        /// <value>
        /// The device profile manager
        /// </value>
        public IDeviceProfileManager DeviceProfileMgr
        {
            get
            {
                // Resolved on every access from the services provider; this is null if no profile
                // manager is registered, and CreateMetaData then fails.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager)) as IDeviceProfileManager;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the configuration.
        /// </summary>
        /// <param name="metaData">The meta data.</param>
        /// <returns>An instance of the <see cref="T:IDeviceConfiguration"/> class</returns>
        private IDeviceConfiguration CreateConfiguration(IDeviceMetaData metaData)
        {
            // Throws ArgumentException rather than ArgumentNullException, so callers catching by
            // type must use the base class.
            if (metaData == null)
            {
                throw new ArgumentException("Device meta data is null.");
            }

            IOnlineSession onlineSession = null;
            IOnlineSessionManager onlineSessionMgr = GsrServicesProvider.Instance
                .GetServiceProvider(typeof(IOnlineSessionManager)) as IOnlineSessionManager;
            // A missing session manager is tolerated; the configuration is then built with a null
            // online session.
            if (onlineSessionMgr != null)
            {
                onlineSession = onlineSessionMgr.CreateOnlineSession(metaData);
            }

            IDeviceConfiguration deviceConfig = new GSRDeviceConfiguration(metaData, onlineSession);

            // initialize config objects
            var cfgObjIds = metaData.WorkingConfigObjIDs;
            // One config object is created for each working object id, and they are added in the
            // order the metadata lists them.
            foreach (string cfgObjId in cfgObjIds)
            {
                string definition = metaData.GetConfigObjDefinition(cfgObjId);
                // Returns null for an empty definition, and that null is still added to the
                // configuration.
                IConfigObject obj = CreateCIPObj(definition);
                deviceConfig.AddCIPObj(obj);
            }

            return deviceConfig;
        }

        #endregion

        #region IDataManager interface
        /// <summary>
        /// Creates the GSR device
        /// </summary>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <param name="firmwareMajorRev">The firmware major rev.</param>
        /// <param name="firmwareMinorRev">The firmware minor rev.</param>
        /// <param name="persistFileName">Name of the persist file.</param>
        /// <returns>true: create device successful</returns>
        public bool CreateDevice(string catalogId, ushort firmwareMajorRev, ushort firmwareMinorRev, string persistFileName)
        {
            bool succeed = false;
            lock (internalLock_)
            {
                // The file name is stored before the device is created, so it stays changed even
                // if creation fails or throws.
                PersistanceFileName = persistFileName;
                IDeviceMetaData metaData = CreateMetaData(catalogId, firmwareMajorRev, firmwareMinorRev);
                succeed = CreateDevice(metaData);
            }

            return succeed;
        }

        /// <summary>
        /// Creates the device.
        /// </summary>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <param name="firmwareMajorRev">The firmware major rev.</param>
        /// <param name="firmwareMinorRev">The firmware minor rev.</param>
        /// <returns>An instance of the <see cref="CIPDevice"/> class</returns>
        public CIPDevice CreateDevice(string catalogId, ushort firmwareMajorRev, ushort firmwareMinorRev)
        {
            IDeviceMetaData metaData = CreateMetaData(catalogId, firmwareMajorRev, firmwareMinorRev);
            // This overload takes no lock, unlike the overload that also receives a persist file
            // name.
            if (CreateDevice(metaData))
            {
                // Relies on the dictionary returning the newly added entry last, which holds only
                // while no entry has ever been removed; a duplicate id returns false and reaches
                // the throw below.
                return GSRDevices.Last().Value;
            }

            // create device fail
            string error = "Fail to create device.";
            Logger.Debug(error);
            throw new Exception(error);
        }

        /// <summary>
        /// Creates the device.
        /// </summary>
        /// <param name="metaData">The meta data.</param>
        /// <returns>true: create device successful</returns>
        private bool CreateDevice(IDeviceMetaData metaData)
        {
            // A duplicate id is not an error here: Read uses the false result to skip reading
            // config objects for a device that is already loaded.
            if (GSRDevices.ContainsKey(metaData.DeviceId))
            {
                Logger.DebugFormat("Device with Id {0} has been loaded.", metaData.DeviceId);
                return false;
            }

            IDeviceConfiguration deviceConfig = CreateConfiguration(metaData);
            CIPDevice gsrDevice = new CIPDevice(metaData, deviceConfig);
            // Keyed by DeviceIdentity, while the duplicate check above uses metaData.DeviceId, so
            // the two must match or Add can throw on a repeated key.
            GSRDevices.Add(gsrDevice.DeviceIdentity, gsrDevice);

            // set new device active
            ActiveDeviceId = gsrDevice.DeviceIdentity;

            // raise device added event
            if (deviceAdded_ != null)
            {
                deviceAdded_(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// Creates the meta data.
        /// </summary>
        /// <param name="catalogID">The catalog ID.</param>
        /// <param name="major">The major.</param>
        /// <param name="minor">The minor.</param>
        /// <returns>An instance of the <see cref="IDeviceMetaData"/> class.</returns>
        private IDeviceMetaData CreateMetaData(string catalogID, ushort major, ushort minor)
        {
            MajorMinorRevision firmwareRev = new MajorMinorRevision(major, minor);
            // The second argument is always passed as an empty string.
            IDeviceMetaData meta = DeviceProfileMgr.CreateMetaData(catalogID, string.Empty, firmwareRev);
            return meta;
        }

        /// <summary>
        /// Creates the Gsr object.
        /// </summary>
        /// <param name="content">The XML content.</param>
        /// <returns>An instance of the <see cref="IConfigObject"/> class</returns>
        public IConfigObject CreateCIPObj(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            XElement element = null;

            try
            {
                // Parse errors and factory errors are both rethrown as a plain Exception carrying
                // only the message, so the original type and stack trace are lost.
                element = XElement.Parse(content);

                return ConfigObjectFactory.CreateConfigObject(element);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// creates a Gsr obj from the catalog and the given key
        /// </summary>
        /// <param name="cipObjectKey">The key</param>
        /// <returns>An instance of the <see cref="IConfigObject"/> class</returns>
        public IConfigObject CreateCIPObjByKey(string cipObjectKey)
        {
            // Throws a NullReferenceException when there is no active device, because
            // ActiveDeviceMetaData is then null.
            string cipObj = ActiveDeviceMetaData.GetConfigObjDefinition(cipObjectKey);
            return CreateCIPObj(cipObj);
        }

        #region read write

        /// <summary>
        /// Reads the stream.
        /// </summary>
        public void Read()
        {
            // Uses the file name from the last create, read or compatibility check; if none has
            // been set, the call fails inside ObjectStore.Open.
            Read(PersistanceFileName);
        }

        /// <summary>
        /// Reads the stream.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Read(string fileName)
        {
            lock (internalLock_)
            {
                using (IObjectStore store = ObjectStore.Open(fileName))
                {
                    // The file name is stored only after the store opens, so a file that fails to
                    // open leaves the previous name in place.
                    PersistanceFileName = fileName;
                    List<IDeviceMetaData> metaObjs = store.ReadDevices();
                    foreach (IDeviceMetaData metaData in metaObjs)
                    {
                        if (CreateDevice(metaData))
                        {
                            // Config objects are read only for newly created devices; a device
                            // already held in memory keeps its current state.
                            store.ReadConfiselmeBex(metaData.DeviceId);
                        }
                    }

                    if (metaObjs.Count > 0)
                    {
                        // The first device in the file becomes active even if it already existed
                        // and was skipped above, and only that device's configuration gets the
                        // change notification.
                        ActiveDeviceId = metaObjs[0].DeviceId;
                        ActiveDeviceConfiguration.OnConfigurationChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is active device existent].
        /// </summary>
        /// <returns>true: active device exists</returns>
        public bool IsActiveDeviceExistent()
        {
            return !string.IsNullOrWhiteSpace(ActiveDeviceId) && GSRDevices.ContainsKey(ActiveDeviceId);
        }

        /// <summary>
        /// Determines whether [is device existent] [the specified device id]
        /// </summary>
        /// <param name="deviceId">The device id</param>
        /// <returns>true: device exists</returns>
        public bool IsDeviceExistent(string deviceId)
        {
            return !string.IsNullOrWhiteSpace(deviceId) && GSRDevices.ContainsKey(deviceId);
        }

        /// <summary>
        /// determines whether the config file is supported by the 
        /// current checked out SW revision
        /// </summary>
        /// <param name="fileName">name of file</param>
        /// <returns>true if version OK</returns>
        public bool CheckSWCompatibility(string fileName = null)
        {
            // This setter runs outside the lock and changes the file that later Read and Write
            // calls use.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                PersistanceFileName = fileName;
            }

            if (string.IsNullOrWhiteSpace(PersistanceFileName))
            {
                return false;
            }

            MajorMinorRevision otherRev;
            using (IObjectStore store = ObjectStore.Open(PersistanceFileName))
            {
                // Only the first stored revision is checked; a file with no revision entries is
                // treated as incompatible.
                otherRev = store.ReadGsrSWRevision().FirstOrDefault();
            }

            if (otherRev != null)
            {
                MajorMinorRevision currRev = SoftwareConfig.SoftwareVersion;
                // Only the major revision is compared. For example, tool 3.0 accepts files from
                // 3.9 and 2.5 but rejects 4.0.
                return (currRev.MajorRev >= otherRev.MajorRev);
            }

            return false;
        }

        /// <summary>
        /// Writes the stream.
        /// </summary>
        public void Write()
        {
            lock (internalLock_)
            {
                // Nothing is written when no devices are loaded, so an empty project never
                // overwrites an existing file.
                if (!Initialized)
                {
                    return;
                }
            }

            this.Write(PersistanceFileName);
        }

        /// <summary>
        /// Saves the stream.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Write(string fileName)
        {
            lock (internalLock_)
            {
                // The check and the write below take the lock separately, so CleanUp can run
                // between them and leave the active configuration null.
                if (!Initialized)
                {
                    return;
                }
            }

            // writing
            lock (internalLock_)
            {
                using (IObjectStore store = ObjectStore.Open(fileName, true))
                {
                    //sync the changes
                    ActiveDeviceConfiguration.UpdateDeviceConfig();

                    //save meta data
                    store.Write(this.ActiveDeviceMetaData);

                    // save any change of the config object
                    store.Write(this.ActiveDeviceId, ActiveDeviceConfiguration);
                    // The dirty flag is cleared only after both writes return; an exception leaves
                    // it set so the changes still count as unsaved.
                    ActiveDeviceConfiguration.IsWorkingConfigDirty = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Cleans up.
        /// </summary>
        public void CleanUp()
        {
            lock (internalLock_)
            {
                // Subscribers are notified before the devices are cleaned up, so handlers can
                // still read the active device.
                if (deviceDeleted_ != null)
                {
                    deviceDeleted_(this, new EventArgs());
                }

                if (gSRDevices_ != null)
                {
                    foreach (CIPDevice device in gSRDevices_.Values)
                    {
                        if (device.Configuration != null)
                        {
                            ((ICleanable)device.Configuration).Cleanup();
                        }
                    }

                    gSRDevices_.Clear();
                }

                gSRDevices_ = null;
                // Set to empty rather than null; both count as no active device for the
                // IsNullOrWhiteSpace checks.
                ActiveDeviceId = string.Empty;
            }
        }

        /// <summary>
        /// Occurs when [device deleted].
        /// </summary>
        public event EventHandler<EventArgs> DeviceDeleted
        {
            add
            {
                EventHandler<EventArgs> eh = this.deviceDeleted_;
                EventHandler<EventArgs> eh2;
                // This compare-and-swap retry lets add and remove run without the lock; the loop
                // repeats until no other thread has changed the field in between.
                do
                {
                    eh2 = eh;
                    EventHandler<EventArgs> eh3 = (EventHandler<EventArgs>)Delegate
                        .Combine(eh2, (EventHandler<EventArgs>)value);
                    eh = Interlocked
                        .CompareExchange<EventHandler<EventArgs>>(
                            ref this.deviceDeleted_,
                            eh3,
                            eh2);
                }
                while (eh != eh2);
            }
            remove
            {
                EventHandler<EventArgs> eh = this.deviceDeleted_;
                EventHandler<EventArgs> eh2;
                do
                {
                    eh2 = eh;
                    EventHandler<EventArgs> eh3 = (EventHandler<EventArgs>)Delegate
                        .Remove(eh2, (EventHandler<EventArgs>)value);
                    eh = Interlocked
                        .CompareExchange<EventHandler<EventArgs>>(
                            ref this.deviceDeleted_,
                            eh3,
                            eh2);
                }
                while (eh != eh2);
            }
        }

        /// <summary>
        /// Occurs when [device added].
        /// </summary>
        public event EventHandler<EventArgs> DeviceAdded
        {
            add
            {
                EventHandler<EventArgs> eh = this.deviceAdded_;
                EventHandler<EventArgs> eh2;
                do
                {
                    eh2 = eh;
                    EventHandler<EventArgs> eh3 = (EventHandler<EventArgs>)Delegate
                        .Combine(eh2, (EventHandler<EventArgs>)value);
                    eh = Interlocked
                        .CompareExchange<EventHandler<EventArgs>>(
                            ref this.deviceAdded_,
                            eh3,
                            eh2);
                }
                while (eh != eh2);
            }
            remove
            {
                EventHandler<EventArgs> eh = this.deviceAdded_;
                EventHandler<EventArgs> eh2;
                do
                {
                    eh2 = eh;
                    EventHandler<EventArgs> eh3 = (EventHandler<EventArgs>)Delegate
                        .Remove(eh2, (EventHandler<EventArgs>)value);
                    eh = Interlocked
                        .CompareExchange<EventHandler<EventArgs>>(
                            ref this.deviceAdded_,
                            eh3,
                            eh2);
                }
                while (eh != eh2);
            }
        }

        #endregion

        #region Session File Methods

        /// <summary>
        /// Reads session file and updates the device configuration
        /// </summary>
        /// <param name="filePath">The session file path</param>
        /// <param name="revision">the revision of the session file to be read.</param>
        /// <param name="deviceConfig">The device configuration.</param>
        /// <returns>true if everything was successfull</returns>
        public bool ReadFromSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig)
        {
            bool retVal = true;
            DeviceConfigXmlPersist persistor = new DeviceConfigXmlPersist(filePath);
            SessionFileStore sessionStore = new SessionFileStore(persistor);
            try
            {
                string errMsg = string.Empty;
                // Failure can come back as false with a message or as an exception; both are
                // logged and reported as false.
                retVal = sessionStore.ReadAndUpdateAllConfiselmeBex(revision, deviceConfig, out errMsg);
                if (!retVal)
                {
                    Logger.DebugFormat("Read session file failed:{0}.", errMsg);
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Read session file exception:{0}.", ex.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Read CIP object from the session file
        /// </summary>
        /// <param name="filePath">The session file path</param>
        /// <param name="classCode">CIP object class code</param>
        /// <param name="instanceId">CIP object instance id</param>
        /// <param name="configObject">The device configuration.</param>
        /// <returns>true if everything was successfull</returns>
        public bool ReadFromSessionFile(string filePath, ushort classCode, ushort instanceId, IConfigObject configObject)
        {
            bool retVal = true;
            DeviceConfigXmlPersist persistor = new DeviceConfigXmlPersist(filePath);
            SessionFileStore sessionStore = new SessionFileStore(persistor);
            try
            {
                retVal = sessionStore.ReadConfigObject(classCode, instanceId, configObject);
                if (!retVal)
                {
                    Logger.DebugFormat("Read CIP object session file failed.");
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Read session file exception:{0}.", ex.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Writes to session file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="revision">The revision.</param>
        /// <param name="deviceConfig">The device configuration.</param>
        /// <returns>true if everything was successfull</returns>
        public bool WriteToSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig)
        {
            bool retVal = true;

            try
            {
                // Pending changes are synced first so the session file reflects the current edits.
                deviceConfig.UpdateDeviceConfig();
                DeviceConfigXmlPersist persistor = new DeviceConfigXmlPersist(filePath, true);
                SessionFileStore sessionStore = new SessionFileStore(persistor);
                sessionStore.Write(revision, deviceConfig);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Write session file exception:{0}.", ex.Message);
                retVal = false;
            }

            return retVal;
        }

        #endregion

        #region Project Upgrade Methods (also see IDeviceDataManager)

        /// <summary>
        /// Lazy loaded implementation of the private member projectUpgrader_ that holds the project upgrader used by this data manager
        /// </summary>
        private IProjectUpgrader ProjectUpgrader
        {
            // Created lazily without a lock; concurrent first calls may each build an upgrader.
            get { return this.projectUpgrader_ ?? (this.projectUpgrader_ = new GsrProjectUpgrader()); }
        }

        /// <summary>
        /// Checks whether any of the configuration files in the current project can be upgraded at all.
        /// </summary>
        /// <param name="allowUserInteraction">Controls wether the project upgrader can prompt the user for any actions</param>
        /// <returns>Returns a boolean TRUE if any files can be upgraded.</returns>
        public bool CanDoUpgrade(bool allowUserInteraction = true)
        {
            // With no active device a null configuration is passed on to the upgrader.
            return ProjectUpgrader.CanDoUpgrade(ActiveDeviceConfiguration, allowUserInteraction);
        }

        /// <summary>
        /// Upgrades the project to the latest version.
        /// </summary>
        /// <returns>Returns a boolean TRUE if upgrade succeeds; FALSE otherwise.</returns>
        public bool UpgradeToLatest()
        {
            return ProjectUpgrader.Upgrade();
        }

        #endregion


    }
}
