using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to represent a connection info.
    /// A AcfConnectionInfo is a connection type between a device node and a network.
    /// </summary>
    public interface IAcfConnectionInfo : IAcfSymbolicElement
    {
        #region properties

        /// <summary>
        /// Gets or sets the device info.
        /// </summary>
        IAcfDeviceInfo DeviceInfo
        {
            // Together with NetworkInfo this names one kind of device-to-network link that
            // connections are built from.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the network info.
        /// </summary>
        IAcfNetworkInfo NetworkInfo
        {
            get;
            set;
        }
        #endregion
    }
}
