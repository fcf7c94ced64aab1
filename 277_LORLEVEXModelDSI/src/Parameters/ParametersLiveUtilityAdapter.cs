/*
 * Supplies record-level utilities for live parameter data: an empty record, a three-way merge of
 * original, modified and importing records, and removal of entries that already match a source
 * record. All three work on ParametersLiveData dictionaries keyed by parameter number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.Parameters
{
    public class ParametersLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new ParametersLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            ParametersLiveData result = new ParametersLiveData();
            ParametersLiveData originalParamData = (ParametersLiveData)originalValue;
            ParametersLiveData modifiedParamData = (ParametersLiveData)modifiedValue;
            ParametersLiveData importingParamData = (ParametersLiveData)importingValue;

            // The version is the lowest of the modified version, the importing version and
            // Version1. Only record-type flags set in both the modified and importing records
            // survive.
            result.Version = Math2.Min(modifiedParamData.Version, importingParamData.Version, DsiModuleData.Version1);
            result.RecordType = modifiedValue.RecordType & importingValue.RecordType;
            // Keys from all three records are combined, so a parameter present in any one of them
            // is considered. A record lacking the key passes null to the merge.
            HashSet<ushort> allKeys = new HashSet<ushort>(originalParamData.Parameters.Keys);
            allKeys.UnionWith(modifiedParamData.Parameters.Keys);
            allKeys.UnionWith(importingParamData.Parameters.Keys);
            foreach (ushort key in allKeys)
            {
                ParametersLiveItemData origItemData;
                originalParamData.Parameters.TryGetValue(key, out origItemData);
                ParametersLiveItemData modItemData;
                modifiedParamData.Parameters.TryGetValue(key, out modItemData);
                ParametersLiveItemData importingItemData;
                importingParamData.Parameters.TryGetValue(key, out importingItemData);

                ParametersLiveItemData mergedData = DataExtensions.MergeDataClass(origItemData, modItemData, importingItemData);
                // A null merge result leaves that key out of the result.
                if (mergedData.IsNull()) continue;

                result.Parameters[key] = (ParametersLiveItemData)mergedData.CloneUnfrozen();
            }
            return result;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            ParametersLiveData sourceParams = (ParametersLiveData)toUpdate;
            ParametersLiveData sourceValue = (ParametersLiveData)source;
            // The keys are copied to a list first, because removing from a Dictionary while
            // enumerating it throws.
            List<ushort> keys = sourceParams.Parameters.Keys.ToList();
            foreach (ushort key in keys)
            {
                ParametersLiveItemData sourceValueParam;
                if (!sourceValue.Parameters.TryGetValue(key, out sourceValueParam)) continue;
                ParametersLiveItemData sourceParam = sourceParams.Parameters[key];
                // Compares the nullable values, so an entry unset in both records also counts as
                // identical and is removed. Keys absent from source are always kept.
                if (sourceParam.Value == sourceValueParam.Value)
                {
                    sourceParams.Parameters.Remove(key);
                }
            }
        }
    }
}
