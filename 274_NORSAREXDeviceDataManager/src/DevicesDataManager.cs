using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

using NORSAREX.Base;
using NORSAREX.Logger;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;

namespace NORSAREX.Device.DataManager
{
    /// <summary>
    /// The implementaiton of the IDataManager interface.
    /// </summary>
    public class DevicesDataManager : IDevicesDataManager
    {
        #region

        /// <summary>
        /// Window Id of the currently selected device node
        /// </summary>
        private Int32? selectedNodeWindowId_ = null;

        /// <summary>
        /// Dictionary of device data keyed by window Id
        /// </summary>
        private readonly Dictionary<int, IDeviceData> deviceList_ = new Dictionary<int, IDeviceData>();

        /// <summary>
        /// Lock it before operating the deviceList_ sync list to make it thread safe.
        /// </summary>
        readonly object internalLock_;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DevicesDataManager()
        {
            // The lock guards deviceList_.
            internalLock_ = new object();
            OnlineStatusMonitor = new OnlineStatusMonitor();
        }

        #endregion

        #region Properties

        public IOnlineStatusMonitor OnlineStatusMonitor { get; set; }

        /// <summary>
        /// WindowsId of current selected node in ProjectOrganizer LC logix tool.
        /// </summary>
        public Int32? SelectedNodeWindowId
        {
            get
            {
                return selectedNodeWindowId_;
            }
            set
            {
                // Only real changes are stored and logged. Setting the same value again logs
                // nothing.
                if (selectedNodeWindowId_ != value)
                {
                    selectedNodeWindowId_ = value;
                    if (value != null)
                    {
                        LcLogger.InfoFormat(ToString(),
                            "Window Id of selected light curtain node is changed to {0}", value);
                    }
                    else
                    {
                        LcLogger.Info(ToString(),
                            "There is not light curtain node selected in project organizer currently.");
                    }
                }
            }
        }

        /// <summary>
        /// With no device selected the result is true.
        /// </summary>
        public bool IsSelectedDeviceSWCompatible
        {
            get
            {
                if (SelectedNodeWindowId != null)
                {
                    return CheckSWCompatibility(SelectedNodeWindowId.Value);
                }
                return true;

            }
        }

        public bool IsAnyWorkingConfigDirty
        {
            get
            {
                // This throws if any device has not run InitDataModel, because its
                // DeviceConfiguration is then null.
                lock (internalLock_)
                {
                    return deviceList_.Values.Any(device => device.DeviceConfiguration.IsDirty);
                }
            }
        }

        private IDevicePreferenceManager devicePreferenceManagerInstance_ = null;
        public IDevicePreferenceManager DevicePreferenceManagerInstance
        {
            get
            {
                // The manager is created on first use. Cleanup only clears it if it already
                // exists, so no instance is created just for cleanup.
                return devicePreferenceManagerInstance_ ??
                       (devicePreferenceManagerInstance_ = new DevicePreference.DevicePreferenceManager());
            }
        }

        #endregion

        #region

        /// <summary>
        /// A newly added device gets a freshly built configuration, marked dirty, before it is
        /// registered.
        /// </summary>
        public void OnDeviceAdded(Int32 windowId, String catalogName, UInt16 productCode, MajorMinorRevision firmwareRevision)
        {
            LcLogger.InfoFormat(ToString(), "Enter into OnDeviceAdded, window Id is {0}", windowId);

            IDeviceData deviceData = CreateDeviceData(windowId, catalogName, productCode, firmwareRevision);

            AddDeviceData(deviceData);
        }

        public void OnPersistFileRead(IDeviceData deviceData)
        {
            AddDeviceData(deviceData);
        }

        public void Import(IDeviceData deviceData)
        {
            lock (internalLock_)
            {
                // The device being imported must already be registered under the same window id,
                // or this throws.
                if (deviceData == null) return;
                var windowId = deviceData.WindowId;
                if (!deviceList_.ContainsKey(windowId))
                {
                    var msg = string.Format(CultureInfo.InvariantCulture, "Device Id {0} doesn't exists", windowId);
                    throw new LcException(ToString(), msg);
                }
                deviceList_[windowId].ImportConfiguration(deviceData.DeviceConfiguration);
            }
        }

        public void OnDeviceRemoved(int windowId)
        {
            LcLogger.InfoFormat(ToString(), "Enter into OnDeviceRemoved, window Id is {0}", windowId);
            // The session is unregistered before the existence check, so for an unknown id a null
            // session reaches the monitor before the exception.
            IOnlineSession session = GetOnlineSession(windowId);
            this.OnlineStatusMonitor.UnregisterOnlineSession(session);

            IDeviceData deviceData = GetDeviceDataById(windowId);
            if (deviceData == null)
            {
                throw new LcException(ToString(), string.Format(CultureInfo.InvariantCulture, "Window Id {0} is not exists", windowId));
            }

            // The device is cleaned up before it leaves the list, and its saved connection path is
            // deleted as well.
            deviceData.Cleanup();
            lock (internalLock_)
            {
                deviceList_.Remove(windowId);
            }
            DevicePreferenceManagerInstance.RemoveConnectionPath(windowId);

            //Clean the selection if the current deleted device node is selected.
            if (SelectedNodeWindowId == windowId) SelectedNodeWindowId = null;
        }

