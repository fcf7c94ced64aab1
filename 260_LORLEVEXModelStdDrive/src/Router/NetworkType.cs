namespace LORLEVEX.Model.StdDrive.Router
{
    /// <summary>
    /// Represents network addressing types.
    /// </summary>
    public enum NetworkType : byte
    {
        /// <summary>
        /// An unknown network type.
        /// </summary>
        Unknown,

        /// <summary>
        /// EtherNet/IP network type.
        /// </summary>
        EthernetIP,
        
        /// <summary>
        /// DeviceNet network type.
        /// </summary>
        DeviceNet,

        /// <summary>
        /// ControlNet network type
        /// </summary>
        ControlNet,
    }
}
