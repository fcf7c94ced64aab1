using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface represents an I/O device info.
    /// </summary>
    public interface IAcfIoDeviceInfo : IAcfDeviceInfo, IAcfTypedElement
    {
        #region properties

        /// <summary>
        /// Gets the I/O channel type supported by this device.
        /// </summary>
        AcfVariableKind ChannelKind
        {
            // Only channels of this variable kind can be attached to this device.
            get;
        }

        /// <summary>
        /// Gets the allowed minimum number of I/O channels
        /// </summary>
        int NbMinChannel
        {
            // Together with NbMaxChannel this gives the allowed range for the number of channels
            // on the device.
            get;
        }

        /// <summary>
        /// Gets the allowed maximum number of I/O channels.
        /// </summary>
        int NbMaxChannel
        {
            get;
        }
        #endregion
    }
}
