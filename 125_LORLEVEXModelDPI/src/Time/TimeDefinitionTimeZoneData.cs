using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Definition of one time zone of the device: its ID and, once read, its rules.
    /// </summary>
    public class TimeDefinitionTimeZoneData : FreezableBase, IEquatable<TimeDefinitionTimeZoneData>
    {
        private ushort m_id;
        private DpiTimeZoneData? m_timeZoneData;

        public ushort ID
        {
            [DebuggerStepThrough] get { return m_id; }
            set { FailIfImmutable(); m_id = value; }
        }

        /// <summary>
        /// Null until the rules have been read from the device.
        /// </summary>
        public DpiTimeZoneData? TimeZoneData
        {
            [DebuggerStepThrough] get { return m_timeZoneData; }
            set { FailIfImmutable(); m_timeZoneData = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new TimeDefinitionTimeZoneData { ID = ID, TimeZoneData = TimeZoneData };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeDefinitionTimeZoneData);
        }

        public bool Equals(TimeDefinitionTimeZoneData other)
        {
            return other.IsNotNull() && ID == other.ID && TimeZoneData == other.TimeZoneData;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ID, TimeZoneData.GetHashCode());
        }
    }
}
