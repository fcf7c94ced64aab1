/*
 * Defines the trend command codes, the status and trigger codes, the timer flags and a fixed byte
 * layout for reading trend status.
 */
namespace HighSpeedTrendWizard
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These values combine as bits. For example, 1 | 4 = 5 marks both timer data and clock data as
    /// valid.
    /// </summary>
    [Flags]
    public enum TimerDescriptor : ushort
    {
        ValidTimerData = 1,
        RealTimeClock = 2,
        ValidClockData = 4,
        SystemTimeClock = 8,
    }

    public enum TrendCommand : byte
    {
        Disable = 0,
        Enable = 1,
        ForceEnd = 2,
    }

    /// <summary>
    /// Explicit offsets fix each field's byte position. TriggerTime gets bytes 0 to 7, and the
    /// two-byte descriptor at 8 leaves a gap before PreTrigger at 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct TrendStatus
    {
        [FieldOffset(0)]
        public DpiTime TriggerTime;

        [FieldOffset(8)]
        public TimerDescriptor TriggerTimeDescriptor;

        [FieldOffset(12)]
        public uint PreTrigger;

        [FieldOffset(16)]
        public uint PostTrigger;

        /// <summary>
        /// Status is one byte at offset 20, because TrendStatusEnum derives from byte.
        /// </summary>
        [FieldOffset(20)]
        public TrendStatusEnum Status;
    }

    public enum TrendStatusEnum : byte
    {
        NotConfigured = 0,
        Disabled = 1,
        Enabled = 2,
        Triggered = 3,
        Complete = 4,
    }

    public enum TrendTrigger : byte
    {
        A_GreaterThan_B = 0,
        A_LessThan_B = 1,
        A_EqualTo_B = 2,
        A_NotEqualTo_B = 3,
        A_GreaterThanOrEqualTo_B = 4,
        A_LessThanOrEqualTo_B = 5,
        A_BitNTrue = 6,
        A_BitNFalse = 7,
        A_BitAnd_BTrue = 8,
        A_BitAnd_BFalse = 9,
        A_BitOr_BTrue = 10,
        A_BitOr_BFalse = 11,
        A_BitXor_BTrue = 12,
        A_BitXor_BFalse = 13,
        /// <summary>
        /// MaxValue shares the value 13 with A_BitXor_BFalse and marks the top of the valid trigger
        /// range.
        /// </summary>
        MaxValue = 13,
    }
}
