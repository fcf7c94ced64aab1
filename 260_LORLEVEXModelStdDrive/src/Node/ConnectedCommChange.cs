namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Changes that can be requested for a peripheral being connected to the EtherNet/IP adapter
    /// </summary>
    public enum ConnectedCommChange : uint
    {
        /// <summary>
        /// Change the peripheral.
        /// </summary>
        Change = 1u << 0,

        /// <summary>
        /// Add a peripheral in the same port.
        /// </summary>
        Add = 1u << 1,

        /// <summary>
        /// Replace the peripheral in the same port.
        /// </summary>
        Replace = 1u << 2,
    }
}
