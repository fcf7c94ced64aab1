/*
 * Holds persisted timer and time-zone definitions plus the first device-specific timer number, and
 * follows the freeze pattern. Setters and list contents may change until OnFrozen freezes each
 * child and swaps both lists for AsReadOnly wrappers. CloneUnfrozenOverride produces a copy built
 * from unfrozen child clones that can be edited again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// Containing record for persisted timer and timezone definitions.
    public class TimeDefinitionData : RecordInfo
	{
		private UInt16 m_firstDeviceSpecificTimer;

        public IList<TimeDefinitionTimeZoneData> TimeZones { get; private set; } 

        public IList<TimeDefinitionTimerData> Timers { get; private set; }

        /// <summary>
        /// FailIfImmutable guards the setter so the number cannot change after the record is
        /// frozen.
        /// </summary>
        public UInt16 FirstDeviceSpecificTimer { [DebuggerStepThrough] get { return m_firstDeviceSpecificTimer; } set { FailIfImmutable(); m_firstDeviceSpecificTimer = value; } }

        public TimeDefinitionData() 
        {
            TimeZones = new List<TimeDefinitionTimeZoneData>();
            Timers = new List<TimeDefinitionTimerData>();
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as TimeDefinitionData;

            // Any record that is not a TimeDefinitionData compares unequal.
            if (other.RefEquals(null as TimeDefinitionData)) return false;

            Boolean result = true;
            // Only a ConfigNvsData comparison inspects the contents; for any other record type two
            // definition records are treated as equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result &= this.FirstDeviceSpecificTimer == other.FirstDeviceSpecificTimer;
                // SequenceEqual is order-sensitive, so the same timers in a different order count
                // as different.
                result &= this.Timers.SequenceEqual(other.Timers);
                result &= this.TimeZones.SequenceEqual(other.TimeZones);
            }
            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode
            (
                this.FirstDeviceSpecificTimer,
                this.Timers.GetSequenceHash(),
                this.TimeZones.GetSequenceHash()
            );
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new TimeDefinitionData() 
            { 
                Timers = new List<TimeDefinitionTimerData>(this.Timers.Select(x => (TimeDefinitionTimerData)x.CloneUnfrozen())),
                TimeZones = new List<TimeDefinitionTimeZoneData>(this.TimeZones.Select(x => (TimeDefinitionTimeZoneData)x.CloneUnfrozen())),
                FirstDeviceSpecificTimer = this.FirstDeviceSpecificTimer
            };
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            foreach (var target in this.TimeZones)
            {
                // Children are frozen before the list is wrapped, so a frozen record holds only
                // frozen children.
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
