/*
 * Names int error codes, with NoError as zero and a consecutive run of codes from 0x0001 to
 * 0x000C.
 */
namespace LORLEVEX.Utilities.Message
{
    public enum DpiError : int
    {
        NoError = 0x0000,
        ServiceFailed = 0x0001,
        ServiceNotValid = 0x0002,
        ClassNotSupported = 0x0003,
        InstanceNotSupported = 0x0004,
        AttributeNotSupported = 0x0005,
        DataValueOutOfRange = 0x0006,
        ObjectStateConflict = 0x0007,
        NotEnoughData = 0x0008,
        TooMuchData = 0x0009,
        RouterMessageError = 0x000A,
        ResourceUnavailable = 0x000B,
        TransportError = 0x000C,
        /// <summary>
        /// The last three codes sit apart from that run, at 0xE0, 0xE1 and 0xFF.
        /// </summary>
        NoHeader = 0xE0,
        ShorterThanExpected = 0xE1,
        Unknown = 0xFF,
    }
}
