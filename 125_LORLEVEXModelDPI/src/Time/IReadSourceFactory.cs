/*
 * Factory that, given a time model object, returns the IReadable or IWritable through which that
 * object's data is read or written.
 */
namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;
    public interface IReadSourceFactory
    {
        IWritable<ushort> GetDpiActiveTimeZoneIDReader(IDpiActiveTimeZoneID owner);
        IWritable<DpiTimeZoneData> GetDpiCustomTimeZoneDataReaderWriter(IDpiCustomTimeZoneDataValue owner);


        IReadable GetDpiTimerClockStatusReader(IDpiClockStatusBits owner);
        IWritable<DpiClockOptionsEnableOptions> GetDpiTimerClockOptionsEnableReaderWriter(IDpiClockOptionsEnableBits owner);
        /// <summary>
        /// A timer value gets two separate sources: a plain IReadable for full reads and a typed
        /// IWritable for writes.
        /// </summary>
        IReadable GetDpiTimerFullDataReader(IDpiTimerValue owner);
        IWritable<TimerData> GetDpiTimerValueWriter(IDpiTimerValue owner);


        IWritable<DpiTimeService> GetDpiTimeCommandWriteWriter(IDpiTimeCommandWriteValue owner);

    }
}
