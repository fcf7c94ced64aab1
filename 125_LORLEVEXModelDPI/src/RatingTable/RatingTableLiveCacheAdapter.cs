/*
 * Lets the live cache read and write rating-table data by passing each call straight through to
 * the IDpiRatingTableClass manager given at construction, with no filtering or gating of its own.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using System;

    public class RatingTableLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDpiRatingTableClass Manager { get; private set; }

        public RatingTableLiveCacheAdapter(IDpiRatingTableClass manager)
        {
            Manager = manager;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The cast throws InvalidCastException when the record is any other RecordInfo type,
            // so callers must pass rating-table live data.
            RatingTableLiveData nRecordData = (RatingTableLiveData)recordData;
            Manager.SetLiveData(nRecordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
