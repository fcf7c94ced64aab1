/*
 * Carries live time values: the active time-zone number, optional custom time-zone data and a list
 * of per-timer values. Setters call FailIfImmutable. OnFrozen wraps the timer list with AsReadOnly
 * and then freezes each entry. CloneUnfrozenOverride is therefore the way to get an editable copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimeLiveData : RecordInfo
    {
        /// <summary>
        /// Nullable, so Equals treats two nulls as equal and a null against a number as different.
        /// </summary>
        UInt16? m_activeTimeZoneID;
        public UInt16? ActiveTimeZoneID
        {
            [DebuggerStepThrough]
            get { return m_activeTimeZoneID; }
            set 
            {
                FailIfImmutable();
                m_activeTimeZoneID = value;
            }
        }
        DpiTimeZoneData? m_customTimeZoneData;
        public DpiTimeZoneData? CustomTimeZoneData
        {
            [DebuggerStepThrough]
            get { return m_customTimeZoneData; }
            [DebuggerStepThrough]
            set
            {
                FailIfImmutable();
                m_customTimeZoneData = value;
            }
        }
        IList<TimeLiveTimerData> m_timerValues = new List<TimeLiveTimerData>();
        /// <summary>
        /// Only a getter is exposed; entries are added through the list itself until freezing
        /// replaces it.
        /// </summary>
        public IList<TimeLiveTimerData> TimerValues
        {
            [DebuggerStepThrough]
            get { return m_timerValues; }
        }
        public TimeLiveData() { }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as TimeLiveData;

            if (other.IsNull()) return false;

            Boolean result = true;

            // Only a ConfigNvsData comparison looks at the fields; with any other flag set, two
            // live records are equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result &= this.ActiveTimeZoneID == other.ActiveTimeZoneID;

                result &= this.TimerValues.SequenceEqual(other.TimerValues);

                result &= this.CustomTimeZoneData == other.CustomTimeZoneData;
            }

            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode
            (
                ActiveTimeZoneID,
                CustomTimeZoneData.GetHashCode(),
                this.TimerValues.GetSequenceHash()
            );
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var thisClone = new TimeLiveData() 
            { 
                ActiveTimeZoneID = this.ActiveTimeZoneID,
                CustomTimeZoneData = this.CustomTimeZoneData
            };

            // Timer entries are cloned one by one so the copy's entries can be edited even though
            // this record's are frozen.
            thisClone.m_timerValues.AddRange(TimerValues.Select(x => (TimeLiveTimerData)x.CloneUnfrozen()));

            return thisClone;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            this.m_timerValues = this.m_timerValues.AsReadOnly();

            foreach(var tvalue in this.TimerValues)
            {
                tvalue.Freeze();
            }
        }
    }
}
