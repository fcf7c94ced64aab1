/*
 * Holds language-specific timer and time-zone records and uses the same freeze cycle as the other
 * time records. Both lists can be edited until OnFrozen freezes every child and replaces each list
 * with an AsReadOnly wrapper. CloneUnfrozenOverride rebuilds both lists from unfrozen child
 * clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
	/// <summary>
    /// DPI timer language specific configuration from drive, such time descriptors and timer names ...
    /// </summary>
    public class TimeLanguageData : RecordInfo
	{
        public IList<TimeLanguageTimeZoneData> TimeZones { get; private set; }

        public IList<TimeLanguageTimerData> Timers { get; private set; }

		public TimeLanguageData()
		{
            TimeZones = new List<TimeLanguageTimeZoneData>();
            Timers = new List<TimeLanguageTimerData>();
		}

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as TimeLanguageData;

            if (other.RefEquals(null as TimeLanguageData)) return false;

            Boolean result = true;
            // Contents are compared only when the Database flag is requested; otherwise any two
            // TimeLanguageData records are equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Order matters: SequenceEqual pairs entries by position.
                result &= this.Timers.SequenceEqual(other.Timers);
                result &= this.TimeZones.SequenceEqual(other.TimeZones);
            }
            return result;
        }

        public override int GetHashCode()
        {
            // The hash ignores the record type, combining both sequence hashes whatever flags
            // Equals is given.
            return IntHashAlgorithm.GetHashCode
            (
                this.Timers.GetSequenceHash(),
                this.TimeZones.GetSequenceHash()
            );
        }
        
        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new TimeLanguageData() 
            { 
                Timers = new List<TimeLanguageTimerData>(this.Timers.Select(x => (TimeLanguageTimerData)x.CloneUnfrozen())),
                TimeZones = new List<TimeLanguageTimeZoneData>(this.TimeZones.Select(x => (TimeLanguageTimeZoneData)x.CloneUnfrozen())) 
            };
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            foreach (var target in this.TimeZones)
            {
                // Each child is frozen before the list itself is wrapped, so a frozen record holds
                // only frozen children.
                target.Freeze();
            }

            this.TimeZones = this.TimeZones.AsReadOnly();
            
            foreach (var target in this.Timers)
            {
                target.Freeze();
            }

            this.Timers = this.Timers.AsReadOnly();
        }
    }
}
