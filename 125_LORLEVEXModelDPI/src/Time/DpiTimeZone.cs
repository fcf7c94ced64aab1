using System.Diagnostics;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// One time zone of the device's list: its ID, its name and its rules.
    /// </summary>
    public class DpiTimeZone
    {
        public DpiTimeZone(ushort id, string displayName)
            : this(id, displayName, DpiTimeZoneData.DefaultTimeZoneData)
        {
        }

        public DpiTimeZone(ushort id, string displayName, DpiTimeZoneData timeZoneData)
        {
            ID = id;
            DisplayName = displayName;
            TimeZoneData = timeZoneData;
        }

        public ushort ID { [DebuggerStepThrough] get; }

        public string DisplayName { [DebuggerStepThrough] get; }

        public DpiTimeZoneData TimeZoneData { [DebuggerStepThrough] get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
