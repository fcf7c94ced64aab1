using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of network infos.
    /// </summary>
    public interface IAcfNetworkInfoCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of network infos.
        /// </summary>
        IAcfCollection<IAcfNetworkInfo> NetworksInfos
        {
            // These are network types, which IAcfNetworkFactory uses to build networks.
            get;
        }
        #endregion
    }
}
