namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Context that the device configurator is being utilized by
    /// Controllers will have full context available from TypeCode. Devices who are not hosted on a controller,
    /// such as GSR devices, need context information passed in addition to the device's TypeCode.
    /// </summary>
    public enum DeviceContext
    {
        /// <summary>
        /// The device should be unable to be scheduled or marked "dirty", and other items are not provided for the device
        /// </summary>
        Unknown,

        /// <summary>
        /// The device is part of a Micro8x device context
        /// </summary>
        Micro800,

        /// <summary>
        /// The device is part of a PVc device context
        /// </summary>
        PVc,

        /// <summary>
        /// The device is part of a UDC device context
        /// </summary>
        UDC,

        /// <summary>
        /// The device will have an unknown controller, but may be configured and marked dirty
        /// </summary>
        GSR
    }
}