        public IDeviceDetailsCtrl GetDeviceDetailsCtrl(Int32 windowId)
        {
            IDeviceData deviceData = GetDeviceDataById(windowId);
            if (deviceData == null) return null;
            return deviceData.DeviceDetailsCtrl;
        }

        public IDeviceConfiguration GetDeviceConfiguration(Int32 windowId)
        {
            IDeviceData deviceData = GetDeviceDataById(windowId);
            if (deviceData == null) return null;
            return deviceData.DeviceConfiguration;
        }

        public IOnlineSession GetOnlineSession(Int32 deviceId)
        {
            IDeviceData deviceData = GetDeviceDataById(deviceId);
            if (deviceData == null) return null;
            return deviceData.OnlineSession;
        }

        /// <summary>
        /// Clean all the device date, and all the related device ids assigned by the driver plug-in.
        /// </summary>
        public void Cleanup()
        {
            lock (internalLock_)
            {
                // The monitor is cleaned before the devices, whose sessions are disconnected and
                // closed during device cleanup.
                this.OnlineStatusMonitor.Cleanup();
                foreach (var device in deviceList_.Values)
                {
                    device.Cleanup();
                }
                deviceList_.Clear();
                //Only clean the selectednode id in IPO, it will be reset once a new selection of node in light curtain tool is done in IPO.
                SelectedNodeWindowId = null;
                if (devicePreferenceManagerInstance_ != null) devicePreferenceManagerInstance_.Cleanup();
            }
        }

        public IDeviceData GetDeviceDataById(Int32 windowId)
        {
            lock (internalLock_)
            {
                if (!deviceList_.ContainsKey(windowId)) return null;
                IDeviceData deviceData = deviceList_[windowId];
                return deviceData;
            }
        }

        /// <summary>
        /// Checks whether the current software version is not older than the device's software revision
        /// </summary>
        /// <param name="windowId"></param>
        /// <returns></returns>
        public bool CheckSWCompatibility(Int32 windowId)
        {
            // Throws KeyNotFoundException for an unknown id. The device is compatible when this
            // tool's version is not older than the revision stored for it.
            IDeviceData deviceData;
            lock (internalLock_)
            {
                deviceData = deviceList_[windowId];
            }
            MajorMinorRevision minVersion = new MajorMinorRevision(SoftwareConfig.LcSWVersion);

            return MajorMinorRevision.Compare(minVersion, deviceData.LcSwRevision) >= 0;
        }

        #endregion

        #region Private

        /// <summary>
        /// Create the device data.
        /// When ioping, maybe differ from CCW or TELVEVIO ioping, so open this API to let different project logix override
        /// the creation of device data.
        /// </summary>
        /// <param name="windowId"></param>
        /// <param name="catalogName"></param>
        /// <param name="productCode"></param>
        /// <param name="firmwareRevision"></param>
        /// <returns></returns>
        protected virtual IDeviceData CreateDeviceData(Int32 windowId, String catalogName, UInt16 productCode,
            MajorMinorRevision firmwareRevision)
        {
            DeviceData deviceData = new DeviceData(windowId, catalogName, productCode, firmwareRevision);
            // New devices build their objects from metadata, so false is passed here.
            deviceData.InitDataModel(false); // We don't have to reopen the persistence
            // A new device starts dirty so that it counts as unsaved work.
            deviceData.DeviceConfiguration.IsDirty = true;
            return deviceData;
        }

        /// <summary>
        /// Add the device data inside of data manager.
        /// </summary>
        /// <param name="deviceData"></param>
        private void AddDeviceData(IDeviceData deviceData)
        {
            lock (internalLock_)
            {
                if (deviceData == null) return;
                var windowId = deviceData.WindowId;
                if (deviceList_.ContainsKey(windowId))
                {
                    var msg = string.Format(CultureInfo.InvariantCulture, "Window Id {0} already exists", windowId);
                    throw new LcException(ToString(), msg);
                }
                // The device is added to the list before the session and view are created.
                // GetOnlineSession below can then find it, and re-entering the lock is allowed on
                // the same thread.
                deviceList_.Add(windowId, deviceData);
                deviceData.InitOnlineSession();
                deviceData.InitDeviceView();
                var onlineSession = GetOnlineSession(windowId);
                // Every registered device's session is tracked by the monitor until
                // OnDeviceRemoved or Cleanup.
                this.OnlineStatusMonitor.RegisterOnlineSession(onlineSession);
            }
        }

        #endregion //Methods

    }
}
