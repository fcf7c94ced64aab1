/*
 * Writable TimerData value that exposes both its timer item and its time class.
 */
namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;
    using System;
    public interface IDpiTimerValue :
        IWritableData<TimerData>
    {
        #region Owners
        IDpiTimerItem Owner { get; }
        IDpiTimeClass Manager { get; }
        #endregion

        /// <summary>
        /// Try-pattern conversions from a DateTime or a TimeSpan into TimerData.
        /// </summary>
        bool TryGetValue(DateTime dateTime, out TimerData value);
        bool TryGetValue(TimeSpan timeSpan, out TimerData value);
    }
}
