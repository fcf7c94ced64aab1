/*
 * Passes live-cache reads and writes straight to the IDsiDpiExtensionsClass given to the
 * constructor and keeps no state of its own. SetData casts the record to DpiExtensionsLiveData, so
 * any other RecordInfo type throws InvalidCastException.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    public class DpiExtensionsLiveCacheAdapter : ILiveCacheAdapter
    {
        #region Constructor
        public IDsiDpiExtensionsClass Manager { get; }

        public DpiExtensionsLiveCacheAdapter(IDsiDpiExtensionsClass manager)
        {
            Manager = manager;
        }
        #endregion

        public void SetData(Core.RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            Manager.SetLiveData((DpiExtensionsLiveData)recordData, options, utcTimeStamp, updater);
        }

        public Core.RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
