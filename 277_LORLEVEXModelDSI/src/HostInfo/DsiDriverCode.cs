namespace LORLEVEX.Model.DSI.HostInfo
{
    /// <summary>
    /// Represents the codes for each DSI Master or attachment
    /// peripheral instance.
    /// </summary>
    /// <remarks>They are raw codes given to each device, in the case
    /// of a master (Classic DSI) it would be 1 or 2 and not 3 or more.
    /// For a peripheral, 3 or more.</remarks>
    public enum DsiDriverCode : uint
    {
        /// <summary>
        /// The ClassicDSI (embedded comm port) on a PowerFlex 40P
        /// (single) and all other ClassicDSI controllers.
        /// </summary>
        MasterOnly = 0x01,

        /// <summary>
        /// The ClassicDSI at bottom left on PowerFlex 40P and all
        /// ClassicDSI controllers.
        /// </summary>
        MasterSlave = 0x02,

        /// <summary>
        /// The attachment controller in the HIM embedded comm port
        /// on PowerFlex 4M Drives.
        /// </summary>
        Drive_4Class = 0x03,

        /// <summary>
        /// IOCOMM peripheral on PowerFlex 40P and all PowerFlex 70 devices
        /// (xx20-COMM-x).
        /// </summary>
        Peripheral_520,

        /// <summary>
        /// EtherNet/IP or DeviceNet peripheral on PowerFlex 40P and all PowerFlex
        /// 70 devices (25X-COMM-x).
        /// </summary>
        Peripheral_525,

        /// <summary>
        /// PowerFlex 525 drive.
        /// </summary>
        Drive_525,

        /// <summary>
        /// PowerFlex 520-series drive.
        /// </summary>
        Drive_520,

        /// <summary>
        /// 1203-USB converter.
        /// </summary>
        Twelve03_USB
    }
}
