/*
 * Merges and trims DeviceLogix live records made of HLP bytes and software JSON. MergeData does a
 * three-way merge in which a change in the modified record beats the importing record.
 * RemoveIdenticalInformation blanks the parts of the first record that match the second.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    #region Utility adapter

    /// <summary>DPI ILiveUtilityAdapter.</summary>
    public class DeviceLogixLiveUtilityAdapter : ILiveUtilityAdapter
    {
        // ILiveAdapter methods
        [DebuggerStepThrough] public RecordInfo CreateEmptyData() { return new DeviceLogixLiveData(); }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            var mergeData = new DeviceLogixLiveData();
            DeviceLogixLiveData originalData = (DeviceLogixLiveData)originalValue;
            DeviceLogixLiveData originalModify = (DeviceLogixLiveData)modifiedValue;
            DeviceLogixLiveData originalImporting = (DeviceLogixLiveData)importingValue;
            // Version comes from Math2.Min over both incoming versions and Version1, and
            // RecordType keeps only the bits set in both the modified and the importing record.
            mergeData.Version = Math2.Min(originalModify.Version, originalImporting.Version, DpiModuleData.Version1);
            mergeData.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // For each field, a modified value that differs from the original wins; otherwise the
            // importing value is taken. Example: original HLP [1], modified [1] and importing [2]
            // give [2], while modified [3] gives [3] whatever is imported.
            if (!originalData.DlxHlpData.SequenceEqual2(originalModify.DlxHlpData))
            {
                mergeData.DlxHlpData.AddRange(originalModify.DlxHlpData);
            }
            else
            {
                mergeData.DlxHlpData.AddRange(originalImporting.DlxHlpData);
            }

            // Same rule for the software JSON, compared with the type's equality operator.
            if (originalData.SoftwareJson != originalModify.SoftwareJson)
            {
                mergeData.SoftwareJson = originalModify.SoftwareJson;
            }
            else
            {
                mergeData.SoftwareJson = originalImporting.SoftwareJson;
            }

            return mergeData;
        }
        public void RemoveIdenticalInformation(
            RecordInfo toUpdate,
            IDataManager toUpdateManager,
            RecordInfo source,
            IDataManager sourceManager)
        {
            // toUpdate is normally the ddb, source current unit
            DeviceLogixLiveData ddbData = (DeviceLogixLiveData)toUpdate;
            DeviceLogixLiveData liveData = (DeviceLogixLiveData)source;

            // The comparison is done by the manager of the record being updated, and an
            // isValueSame of 1 is the only result that clears its HLP bytes.
            var toUpdateCompare = ((IDpiDeviceLogixClass)toUpdateManager).CompareDlx(ddbData, liveData);

            // This is only used by the Device Store, which always has valid (zero length) HLP data.
            // The DDB will likewise have zero-length HLP data if we don't support HLP data.
            if (toUpdateCompare.isValueSame == 1)
                ddbData.DlxHlpData.Clear();

            // Ditto for the software JSON
            if (ddbData.SoftwareJson == liveData.SoftwareJson)
                ddbData.SoftwareJson = new SoftwareDlxJson(Enumerable.Empty<SoftwareDlxJsonItem>());
        }
    }
    #endregion
}
