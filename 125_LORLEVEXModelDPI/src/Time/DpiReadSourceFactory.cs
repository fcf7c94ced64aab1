using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Creates the device adapter that reads or writes each time-related item through its manager's
    /// connection.
    /// </summary>
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        /// <summary>
        /// Overriden to give a IDpiActiveTimeZoneID specific reader
        /// </summary>
        /// <param name="owner">Write object's implementation</param>
        /// <returns>reader</returns>
        public IWritable<ushort> GetDpiActiveTimeZoneIDReader(IDpiActiveTimeZoneID owner)
        {
            return new ActiveTimeZoneIDDpiAdapter(owner, owner.Manager.Connection);
        }


        /// <summary>
        /// Overriden to give a IDpiCustomTimeZoneDataValue specific reader
        /// </summary>
        /// <param name="owner">Write object's implementation</param>
        /// <returns>reader</returns>
        public IWritable<DpiTimeZoneData> GetDpiCustomTimeZoneDataReaderWriter(IDpiCustomTimeZoneDataValue owner)
        {
            // The manager is reached through the IDpiTimeZoneData view of the owner.
            return new CustomTimeZoneDataDpiAdapter(owner, ((IDpiTimeZoneData) owner).Manager.Connection);
        }

        /// <summary>
        /// Overriden to give a IDpiTimeCommandWriteValue specific reader
        /// </summary>
        /// <param name="owner">Write object's implementation</param>
        /// <returns>reader</returns>
        public IWritable<DpiTimeService> GetDpiTimeCommandWriteWriter(IDpiTimeCommandWriteValue owner)
        {
            return new TimeCommandWriteDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Overriden to give a IDpiTimerClockStatus specific reader
        /// </summary>
        /// <param name="owner">Read object's implementation</param>
        /// <returns>reader</returns>
        public IReadable GetDpiTimerClockStatusReader(IDpiClockStatusBits owner)
        {
            return new TimerClockStatusDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Overriden to give a IDpiClockOptions specific reader
        /// </summary>
        /// <param name="owner">Read object's implementation</param>
        /// <returns>reader</returns>
        public IWritable<DpiClockOptionsEnableOptions> GetDpiTimerClockOptionsEnableReaderWriter(IDpiClockOptionsEnableBits owner)
        {
            return new TimerClockOptionsEnableDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Overriden to give a IDpiTimer specific reader
        /// </summary>
        /// <param name="owner">Read object's implementation</param>
        /// <returns>reader</returns>
        public IReadable GetDpiTimerFullDataReader(IDpiTimerValue owner)
        {
            return new TimerFullDataDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Overriden to give a IDpiTimer specific reader
        /// </summary>
        /// <param name="owner">Write object's implementation</param>
        /// <returns>reader</returns>
        public IWritable<TimerData> GetDpiTimerValueWriter(IDpiTimerValue owner)
        {
            return new TimerValueDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
