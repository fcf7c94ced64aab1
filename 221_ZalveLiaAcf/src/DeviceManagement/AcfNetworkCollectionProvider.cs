using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A collection of networks.
    /// </summary>
    public partial class AcfNetworkCollectionProvider : AcfServiceProviderElement, IAcfNetworkCollectionProvider
    {
        private IAcfCollection<IAcfNetwork> networks;

        /// <summary>
        /// A null result makes Networks return null. Because the field then stays null, every later
        /// access calls CreateNetworksCore again.
        /// </summary>
        protected virtual IAcfCollection<IAcfNetwork> CreateNetworksCore()
        {
            return null;
        }

        private IAcfCollection<IAcfNetwork> InitializeNetworks()
        {
            this.networks = this.CreateNetworksCore();
            return this.networks;
        }

        /// <summary>
        /// Gets a collection of networks.
        /// </summary>
        public IAcfCollection<IAcfNetwork> Networks
        {
            get
            {
                // The lock makes the lazy creation happen once per provider. Without it, two
                // threads could each call CreateNetworksCore, and one of the resulting collections
                // would be lost.
                lock (this.SyncRoot)
                    return this.networks ?? this.InitializeNetworks();
            }
        }
        /// <summary>
        /// Gets a new instance of network.
        /// </summary>
        /// <returns>Returns a new instance of network if success; or throws an exception.</returns>
        public IAcfNetwork CreateNetwork()
        {
            // Creation runs under the same lock as the lazy initialization of Networks.
            lock (this.SyncRoot)
                return this.CreateNetworkCore();
        }
    }
}
