using System;

namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// Flags so that a caller can expect both an error reply and a timeout at once.
    /// </summary>
    [Flags]
    public enum ExpectedCommError
    {
        None = 0x00,
        ErrorReply = 0x01,
        Timeout = 0x02,   // also cancel, shutdown etc.

        // The names that the communication drivers and drive models give a message whose
        // failure, reply or timeout, is expected and is not tracked or reported as a comm error.
        IgnoreCommunicationError = ErrorReply | Timeout,
        DontTrackAsCommError = ErrorReply | Timeout,
        DontLogAsError = ErrorReply | Timeout,
        SuppressErrorMessage = ErrorReply | Timeout,
        ConnectionNotOpen = ErrorReply | Timeout,
        Internal = ErrorReply | Timeout,
        PeripheralCommError = ErrorReply | Timeout,
        NoSend = ErrorReply | Timeout,
        NoReceive = ErrorReply | Timeout,
    }
}
