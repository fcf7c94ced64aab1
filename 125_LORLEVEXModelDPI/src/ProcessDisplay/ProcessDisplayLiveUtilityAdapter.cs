/*
 * Creates empty live process display records and merges three versions of one record: original,
 * modified and importing. The result takes the lowest version, keeps only the record type flags
 * common to modified and importing, and merges items by index.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    public class ProcessDisplayLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new ProcessDisplayLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            ProcessDisplayLiveData merge = new ProcessDisplayLiveData();
            ProcessDisplayLiveData original = (ProcessDisplayLiveData)originalValue;
            ProcessDisplayLiveData modified = (ProcessDisplayLiveData)modifiedValue;
            ProcessDisplayLiveData other = (ProcessDisplayLiveData)importingValue;

            // The merged version is the smallest of modified, importing and Version1, so the
            // result claims no newer version than any of them. The record type is a bitwise AND,
            // so a flag survives only if both inputs set it.
            merge.Version = Math2.Min(modified.Version, other.Version, DpiModuleData.Version1);
            merge.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // The loop runs over the modified record's indexes, so items at higher indexes in
            // original or importing are dropped. If either original or importing lacks index i,
            // the modified item is copied; otherwise the three items are merged on the original.
            // Each added item is an unfrozen clone.
            for (int i = 0; i < modified.ProcessDisplays.Count; ++i)
            {
                ProcessDisplayItemLiveData originalItem, otherItem;
                ProcessDisplayItemLiveData modifiedItem = modified.ProcessDisplays[i];

                if (!original.ProcessDisplays.TryGetAt(i, out originalItem))
                {
                    merge.ProcessDisplays.Add((ProcessDisplayItemLiveData)modifiedItem.CloneUnfrozen());
                    continue;
                }

                if (!other.ProcessDisplays.TryGetAt(i, out otherItem))
                {
                    merge.ProcessDisplays.Add((ProcessDisplayItemLiveData)modifiedItem.CloneUnfrozen());
                    continue;
                }

                ProcessDisplayItemLiveData mergedPid = originalItem.MergeDataClass(modifiedItem, otherItem);
                merge.ProcessDisplays.Add((ProcessDisplayItemLiveData)mergedPid.CloneUnfrozen());
            }

            return merge;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
        }
    }
}
