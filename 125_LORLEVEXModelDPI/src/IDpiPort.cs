using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This class represents one physical port. The port may have more than one Device associated with it. This allows the complete digital device, that DPI specifies, is represented here to keep track of all of the drives on a USB connection for example.
    /// </summary>
    public interface IDpiPort
    {
        /// <summary>
        /// The node this DpiDevice is connected to
        /// </summary>
        IDpiNode Node { get; }
        /// <summary>
        /// The visible number on the device
        /// </summary>
        /// <remarks>
        /// e.g. the 0 in Port 0
        /// </remarks>
        byte Number { get; }
        /// <summary>
        /// Real Device
        /// </summary>
        /// <value>The real.</value>
        IDpiModule Real { get; }
        /// <summary>
        /// Virtual Device
        /// </summary>
        /// <value>The virtual.</value>
        IDpiModule Virtual { get; }
        /// <summary>
        /// Any of the modules that is assigned to this port
        /// </summary>
        /// <value>The default module.</value>
        IDpiModule DefaultModule { get; }
        /// <summary>
        /// If this port has both a Real and Virtual module assigned to it.
        /// </summary>
        /// <value><c>true</c> if this instance is dual; otherwise, <c>false</c>.</value>
        bool IsDual { get; }
        /// <summary>
        /// Contains only Virtual Modules
        /// </summary>
        bool IsPureVirtual { get; }
        /// <summary>
        /// Contains only Real Modules
        /// </summary>
        bool IsPureReal { get; }

        /// <summary>
        /// The basic id for this port on the Node.
        /// </summary>
        StdDrive.DpiId BasicId { get; }
        /// <summary>
        /// If this port has a real module here, the full ID for it.  If no real port, then this equals the BasicId.
        /// </summary>
        StdDrive.DpiId RealId { get; }
        /// <summary>
        /// The ID(portAddress, SiAddress) for this virtual port, or if none found, null.
        /// </summary>
        StdDrive.DpiSiId VirtualId { get; }
        /// <summary>
        /// Device ID of the Virtual host, or if none found, null.
        /// </summary>
        StdDrive.DpiId HostId { get;  }
    }
}
