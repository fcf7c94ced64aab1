namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    using System;

    /// <summary>
    /// Encapsulates the required insformation required to define a device/module in a Logix control system.
    /// </summary>
    public interface IDeviceModuleInfo : ICloneable
    {
        #region INHERITED PROPERTIES

        /// <summary>
        /// Gets or sets a value identifying the port this device(or module) resides in. This is used when defining the device during test case execution.
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Gets or sets an object containing information used to uniquely identify a device.
        /// </summary>
        DeviceIdentityInfo DeviceIdentityInfo { get; set; }

        #endregion
    }
}
