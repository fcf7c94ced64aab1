/*
 * Merges and trims live file-group records, the per-file and per-group name and element data.
 * MergeData performs a three-way merge of original, modified and importing records, working first
 * by file number and then by group number. RemoveIdenticalInformation removes from one record
 * every group that matches the source group with the same numbers, and then any file left with no
 * groups.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DSI.FileGroups
{
    public class FileGroupsLiveUtilityAdapter : ILiveUtilityAdapter
    {
        #region ILiveUtilityAdapter Members

        public RecordInfo CreateEmptyData()
        {
            return new FileGroupsLiveData();
        }

        /// <summary>
        /// Only files present in the modified record are walked, so a file that exists only in the
        /// importing record does not appear in the result.
        /// </summary>
        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            var retval = new FileGroupsLiveData();
            var originalValueData = (FileGroupsLiveData)originalValue;
            var modifiedValueData = (FileGroupsLiveData)modifiedValue;
            var importingValueData = (FileGroupsLiveData)importingValue;

            // The merged version is the lowest of the two inputs and the highest version this
            // module supports.
            retval.Version = Math2.Min(modifiedValueData.Version, importingValueData.Version, DsiModuleData.Version2_PF520);
            // The bitwise AND keeps only the record types present in both the modified and the
            // importing record.
            retval.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            foreach (var modifiedFileDatum in modifiedValueData.FileData)
            {
                FileGroupsLiveFileData originalFileDatum;
                var fileIndex = modifiedFileDatum.Key;
                FileGroupsLiveFileData modifiedFileDatum1 = modifiedFileDatum.Value;

                // Если файл был добавлен, то просто добавляем, т.к. индексы будут уникальны
                if (originalValueData.FileData.TryGetValue(fileIndex, out originalFileDatum)) 
                {
                    FileGroupsLiveFileData importingFileDatum;
                    // The file is missing from the importing record, so the modified copy is taken
                    // whole.
                    if (!importingValueData.FileData.TryGetValue(fileIndex, out importingFileDatum))
                    {
                        retval.FileData.Add(fileIndex, (FileGroupsLiveFileData)modifiedFileDatum1.CloneUnfrozen()); 
                    }
                    else
                    {
                        // Теперь нужно слить группы
                        FileGroupsLiveFileData fileDatum = new FileGroupsLiveFileData();
                        // A file in all three records gets a fresh container that is filled group
                        // by group using the same rules.
                        retval.FileData[fileIndex] = fileDatum;

                        foreach (var modifiedGroupDatum in modifiedFileDatum1.GroupData)
                        {
                            FileGroupsLiveGroupData originalGroupDatum;
                            var groupIndex = modifiedGroupDatum.Key;
                            var modifiedGroupDatum1 = modifiedGroupDatum.Value;

                            // Если группа была добавлена, то просто добавляем, т.к. индексы будут уникальны
                            if (!originalFileDatum.GroupData.TryGetValue(groupIndex, out originalGroupDatum))
                            {
                                fileDatum.GroupData.Add(groupIndex, (FileGroupsLiveGroupData)modifiedGroupDatum1.CloneUnfrozen()); 
                            }
                            else
                            {
                                FileGroupsLiveGroupData importingGroupDatum;
                                if (!importingFileDatum.GroupData.TryGetValue(groupIndex, out importingGroupDatum))
                                {
                                    fileDatum.GroupData.Add(groupIndex, (FileGroupsLiveGroupData)modifiedGroupDatum1.CloneUnfrozen());
                                }
                                else
                                {
                                    // Мержим группу
                                    FileGroupsLiveGroupData groupDatum = (FileGroupsLiveGroupData)originalGroupDatum.MergeDataClass(modifiedGroupDatum1, importingGroupDatum).CloneUnfrozen();

                                    fileDatum.GroupData[groupIndex] = groupDatum;
                                    
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A file absent from the original record is new in the modified record and is
                    // copied as it is.
                    retval.FileData.Add(fileIndex, (FileGroupsLiveFileData)modifiedFileDatum1.CloneUnfrozen());
                }

            }

            return retval;

        }

        /// <summary>
        /// Both records must be FileGroupsLiveData. Only toUpdate is changed, and the managers are
        /// not used.
        /// </summary>
        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {

            var toUpdateData = (FileGroupsLiveData)toUpdate;
            var sourceData = (FileGroupsLiveData)source;

            IDictionary<ushort, FileGroupsLiveFileData> fileData = toUpdateData.FileData;
            
            // files
            foreach (var fileDataPair in fileData.ToList())
            {
                // Files that do not exist in the source are left untouched.
                if (sourceData.FileData.ContainsKey(fileDataPair.Key))
                {
                    // groups
                    foreach (var groupData in fileDataPair.Value.GroupData.ToList())
                    {
                        // A group missing from the source file is skipped.
                        FileGroupsLiveGroupData groupSourceData;
                        if (!sourceData.FileData[fileDataPair.Key].GroupData.TryGetValue(groupData.Key, out groupSourceData))
                        {
                            continue;
                        }
                        // A group is removed only when both its name and its element sequence
                        // equal those of the source group.
                        if ((groupData.Value.Name == groupSourceData.Name) && groupData.Value.Elements.SequenceEqual2(groupSourceData.Elements))
                        {
                            toUpdateData.FileData[fileDataPair.Key].GroupData.Remove(groupData.Key);
                        }
                    }

                    // A file whose groups have all been removed is itself dropped from toUpdate.
                    if (fileDataPair.Value.GroupData.IsNullOrEmpty())
                    {
                        toUpdateData.FileData.Remove(fileDataPair);
                    }
                }
            }
        }

        #endregion



    }
}
