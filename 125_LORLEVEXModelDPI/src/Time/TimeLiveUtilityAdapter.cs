/*
 * Merges time live records three ways and strips live values that match a source record. MergeData
 * combines the scalar fields with MergeDataStruct and walks the timer list by index, merging a
 * timer with MergeDataClass only when all three records have one at that position.
 * RemoveIdenticalInformation nulls fields of the record to update that equal the source. Fields
 * left set are the ones that differ.
 */
using System;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

using Math = System.Math;

#pragma warning disable CS1591

namespace LORLEVEX.Model.DPI.Time
{
    public class TimeLiveUtilityAdapter :
        ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new TimeLiveData();
        }

        public Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get { return DpiModuleData.Version1_1; }
        }

        /// <summary>
        /// The original record is the base for the merge, with the modified and importing records
        /// merged onto it field by field.
        /// </summary>
        public RecordInfo MergeData(
            RecordInfo originalValue,
            RecordInfo modifiedValue,
            RecordInfo importingValue)
        {
            var mergedData = new TimeLiveData();
            var original = (TimeLiveData)originalValue;
            var modified = (TimeLiveData)modifiedValue;
            var importing = (TimeLiveData)importingValue;

            // Takes the lowest of the three versions. With modified at 1.1, importing at 1.0 and a
            // maximum of 1.1, the result is 1.0.
            mergedData.Version =
                Math2.Min(new[] {
                    modified.Version,
                    importing.Version,
                    MaxSupportedVersion
                });

            // The bitwise AND keeps only the record type flags that both the modified and
            // importing records carry.
            mergedData.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            mergedData.ActiveTimeZoneID = original.ActiveTimeZoneID.MergeDataStruct(modified.ActiveTimeZoneID, importing.ActiveTimeZoneID);
            mergedData.CustomTimeZoneData = original.CustomTimeZoneData.MergeDataStruct(modified.CustomTimeZoneData, importing.CustomTimeZoneData);

            // The merged list always has as many timers as the modified record, so importing
            // timers beyond that count are dropped.
            for (var index = 0;
                index < modified.TimerValues.Count;
                index++)
            {
                TimeLiveTimerData originalTimerData;
                var modifiedTimerData = modified.TimerValues[index];
                // With modified holding 3 timers and original 2, index 2 has no original entry, so
                // the modified timer is copied unchanged.
                if (!original.TimerValues.TryGetAt(
                    index,
                    out originalTimerData))
                {
                    mergedData.TimerValues.Add(
                        (TimeLiveTimerData)modifiedTimerData.CloneUnfrozen());
                    continue;
                }
                TimeLiveTimerData importingTimerData;
                if (!importing.TimerValues.TryGetAt(index, out importingTimerData))
                {
                    mergedData.TimerValues.Add(
                        (TimeLiveTimerData)modifiedTimerData.CloneUnfrozen());
                    continue;
                }

                // All three timers exist at this index, so MergeDataClass is called on the
                // original timer with the other two.
                var mergedTimerData =
                    (TimeLiveTimerData)originalTimerData.MergeDataClass(
                        modifiedTimerData,
                        importingTimerData)
                        .CloneUnfrozen();

                mergedData.TimerValues.Add(
                    (TimeLiveTimerData)mergedTimerData.CloneUnfrozen());
            }
            return mergedData;
        }

        /// <summary>
        /// Changes toUpdate in place, including its timer entries; the manager arguments are not
        /// used.
        /// </summary>
        public void RemoveIdenticalInformation(
           RecordInfo toUpdate,
           IDataManager toUpdateManager,
           RecordInfo source,
           IDataManager sourceManager)
        {
            var lhs = (TimeLiveData)toUpdate;
            // With no source, the record is compared with itself, so every field that compares
            // equal to itself is cleared.
            var rhs = (TimeLiveData)(source ?? toUpdate);

            // Casting to int? compares the IDs as numbers, and two null IDs count as equal and are
            // cleared.
            if ((int?)lhs.ActiveTimeZoneID == (int?)rhs.ActiveTimeZoneID)
            {
                lhs.ActiveTimeZoneID = null;
            }

            if (lhs.CustomTimeZoneData == rhs.CustomTimeZoneData)
            {
                lhs.CustomTimeZoneData = null;
            }

            // Only positions present in both lists are compared. Timers past the shorter list keep
            // their ClockOptionsEnable.
            for (int i = 0; i < lhs.TimerValues.Count && i < rhs.TimerValues.Count; i++)
            {
                var lhsTimerData = lhs.TimerValues[i];
                var rhsTimerData = rhs.TimerValues[i];

                if (lhsTimerData.ClockOptionsEnable == rhsTimerData.ClockOptionsEnable)
                {
                    lhsTimerData.ClockOptionsEnable = null;
                }
            }
        }
    }
}
