namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Core;

    /// <summary>
    /// Value object that loads and notifies changes of the
    /// <see cref="IDsiDeviceInfoClass.SupportBits"/>.
    /// </summary>
    public interface IDsiSupportBits : IChangingData<DsiSupportBits>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// The constant options already loaded into the record.
        /// </summary>
        DsiSupportBits ConstantOptions { get; }
    }
}
