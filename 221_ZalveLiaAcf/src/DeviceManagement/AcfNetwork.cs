using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represents a network of device connections
    /// </summary>
    public class AcfNetwork : AcfSymbolicElement, IAcfNetwork2
    {
        private string name;

        /// <summary>
        /// Specifies the AcfConnectionCollection used to store connections
        /// </summary>
        private IAcfCollection<IAcfConnection> _connections;
        #region IAcfConnectionCollectionProvider Members

        /// <summary>
        /// Initializes the collection of connections
        /// </summary>
        /// <returns>A reference to the AcfConnectionCollection that was initialized</returns>
        private IAcfCollection<IAcfConnection> InitializeConnections()
        {
            // The result of CreateConnectionsCore is cached even when it is null, so a null result
            // makes Connections call the factory again on the next read.
            _connections = CreateConnectionsCore();

            return _connections;
        }

        /// <summary>
        /// When overridden, creates and initializes a new AcfConnectionCollection
        /// </summary>
        /// <returns>A reference to the AcfConnectionCollection for connections</returns>
        protected virtual IAcfCollection<IAcfConnection> CreateConnectionsCore()
        {
            // The base class supplies no collection; a subclass must override this or Connections
            // stays null.
            return null;
        }

        /// <summary>
        /// Creates an AcfConnection
        /// </summary>
        /// <param name="deviceNode">The presentation of the device as displayed in the Device Management Editor</param>
        /// <returns>An AcfConnection object</returns>
        public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
        {
            // No argument check is made here; a null device node is passed straight on to the
            // override.
            return CreateConnectionFactoryCore(deviceNode);
        }

        /// <summary>
        /// When overridden, creates an AcfConnection
        /// </summary>
        /// <param name="deviceNode">The presentation of the device as displayed in the Device Management Editor</param>
        /// <returns>An AcfConnection object</returns>
        protected virtual IAcfConnection CreateConnectionFactoryCore(IAcfDeviceNode deviceNode)
        {
            // Without an override this always returns null.
            return null;
        }

        /// <summary>
        /// Gets or Sets the Network Informations
        /// </summary>
        public IAcfNetworkInfo Info
        {
            get
            {
                // The lock is held while the virtual getter runs, so an override must not wait on
                // another thread that needs SyncRoot.
                lock (SyncRoot)
                {
                    return GetNetworkInfo();
                }
            }
            set
            {
                // The setter is serialized on SyncRoot, but the base SetInfoCore discards the
                // value, so Info reads back null unless both cores are overridden.
                lock (SyncRoot)
                {
                    SetNetworkInfo(value);
                }
            }
        }

        /// <summary>
        /// Sets the Network Inforamtions
        /// </summary>
        /// <param name="value">The Network Informations to set</param>
        private void SetNetworkInfo(IAcfNetworkInfo value)
        {
            SetInfoCore(value);
        }

        /// <summary>
        /// Gets the Network Informations
        /// </summary>
        /// <returns>The Network Informations</returns>
        private IAcfNetworkInfo GetNetworkInfo()
        {
            return GetInfoCore();
        }

        protected virtual IAcfNetworkInfo GetInfoCore()
        {
            // The base class keeps no network info; a subclass holds the state.
            return null;
        }

        protected virtual void SetInfoCore(IAcfNetworkInfo value)
        {

        }


        /// <summary>
        /// Gets the collection of connections in the network
        /// </summary>
        public IAcfCollection<IAcfConnection> Connections
        {
            get
            {
                // Lazy creation happens without taking SyncRoot, so two threads reading at once
                // can each call CreateConnectionsCore and the last write wins.
                return _connections ?? InitializeConnections();
            }
        }

        #endregion IAcfConnectionCollectionProvider Members

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <returns>A string that represents the name of the element.</returns>
        protected override string GetNameCore()
        {
            return name;
        }

        /// <summary>
        /// Sets the name of the element.
        /// </summary>
        /// <param name="newName">A string that represents the name of the element.</param>
        protected override void SetNameCore(string newName)
        {
            // The name is stored without any lock or change notification; the base class decides
            // when this is called.
            name = newName;
        }

        /// <summary>
        /// Specifies the IsWorkbenchNetwork flag
        /// </summary>
        private bool _isWorkbenchNetwork;

        /// <summary>
        /// Gets or Sets the IsWorkbenchNetwork
        /// The IsWorkbenchNetwork flag indicates if the network is a Network versus Logical Workbench
        /// </summary>
        public bool IsWorkbenchNetwork
        {
            get
            {
                return GetIsWorkbenchNetworkCore();
            }
            set
            {
                SetIsWorkbenchNetworkCore(value);
            }
        }

        /// <summary>
        /// Set the IsWorkbenchNetwork
        /// </summary>
        /// <param name="isWorkbenchNetwork"> flag indicates if the network is a Network versus Logical Workbench</param>
        protected virtual void SetIsWorkbenchNetworkCore(bool isWorkbenchNetwork)
        {
            // Only the field write is locked; the notification is raised after the lock is
            // released so that handlers never run while SyncRoot is held.
            lock (SyncRoot)
            {
                _isWorkbenchNetwork = isWorkbenchNetwork;
            }
            // This notification is raised on every set, even when the value has not changed.
            NotifyPropertyChanged("IsWorkbenchNetwork");
        }

        /// <summary>
        /// Gets the IsWorkbenchNetwork
        /// </summary>
        /// <returns> if the network is a Network versus Logical Workbench</returns>
        protected virtual bool GetIsWorkbenchNetworkCore()
        {
            lock (SyncRoot)
            {
                return _isWorkbenchNetwork;
            }
        }
  }
}
