using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of networks.
    /// </summary>
    public interface IAcfNetworkCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of networks.
        /// </summary>
        IAcfCollection<IAcfNetwork> Networks
        {
            // Networks made by CreateNetwork stay unattached until they are added to this
            // collection.
            get;
        }
        #endregion

        #region methods
        /// <summary>
        /// Creates a new unattached network.
        /// Once it has been correctly initialized, you should attach it to the
        /// collection of networks by using the Add method on the Networks collection.
        /// </summary>
        /// <returns>The network</returns>
        IAcfNetwork CreateNetwork();
        #endregion
    }
}
