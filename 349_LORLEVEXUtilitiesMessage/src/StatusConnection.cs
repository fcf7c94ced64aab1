namespace LORLEVEX.Utilities.Message
{
    #region Enumerations

    /// <summary>
    /// Zero is Unopened, so a new or default status reads as never opened.
    /// </summary>
    public enum StatusConnection : uint
    {
        Unopened = 0,
        Established = 1,
        Lost = 2,
        /// <summary>
        /// Disposed is terminal; a disposed connection is not reopened.
        /// </summary>
        Disposed = 3,
        /// <summary>
        /// Open, but messages fail.
        /// </summary>
        Error = 4,
        /// <summary>
        /// Being closed; becomes Disposed.
        /// </summary>
        Closing = 5,

        // The names that the communication drivers and drive models use for the same states.
        Unknown = Unopened,
        Invalid = Unopened,
        Online = Established,
        Connected = Established,
        Up = Established,
        Active = Established,
        Communicating = Established,
        Offline = Lost,
        Disconnected = Lost,
        Down = Lost,
        NotActive = Lost,
        ConnectedWithCommErrors = Error,
        Terminating = Closing,
        Closed = Disposed,
    }

    #endregion
}
