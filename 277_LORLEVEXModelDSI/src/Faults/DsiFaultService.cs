namespace LORLEVEX.Model.DSI.Faults
{
    /// <summary>
    /// Represents a number of fault service codes used to clear
    /// faults off the device.
    /// </summary>
    public enum DsiFaultService : int
    {
        /// <summary>
        /// Stops whatever service we were issuing.
        /// </summary>
        None = 0,

        /// <summary>
        /// Issues the Fault Reset service which clears
        /// any uncleared faults off the device.
        /// </summary>
        ClearFaults = 1,

        /// <summary>
        /// Issues the Fault Clear service that clears
        /// the entire fault history memory (all uncleared
        /// and cleared faults).
        /// </summary>
        ClearFaultQueue = 2,

        /// <summary>
        /// Issues the Identity Reset service, which resets
        /// the device. This requires a popup to be shown
        /// to the user to try and reconnect after the
        /// controller has been reset. Not currently implemented
        /// or used in the RSNetWorx version.
        /// </summary>
        ResetDevice = 3
    }
}
