namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using Core;
    using Parameters;

    /// <summary>
    /// Value object that knows how to load and save items like
    /// <see cref="IDsiDeviceOtherInfoClass.DriveSpeedReference"/>
    /// </summary>
    public interface IDsiPortSelect : IWritableData<bool>
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceOtherInfoClass Manager { get; }

        /// <summary>
        /// The underlying parameter we are saving and loading.
        /// </summary>
        IDsiParameterItemEnum Parameter { get; }
    }
}
