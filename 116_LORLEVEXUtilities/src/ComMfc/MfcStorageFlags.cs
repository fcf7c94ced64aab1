using System;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    /// The STGM access and creation flags passed to the structured storage functions.
    /// </summary>
    [Flags]
    public enum MfcStorageFlags : uint
    {
        ReadOnly = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002,
        SHARE_EXCLUSIVE = 0x00000010,
        SHARE_DENY_WRITE = 0x00000020,
        SHARE_DENY_READ = 0x00000030,
        SHARE_DENY_NONE = 0x00000040,
        CREATE = 0x00001000,
        TRANSACTED = 0x00010000,
    }
}
