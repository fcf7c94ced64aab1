namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    /// <summary>
    /// Indicates the type of Modbus master drive currently being configured.
    /// </summary>
    /// <remarks>
    /// Use this type to represent connection to
    /// Modbus as a Master versus a Slave.
    /// </remarks>
    public enum MultiDriveMaster : int
    {
        /// <summary>
        /// The Classic DSI port master, an embedded or DPI
        /// type.
        /// </summary>
        ClassicDsi = 0,

        /// <summary>
        /// Any type of HS DSI card on a 40P device.
        /// </summary>
        HsDsiCard,

        /// <summary>
        /// The embedded EtherNet/IP comm port on a 70C/40C
        /// series drive configured as a MultiDrive device.        
        /// </summary>
        EmbeddedEthernet
    }
}
