/*
 * Serves rating-table live data to both the live cache and the config/actual upload path, all
 * through one IDpiRatingTableClass manager. GetData, GetUploadRatio and both upload methods share
 * the same gate: nothing is read when the manager is not supported or its catalog's
 * ActualVoltageClassParameter is 0. UploadActuals and UploadConfigs read from different sources on
 * the manager, RatingManagementActual and RatingManagement. GetActualConfigSwapped builds a copy
 * whose actual and configured halves trade places.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using System;

    public class RatingTableLiveConfigActualAdapter : ILiveConfigActualAdapter, ILiveCacheAdapter
    {
        public IDpiRatingTableClass Manager { get; private set; }

        public RatingTableLiveConfigActualAdapter(IDpiRatingTableClass manager)
        {
            Manager = manager;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Unlike GetData, SetData is not gated and forwards any record; the cast throws
            // InvalidCastException if the record is not RatingTableLiveData.
            RatingTableLiveData nRecordData = (RatingTableLiveData)recordData;
            Manager.SetLiveData(nRecordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!Manager.IsSupported)
            {
                return null;
            }
            if (Manager.CatalogData.ActualVoltageClassParameter == 0)
            {
                return null;
            }

            return Manager.GetLiveData(loadTypes, options);
        }

        /// <summary>
        /// Uses the same two gates as GetData, so an unsupported manager, or one without an actual
        /// voltage class parameter, contributes 0 to the upload ratio.
        /// </summary>
        public uint GetUploadRatio()
        {
            if (!Manager.IsSupported)
            {
                return 0u;
            }
            if (Manager.CatalogData.ActualVoltageClassParameter == 0)
            {
                return 0u;
            }

            return 2u;
        }

        public void UploadActuals(TaskToken token)
        {
            if (!Manager.IsSupported)
            {
                // A skipped upload still reports 1 on the token's progress before returning,
                // instead of reading.
                token.Progress.Report(1);
                return;
            }
            if (Manager.CatalogData.ActualVoltageClassParameter == 0)
            {
                token.Progress.Report(1);
                return;
            }

            Manager.RatingManagementActual.ReadRetry(token, true);
        }

        public void UploadConfigs(TaskToken token)
        {
            if (!Manager.IsSupported)
            {
                token.Progress.Report(1);
                return;
            }
            if (Manager.CatalogData.ActualVoltageClassParameter == 0)
            {
                token.Progress.Report(1);
                return;
            }

            Manager.RatingManagement.ReadRetry(token, true);
        }

        public RecordInfo GetActualConfigSwapped(RecordInfo record)
        {
            Guard.ArgumentNotNull(record, "record");
            RatingTableLiveData nRec = (RatingTableLiveData)record;
            RatingTableLiveData ret = new RatingTableLiveData();

            ret.Version = nRec.Version;

            // The volatile and NVS config flags are crossed while Database is kept. For example, a
            // record flagged VolatileData|Database comes back as ConfigNvsData|Database.
            if (nRec.RecordType.HasFlag(RecordTypes.VolatileData)) ret.RecordType |= RecordTypes.ConfigNvsData;
            if (nRec.RecordType.HasFlag(RecordTypes.ConfigNvsData)) ret.RecordType |= RecordTypes.VolatileData;
            if (nRec.RecordType.HasFlag(RecordTypes.Database)) ret.RecordType |= RecordTypes.Database;

            ret.RatingCode = nRec.RatingCode;
            // RatingOptions and RatingOptionsActual are swapped to match the crossed flags.
            // RatingCode and Version are copied unchanged.
            ret.RatingOptions = nRec.RatingOptionsActual;
            ret.RatingOptionsActual = nRec.RatingOptions;

            return ret;
        }
    }
}
