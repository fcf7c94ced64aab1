/*
 * Read-only description of one timer: its text, value, clock status and option bits, instance
 * number, type and owning IDpiTimeClass.
 */
namespace LORLEVEX.Model.DPI.Time
{
    public interface IDpiTimerItem
    {
        string TimerText { get; }
        IDpiTimerValue TimerValue { get; }
        IDpiClockStatusBits ClockStatus { get; }
        IDpiClockOptionsEnableBits ClockOptionsEnable { get; }

        #region Owners
        IDpiTimeClass Manager { get; }

        #endregion

        #region Detail Properties
        ushort TimerInstance { get; }
        DpiTimerType TimerType { get; } 
        #endregion
    }
 
}
