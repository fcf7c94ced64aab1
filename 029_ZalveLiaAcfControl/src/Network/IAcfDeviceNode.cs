using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to represent a device node.
    /// </summary>
    public interface IAcfDeviceNode : IAcfSymbolicElement
    {
        #region properties

        /// <summary>
        /// Gets or sets the device info.
        /// </summary>
        IAcfDeviceInfo Info
        {
            get;
            // Shows which kind of device this node is; IAcfConnectionCollectionProvider picks its
            // default connection from the node.
            set;
        }
        #endregion
    }
}
