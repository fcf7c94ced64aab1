using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The AcfConnectionCollectionProvider class provides a connection collection to its subclasses
    /// </summary>
    public class AcfConnectionCollectionProvider : AcfCollectionProvider, IAcfConnectionCollectionProvider
    {
        /// <summary>
        /// Specifies the collection of connections in the former
        /// </summary>
        private IAcfCollection<IAcfConnection> _connections;

        /// <summary>
        /// Initializes the collection of connections with the following process
        /// 1.) The CreateConnectionsCore method is called to get a reference to a collection of connections
        /// </summary>
        /// <returns>A reference to the connections collection</returns>
        private IAcfCollection<IAcfConnection> InitializeConnections()
        {
            // A null result is not remembered, so every read of Connections calls
            // CreateConnectionsCore again until an override returns a collection.
            _connections = CreateConnectionsCore();

            return _connections;
        }

        /// <summary>
        /// When overridden, creates and initializes a new AcfConnectionCollection
        /// </summary>
        /// <returns>A reference to the AcfConnectionCollection for connections</returns>
        protected virtual IAcfCollection<IAcfConnection> CreateConnectionsCore()
        {
            // Subclasses must override this to provide storage; the base returns null.
            return null;
        }

        /// <summary>
        /// Creates an AcfConnection 
        /// </summary>
        /// <param name="deviceNode"> The presentation of the device as displayed in the Device Management Editor</param>
        /// <returns> An AcfConnection object</returns>
        protected virtual IAcfConnection CreateConnectionFactoryCore(IAcfDeviceNode deviceNode)
        {
            // The base never creates a connection, so CreateConnection returns null unless this is
            // overridden.
            return null;
        }

        #region IAcfConnectionCollectionProvider Members

        /// <summary>
        /// Gets the collection of connections
        /// </summary>
        public IAcfCollection<IAcfConnection> Connections
        {
            get
            {
                // No lock is taken, so concurrent first reads can create more than one collection;
                // only the last one stays in the field.
                return _connections ?? InitializeConnections();
            }
        }

        /// <summary>
        /// Creates an AcfConnection
        /// </summary>
        /// <param name="deviceNode"> The presentation of the device as displayed in the Device Management Editor</param>
        /// <returns> An AcfConnection object</returns>
        public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
        {
            // The device node is passed through unchecked.
            return CreateConnectionFactoryCore(deviceNode);
        }

        #endregion IAcfConnectionCollectionProvider Members
    }
}
