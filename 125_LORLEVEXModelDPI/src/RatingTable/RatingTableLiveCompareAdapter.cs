/*
 * Connects the live-data cache to a rating-table manager. SetData forwards a RatingTableLiveData
 * to the manager. GetData fetches live data and, when CompareClassNotParameters is false, clears
 * both rating-options values so the returned record carries neither.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using System;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingTableLiveCompareAdapter : ILiveCacheAdapter
    {
        public IDpiRatingTableClass Manager { get; }
        public RatingTableLiveCompareAdapter(IDpiRatingTableClass manager)
        {
            Manager = manager;
        }

        #region "ILiveCacheAdapter"


        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // recordData must be a RatingTableLiveData, or the cast throws.
            RatingTableLiveData liveData = (RatingTableLiveData)recordData;
            Manager.SetLiveData(liveData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            RatingTableLiveData liveData = Manager.GetLiveData(loadTypes, options);
            // A null result from the manager is returned as is.
            if (liveData.IsNotNull() && Manager.CompareClassNotParameters == false)
            {
                liveData.RatingOptions = null;
                liveData.RatingOptionsActual = null;
            }
            return liveData;
        }
        #endregion
    }
}
