/*
 * Connects the live-data cache to a parameters manager. SetData casts the incoming record to
 * ParameterLiveData and passes it on with its options, timestamp and update set. GetData returns
 * whatever record the manager builds for the requested types.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersLiveCacheAdapter : ILiveCacheAdapter
    {
        #region properties

        public IDpiBasicParametersClass Manager
        {
            get;
        }
        #endregion
        public ParametersLiveCacheAdapter(IDpiBasicParametersClass manager)
        {
            this.Manager = manager;
        }

        #region ILiveCacheAdapter methods

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp,
            UpdatedDataSet updater)
        {
            // The cast throws InvalidCastException for any record type other than
            // ParameterLiveData.
            ParameterLiveData data = (ParameterLiveData)recordData;

            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
        #endregion
    }
}
