using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Wraps a drive time zone for display, with validation bounds for its offsets and equality by
    /// ID.
    /// </summary>
    public class DpiTimeZoneInfo : IDpiTimeZoneInfo, IValidationRulesSource
    {
        DpiTimeZone m_dpiTimeZone;

        TimeZoneInfo m_modelTimeZoneInfo;
        public ushort ID
        {
            get
            {
                return this.m_dpiTimeZone.ID;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.m_dpiTimeZone.DisplayName;
            }
        }

        /// <summary>
        /// Shown without sign, so the stored negative bias, e.g. -60, displays as 60.
        /// </summary>
        public Int16 DstBias
        {
            get
            {
                return Math.Abs(this.m_dpiTimeZone.TimeZoneData.DaylightBias);
            }
        }

        public TimeZoneInfo ModelTimeZoneInfo
        {
            get
            {
                return this.m_modelTimeZoneInfo;
            }
            private set
            {
                m_modelTimeZoneInfo = value;
            }
        }

        public Int16 UTCOffset
        {
            get
            {
                return this.m_dpiTimeZone.TimeZoneData.StandardBias;
            }
        }

        /// <summary>
        /// UTC offset is limited to ±840 minutes (±14 h) and DST bias to 0-60 minutes.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return new IValidationRule[]
                {
                    new BoundsRule<int>("UTCOffset", Bounds.Min, -840),
                    new BoundsRule<int>("UTCOffset", Bounds.Max, 840),
                    new BoundsRule<int>("DstBias", Bounds.Min, 0),
                    new BoundsRule<int>("DstBias", Bounds.Max, 60),
                };
            }
        }

        #region Constructor
        public DpiTimeZoneInfo(DpiTimeZone dpiTimeZone)
        {
            m_dpiTimeZone = dpiTimeZone;
            m_modelTimeZoneInfo = m_dpiTimeZone.TimeZoneData.TimeZoneInfo;
        }
        #endregion
        public void UpdateCurrentTimeZoneInfo(DpiTimeZone dpiTimeZone)
        {
            this.m_dpiTimeZone = dpiTimeZone;
            this.m_modelTimeZoneInfo = m_dpiTimeZone.TimeZoneData.TimeZoneInfo;
        }

        public void AddCustomTimeZone(TimeZoneInfo timezoneInfo)
        {
            // Keeps only the first adjustment rule of the given zone, matching what WriteTimeZone
            // sends to the drive.
            this.m_modelTimeZoneInfo = TimeZoneInfo.CreateCustomTimeZone(timezoneInfo.Id, timezoneInfo.BaseUtcOffset, timezoneInfo.DisplayName,
                timezoneInfo.StandardName, timezoneInfo.DaylightName, timezoneInfo.GetAdjustmentRules().Take(1).ToArray());
        }

        public static bool operator ==(DpiTimeZoneInfo first, DpiTimeZoneInfo second)
        {
            return Object.Equals(first, second);
        }

        public static bool operator !=(DpiTimeZoneInfo first, DpiTimeZoneInfo second)
        {
            return !Object.Equals(first, second);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DpiTimeZoneInfo);
        }

        /// <summary>
        /// Hashes by ID, consistent with Equals comparing only ID and exact type.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID;
        }

        public virtual bool Equals(DpiTimeZoneInfo other)
        {
            // A subclass instance never equals a base instance, even with the same ID.
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }
            return other.ID == ID;
        }
    }
}
