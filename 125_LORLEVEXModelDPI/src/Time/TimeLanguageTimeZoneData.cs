using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The name of one time zone in the device's language.
    /// </summary>
    public class TimeLanguageTimeZoneData : FreezableBase, IEquatable<TimeLanguageTimeZoneData>
    {
        private string m_displayName = string.Empty;

        public string DisplayName
        {
            [DebuggerStepThrough] get { return m_displayName; }
            set { FailIfImmutable(); m_displayName = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new TimeLanguageTimeZoneData { DisplayName = DisplayName };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeLanguageTimeZoneData);
        }

        public bool Equals(TimeLanguageTimeZoneData other)
        {
            return other.IsNotNull() && DisplayName == other.DisplayName;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(DisplayName);
        }
    }
}
