using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface represents a connection.
    /// </summary>
    public interface IAcfConnection : IAcfSymbolicElement
    {
        #region properties

        /// <summary>
        /// Gets the connection info.
        /// </summary>
        IAcfConnectionInfo ConnectionInfo
        {
            // Read-only: the connection info is fixed for this connection and is not changed
            // afterwards.
            get;
        }

        /// <summary>
        /// Gets the device node.
        /// </summary>
        IAcfDeviceNode DeviceNode
        {
            // Read-only, so a connection stays attached to the same device node; only the network
            // can change.
            get;
        }

        /// <summary>
        /// Gets or sets the network.
        /// </summary>
        IAcfNetwork Network
        {
            get;
            // Writable, so an existing connection can be moved to another network.
            set;
        }
        #endregion
    }
}
