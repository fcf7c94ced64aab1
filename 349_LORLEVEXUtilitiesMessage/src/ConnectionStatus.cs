namespace LORLEVEX.Utilities.Message
{
    #region Enumerations 

    /// <summary>
    /// Enmueration that define the various connection status levels. Odd numbers signify consecutive connection statuses
    /// </summary>
    public enum ConnectionStatus : uint
    {
        /// <summary>
        /// Zero is Established, so a default ConnectionStatus value reads as an established
        /// connection.
        /// </summary>
        Established = 0,     // live and fully up
        Closed = 1,
        /// <summary>
        /// Error and Failed carry a detail code that is reported separately from this value.
        /// </summary>
        Error = 2,     // see DpiCipStatusCode
        Failed = 3,     // see DpiCipStatusCode
        /// <summary>
        /// Timeout applies only while a connection is being established.
        /// </summary>
        Timeout = 4,     // only valid during connection establish
        /// <summary>
        /// Before any status is known, and while the forward open is under way.
        /// </summary>
        Undefined = 5,
        ForwardOpen = 6,

        // The names that the communication drivers use for the same states.
        Connected = Established,
        Disconnected = Closed,
        ConnectionError = Error,
        TimedOut = Timeout,
    }
    #endregion
}
