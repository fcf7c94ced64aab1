using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface represents an I/O device node.
    /// </summary>
    public interface IAcfIoDeviceNode : IAcfDeviceNode
    {
        #region properties

        /// <summary>
        /// Gets or sets the order within a device node chain network.
        /// Zero have no importance and should not be taken into account when genrated code is concerned.
        /// </summary>
        int Order
        {
            // Position in a chain of devices; zero means no position and is left out of generated
            // code.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is a virtual I/O device.
        /// </summary>
        bool IsVirtual
        {
            // Marks whether this I/O device is virtual.
            get;
            set;
        }
        #endregion
    }
}
