using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Merges and removes duplicate live language data in the cache.
    /// </summary>
    public class DeviceLanguageLiveUtilityAdapter : ILiveUtilityAdapter
    {
        #region Methods

        public RecordInfo CreateEmptyData()
        {
            return new DeviceLanguageLiveData();
        }

        public System.Version MaxSupportedVersion => DpiModuleData.Version1_1;

        /// <summary>
        /// Merges info together in cache
        /// </summary>
        /// <param name="originalValue">Unmodified data associated with current value</param>
        /// <param name="modifiedValue">Data that is to be combined with imported data</param>
        /// <param name="importingValue">Data to combine into current data</param>
        /// <returns>Combined results</returns>
        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            DeviceLanguageLiveData outgoing = new DeviceLanguageLiveData();

            DeviceLanguageLiveData original = (DeviceLanguageLiveData)originalValue;
            DeviceLanguageLiveData modified = (DeviceLanguageLiveData)modifiedValue;
            DeviceLanguageLiveData importing = (DeviceLanguageLiveData)importingValue;

            // The merged version is capped at Version1, whatever versions the inputs have.
            outgoing.Version = Math2.Min(modified.Version, importing.Version, DpiModuleData.Version1);

            // Only record types present in both the modified and the importing data are kept.
            outgoing.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // A language the user has not changed takes the imported value. A local change wins
            // over the import.
            outgoing.Language = original.Language == modified.Language ? importing.Language : modified.Language;

            return outgoing;
        }

        /// <summary>
        /// Remove anything in current that is identical to value in previous database
        /// </summary>
        /// <param name="toUpdate">Cache data that can be updated</param> 
        /// <param name="toUpdateManager">Manager associated with cache data</param>
        /// <param name="source">Data that may be identical to cache data</param>
        /// <param name="sourceManager">Manager associated with new data</param>
        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            DeviceLanguageLiveData update = (DeviceLanguageLiveData)toUpdate;
            DeviceLanguageLiveData currentData = (DeviceLanguageLiveData)source;

            // A language equal to the source is set to null, so only real differences stay in the
            // cache.
            if (update.Language == currentData.Language)
            { update.Language = null; }
        }
        #endregion
    }
}
