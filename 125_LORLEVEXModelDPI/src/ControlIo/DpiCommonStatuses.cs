using System;
namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// Common Statuses for the DPI protocol.
    /// </summary>
    [Flags]
    public enum DpiCommonStatuses : ushort
    {
        /// <summary>
        /// None of the statuses available
        /// </summary>
        None = 0,
        /// <summary>
        /// device is ready
        /// </summary>
        Ready = (1 << 0),
        /// <summary>
        /// device is enabled
        /// </summary>
        Active = (1 << 1),
        /// <summary>
        /// device is commanded forward
        /// </summary>
        CommandForward = (1 << 2),
        /// <summary>
        /// device is rotating forward
        /// </summary>
        RotatingForward = (1 << 3),
        /// <summary>
        /// BIT1 of the three bit local field
        /// </summary>
        LocalBit1 = (1 << 4),
        /// <summary>
        /// BIT2 of the three bit local field
        /// </summary>
        LocalBit2 = (1 << 5),
        /// <summary>
        /// BIT3 of the three bit local field
        /// </summary>
        LocalBit3 = (1 << 6),
        /// <summary>
        /// Device has faulted
        /// </summary>
        Fault = (1 << 7),
        /// <summary>
        /// Device has an alarm
        /// </summary>
        Alarm = (1 << 8),
        /// <summary>
        /// Device is in special mode where active LEDS will show identify position
        /// </summary>
        Flash = (1 << 9),
        /// <summary>
        /// Port 1 Control available
        /// </summary>
        Port1ControlAvailable = (1 << 10),
        /// <summary>
        /// Port 2 Control available
        /// </summary>
        Port2ControlAvailable = (1 << 11),
        /// <summary>
        /// Port 3 Control available
        /// </summary>
        Port3ControlAvailable = (1 << 12),
        /// <summary>
        /// Port 4 Control available
        /// </summary>
        Port4ControlAvailable = (1 << 13),
        /// <summary>
        /// Port 5 Control available
        /// </summary>
        Port5ControlAvailable = (1 << 14),
        /// <summary>
        /// Port 6 Control available
        /// </summary>
        Port6ControlAvailable = (1 << 15)
    }
}
