/*
 * Byte-backed enums for link settings: auto-negotiation, duplex mode, Acd state and status, and
 * admin state.
 */
using System;

namespace TORLELIX.ModelInterface.Common
{
    public enum AutoNegotiateState : byte
    {
        Disabled = 0x00,
        Enabled = 0x01
    }

    public enum DuplexMode : byte
    {
        Half = 0x00,
        Full = 0x01
    }

    public enum AcdState : byte
    {
        Disabled = 0x00,
        Enabled = 0x01
    }

    public enum AcdStatus : byte
    {
        NoConflict = 0x00,
        Conflict = 0x01
    }

    public enum AdminState : byte
    {
        /// <summary>
        /// Numbering starts at 1 here, unlike the other enums, so zero is no named AdminState.
        /// </summary>
        Enabled = 0x01,
        Disabled = 0x02
    }
}
