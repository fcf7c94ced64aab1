/*
 * Manages one online session with a light-curtain device identified by an integer id: connecting
 * over a path, uploading its configuration objects into the local device data, and running
 * periodic scan tasks while online. ConnectToDevice asks a status pipe whether another session
 * already holds the same path, lets the state manager connect, then marks the session online,
 * which starts the task scanner and raises IsOnlineChanged. Upload connects if needed and pauses
 * the scanner. It then fetches the identity object to refresh the product code, uploads the
 * remaining objects except the light-curtain object (with CRC retries for files) and copies the
 * results into local objects, raising change events per object. Failures end in
 * DisconnectFromDevice, whose Reset replaces the pipe client and returns the session to offline.
 * Device commands such as reset, confirm, teach-in and ILAS open their own UCMM connection on the
 * current path.
 */
namespace NORSAREX.Comms
{
    using NORSAREX.Base;
    using NORSAREX.CIPFactory;
    using NORSAREX.CommBasis;
    using NORSAREX.Comms.ScanTasks;
    using NORSAREX.Device.Configurations;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Device.Services;
    using NORSAREX.Dialogs;
    using NORSAREX.Enums;
    using NORSAREX.Globalization;
    using NORSAREX.Logger;
    using NORSAREX.OnlineActions;
    using NORSAREX.OnlineOffline.Transactions;
    using NORSAREX.StateManager;
    using NORSAREX.TaskScanner;
    using NORSAREX.Utilities;
    using LORLEVEX.Comm;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Here assemble every detail to make an online session,  manage the following things:
    ///  - connection and disconnection work
    ///  - do upload work
    ///  - the online queue, in which the former tasks and command gonna happen.
    ///  - OnIsOnlineChanged
    /// </summary>
    public class OnlineSession : IOnlineSession, IDisposable
    {
        #region Fields

        /// <summary>
        /// Guards onlinePath_, isOnline_, isDisposed_ and the bodies of Reset and DisposeInternal;
        /// Monitor locks are reentrant, so property accessors that lock again inside these blocks
        /// do not deadlock.
        /// </summary>
        private readonly Object stateLock_ = new Object();

        /// <summary>
        /// Protects lastSystemStatus_ only, through the LastSystemStatus accessors; it forbids
        /// recursion, so code must not touch LastSystemStatus while already holding it.
        /// DisposeInternal disposes it, after which those accessors can no longer be used.
        /// </summary>
        private readonly ReaderWriterLockSlim systemStatusLock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
        /// <summary>
        /// Gate for OnConnectionLost: while false, the ConnectionLost event is not raised.
        /// </summary>
        private bool _canCloseDiagnoseWindow = true;

        /// <summary>
        /// The last system status which was calculated
        /// </summary>
        private SystemStatus? lastSystemStatus_;

        /// <summary>
        /// Used for connection checks, setting the CIP path and disconnecting; Reset replaces it
        /// with a fresh instance for the same device id, so a reference taken before a disconnect
        /// points at the old client.
        /// </summary>
        private Pipes.PipeClient pipeClient_;

        /// <summary>
        /// Created once for the device id in the constructor, and shut down and cleared only in
        /// DisposeInternal.
        /// </summary>
        private Pipes.PipeServer pipeServer_;

