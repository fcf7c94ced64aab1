namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Core;
    using Utilities;

    /// <summary>
    /// Value object that knows how to reset the device to its defaults.
    /// </summary>
    public interface IDsiResetToDefaults : IWritableData<bool>
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }
    }
}
