namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Defines properties and methods specific to the
    /// <see cref="IDsiDeviceOtherInfoClass"/>.
    /// </summary>
    [Guid("AC28195F-5D37-47F9-AD73-1AE48ECBF382")]
    public interface IDsiDeviceOtherInfoClass : IDsiModuleData
    {
        /// <summary>
        /// Which parameters are to be controlled by which comm ports.
        /// </summary>
        IReadOnlyList<PortControlParameters> CommDriveControlParameters { get; }

        /// <summary>
        /// Whether the reference data is configured against one port
        /// or configured against each individual comm port.
        /// </summary>
        IDsiPortSelect DriveSpeedReference { get; }

        /// <summary>
        /// Whether the start data is configured against one port
        /// or configured against each individual comm port.
        /// </summary>
        IDsiPortSelect DriveStartSource { get; }
    }
}
