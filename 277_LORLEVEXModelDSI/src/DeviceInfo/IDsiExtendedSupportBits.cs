namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Core;

    /// <summary>
    /// Value object that loads and notifies changes of the
    /// <see cref="IDsiDeviceInfoClass.ExtendedSupportBits"/>.
    /// </summary>
    public interface IDsiExtendedSupportBits
        : IChangingData<DsiExtendedSupportBits>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// The constant options already loaded into the record.
        /// </summary>
        DsiExtendedSupportBits ConstantOptions { get; }
    }
}
