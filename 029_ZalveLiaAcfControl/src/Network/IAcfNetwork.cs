using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to represent a network.
    /// </summary>
    public interface IAcfNetwork : IAcfSymbolicElement, IAcfConnectionCollectionProvider
    {
        #region properties
        /// <summary>
        /// Gets or sets the network info.
        /// </summary>
        IAcfNetworkInfo Info
        {
            // The network info gives the network's type, as a device info does for a device node.
            get;
            set;
        }
        #endregion
    }
}
