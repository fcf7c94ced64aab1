namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;

    /// <remarks>These should match the constants defined in
    /// <c>HostIoType.h</c>.</remarks>
    [Flags]
    public enum DsiSupportBits : ushort
    {
        /// <summary>
        /// Indicates the device supports upload or download from its flash.
        /// </summary>
        Flash = 0x0001,

        /// <summary>
        /// Indicates the device supports logging diagnostics.
        /// </summary>
        Diagnostics = 0x0002,

        /// <summary>
        /// Indicates the devices supports password protection.
        /// </summary>
        Password = 0x0004,

        /// <summary>
        /// Indicates the device supports a reset command.
        /// </summary>
        Reset = 0x0008,

        /// <summary>
        /// Indicates the device supports a large flash download (64-bit).
        /// </summary>
        Flash_64 = 0x0040,

        /// <summary>
        /// Indicates the device supports message routing.
        /// </summary>
        Routing = 0x0080,

        /// <summary>
        /// Indicates the device supports a reset service.
        /// </summary>
        BootMode = 0x0100,

        /// <summary>
        /// Indicates the device supports and requires Unicode file names and
        /// descriptors.
        /// </summary>
        Unicode = 0x0200,

        /// <summary>
        /// Indicates bootmode flashing through the 23-C scanner.
        /// </summary>
        MstrFlashBySlave = 0x0400,

        /// <summary>
        /// Indicates the device supports a dynamic checksum calculation between
        /// controller and PC.
        /// </summary>
        Checksum = 0x0800,

        /// <summary>
        /// Indicates that the host is transitioned in the STOP HIMLogic state.
        /// </summary>
        HimLogicStatus = 0x1000,

        /// <summary>
        /// Indicates the device reports extended support bits.
        /// </summary>
        ExtendedSupportBits = 0x8000,

        // Flags the drive tool's device definition files give for DSI devices; bits chosen from the
        // unused ones.
        RealTimeClock = 0x0010,

        HaveSerialIdentification = 0x0020,

        RequiresFaultRackOptions = 0x2000
    }
}
