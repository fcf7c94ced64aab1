/*
 * Tracks a device's online state and system status for the view, using the WindowId from the base
 * class as the key. The constructor subscribes to the device's online session and, if the device
 * is already online, uploads the light curtain configuration once to set the starting status.
 * After that, session events keep IsOnline and SystemStatus current. Cleanup detaches those
 * handlers, and each SystemStatus change is passed on both as a property change and as its own
 * SystemStatusChanged event.
 */
using System;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using System.Linq;

namespace NORSAREX.DeviceGraphicViewCtrl.ViewModel
{
    public class ModeStatusVM:ViewModelBase
    {
        #region Input upload

        /// <summary>
        /// Raised only when SystemStatus actually changes, after the property change notification,
        /// and carries the new value.
        /// </summary>
        public event EventHandler<SystemStatusChangedEventArgs> SystemStatusChanged;
        private void OnSystemStatusChanged(SystemStatus status)
        {
            if (SystemStatusChanged == null) return;
            SystemStatusChanged(this, new SystemStatusChangedEventArgs(status));
        }

        private SystemStatus systemStatus_;

        public SystemStatus SystemStatus
        {
            get { return systemStatus_; }
            set
            {
                // Setting the same value again raises nothing, so repeated session events with an
                // unchanged status cause no notifications.
                if (systemStatus_ != value)
                {
                    systemStatus_ = value;
                    OnPropertyChanged("SystemStatus");
                    OnSystemStatusChanged(systemStatus_);
                }
            }
        }

        private bool isOnline_;

        public bool IsOnline
        {
            get { return isOnline_; }
            set
            {
                if (isOnline_ != value)
                {
                    isOnline_ = value;
                    OnPropertyChanged("IsOnline");
                }
            }
        }

        #endregion

        #region Constructor

        public ModeStatusVM(int deviceId):base(deviceId)
        {
            var onlineSession = OnlineSession;
            if (onlineSession != null)
            {
                // Removing each handler before adding it keeps at most one subscription of this
                // instance's handler on the session.
                onlineSession.IsOnlineChanged -= OnlineSeesion_IsOnlineChanged;
                onlineSession.IsOnlineChanged += OnlineSeesion_IsOnlineChanged;
                onlineSession.SystemStatusChanged -= OnlineSeesion_SystemStatusChanged;
                onlineSession.SystemStatusChanged += OnlineSeesion_SystemStatusChanged;
                if (onlineSession.IsOnline)
                {
                    //Read system status from device
                    var devConfLc = onlineSession.UploadConfigObject(ConfigObjectKeys.LightCurtainObj);
                    // IsOnline becomes true only when the upload returns a configuration;
                    // otherwise both properties keep their default values until the session raises
                    // an event.
                    if (devConfLc != null)
                    {
                        IsOnline = true;
                        // The status is derived from the uploaded configuration, which is cleaned
                        // up immediately afterwards.
                        SystemStatus = Device.Configurations.Helper.GenerateSystemStatus(devConfLc);
                        ((ICleanable)devConfLc).Cleanup();
                    }
                }
            }
        }

        private IOnlineSession OnlineSession
        {
            get
            {
                var devicesDataMgr = DeviceServices.DevicesDataMgr;
                // Returns null when no device data manager is available; callers then skip all
                // session work.
                return devicesDataMgr == null ? null : devicesDataMgr.GetOnlineSession(WindowId);
            }
        }

        #endregion

        #region private properties

        internal HwType? LightCurtainHwType
        {
            get
            {
                var devicesDataMgr = DeviceServices.DevicesDataMgr;
                if (devicesDataMgr == null)
                    return null;

                var deviceData = devicesDataMgr.GetDeviceDataById(WindowId);
                if (deviceData == null)
                    return null;

                var strHwType = deviceData.DeviceType;
                if (string.IsNullOrWhiteSpace(strHwType))
                    return null;

                // Each missing piece above yields null; otherwise the device type text is parsed
                // into HwType, with null passed as the fallback argument.
                var hwType = EnumUtil<HwType>.GetEnumFromString(strHwType, null);
                return hwType;
            }
        }

        #endregion

        #region Event handler

        private void OnlineSeesion_SystemStatusChanged(object sender, SystemStatusChangedEventArgs e)
        {
            if (e == null)
                return;

            SystemStatus = e.CurrentSystemStatus;
        }

        private void OnlineSeesion_IsOnlineChanged(object sender, IBoolEventArgs e)
        {
            if (e == null)
                return;

            IsOnline = e.Data;
            // Any online change resets the status to None, so a status from before the connect or
            // disconnect is not kept.
            SystemStatus = SystemStatus.None;
        }
        #endregion

        public override void Cleanup()
        {
            // The session is looked up again here rather than kept from the constructor.
            var onlineSession = OnlineSession;
            if (onlineSession != null)
            {
                onlineSession.IsOnlineChanged -= OnlineSeesion_IsOnlineChanged;
                onlineSession.SystemStatusChanged -= OnlineSeesion_SystemStatusChanged;
            }
            base.Cleanup();
        }
    }
}
