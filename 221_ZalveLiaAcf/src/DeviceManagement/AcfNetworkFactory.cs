using ZalveLia.Acf.Control.Network;


namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A network factory.
    /// </summary>
    public partial class AcfNetworkFactory : AcfElement, IAcfNetworkFactory
    {
        /// <summary>
        /// Creates a network of the given kind.
        /// </summary>
        public IAcfNetwork Create(IAcfNetworkInfo networkInfo)
        {
            lock (SyncRoot)
            {
                return CreateCore(networkInfo);
            }
        }

        /// <summary>
        /// When overridden, creates the network of a product; the base network only keeps its kind.
        /// </summary>
        protected virtual IAcfNetwork CreateCore(IAcfNetworkInfo networkInfo)
        {
            AcfNetwork network = new AcfNetwork();
            network.Info = networkInfo;
            return network;
        }
    }
}
