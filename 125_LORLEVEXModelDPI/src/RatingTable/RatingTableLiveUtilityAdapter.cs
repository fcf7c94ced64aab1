/*
 * Supplies empty records, three-way merging and removal of duplicate values for rating-table live
 * data, casting each RecordInfo argument to RatingTableLiveData.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using System;

    public class RatingTableLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new RatingTableLiveData();
        }

        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1_1; }
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            RatingTableLiveData ret = new RatingTableLiveData();
            RatingTableLiveData orig = (RatingTableLiveData)originalValue;
            RatingTableLiveData mod = (RatingTableLiveData)modifiedValue;
            RatingTableLiveData import = (RatingTableLiveData)importingValue;

            // The merged version is the lowest of the modified and importing versions, and it is
            // never higher than Version1.
            ret.Version = Math2.Min(mod.Version, import.Version, DpiModuleData.Version1);

            // Only record types present in both inputs survive. For example, modified
            // VolatileData|Database with importing Database gives Database.
            ret.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            ret.RatingCode = orig.RatingCode.MergeDataStruct(mod.RatingCode, import.RatingCode);
            ret.RatingOptions = orig.RatingOptions.MergeDataStruct(mod.RatingOptions, import.RatingOptions);

            return ret;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            RatingTableLiveData nToUpdate = (RatingTableLiveData)toUpdate;
            RatingTableLiveData nSource = (RatingTableLiveData)source;

            // Values equal to the source's are set to null, so only the differences remain.
            // RatingCode is not compared and stays as it is.
            if (nToUpdate.RatingOptions == nSource.RatingOptions) nToUpdate.RatingOptions = null;
            if (nToUpdate.RatingOptionsActual == nSource.RatingOptionsActual) nToUpdate.RatingOptionsActual = null;
        }
    }
}
