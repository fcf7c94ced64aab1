namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Represents what type of node connection should occur given
    /// the details from the connected controller.
    /// </summary>
    public enum DsiReconnectType
    {
        /// <summary>
        /// Connection is a succussful exact match. No reload of parameters is
        /// required. The established node can be presented in the GUI.
        /// </summary>
        ExactMatch = 0,

        /// <summary>
        /// The connection was the same as the established one, but the connected
        /// controller has a different peripheral attachment. The established
        /// node can be presented in the GUI.
        /// </summary>
        PeripheralChanged,

        /// <summary>
        /// An incompatible, different device. The established node MUST be cleared
        /// and reloaded from the connection.
        /// </summary>
        Incompatible,

        /// <summary>
        /// The connection wasn't able to determine if the connection's port was
        /// suitable for the established node, and failed either due to an aborted
        /// request or a connection was not made.
        /// </summary>
        ReconnectAborted
    }
}
