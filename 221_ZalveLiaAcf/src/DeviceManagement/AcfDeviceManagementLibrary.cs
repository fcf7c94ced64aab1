using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents device management library.
    /// </summary>
    public partial class AcfDeviceManagementLibrary : AcfSymbolicElement, IAcfDeviceManagementLibrary
    {
        #region Fields

        string name;

        /// <summary>
        /// Each collection is created on first read of its property and then kept; a null from its
        /// factory is not cached.
        /// </summary>
        IAcfCollection<IAcfNetworkInfo> networkInfos;
        IAcfCollection<IAcfNetwork> networks;
        IAcfCollection<IAcfConnectionInfo> connectionInfos;
        IAcfCollection<IAcfConnection> _connections;
        IAcfCollection<IAcfDeviceInfo> deviceInfos;
        IAcfCollection<IAcfDeviceNode> deviceNodes;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Called from NetworksInfos without any lock.
        /// </summary>
        IAcfCollection<IAcfNetworkInfo> InitializeNetworkInfos ()
        {
            networkInfos = CreateNetworkInfosCore();
            return networkInfos;
        }

        /// <summary>
        /// Creates the network infos core.
        /// </summary>
        /// <returns>The network infos.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfNetworkInfo> CreateNetworkInfosCore()
        {
            return null;
        }

        /// <summary>
        /// Creates the networks core.
        /// </summary>
        /// <returns>The networks.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfNetwork> CreateNetworksCore()
        {
            return null;
        }

        IAcfCollection<IAcfNetwork> InitializeNetworks ()
        {
            networks = CreateNetworksCore();
            return networks;
        }

        /// <summary>
        /// Creates the connection information core.
        /// </summary>
        /// <returns>The connection information.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfConnectionInfo> CreateConnectionInfosCore()
        {
            return null;
        }

        IAcfCollection<IAcfConnectionInfo> InitializeConnectionInfos ()
        {
            connectionInfos = CreateConnectionInfosCore();
            return connectionInfos;
        }

        /// <summary>
        /// Called from Connections without any lock.
        /// </summary>
        IAcfCollection<IAcfConnection> InitializeConnections()
        {
            _connections = CreateConnectionsCore();
            return _connections;
        }

        /// <summary>
        /// Creates the connections core.
        /// </summary>
        /// <returns>The connections.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfConnection> CreateConnectionsCore()
        {
            return null;
        }

        /// <summary>
        /// Called from DeviceInfos without any lock.
        /// </summary>
        IAcfCollection<IAcfDeviceInfo> InitializeDeviceInfos ()
        {
            deviceInfos = CreateDeviceInfosCore();
            return deviceInfos;
        }

        /// <summary>
        /// Creates the devices information core.
        /// </summary>
        /// <returns>The devices information.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfDeviceInfo> CreateDeviceInfosCore()
        {
            return null;
        }

        /// <summary>
        /// Called from DevicesNodes without any lock.
        /// </summary>
        IAcfCollection<IAcfDeviceNode> InitializeDeviceNodes ()
        {
            deviceNodes = CreateDeviceNodesCore();
            return deviceNodes;
        }

        /// <summary>
        /// Creates the devices nodes core.
        /// </summary>
        /// <returns>The devices nodes.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfDeviceNode> CreateDeviceNodesCore()
        {
            return null;
        }
        #endregion Methods

        #region IAcfNetworkInfoCollectionProvider properties

        /// <summary>
        /// Gets the network infos.
        /// </summary>
        /// <value>The network infos.</value>
        public IAcfCollection<IAcfNetworkInfo> NetworksInfos
        {
            get 
            {
                // No lock is taken, so concurrent first reads may each run CreateNetworkInfosCore.
                return (networkInfos != null) ? networkInfos : InitializeNetworkInfos();
            }
        }

        #endregion IAcfNetworkInfoCollectionProvider properties

        #region IAcfNetworkCollectionProvider properties

        /// <summary>
        /// Gets the networks.
        /// </summary>
        /// <value>The networks.</value>
        public IAcfCollection<IAcfNetwork> Networks
        {
            get 
            {
                IAcfCollection<IAcfNetwork> result;
                lock ( SyncRoot ) {
                    // This property and ConnectionInfos create their collection under SyncRoot, so
                    // the factory runs at most once while it returns non-null.
                    result = (networks != null) ? networks : InitializeNetworks();
                }
                return result;
            }
        }

        #endregion IAcfNetworkCollectionProvider properties

        #region IAcfConnectionInfoCollectionProvider properties

        /// <summary>
        /// Gets the connection info.
        /// </summary>
        /// <value>The connection info.</value>
        public IAcfCollection<IAcfConnectionInfo> ConnectionInfos
        {
            get 
            {
                IAcfCollection<IAcfConnectionInfo> result;
                lock ( SyncRoot ) {
                    result = (connectionInfos != null) ? connectionInfos : InitializeConnectionInfos();
                }
                return result;
            }
        }

        #endregion IAcfConnectionInfoCollectionProvider properties

        #region IAcfConnectionCollectionProvider properties

        /// <summary>
        /// Gets the connections.
        /// </summary>
        /// <value>The connections.</value>
        public IAcfCollection<IAcfConnection> Connections
        {
            get 
            {
                // No lock is taken, so concurrent first reads may each run CreateConnectionsCore.
                return (_connections != null) ? _connections : InitializeConnections();
            }
        }
        #endregion IAcfConnectionCollectionProvider properties

        #region IAcfDeviceInfoCollectionProvider properties

        /// <summary>
        /// Gets the device info.
        /// </summary>
        /// <value>The device info.</value>
        public IAcfCollection<IAcfDeviceInfo> DeviceInfos
        {
            get 
            {
                // No lock is taken, so concurrent first reads may each run CreateDeviceInfosCore.
                return (deviceInfos != null) ? deviceInfos : InitializeDeviceInfos(); 
            }
        }

        #endregion IAcfDeviceInfoCollectionProvider properties

        #region IAcfDeviceNodeCollectionProvider properties

        /// <summary>
        /// Gets the devices nodes.
        /// </summary>
        /// <value>The devices nodes.</value>
        public IAcfCollection<IAcfDeviceNode> DevicesNodes
        {
            get 
            {
                // No lock is taken, so concurrent first reads may each run CreateDeviceNodesCore.
                return (deviceNodes != null) ? deviceNodes : InitializeDeviceNodes(); ; 
            }
        }

        #endregion IAcfDeviceNodeCollectionProvider properties

        #region Overrides for AcfSymbolicElement

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <returns>The name of the element.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected override String GetNameCore ()
        {
            return name;
        }

        /// <summary>
        /// Sets the name of the element.
        /// </summary>
        /// <param name="newName">The new name of the element.</param>
        protected override void SetNameCore ( String newName )
        {
            name = newName;
        }

        #endregion Overrides for AcfSymbolicElement
    }
}
