namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    using System;

    /// <summary>
    /// Provides properties that contain information about a device.
    /// </summary>
    public interface IDeviceInfo : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the device.
        /// </summary>
        string Description { get; set; }
    }
}
