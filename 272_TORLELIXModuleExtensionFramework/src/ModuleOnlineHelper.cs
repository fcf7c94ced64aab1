/*
 * Decides whether the read-only Ethernet module page should be shown for the active device. The
 * answer is false when there is no active plugin configuration, or when the module in position 0
 * of that configuration is itself an Ethernet module. Otherwise the answer comes from
 * CheckEthernetModulePresent. That method requires the device to support the Ethernet feature and
 * to be online, then uploads the Ethernet link object and tests whether its interface type equals
 * 2. All services are looked up from the service provider on each call.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleOnlineHelper.
    /// </summary>
    public static class ModuleOnlineHelper
    {
        private static IDeviceDataManager DataMgr
        {
            get
            {
                // Returns null if no device data manager is registered.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        private static IOnlineSession OnlineSession
        {
            get
            {
                // Null when there is no manager or no active device configuration, so callers test
                // it before use.
                return DataMgr != null && DataMgr.ActiveDeviceConfiguration != null ? DataMgr.ActiveDeviceConfiguration.OnlineSession : null;
            }
        }

        private static IModuleExtensionManager ModuleMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        /// <summary>
        /// Determines whether [is ethernet module readonly page shown].
        /// </summary>
        /// <returns><c>true</c> if [is ethernet module readonly page shown]; otherwise, <c>false</c>.</returns>
        public static bool IsEthernetModuleReadonlyPageShown()
        {
            // Null when no device is active or no configuration was created for the active device.
            var activeConfig = ModuleMgr.ActiveConfig;
            if (activeConfig == null)
            {
                return false;
            }

            // Only the module at position 0 is checked. If it is an Ethernet module, the page is
            // not shown, whatever the device reports.
            var module = activeConfig.GetModule(0);

            if (module != null && ModuleUtil.IsEthernetModule(module))
            {
                return false;
            }

            return CheckEthernetModulePresent();
        }

        /// <summary>
        /// Checks the ethernet module present.
        /// </summary>
        /// <returns><c>true</c> if present , <c>false</c> otherwise.</returns>
        public static bool CheckEthernetModulePresent()
        {
            // The feature check comes first, so unsupported devices are never queried online.
            if (!DataMgr.ActiveDeviceMetaData.IsFeatureSupported(FeatureMatrix.EthernetFeature))
            {
                return false;
            }

            // Offline sessions always give false, because the value can only be read from the live
            // device.
            if (OnlineSession != null && OnlineSession.IsOnline)
            {
                IConfigObject configObj = null;
                // On success, the upload fills configObj through the ref parameter. A failed
                // upload falls through to false.
                if (OnlineSession.UploadCIPObject(ref configObj, CIPDefConsts.CIP_EthernetLinkObj))
                {
                    var interfacType = CIPUtil.GetCIPObjectValue<byte>(configObj, EthernetLinkObjectFullNames.InterfaceType);
                    // Only an interface type of exactly 2 counts as present.
                    if (interfacType == 2)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
