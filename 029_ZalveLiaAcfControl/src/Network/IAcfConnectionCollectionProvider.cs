using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of connections.
    /// </summary>
    public interface IAcfConnectionCollectionProvider : IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of connections.
        /// </summary>
        IAcfCollection<IAcfConnection> Connections
        {
            // Connections made by CreateConnection stay unattached until they are added to this
            // collection.
            get;
        }
        #endregion

        #region methods

        /// <summary>
        /// Creates a new unattached connection out of the specified device.
        /// The connection created correspond to the default connection of this device.
        /// Once it has been correctly initialized, you should attach it to the
        /// collection of connections by using the Add method on the Connections collection.
        /// </summary>
        /// <param name="deviceNode">The device node used to determine the connection to create.</param>
        /// <returns>The connection</returns>
        IAcfConnection CreateConnection(IAcfDeviceNode deviceNode);
        #endregion
    }
}
