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
    }
}
