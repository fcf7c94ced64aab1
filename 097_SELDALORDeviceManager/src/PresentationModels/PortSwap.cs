namespace SELDALOR.DeviceManager.PresentationModels
{
    using LORLEVEX.DrivePresentationModels.Models;

    /// <summary>
    /// Pairs the port a device moves from with the port it moves to.
    /// </summary>
    internal class PortSwap : IPortSwap
    {
        /// <summary>
        /// Gets or sets the new port.
        /// </summary>
        /// <value>
        /// The new port.
        /// </value>
        public int NewPort { get; set; }

        /// <summary>
        /// Gets or sets the old port.
        /// </summary>
        /// <value>
        /// The old port.
        /// </value>
        public int OldPort { get; set; }
    }
}
