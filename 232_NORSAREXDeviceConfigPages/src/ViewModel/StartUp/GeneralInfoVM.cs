/*
 * A view model for a device's general information page that shows the device name, vendor,
 * firmware revisions and description, read from objects in the working configuration. When an
 * online session is active, the firmware revision is read from an identity object uploaded from
 * the device. The cascading plug-in revision comes from the system info file. The constructors
 * subscribe to events on the working configuration, the online session and the hardware setup view
 * model, and Cleanup removes those handlers. The handlers only raise property-changed
 * notifications, so bindings read the getters again.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp {
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Device.Services;
    using NORSAREX.Device.Interfaces;
    using CIPValueConst = NORSAREX.Device.Interfaces.CIPValueConst;
    using NORSAREX.Enums;
    using NORSAREX.Base;
    using System;
    using System.Linq;
    using NORSAREX.Globalization;
    using NORSAREX.ViewModelCommon;

    public class GeneralInfoVM : ConfigViewModelBase {
        /// <summary>
        /// Cache for the identity object. IdentityObject fills it lazily, and FirmwareRev replaces
        /// it with the uploaded object while online.
        /// </summary>
        private ICIPObject identityObject_ = null;

        /// <summary>
        /// Each handler is removed before it is added, so a handler already attached is not
        /// registered twice. The online session is looked up by window id, so the subscription goes
        /// to whatever session exists for this window at construction time.
        /// </summary>
        public GeneralInfoVM(int windowId) : base(windowId) {
            if (this.WorkingConfig != null) {
                this.WorkingConfig.DeviceNameChanged -= this.OnDeviceNameChanged;
                this.WorkingConfig.DeviceNameChanged += this.OnDeviceNameChanged;

                // System Info File
                this.SystemInfo = this.WorkingConfig.GetConfigObject(ConfigObjectKeys.SystemInfoFile);
            }

            if (this.OnlineSession != null) {
                this.OnlineSession.IsOnlineChanged -= this.OnlineSession_IsOnlineChanged;
                this.OnlineSession.IsOnlineChanged += this.OnlineSession_IsOnlineChanged;

                this.OnlineSession.SystemInfoFileChanged -= this.OnlineSession_SystemInfoFileChanged;
                this.OnlineSession.SystemInfoFileChanged += this.OnlineSession_SystemInfoFileChanged;
            }

            // Enable Dirty trigger
            this.IsDirtyTriggerEnabled = true;
        }

        /// <summary>
        /// The chained constructor runs first. Both the receiver and the transmitter top plug-in
        /// events go to one handler, which re-raises CascadingPlugInFirmwareRev.
        /// </summary>
        public GeneralInfoVM(int windowId, IHwSetupVM hwSetupVm) : this(windowId) {
            this.HwSetupVm = hwSetupVm;
            if (this.HwSetupVm == null) {
                return;
            }
            this.HwSetupVm.TopPluginTypeChanged -= this.HwSetupVm_TopPluginTypeChanged;
            this.HwSetupVm.TopPluginTypeChanged += this.HwSetupVm_TopPluginTypeChanged;

            this.HwSetupVm.TxTopPluginTypeChanged -= this.HwSetupVm_TopPluginTypeChanged;
            this.HwSetupVm.TxTopPluginTypeChanged += this.HwSetupVm_TopPluginTypeChanged;
        }

        // ---- Property --------------------------------------------------
        // HW Setup VM
        private IHwSetupVM HwSetupVm { get; set; }

        // Identity Object
        private ICIPObject IdentityObject {
            get {
                // A null result, or an object that is not an ICIPObject, leaves the cache null, so
                // the lookup is retried on the next access.
                if (this.identityObject_ == null) {
                    this.identityObject_ = this.WorkingConfig.GetConfigObject(ConfigObjectKeys.IdentityObj) as ICIPObject;
                }
                return this.identityObject_;
            }
        }

        // LC Object
        private IConfigObject LcObject {
            get {
                // Looked up again on every access; nothing is cached.
                IConfigObject lcObject = this.WorkingConfig.GetConfigObject(ConfigObjectKeys.LightCurtainObj);
                return lcObject;
            }
        }

        // System Info File
        private IConfigObject SystemInfo { get; set; }

        public string DeviceName {
            get { return this.WorkingConfig.DeviceName; }
            set {
                // Assigning the current name returns without writing to the configuration or
                // raising a notification.
                if (DeviceName.EqualsOrdinal(value)) {
                    return;
                }

                this.WorkingConfig.DeviceName = value;
                this.OnPropertyChanged("DeviceName");
            }
        }

        public string VendorName {
            get {
                if (this.IdentityObject == null) {
                    return GeneralPageRes.UnknownCaption;
                }
                // Only the one vendor constant maps to the named caption; any other id gives the
                // unknown caption.
                ushort vendorId = (ushort)this.IdentityObject.GetCIPDataType(IdentityObjFullNames.VendorId).RealValue;
                if (vendorId != CIPValueConst.IdentityObjValueConst.MileDexVendor) {
                    return GeneralPageRes.UnknownCaption;
                }
                else {
                    return GeneralPageRes.MileDexCaption;
                }
            }
        }

        public string FirmwareRev {
            get {
                ICIPObject identityObject = this.IdentityObject;

                if (identityObject == null) {
                    return string.Empty;
                }

                // Online : Get new Identity Object from Device
                if (this.OnlineSession != null && this.OnlineSession.IsOnline) {
                    // While online, a fresh identity object is uploaded from the device. If the
                    // upload fails, an empty string is returned instead of falling back to the
                    // cached object.
                    identityObject = this.OnlineSession.UploadConfigObject(ConfigObjectKeys.IdentityObj) as ICIPObject;
                    if (identityObject == null) {
                        return string.Empty;
                    }

                    identityObject.SetValue(IdentityObjFullNames.MajorRevision, identityObject.GetCIPDataType(IdentityObjFullNames.MajorRevision).Value);
                    identityObject.SetValue(IdentityObjFullNames.MinorRevision, identityObject.GetCIPDataType(IdentityObjFullNames.MinorRevision).Value);
                    // The uploaded object replaces the cache, so later reads of IdentityObject and
                    // Description also use it.
                    this.identityObject_ = identityObject;
                }

                // Offline, the cache holds the same object that IdentityObject returned above.
                byte major = (byte)this.identityObject_.GetCIPDataType(IdentityObjFullNames.MajorRevision).RealValue;
                byte minor = (byte)this.identityObject_.GetCIPDataType(IdentityObjFullNames.MinorRevision).RealValue;
                // The minor number is padded to three digits. For example, major 2 and minor 5
                // give "2.005".
                return string.Format("{0}.{1:D3}", major, minor);
            }
        }

        public string OidFirmwareRev {
            get {
                IConfigObject lcObject = this.LcObject;
                if (lcObject == null) {
                    return string.Empty;
                }

                byte major = (byte)lcObject.GetCIPDataType(LcObjectFullNames.OIDFWMajorRevision).RealValue;
                byte minor = (byte)lcObject.GetCIPDataType(LcObjectFullNames.OIDFWMinorRevision).RealValue;
                return string.Format("{0}.{1:D3}", major, minor);
            }
        }

        public bool ShowOidFirmwareRev {
            get {
                IConfigObject lcObject = this.LcObject;
                // Shown only when the light curtain object exists and its feature codes include
                // OnBoardIO.
                return lcObject != null && lcObject.FeatureCodes.Contains(CIPFeatureEnum.OnBoardIO);
            }
        }

        public string CascadingPlugInFirmwareRev {
            get {
                IConfigObject systemInfo = this.SystemInfo;
                if (systemInfo == null) {
                    return string.Empty;
                }

                // Online : Take from top plug-in.
                if (this.OnlineSession != null && this.OnlineSession.IsOnline) {
                    // A missing value or None gives the none caption instead of a version.
                    CascadingPluginType? topPluginType = systemInfo.ConvertValueToEnum<CascadingPluginType>(SystemInfoFullNames.TopPluginType);

                    if (!topPluginType.HasValue || topPluginType.Value.Equals(CascadingPluginType.None)) {
                        return GeneralPageRes.NoneCascadingPlugInFirmwareRevCaption;
                    }

                    object major = systemInfo.GetCIPDataType(SystemInfoFullNames.TopPluginVersionMajor).RealValue;
                    object minor = systemInfo.GetCIPDataType(SystemInfoFullNames.TopPluginVersionMinor).RealValue;
                    return string.Format("{0}.{1:D3}", major, minor);
                }

                // Offline : Take from aggregation.
                string topPluginTypeStr = systemInfo.GetValue(SystemInfoFullNames.TopPluginType);
                // If the stored type does not parse as an integer, TryParse leaves 0. Both sides
                // then count as None, and the none caption is returned.
                int aggregatedInfo = 0;
                int.TryParse(topPluginTypeStr, out aggregatedInfo);

                // The value packs two flags: the quotient by 128 marks the receiver side and the
                // remainder marks the transmitter side. For example, 130 gives 1 and 2, so both
                // sides count as SafetyPlugin; 5 gives 0 and 5, so only the transmitter side
                // counts.
                CascadingPluginType rxTopPluginType = Convert.ToBoolean(aggregatedInfo / 128) ? CascadingPluginType.SafetyPlugin : CascadingPluginType.None;
                CascadingPluginType txTopPluginType = Convert.ToBoolean(aggregatedInfo % 128) ? CascadingPluginType.SafetyPlugin : CascadingPluginType.None;

                if (rxTopPluginType == CascadingPluginType.None && txTopPluginType == CascadingPluginType.None) {
                    return GeneralPageRes.NoneCascadingPlugInFirmwareRevCaption;
                }

                // Whichever side is flagged, the version shown comes from the same top plug-in
                // major and minor fields.
                object rxMajor = systemInfo.GetCIPDataType(SystemInfoFullNames.TopPluginVersionMajor).RealValue;
                object rxMinor = systemInfo.GetCIPDataType(SystemInfoFullNames.TopPluginVersionMinor).RealValue;
                return string.Format("{0}.{1:D3}", rxMajor, rxMinor);
            }
        }

        /// <summary>
        /// Shown only when the light curtain object lists the CascadingPlugIn feature.
        /// </summary>
        public bool ShowCascadingPlugInFirmwareRev {
            get {
                IConfigObject lcObject = this.LcObject;
                return lcObject != null && lcObject.FeatureCodes.Contains(CIPFeatureEnum.CascadingPlugIn);
            }
        }

        public string Description {
            get {
                ICIPObject identityObject = this.IdentityObject;
                if (identityObject == null) {
                    return string.Empty;
                }
                return identityObject.GetValue(IdentityObjFullNames.AssignedDescription);
            }
            set {
                // An unchanged value returns early. When there is no identity object, the new
                // value is dropped and no notification is raised.
                if (Description.EqualsOrdinal(value)) {
                    return;
                }
                ICIPObject identityObject = this.IdentityObject;
                if (identityObject == null) {
                    return;
                }

                identityObject.SetValue(IdentityObjFullNames.AssignedDescription, value);
                this.OnPropertyChanged("Description");
            }
        }

        private IOnlineSession OnlineSession {
            get {
                // Resolved on every access from the devices data manager using this window's id.
                // If there is no manager, the result is null and online-only branches are skipped.
                if (DeviceServices.DevicesDataMgr == null) {
                    return null;
                }
                return DeviceServices.DevicesDataMgr.GetOnlineSession(this.WindowId);
            }
        }


        // ---- Methods ---------------------------------------------------
        public override void Cleanup() {
            // Removes the same handlers the constructors added. The online session is fetched
            // again here, so the handlers are removed from the session currently registered for
            // this window.
            if (this.WorkingConfig != null) {
                this.WorkingConfig.DeviceNameChanged -= this.OnDeviceNameChanged;
            }

            if (this.HwSetupVm != null) {
                this.HwSetupVm.TopPluginTypeChanged -= this.HwSetupVm_TopPluginTypeChanged;
                this.HwSetupVm.TxTopPluginTypeChanged -= this.HwSetupVm_TopPluginTypeChanged;
            }

            if (this.OnlineSession == null) {
                return;
            }

            this.OnlineSession.IsOnlineChanged -= this.OnlineSession_IsOnlineChanged;
            this.OnlineSession.SystemInfoFileChanged -= this.OnlineSession_SystemInfoFileChanged;
        }

        #region Event Handler
        private void OnDeviceNameChanged(object sender, EventArgs args) {
            this.OnPropertyChanged("DeviceName");
        }

        /// <summary>
        /// Re-raises the three revision properties so their getters run again; while online,
        /// FirmwareRev uploads the identity object. The notifications are raised between setting
        /// IsDirtyTriggerEnabled to false and back to true.
        /// </summary>
        private void OnlineSession_IsOnlineChanged(object sender, IBoolEventArgs e) {
            // Disable Dirty trigger
            this.IsDirtyTriggerEnabled = false;

            // Update FW Rev
            this.OnPropertyChanged("FirmwareRev");

            // Update OID FW Rev
            this.OnPropertyChanged("OidFirmwareRev");

            // Update Cascading Plug-in
            this.OnPropertyChanged("CascadingPlugInFirmwareRev");

            // Enable Dirty trigger
            this.IsDirtyTriggerEnabled = true;
        }

        private void OnlineSession_SystemInfoFileChanged(object sender, ConfigObjectChangedEventArgs e) {
            // When online session revert / download configuration file -> Update UI
            IConfigObject configObject = e.ConfigObject;
            // Ignores events with no object or with a key other than the system info file.
            if (configObject == null) {
                return;
            }
            if (!configObject.Key.Equals(ConfigObjectKeys.SystemInfoFile)) {
                return;
            }

            // Stores the new file so that CascadingPlugInFirmwareRev reads from it. The
            // notification below is raised with IsDirtyTriggerEnabled turned off.
            this.SystemInfo = configObject;

            // Disable Dirty trigger
            this.IsDirtyTriggerEnabled = false;

            // Update Cascading Plug-in
            this.OnPropertyChanged("CascadingPlugInFirmwareRev");

            // Enable Dirty trigger
            this.IsDirtyTriggerEnabled = true;
        }

        #region HwSetupVM
        private void HwSetupVm_TopPluginTypeChanged(object sender, EventArgs e) {
            // Reacts only when the sender implements IHwSetupVM; events from any other sender are
            // ignored.
            if (!(sender is IHwSetupVM)) {
                return;
            }

            this.OnPropertyChanged("CascadingPlugInFirmwareRev");
        }
        #endregion // HwSetupVM
        #endregion // Handler
    }
}
