using System;

namespace TORLELIX.SLE.Interfaces
{
    public enum SafetyFunctionLane
    {
        SMF,
        LLA,
        LLB,
        SOF,
        // The logic editor window (133) opens the toolbox tab of the two-hand lane, which its
        // safety-relay form shares; no definition file tags a category with them yet.
        TwoHand,
        TwoHandSSRelay
    }

    /// <summary>
    /// Bit flags, so terminal types can be combined into a mask; All sets all eight bits.
    /// </summary>
    [Flags]
    public enum SMFInputTerminalType
    {
        NC = 0x01,
        NO = 0x02,
        SingleWireSafety = 0x04,
        Plugin1 = 0x08,
        Plugin2 = 0x10,
        Modbus = 0x20,
        SOFStatus = 0x40,
        SMFStatus = 0x80,
        All = 0xFF
    }

    /// <summary>
    /// None is zero, so a default value means no input wiring is selected.
    /// </summary>
    public enum InputsType
    {
        None = 0,
        OneNC,
        OneOSSD,
        OneNCNO,
        TwoNC,
        TwoOSSD,
        TwoNO,
        TwoNCNO,
        ThreeNC,
        ThreeOSSD,
        OneNO
    }

    public enum ResetConfigMode
    {
        Manual,
        Automatic
    }

    public enum OFFDelayRetriggerableMode
    {
        Enabled,
        Disabled
    }

    public enum OverrideOptions
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// Stored as a byte; the order of the members gives their numeric values.
    /// </summary>
    public enum MutingLTypeTimeUnits : byte
    {
        Seconds,
        Minutes,
        Hours,
        Days
    }

    public enum MuteType
    {
        TwoSensorTType,
        TwoSensorLType,
        FourSensor
    }

    /// <summary>
    /// Bit flags stored in a byte; Disabled is its own bit rather than zero.
    /// </summary>
    [Flags]
    public enum PulseTestingType : byte
    {
        /// <summary>
        /// No pulse testing: the zero value that the definition parser (084) defaults to and that
        /// the view model (113) writes for its None mode.
        /// </summary>
        None = 0x00,
        OneTestSource = 0x01,
        TwoTestSource = 0x02,
        ThreeTestSource = 0x04,
        Disabled = 0x08
    }

    /// <summary>
    /// Each terminal is one bit, so several can be set together; None means no terminal.
    /// </summary>
    [Flags]
    public enum TestSourceTerminal : byte
    {
        None = 0x00,
        Term12 = 0x01,
        Term13 = 0x02,
        Term14 = 0x04,
        Term15 = 0x08,
        Term16 = 0x10,
        Term17 = 0x20
    }

    // Used for the cursor displayed while hovering over a pin
    public enum PinCursorStyle
    {
        Hand,
        No,
        Arrow
    }
}
