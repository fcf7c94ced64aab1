using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDeviceManagementLibrary
    {
        /// <summary>
        /// Creates a network and adds it to Networks.
        /// </summary>
        public IAcfNetwork CreateNetwork()
        {
            IAcfNetwork network = CreateNetworkCore();
            if (network != null && Networks != null)
            {
                Networks.Add(network);
            }
            return network;
        }

        /// <summary>
        /// Creates a connection of the device node and adds it to Connections.
        /// </summary>
        public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
        {
            IAcfConnection connection = CreateConnectionCore(deviceNode);
            if (connection != null && Connections != null)
            {
                Connections.Add(connection);
            }
            return connection;
        }

        /// <summary>
        /// When overridden, creates the network of a product.
        /// </summary>
        protected virtual IAcfNetwork CreateNetworkCore()
        {
            return new AcfNetwork();
        }

        /// <summary>
        /// When overridden, creates the connection of a product. Without an override there is none.
        /// </summary>
        protected virtual IAcfConnection CreateConnectionCore(IAcfDeviceNode deviceNode)
        {
            return null;
        }
    }
}
