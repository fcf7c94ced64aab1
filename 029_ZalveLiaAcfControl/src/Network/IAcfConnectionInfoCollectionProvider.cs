using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of connections.
    /// </summary>
    public interface IAcfConnectionInfoCollectionProvider : IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of connection infos.
        /// </summary>
        IAcfCollection<IAcfConnectionInfo> ConnectionInfos
        {
            // This collection holds connection infos, which are link types, not live connections.
            get;
        }
        #endregion
    }
}
