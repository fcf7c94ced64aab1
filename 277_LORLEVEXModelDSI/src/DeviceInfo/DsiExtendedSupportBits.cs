namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;

    /// <remarks>These should match the constants defined in
    /// <c>HostIoType.h</c>.</remarks>
    [Flags]
    public enum DsiExtendedSupportBits : ushort
    {
        /// <summary>
        /// Indicates the device supports application and custom
        /// groups.
        /// </summary>
        ApplicationAndCustomGroups = 0x0001,

        /// <summary>
        /// Indicates the device supports DeviceLogix.
        /// </summary>
        DeviceLogix = 0x0002,

        /// <summary>
        /// Indicates the device supports HS DSI.
        /// </summary>
        IsHsDsiDevice = 0x0004,

        /// <summary>
        /// Indicates whether or not the device is aware of an
        /// HS DSI object on the given network.
        /// </summary>
        AdcSupportedNetworkInterface = 0x0008,

        /// <summary>
        /// Indicates the device reports the configuration signature.
        /// </summary>
        AdcConfigSignature = 0x0010,

        /// <summary>
        /// Indicates the device supports Configuration CRC.
        /// </summary>
        ConfigurationCRC = 0x0020
    }
}
