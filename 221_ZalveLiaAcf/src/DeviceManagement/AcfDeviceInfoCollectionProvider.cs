using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents devices information collection provider.
    /// </summary>
    public class AcfDeviceInfoCollectionProvider : AcfServiceProviderElement, IAcfDeviceInfoCollectionProvider
    {
        #region Fields

        IAcfCollection<IAcfDeviceInfo> deviceInfos;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Called from DeviceInfos without any lock.
        /// </summary>
        IAcfCollection<IAcfDeviceInfo> InitializeDeviceInfos ()
        {
            deviceInfos = CreateDeviceInfosCore();
            return deviceInfos;
        }

        /// <summary>
        /// Creates the devices information collection core.
        /// </summary>
        /// <returns></returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfDeviceInfo> CreateDeviceInfosCore()
        {
            // The base class supplies no collection, so the factory runs again on every read.
            return null;
        }


        #endregion Methods

        #region IAcfDeviceInfoCollectionProvider properties

        /// <summary>
        /// Gets the device info.
        /// </summary>
        /// <value>The device info.</value>
        public IAcfCollection<IAcfDeviceInfo> DeviceInfos
        {
            get 
            {
                // No lock here, unlike the connection info provider, so two threads can both run
                // CreateDeviceInfosCore and the last result stays cached.
                return (deviceInfos != null) ? deviceInfos : InitializeDeviceInfos(); 
            }
        }

        #endregion IAcfDeviceInfoCollectionProvider properties
    }
}