        /// <summary>
        /// Created anew on each successful connect and stopped, though not cleared, on disconnect.
        /// </summary>
        private ConnectionStatusPipeServer connectionPipeServer_;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Order matters: the state manager and task scanner are built before Reset, because Reset
        /// calls StateManager.Reset and the IsOnline setter uses TaskScanner. Since isOnline_
        /// starts false, the IsOnline = false inside this first Reset returns early, so no
        /// IsOnlineChanged event fires during construction.
        /// </summary>
        public OnlineSession(int deviceId)
        {
            pipeServer_ = new Pipes.PipeServer(deviceId);
            DeviceId = deviceId;
            // The state manager receives this session before the constructor has finished, so it
            // cannot rely on members assigned further down.
            StateManager = new LcStateManager(this);
            TaskScanner = new TasksScanner(ScannerConst.HighDemandInterval);
            // Three tasks are registered: a full light-curtain object monitor at the high-demand
            // interval, a connection check at the fast interval, and a light-curtain monitor
            // limited to the LowInternalAttributesSimplex attributes at the low interval. None
            // runs until the scanner is started by the IsOnline setter or StartTaskScanner.
            TaskScanner.AddTask(ScannerConst.HighDemandInterval, new MonitorConfigObjectTask(this, ConfigObjectKeys.LightCurtainObj));
            TaskScanner.AddTask(ScannerConst.FastInternal, new CheckConnectionTask(this));
            TaskScanner.AddTask(ScannerConst.LowInternal,
                new MonitorConfigObjectTask(this, ConfigObjectKeys.LightCurtainObj,
                    LcObjectAttributeIds.LowInternalAttributesSimplex.ToArray()));
            Reset();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the device Id.
        /// </summary>
        /// <value>The device.</value>
        public int DeviceId { get; private set; }

        /// <summary>
        /// Gets the last system status which was calculated
        /// </summary>
        /// <value>The last system status.</value>
        private SystemStatus? LastSystemStatus
        {
            // The value is copied out under the read lock and returned after the lock is released.
            get
            {
                systemStatusLock_.EnterReadLock();
                SystemStatus? systenStatus = lastSystemStatus_;
                systemStatusLock_.ExitReadLock();

                return systenStatus;
            }
            set
            {
                // Writers take the exclusive lock; the null written by Reset means no status has
                // been computed since the last reset, so the next light-curtain upload while
                // online raises SystemStatusChanged.
                systemStatusLock_.EnterWriteLock();
                lastSystemStatus_ = value;
                systemStatusLock_.ExitWriteLock();
            }
        }

        /// <summary>
        /// Gets or sets the target device's connection path.
        /// It will be rasie ConnectionPathChanged event when the value be changed
        /// </summary>
        /// <value>The online path.</value>
        public string OnlinePath
        {
            get
            {
                lock (stateLock_)
                {
                    return onlinePath_;
                }
            }
            set
            {
                lock (stateLock_)
                {
                    // Only a change under ordinal comparison stores the value and raises
                    // ConnectionPathChanged; assigning the same path again raises nothing. The
                    // event fires while stateLock_ is held, so other threads reading OnlinePath or
                    // IsOnline wait until the handlers return.
                    if (!StringEx.EqualsOrdinal(value, onlinePath_, false))
                    {
                        onlinePath_ = value;
                        //raise connection path changed event when value changed
                        if (ConnectionPathChanged != null)
                        {
                            ConnectionPathChangedEventArgs e = new ConnectionPathChangedEventArgs(onlinePath_);
                            ConnectionPathChanged(this, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only during a ConnectToDevice call made in discover mode; ConnectToDevice and
        /// Upload both clear it in their finally blocks.
        /// </summary>
        public Boolean IsDiscovering { get; private set; }

        private IStateManager StateManager { get; set; }

        private ITaskScanner TaskScanner { get; set; }

        #endregion Properties

        /// <summary>
        /// Runs two checks on the current pipe client. A failed error-object check disconnects at
        /// once, resetting the session offline, but the returned value comes only from the
        /// pipe-server check. Every upload method and the response-time timer call this first and
        /// stop when it returns false.
        /// </summary>
        public bool ValidateConnectedStatus()
        {
            var pipevalidate = pipeClient_.CheckConnectedStatusForPipeServer();
            var errorObjectValidate = pipeClient_.CheckConnectedStatusFromErrorObject();
            if (!errorObjectValidate)
            {
                DisconnectFromDevice();
            }
            return pipevalidate;
        }

        #region Pubblic Methods

        /// <summary>
        /// Set LC path for client to communicate with the LC device.
        /// </summary>
        /// <returns></returns>
        public bool SetCIPPath()
        {
            String connectionPath;
            // The OnlinePath getter locks again; Monitor reentrancy makes the nested lock
            // harmless.
            lock (stateLock_)
            {
                connectionPath = OnlinePath;
            }
            LcLogger.DebugFormat(ToString(), "Connect to light curtain: path is '{0}'.", connectionPath);
            // The pipe client's result is returned unchanged as the method's result.
            var connectted = pipeClient_.SetCIPPathAndSendMsg(connectionPath);
            return connectted;
        }

        /// <summary>
        /// Connect to given the connection path or the last record path.
        /// </summary>
        /// <remarks>
        ///  1. check if discover, in this case, we will ignore all errors.
        ///  2. check if the lc is related to this connection path, some case it will be locked.
        ///  3. if have error, let it disconnected.
        ///  4. if connect successfully we let it as online, and save the wire number, start pipe server and set the new response time
        /// </remarks>
        /// <param name="preferConnectionPath">preferConnectionPath, specific the wire number</param>
        /// <param name="isDiscoverMode">Identity for discover mode</param>
        /// <returns>Result for connectting status.</returns>
        public bool ConnectToDevice(String preferConnectionPath, Boolean isDiscoverMode = false)
        {
            // Set before anything else so it holds for the whole connect attempt; the finally
            // block clears it on every exit.
            IsDiscovering = isDiscoverMode;
            Boolean connectSuccessfully = false;
            try
            {
                // DeviceConnecting fires before the new path is stored, so handlers still see the
                // previous OnlinePath.
                OnDeviceConnecting();
                OnlinePath = preferConnectionPath;
                // A true reply from the status pipe is read as another session already listening
                // on this path, so the device is reported locked. The return inside try still runs
                // the finally block, which clears IsDiscovering and disconnects because
                // connectSuccessfully is false. An empty or whitespace path skips this check.
                if (!String.IsNullOrWhiteSpace(OnlinePath) && ConnectToConectionStatusPipeServer(OnlinePath))
                {
                    ShowMessage(CommunicationRes.LcIsLocked, false);
                    return false;
                }
                // An exception from the state manager is logged by the catch below and leaves
                // connectSuccessfully false.
                connectSuccessfully = StateManager.ConnectToDevice();

                // Save connection history and start connection status server if connect to device successfully
                if (connectSuccessfully)
                {
                    // Order on success: record the path in the recent list, go online (starting
                    // the task scanner and raising IsOnlineChanged), listen on the status pipe so
                    // later sessions on this path see it as locked, then schedule the
                    // response-time timer, which starts only if the connection still validates.
                    CCWUtilities.AddToRecentConnectionsList(OnlinePath);
                    IsOnline = true;
                    StartConnectionStatusPipeServer();
                    ReloadResponseTime(ScannerConst.ResponseTimeReloadAfterConnected);
                }
            }
            catch (Exception e)
            {
                LcLogger.ErrorFormat(ToString(), "Failed while connecting to device - {0}", e.Message);
            }
            finally
            {
                IsDiscovering = false;
                if (!connectSuccessfully)
                {
                    // Every failure, including the locked case and an exception, ends in a
                    // disconnect, which resets the session offline.
                    DisconnectFromDevice();
                }
            }
            return connectSuccessfully;
        }

        /// <summary>
        /// Upload the LC cip files and related cip configure objects
        /// </summary>
        public bool Upload(String preferConnectionPath, Boolean isDiscoverMode = false)
        {
            // Connects first only when offline; a failed connect returns false at once, after
            // ConnectToDevice has already disconnected.
            if (!IsOnline && !ConnectToDevice(preferConnectionPath, isDiscoverMode))
            {
                return false;
            }
            if (IsOnline)
            {
                // The scanner stays stopped for the whole upload and is restarted in the finally
                // block only if the upload succeeds.
                StopTaskScanner();
            }

            Boolean uploadSuccessfully = false;
            try
            {
                // A missing device record returns false here, and the finally block then
                // disconnects because uploadSuccessfully is still false.
                var deviceData = DeviceServices.DevicesDataMgr.GetDeviceDataById(DeviceId);
                if (deviceData == null)
                {
                    return false;
                }
                List<IConfigObject> uploadedConfiselmeBex;
                // Local config objects are changed only when UploadCipObjects reports success for
                // the whole batch, though the product code may already have been updated by then.
                uploadSuccessfully = UploadCipObjects(deviceData, out uploadedConfiselmeBex);

                //Copy config objects data from online objects to local objects.
                if (uploadSuccessfully)
                {
                    CopyToLocalConfiselmeBex(uploadedConfiselmeBex, deviceData);
                }
            }
            catch (Exception e)
            {
                LcLogger.ErrorFormat(ToString(), "Failed while upload from device - {0}", e.Message);
                // Returning from the catch still runs the finally block, which disconnects.
                return false;
            }
            finally
            {
                IsDiscovering = false;
                if (!uploadSuccessfully)
                {
                    DisconnectFromDevice();
                }
                else
                {
                    StartTaskScanner();
                }
            }
            return uploadSuccessfully;
        }

        /// <summary>
        /// For each uploaded object the local object with the same key is found; when none exists
        /// the uploaded object is added and looked up again, so obj is what the configuration now
        /// holds. ICIPFile objects are copied through a ToPacket/FromPacket round trip, others with
        /// CopyTo, and OnConfigObjectUploaded then raises the matching change event per object, in
        /// upload order.
        /// </summary>
        private void CopyToLocalConfiselmeBex(IEnumerable<IConfigObject> uploadedConfiselmeBex, IDeviceData deviceData)
        {
            LcLogger.Debug(this.ToString(), "CopyToLocalConfiselmeBex start.");

            foreach (IConfigObject uploadedConfigObject in uploadedConfiselmeBex)
            {
                IConfigObject obj = deviceData.DeviceConfiguration.GetConfigObject(uploadedConfigObject.Key);
                if (null == obj)
                {
                    deviceData.DeviceConfiguration.AddConfigObject(uploadedConfigObject);
                    obj = deviceData.DeviceConfiguration.GetConfigObject(uploadedConfigObject.Key);
                }

                //Copy config objects data from online objects to local objects.
                if (obj is ICIPFile)
                {
                    obj.FromPacket(uploadedConfigObject.ToPacket());
                }
                else
                {
                    uploadedConfigObject.CopyTo(obj);
                }

                OnConfigObjectUploaded(uploadedConfigObject);
            }
            LcLogger.Debug(this.ToString(), "CopyToLocalConfiselmeBex end.");
        }

        /// <summary>
        /// Upload all cip configure objects from LC
        /// </summary>
        /// <param name="deviceData">Device data</param>
        /// <param name="uploadedConfiselmeBex">List of cip configure objects</param>
        private bool UploadCipObjects(IDeviceData deviceData, out List<IConfigObject> uploadedConfiselmeBex)
        {
            LcLogger.Debug(this.ToString(), "UploadCipObjects start.");

            uploadedConfiselmeBex = new List<IConfigObject>();
            // Takes the identity upload's result, so a configuration holding nothing beyond the
            // skipped identity and light-curtain objects returns true with an empty list.
            bool uploadSuccessfully;

            // when request to upload the light curtain normal cip objects, the LC should update the deviceData's productCode
            if (!UpdateDeviceDataProductCode(deviceData, out uploadSuccessfully))
            {
                return false;
            }
            // Walks the local configuration non-generically; entries that are not IConfigObject
            // are skipped.
            IEnumerator iEnumerator = deviceData.DeviceConfiguration.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                IConfigObject localConfigObject = iEnumerator.Current as IConfigObject;
                if (localConfigObject == null)
                {
                    continue;
                }

                // Built from catalog name, product code and firmware revision, so it uses the
                // product code just refreshed from the device.
                IConfigObject onlineConfigObject = ConfigObjectFactory.CreateConfigObject(deviceData.CatalogName,
                    deviceData.ProductCode, deviceData.FirmwareRevision.ToString(), localConfigObject.Key);
                // The identity object was already uploaded by UpdateDeviceDataProductCode and the
                // light-curtain object is left out of this batch; the online copy created above is
                // discarded for both.
                if (localConfigObject.Key.Equals(ConfigObjectKeys.IdentityObj) ||
                    localConfigObject.Key.Equals(ConfigObjectKeys.LightCurtainObj))
                {
                    continue;
                }
                if (localConfigObject.Key.Equals(ConfigObjectKeys.SystemInfoFile) ||
                    localConfigObject.Key.Equals(ConfigObjectKeys.ConfigurationFile))
                {
                    // Both branches go through the public UploadConfigObject, which for
                    // File-feature objects builds another online object, retries until its CRC
                    // matches and copies the result back into onlineConfigObject; the two file
                    // keys only log the local object first.
                    TransactionHelper.LogCIPObjectInfo(localConfigObject);
                    uploadSuccessfully = UploadConfigObject(onlineConfigObject);
                }
                else
                {
                    uploadSuccessfully = UploadConfigObject(onlineConfigObject);
                }

                // The first failure returns false; objects already uploaded stay in the out list,
                // but Upload does not copy them.
                if (uploadSuccessfully)
                {
                    uploadedConfiselmeBex.Add(onlineConfigObject);
                }
                else
                {
                    return false;
                }
            }

            LcLogger.Debug(this.ToString(), "UploadCipObjects start.");
            return uploadSuccessfully;
        }

        /// <summary>
        /// Uploads a fresh identity object without a CRC check and reads its ProductCode; when it
        /// differs, the device data is updated before any other online object is created.
        /// Convert.ToUInt16 throws OverflowException outside 0 to 65535, which Upload's catch turns
        /// into a failure. Returns false, with succeed false, only when the identity upload fails.
        /// </summary>
        private bool UpdateDeviceDataProductCode(IDeviceData deviceData, out bool succeed)
        {
            IConfigObject identityObj = ConfigObjectFactory.CreateConfigObject(deviceData.CatalogName,
                deviceData.ProductCode, deviceData.FirmwareRevision.ToString(), ConfigObjectKeys.IdentityObj);
            succeed = UploadConfigObjectNoCheckCrc(identityObj);
            if (!succeed)
            {
                return false;
            }
            ushort onlineProductCode = Convert.ToUInt16(identityObj.GetValue(CIPFullName.IdentityObjFullNames.ProductCode));//online productcode
            if (onlineProductCode != deviceData.ProductCode)
            {
                deviceData.SetProductCode(onlineProductCode);
            }
            return true;
        }

        /// <summary>
        /// Upload the LC cip file and check crc, if crc is wrong, upload the cip file again until crc is right or retry time greater than 3.
        /// </summary>
        /// <param name="onlineConfigObject"></param>
        /// <returns></returns>
        private bool UploadCipFileAndCrcCheck(IConfigObject onlineConfigObject)
        {
            // Starts true, so an ICIPFile whose key is neither checked file key counts as passing
            // and leaves the loop after its first upload.
            bool result = true;
            // Up to three attempts; an upload failure ends the method at once with false and no
            // message. Example: if the configuration file's first CRC check fails and the second
            // passes, the loop breaks with result true after two uploads; three failed checks
            // leave result false.
            for (int i = 0; i < 3; i++)
            {
                bool uploadSuccessfully = UploadConfigObjectNoCheckCrc(onlineConfigObject);

                TransactionHelper.LogCIPObjectInfo(onlineConfigObject);

                // if upload failed, break out.
                if (!uploadSuccessfully)
                {
                    return false;
                }

                // if not file, skip the checking.
                ICIPFile onlineFile = onlineConfigObject as ICIPFile;
                // Only ICIPFile objects reach the CRC checks below.
                if (onlineFile == null)
                {
                    continue;
                }

                if (onlineConfigObject.Key.Equals(ConfigObjectKeys.ConfigurationFile))
                {
                    // The two file kinds are checked against different checksum attributes with
                    // different arguments; CheckCrc's result alone decides whether another attempt
                    // follows.
                    result = onlineConfigObject.CheckCrc(CIPFullName.ConfigurationFileFullNames.ConfigurationChecksum,
                        4,
                        CrcType.CRCAlways);
                }
                if (onlineConfigObject.Key.Equals(ConfigObjectKeys.SystemInfoFile))
                {
                    result = onlineConfigObject.CheckCrc(CIPFullName.SystemInfoFullNames.SystemInfomationChecksum, 1,
                        CrcType.CRCUntilFirstChange);
                }

                // if checking passed, break out.
                if (result)
                {
                    break;
                }
            }

            // CRC not reach.
            if (result)
            {
                return true;
            }
            // Shown only when the last attempt still fails its CRC check; the message itself does
            // not disconnect.
            ShowMessage(CommunicationRes.CRCMismatchDisConnected, true);
            return false;
        }

        /// <summary>
        /// The message box is shown from a method of its own, with no WPF type in its signature:
        /// the methods that call it then run where WPF is missing (Mono) as long as they show no
        /// message.
        /// </summary>
        private static void ShowMessage(string message, bool isError)
        {
            LcMessageBox.Show(message, MessageBoxButton.OK, isError ? MessageBoxImage.Error : MessageBoxImage.Warning);
        }

        /// <summary>
        /// Start to notify monitor the connection status
        /// </summary>
        private void StartConnectionStatusPipeServer()
        {
            // The field is overwritten on every successful connect; the server listens on the
            // current OnlinePath, which ConnectToConectionStatusPipeServer in another session
            // probes.
            connectionPipeServer_ = new ConnectionStatusPipeServer();
            connectionPipeServer_.Listen(OnlinePath);
        }

        /// <summary>
        /// Connect to connection status pipe server to inform file lock
        /// </summary>
        /// <param name="onlinePath">Online path</param>
        /// <returns></returns>
        private bool ConnectToConectionStatusPipeServer(string onlinePath)
        {
            // The 1000 is passed to Send as its timeout; ConnectToDevice treats a true result as
            // the path being held elsewhere, and a false result lets the connect go on.
            const long timeOut = 1000;
            ConnectionStatusPipeClient client = new ConnectionStatusPipeClient();
            return client.Send(onlinePath, timeOut);
        }

        /// <summary>
        /// Disconnect from target device
        /// </summary>
        /// <param name="isDisconnectManually">Whether the disconnection is requested manually</param>
        public void DisconnectFromDevice(bool isDisconnectManually = false)
        {
            // Called from failure paths, from ValidateConnectedStatus and from the command
            // methods, so it also runs when the session is already offline.
            LcLogger.DebugFormat(ToString(), "Disconnect from device {0}", DeviceId);
            if (isDisconnectManually)
            {
                // The manual-disconnect event fires before the pipe client is disconnected.
                OnDisconnectedByManually();
            }
            pipeClient_.Disconnect();
            if (connectionPipeServer_ != null)
            {
                connectionPipeServer_.StopServer();
            }
            // Reset swaps in a new pipe client and sets IsOnline false, which stops the scanner
            // and raises IsOnlineChanged only if the session was online.
            Reset();
        }

        /// <summary>
        /// Upload selected configure object with online path
        /// </summary>
        /// <param name="configObjectkey">Configure object key in online device</param>
        /// <param name="attributeIds">If it is empty, it will upload all attributes, otherwise it will upload these attributes according id in attributeIds </param>
        public IConfigObject UploadConfigObject(string configObjectkey, params int[] attributeIds)
        {
            // Null, empty and whitespace keys are all rejected with ArgumentNullException.
            if (String.IsNullOrWhiteSpace(configObjectkey))
            {
                throw new ArgumentNullException("configObjectkey");
            }

            // Created from the device id alone, unlike the batch upload, which creates from
            // catalog name, product code and firmware revision.
            IConfigObject configObject = ConfigObjectFactory.CreateConfigObject(DeviceId, configObjectkey);

            if (configObject == null)
            {
                throw new LcException(ToString(),
                    String.Format("Failed to create configure object {0}.", configObjectkey));
            }

            bool result = UploadConfigObject(configObject, attributeIds);

            // On failure the created object is cleaned up and null returned, so callers test for
            // null; the cast throws InvalidCastException for an object that does not implement
            // ICleanable.
            if (!result)
            {
                // Clean configure object if upload failed
                ((ICleanable)configObject).Cleanup();
                return null;
            }

            return configObject;
        }

        /// <summary>
        /// TaskIsRunning is set only by these three methods; the IsOnline setter starts and stops
        /// the scanner without touching it, and DispatcherTimer_Tick reads it.
        /// </summary>
        public void StopTaskScanner()
        {
            if (TaskScanner != null)
            {
                TaskScanner.Stop();
                TaskIsRunning = false;
            }
        }

        public void StartTaskScanner()
        {
            if (TaskScanner != null)
            {
                TaskScanner.Start();
                TaskIsRunning = true;
            }
        }

        public void ResumeTaskScanner()
        {
            if (TaskScanner != null)
            {
                TaskScanner.Resume();
                TaskIsRunning = true;
            }
        }

        /// <summary>
        /// Upload selected configure object with online path, related with OnConfigObjectUploaded() function.
        /// </summary>
        /// <param name="configObject">Configure object</param>
        /// <param name="attributeIds">Attribute Ids</param>
        public bool UploadConfigObject(IConfigObject configObject, params int[] attributeIds)
        {
            // Throws for a null object, then returns false when ValidateConnectedStatus fails,
            // which may already have disconnected the session.
            if (configObject == null)
            {
                throw new ArgumentNullException("configObject");
            }
            LcLogger.InfoFormat(ToString(), "Upload configure object {0} attributes count: {1}", configObject,
                attributeIds.Length);

            bool onlineIsGood = ValidateConnectedStatus();
            if (!onlineIsGood)
            {
                LcLogger.DebugFormat(ToString(), "ValidateConnectedStatus: false");
                return false;
            }

            bool result;
            // File-feature objects take the CRC path: a separate online object is built from
            // current device data, uploaded with up to three CRC-checked attempts, and copied into
            // the caller's object by packet only on success, so the caller's object is untouched
            // on failure. attributeIds are not passed on this path.
            if (configObject.FeatureCodes.Contains(CIPFeatureEnum.File))
            {
                var deviceData = DeviceServices.DevicesDataMgr.GetDeviceDataById(DeviceId);
                if (deviceData == null)
                {
                    return false;
                }
                IConfigObject onlineConfigObject = ConfigObjectFactory.CreateConfigObject(deviceData.CatalogName, deviceData.ProductCode, deviceData.FirmwareRevision.ToString(), configObject.Key);
                result = UploadCipFileAndCrcCheck(onlineConfigObject);
                if (result)
                {
                    configObject.FromPacket(onlineConfigObject.ToPacket());
                }
            }
            else
            {
                // Other objects go straight to the online action service with the requested
                // attribute ids; the connection is validated once more inside.
                result = UploadConfigObjectNoCheckCrc(configObject, attributeIds);
            }
            LcLogger.InfoFormat(ToString(), "Upload configure object {0} result {1}", configObject, result);
            return result;
        }

        /// <summary>
        /// Upload selected configure object with online path, related with OnConfigObjectUploaded() function.
        /// </summary>
        /// <param name="configObject">Configure object</param>
        /// <param name="attributeIds">Attribute Ids</param>
        private bool UploadConfigObjectNoCheckCrc(IConfigObject configObject, params int[] attributeIds)
        {
            // Same null and connection checks as the public overload, then one request through
            // OnlineActionService with no retry and no CRC check; used directly for the identity
            // object, each CRC attempt and the timer's status attribute.
            if (configObject == null)
            {
                throw new ArgumentNullException("configObject");
            }
            LcLogger.InfoFormat(ToString(), "Upload configure object {0} attributes count: {1}", configObject,
                attributeIds.Length);

            bool onlineIsGood = ValidateConnectedStatus();
            if (!onlineIsGood)
            {
                LcLogger.DebugFormat(ToString(), "ValidateConnectedStatus: false");
                return false;
            }

            bool result = OnlineActionService.UploadConfigObject(configObject, DeviceId, attributeIds);

            LcLogger.InfoFormat(ToString(), "Upload configure object {0} result {1}", configObject, result);
            return result;
        }

        /// <summary>
        /// Upload selected configure object with online path
        /// </summary>
        /// <param name="configObject">Configure object</param>
        /// <param name="attributeIds">Attribute Ids</param>
        public void OnConfigObjectUploaded(IConfigObject configObject, params int[] attributeIds)
        {
            // A null object is ignored. Only SystemInfoFile, ConfigurationFile and LightCurtainObj
            // raise anything, the last only while online; other keys just log.
            if (configObject == null)
                return;
            LcLogger.DebugFormat(ToString(), "OnConfigObjectUploaded for configure object {0}", configObject);

            EventHandler<ConfigObjectChangedEventArgs> eventHandler = null;
            string configObjectKey = configObject.Key;
            if (StringEx.EqualsOrdinal(configObjectKey, ConfigObjectKeys.SystemInfoFile))
            {
                // Interlocked.Exchange stores a snapshot of the event's current delegate in the
                // local, so a null event leaves nothing to invoke and later unsubscriptions do not
                // affect this call.
                Interlocked.Exchange(ref eventHandler, SystemInfoFileChanged);
            }
            else if (StringEx.EqualsOrdinal(configObjectKey, ConfigObjectKeys.ConfigurationFile))
            {
                Interlocked.Exchange(ref eventHandler, ConfigurationFileChanged);
            }
            else if (StringEx.EqualsOrdinal(configObjectKey, ConfigObjectKeys.LightCurtainObj))
            {
                LcLogger.Debug(ToString(), "OnConfigObjectUploaded for LightCurtainObj");
                LcLogger.DebugFormat(ToString(), "OnConfigObjectUploaded for configure object {0}, IsOnline={1}", configObject, IsOnline);
                if (IsOnline)
                {
                    Interlocked.Exchange(ref eventHandler, LightCurtainObjectChanged);

                    // Generate new LC status
                    var systemStatus = Helper.GenerateSystemStatus(configObject);
                    LcLogger.InfoFormat(ToString(), "System Status value is {0}", (int)systemStatus);

                    if (!LastSystemStatus.HasValue || systemStatus != LastSystemStatus.Value)
                    {
                        LastSystemStatus = systemStatus;
                        if (SystemStatusChanged != null)
                        {
                            SystemStatusChanged(this, new SystemStatusChangedEventArgs(systemStatus));
                        }
                    }
                }
            }

            if (eventHandler != null)
            {
                // The chosen change event fires after SystemStatusChanged, with the caller's
                // attribute ids, so the timer's call carries 55 and a batch upload carries none.
                eventHandler(this, new ConfigObjectChangedEventArgs(configObject, attributeIds));
            }

            LcLogger.DebugFormat(ToString(), "OnConfigObjectUploaded for configure object {0} end", configObject);
        }
        #endregion Pubblic Methods

        #region Private Methods

        /// <summary>
        /// Reset fields for init
        /// </summary>
        private void Reset()
        {
            // Does nothing after disposal, so a disconnect after Dispose neither builds a new pipe
            // client nor touches the disposed status lock.
            lock (stateLock_)
            {
                if (isDisposed_)
                {
                    return;
                }
                pipeClient_ = new Pipes.PipeClient(DeviceId);

                // Clearing the last status makes the first light-curtain upload after reconnecting
                // raise SystemStatusChanged even when the status is unchanged.
                LastSystemStatus = null;
                // The IsOnline setter locks stateLock_ again, which reentrancy allows; on a change
                // it stops the scanner and raises IsOnlineChanged while this lock is held.
                IsOnline = false;
                StateManager.Reset();
            }
        }

        /// <summary>
        /// Close and Dispose are the same; after either, Reset and DisposeInternal return early.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }

        public void ResetCommand(IConfigObject configObject)
        {
            //to stop the task scanner, or else this scanner will stop
            //scanner will spend a period of time to trying to reconnect
            StopTaskScanner();
            // The path is read before disconnecting and used to open a separate UCMM connection
            // for the reset. Reseted fires with null arguments after the command returns; the
            // session stays offline and is not reconnected here.
            var connectionPath = OnlinePath;
            this.DisconnectFromDevice();
            using (var commsUtil = new CommHelper())
            {
                using (CommConnection commConnection = commsUtil.OpenUcmmconnection(connectionPath))
                {
                    commsUtil.UcmmResetCommand(commConnection, configObject);
                }
            }
            if (Reseted != null)
            {
                Reseted(this, null);
            }
        }

        public void ConfirmCommand(IConfigObject configObject)
        {
            // Disconnecting as manual raises DisconnectedByManually before the confirm is sent on
            // a background thread over its own UCMM connection.
            this.DisconnectFromDevice(true);

            //give the background thread to do the confirm, avoid long time waiting
            using (BackgroundWorker bw = new BackgroundWorker())
            {
                bw.DoWork += new DoWorkEventHandler(
                    delegate(object sender, DoWorkEventArgs args)
                    {
                        // Read on the worker thread after the disconnect; disconnecting does not
                        // clear the stored path, so it still holds the one used before.
                        var connectionPath = this.OnlinePath;
                        using (var commsUtil = new CommHelper())
                        {
                            using (CommConnection commConnection = commsUtil.OpenUcmmconnection(connectionPath))
                            {
                                commsUtil.UcmmConfirmCommand(commConnection, configObject);
                            }
                        }
                    });

                // what to do when worker completes its task
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
                {
                    // the confirmed callback happen
                    if (Confirmed != null)
                    {
                        Confirmed(this, null);
                    }
                });
                // RunWorkerAsync returns at once, so StartConfirm below fires before the confirm
                // finishes. Confirmed comes from RunWorkerCompleted, which also runs when DoWork
                // threw, so it does not by itself mean the confirm succeeded.
                bw.RunWorkerAsync();
            }

            // start confirmed callback happen
            if (StartConfirm != null)
            {
                // Raised with a null sender and null arguments.
                StartConfirm(null, null);
            }
        }

        /// <summary>
        /// True only while TeachInCommand runs; UploadStatusCommand and DispatcherTimer_Tick return
        /// early while it is set. It is a plain property with no lock.
        /// </summary>
        private bool IsTeaching { get; set; }

        /// <summary>
        /// After the teach-in function , the light curtain heartbeat will be suspend here, until teach-in command successfully returned.
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="instanceId"></param>
        /// <param name="teachingResult"></param>
        /// <returns></returns>
        public bool TeachInCommand(ushort classCode, ushort instanceId, out int teachingResult)
        {
            try
            {

                LcLogger.Debug(this.ToString(), "TeachInCommand start." );
                // Set before the connection opens and cleared in finally, so a failing command
                // still releases status polling; the exception is written to the console and
                // rethrown unchanged.
                IsTeaching = true;

                bool result;
                var connectionPath = OnlinePath;
                using (var commsUtil = new CommHelper())
                {
                    using (CommConnection commConnection = commsUtil.OpenUcmmconnection(connectionPath))
                    {
                        result = commsUtil.UcmmTeachinCommand(commConnection, classCode, instanceId, out teachingResult);
                    }
                }

                LcLogger.DebugFormat(ToString(), "TeachInCommand end {0}:{1}", result, teachingResult);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                IsTeaching = false;
            }
        }

        /// <summary>
        /// This method will be called sometimes interval.
        /// </summary>
        /// <returns></returns>
        public bool IlasCommand(IConfigObject configObject, out bool ilasState)
        {
            // Each call opens and disposes its own UCMM connection on the current path; ilasState
            // is whatever the command reports.
            var connectionPath = OnlinePath;
            using (var commsUtil = new CommHelper())
            {
                using (CommConnection commConnection = commsUtil.OpenUcmmconnection(connectionPath))
                {
                    return commsUtil.UcmmIlasCommand(commConnection, configObject, out ilasState);
                }
            }
        }

        public bool BeamStatusCommand(IConfigObject configObject, out IConfigObject beamStatusData)
        {
            var connectionPath = OnlinePath;
            // Stays null when the command fails, and is also null when the follow-up upload fails,
            // because that overload returns null on failure.
            beamStatusData = null;
            using (var commsUtil = new CommHelper())
            {
                using (CommConnection commConnection = commsUtil.OpenUcmmconnection(connectionPath))
                {
                    var result = commsUtil.UcmmBeamStatusCommand(commConnection, configObject);
                    if (result)
                    {
                        // The follow-up goes through UploadConfigObject, so it also needs
                        // ValidateConnectedStatus to pass, while the UCMM connection stays open
                        // until this block ends.
                        beamStatusData = UploadConfigObject(configObject.Key, 53, 54);
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Kept across UploadStatusCommand calls, unlike the per-call helpers in the other
        /// commands; created on first use.
        /// </summary>
        private CommHelper commsUtil_;

        public bool UploadStatusCommand(IConfigObject lcObject)
        {
            // Returns false without contacting the device while a teach-in runs.
            if (IsTeaching)
            {
                return false;
            }
            var connectionPath = OnlinePath;
            if (this.commsUtil_ == null)
            {
                this.commsUtil_ = new CommHelper();
            }
            // Reuses the helper's UCMM driver while it reports online, and otherwise opens a new
            // connection on the current path.
            var conn = this.commsUtil_.IsOnline ? this.commsUtil_.CommDriverUcmm : this.commsUtil_.OpenUcmmconnection(connectionPath);
            bool result = commsUtil_.UcmmUploadStatusCommand(conn, lcObject);
            return result;
        }

        public event EventHandler<ConfigObjectChangedEventArgs> SystemInfoFileChanged;

        public event EventHandler<SystemStatusChangedEventArgs> SystemStatusChanged;

        public event EventHandler<ConfigObjectChangedEventArgs> ConfigurationFileChanged;

        public event EventHandler<ConfigObjectChangedEventArgs> LightCurtainObjectChanged;

        /// <summary>
        /// Raised by the IsOnline setter only on a real change, while stateLock_ is held.
        /// </summary>
        public event EventHandler<IBoolEventArgs> IsOnlineChanged;

        public event EventHandler DeviceConnecting;

        public event EventHandler ConnectionLost;
        public event EventHandler DisconnectedByManually;

        /// <summary>
        /// In diagnostics page send confirm command,and client gets data and closes
        /// the socket will fire.
        /// </summary>
        public event EventHandler<EventArgs> Confirmed;

        public event EventHandler<EventArgs> StartConfirm;

        public event EventHandler<ConnectionPathChangedEventArgs> ConnectionPathChanged;

        public event EventHandler<EventArgs> Reseted;

        private void OnIsOnlineChanged(bool isOnlineNow)
        {
            if (IsOnlineChanged != null)
            {
                IsOnlineChanged(this, new BoolEventArgs(isOnlineNow));
            }
        }

        private void OnDeviceConnecting()
        {
            if (DeviceConnecting != null)
            {
                DeviceConnecting(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ConnectionLost is raised only from here and only while _canCloseDiagnoseWindow is true.
        /// </summary>
        public void OnConnectionLost()
        {
            if (!_canCloseDiagnoseWindow)
            {
                return;
            }
            if (ConnectionLost != null)
            {
                ConnectionLost(this, EventArgs.Empty);
            }
        }

        private void OnDisconnectedByManually()
        {
            if (DisconnectedByManually != null)
            {
                // Raised with null sender and null arguments, unlike most session events, which
                // pass this.
                DisconnectedByManually(null, null);
            }
        }

        /// <summary>
        /// Each call creates a new timer. interval is turned into whole seconds by integer
        /// division, e.g. 2500 gives 2 seconds and anything under 1000 gives zero. The timer uses
        /// the current thread's Dispatcher and starts only if the connection validates, a check
        /// that may itself disconnect.
        /// </summary>
        public void ReloadResponseTime(long interval)
        {
            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, (int)(interval / 1000));
            //Only start dispatcher timer if online
            if (ValidateConnectedStatus())
            {
                dispatcherTimer.Start();
            }
        }

        //every interval this function will be called.
        //get  the LC status information
        void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            LcLogger.Debug(ToString(), "DispatcherTimer__Tick start");
            DispatcherTimer dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer == null)
            {
                return;
            }
            // Stopping the sender first makes each timer tick once; nothing here restarts it, so
            // one ReloadResponseTime call yields at most one status refresh.
            dispatcherTimer.Stop();
            IDeviceData deviceData = DeviceServices.DevicesDataMgr.GetDeviceDataById(DeviceId);
            if (deviceData == null)
            {
                return;
            }
            // The refresh is skipped without rescheduling when the device record is missing, the
            // scanner is marked stopped, a teach-in runs, or the connection fails validation.
            if (!TaskIsRunning)
            {
                return;
            }
            if (IsTeaching)
            {
                return;
            }
            //Dispatcher time monitor light curtain task will update LC status
            bool status = ValidateConnectedStatus();
            if (!status)
            {
                return;
            }

            //When send request packet of getting returnvalue, may drop timeoutpacket
            IConfigObject onlineLightCurtainObj = deviceData.DeviceConfiguration.GetConfigObject(ConfigObjectKeys.LightCurtainObj);
            // Uploads only attribute 55 of the locally held light-curtain object, in place, and
            // passes the same id on so OnConfigObjectUploaded can recompute the system status and
            // raise LightCurtainObjectChanged.
            bool uploadSuccessfully = UploadConfigObjectNoCheckCrc(onlineLightCurtainObj, 55);
            if (uploadSuccessfully)
            {
                OnConfigObjectUploaded(onlineLightCurtainObj, 55);
            }
            LcLogger.DebugFormat(ToString(), "DispatcherTimer__Tick end");
        }
        #endregion Private Methods

        #region Destructors
        /// <summary>
        /// Runs the same cleanup when Dispose was not called; Dispose suppresses it.
        /// </summary>
        ~OnlineSession()
        {
            DisposeInternal();
        }
        #endregion Destructors

        #region IDisposable Members

        public void Dispose()
        {
            DisposeInternal();
            // After Dispose the finalizer is suppressed, so the cleanup is not repeated.
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable Members

        private void DisposeInternal()
        {
            // Repeat calls return at once once isDisposed_ is set.
            lock (stateLock_)
            {
                if (isDisposed_)
                {
                    return;
                }
                LcLogger.DebugFormat(ToString(), "Dispose the online session (device Id={0}", DeviceId);

                // Dispose pipe server
                if (pipeServer_ != null)
                {
                    pipeServer_.Shutdown();
                    pipeServer_ = null;
                }

                if (TaskScanner != null)
                {
                    TaskScanner.Stop();
                    TaskScanner.Dispose();
                }

                // Once disposed, the status lock cannot be used; Reset avoids it by checking
                // isDisposed_ first.
                if (systemStatusLock_ != null)
                {
                    systemStatusLock_.Dispose();
                }

                isDisposed_ = true;
            }
        }

        #region IOnlineSession Members

        public IDeviceSimulator Simulator { get; private set; }

        /// <summary>
        /// Starts false and is not set by the IsOnline setter, so a timer scheduled by
        /// ConnectToDevice does nothing unless StartTaskScanner or ResumeTaskScanner has run before
        /// it ticks.
        /// </summary>
        private bool TaskIsRunning { get; set; }

        public bool IsOnline
        {
            get
            {
                lock (stateLock_)
                {
                    return isOnline_;
                }
            }
            private set
            {
                lock (stateLock_)
                {
                    // Assigning the current value returns early, so the scanner and
                    // IsOnlineChanged react only to a real change.
                    if (isOnline_ == value)
                        // No need to change.
                    {
                        return;
                    }
                    isOnline_ = value;

                    // Start or stop task scanner
                    if (isOnline_)
                    {
                        // The scanner is started and stopped here directly, so connecting and
                        // resetting drive the scan tasks without changing TaskIsRunning.
                        TaskScanner.Start();
                    }
                    else
                    {
                        TaskScanner.Stop();
                    }

                    // Handlers run while stateLock_ is held; they can read IsOnline and OnlinePath
                    // on this thread, but other threads wait.
                    OnIsOnlineChanged(value);
                }
            }
        }

        #endregion IOnlineSession Members

        #region Protected members
        /// <summary>
        /// These backing fields are read and written only under stateLock_.
        /// </summary>
        private String onlinePath_;
        private Boolean isOnline_;
        private Boolean isDisposed_;
        #endregion Protected members
    }
}
