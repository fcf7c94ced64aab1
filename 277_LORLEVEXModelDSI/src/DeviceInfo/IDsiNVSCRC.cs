namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using Core;
    using StdDrive;

    /// <summary>
    /// Value object that loads and notifies changes to
    /// <see cref="IDsiDeviceInfoClass.NVSCRC"/> and also
    /// maintains proper validation status of the value by
    /// listening for changes to the supporting parameters
    /// (which will cascade calcuation down to the connected
    /// controller which uploads over CIP a value which
    /// loads back into the controller's evaluator).
    /// </summary>
    public interface IDsiNVSCRC : IChangingData<CrcValue>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// Used to update the <see cref="CrcValue.IsValid"/> state
        /// based on whether or not the connected controller supports
        /// NVS download over CIP.
        /// </summary>
        /// <param name="isValid">Whether or not the NVS CRC value
        /// supports ValidState.Valid once loaded.</param>
        void UpdateIsValid(
            bool isValid,
            DateTime utcTimeStamp,
            UpdatedDataSet updater);
    }
}
