namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Core;

    /// <summary>
    /// Value object that knows how to load and notify registered parties
    /// regarding the <see cref="StatusData"/>.
    /// </summary>
    public interface IDsiStatusText : IChangingData<string>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }
    }
}
