/*
 * Lazily builds and caches network information objects: the first read of NetworksInfos calls the
 * overridable CreateNetworkInfosCore and stores its result in the field, and later reads return
 * that stored collection.
 */
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A collection provider of network information objects.
    /// </summary>
    public class AcfNetworkInfoCollectionProvider : AcfServiceProviderElement, IAcfNetworkInfoCollectionProvider
    {
        private IAcfCollection<IAcfNetworkInfo> networkInfos;

        private IAcfCollection<IAcfNetworkInfo> InitializeNetworkInfos()
        {
            this.networkInfos = this.CreateNetworkInfosCore();
            return this.networkInfos;
        }

        protected virtual IAcfCollection<IAcfNetworkInfo> CreateNetworkInfosCore()
        {
            return null;
        }
         
            /// <summary>
        /// Gets a collection of network information objects.
        /// </summary>
        public IAcfCollection<IAcfNetworkInfo> NetworksInfos
        {
            get
            {
                // The base CreateNetworkInfosCore returns null, and a null result is not kept, so
                // each read calls the factory again until it returns a collection.
                return this.networkInfos ?? this.InitializeNetworkInfos();
            }
        }
    }
}
