namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Represents the state a FB instance terminal at any given moment in time.
    /// </summary>
    public enum IOPinState
    {
        /// <summary>
        /// Represents selected state
        /// </summary>
        Selected,
        /// <summary>
        /// Represents a connected state
        /// </summary>
        Connected,
        /// <summary>
        /// Default State
        /// </summary>
        Default,
    }
}
