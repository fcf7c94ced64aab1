using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is extension of the interface IAcfNetwork that proposed in V4.1.
    /// Clients should now use this interface instead of the older one.
    /// </summary>
    public interface IAcfNetwork2 : IAcfNetwork
    {
        #region properties
        /// <summary>
        /// Gets or sets if this network is a real workbench network or a network that describes part of it.
        /// </summary>
        bool IsWorkbenchNetwork
        {
            // False means this network describes only part of a workbench network rather than a
            // whole one.
            get;
            set;
        }
        #endregion
    }
}
