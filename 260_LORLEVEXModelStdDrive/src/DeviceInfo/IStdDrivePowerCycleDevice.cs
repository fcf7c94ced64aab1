namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using Core;
    using Utilities;

    /// <summary>
    /// The power cycle method for the device.
    /// </summary>
    public interface IStdDrivePowerCycleDevice : IWritableData<bool>, IValidateData<bool>
    {
        /// <summary>
        /// The drive info manager for this attribute.
        /// </summary>
        IStdDriveDeviceInfoClass Manager { get; }

        /// <summary>
        /// Power cycles the current node, so that settings after this would might be
        /// compared for notification while going off and on line.
        /// </summary>
        /// <param name="token">Control token for the power cycle process.</param>
        /// <param name="timeout">Maximum time that the power cycle should be controlling the
        /// node.</param>
        /// <returns>Whether the device can be taken off and put back on line.</returns>
        bool PowerCyclePort(TaskToken token, TimeSpan timeout);

        /// <summary>
        /// Power cycles the current node, so that settings after this would might be
        /// compared for notification while going off and on line.
        /// </summary>
        /// <param name="token">Control token for the power cycle process.</param>
        /// <param name="ports">The port numbers that need power cycling</param>
        /// <returns>Whether the device can be taken off and put back on line.</returns>
        Result PowerCycleMultiplePorts(TaskToken token, IEnumerable<Byte> ports);
    }
}
