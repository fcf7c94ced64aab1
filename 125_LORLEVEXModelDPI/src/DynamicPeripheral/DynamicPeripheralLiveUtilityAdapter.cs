/*
 * Provides record-level helpers for dynamic peripheral live data: creating an empty record, a
 * three-way merge and stripping values that match another record. The merge walks the ports of the
 * modified record. It copies a port as-is when the original or the importing record lacks it, and
 * otherwise delegates to the item's MergeDataClass. RemoveIdenticalInformation nulls each value
 * equal to the source's and drops ports that end up with no values.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveUtilityAdapter : ILiveUtilityAdapter
    {
        #region ILiveUtilityAdapter implementation

        /// <summary>
        /// Create a new object containing no data
        /// </summary>
        /// <returns></returns>
        public RecordInfo CreateEmptyData()
        {
            return new DynamicPeripheralLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            DynamicPeripheralLiveData data = new DynamicPeripheralLiveData();

            DynamicPeripheralLiveData dataOriginal = (DynamicPeripheralLiveData)originalValue;
            DynamicPeripheralLiveData dataModified = (DynamicPeripheralLiveData)modifiedValue;
            DynamicPeripheralLiveData dataImporting = (DynamicPeripheralLiveData)importingValue;

            // Takes the lowest of the modified version, the importing version and Version1, so the
            // result never claims a newer version than either input or Version1.
            data.Version = Math2.Min(dataModified.Version, dataImporting.Version, DpiModuleData.Version1);

            // Only record types present in both the modified and the importing records survive.
            data.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // Only ports in the modified record appear in the result. Ports found only in the
            // original or the importing record are dropped.
            foreach (var pair in dataModified.Items.Keys)
            {
                // A port that is absent from the original counts as newly added, so the modified
                // data is taken unchanged.
                if (!dataOriginal.Items.TryGetValue(pair, out var originalPortData))
                {
                    data.Items.Add(pair, (DynamicPeripheralLiveItemData)dataModified.Items[pair].CloneUnfrozen());
                    continue;
                }

                DynamicPeripheralLiveItemData modifiedPortData = dataModified.Items[pair];

                // A port that the importing record lacks also keeps the modified data.
                if (!dataImporting.Items.TryGetValue(pair, out var importedPortData))
                {
                    data.Items.Add(pair, (DynamicPeripheralLiveItemData)dataModified.Items[pair].CloneUnfrozen());
                    continue;
                }

                DynamicPeripheralLiveItemData mergedData = originalPortData.MergeDataClass(modifiedPortData, importedPortData);

                // The merge result is cloned unfrozen, so the returned record can still be edited.
                mergedData = (DynamicPeripheralLiveItemData)mergedData.CloneUnfrozen();

                data.Items.Add(pair, mergedData);
            }

            return data;
        }

        /// <summary>
        /// Remove from @this all data that appears identical in @source
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <param name="source"></param>
        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            DynamicPeripheralLiveData dataToUpdate = (DynamicPeripheralLiveData)toUpdate;

            DynamicPeripheralLiveData dataSource = (DynamicPeripheralLiveData)source;

            // Keys are copied to a list first because ports may be removed from the dictionary
            // while looping.
            foreach (var port in dataToUpdate.Items.Keys.ToList())
            {
                if (dataSource.Items.TryGetValue(port, out var sourcePortData))
                {
                    DynamicPeripheralLiveItemData portData = dataToUpdate.Items[port];

                    // Comparison is by nullable value, so a value that is already null on both
                    // sides stays null.
                    if (portData.FirstSelectionParameterValue == sourcePortData.FirstSelectionParameterValue)
                        portData.FirstSelectionParameterValue = null;

                    if (portData.SecondSelectionParameterValue == sourcePortData.SecondSelectionParameterValue)
                        portData.SecondSelectionParameterValue = null;

                    if (portData.SelectorParameterValue == sourcePortData.SelectorParameterValue)
                        portData.SelectorParameterValue = null;

                    // A port whose three values all matched the source is removed. For example,
                    // {2,5,1} against {2,5,1} leaves nothing to keep.
                    if (portData.FirstSelectionParameterValue == null && portData.SecondSelectionParameterValue == null
                        && portData.SelectorParameterValue == null)
                        dataToUpdate.Items.Remove(port);
                }
            }
        }


        #endregion
    }
}
