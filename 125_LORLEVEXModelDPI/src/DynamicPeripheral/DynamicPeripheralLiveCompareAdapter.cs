/*
 * Connects a dynamic peripheral manager to the live cache for comparison. SetData casts the record
 * to DynamicPeripheralLiveData and hands it to the manager. GetData returns live data only when
 * the manager's CompareClassNotParameters flag is set.
 */
using System;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveCompareAdapter : ILiveCacheAdapter
    {
        public IDpiDynamicPeripheralClass Manager { get; }

        public DynamicPeripheralLiveCompareAdapter(IDpiDynamicPeripheralClass manager)
        {
            this.Manager = manager;
        }

        #region ILiveCacheAdapter Members

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The cast throws InvalidCastException if the record is any other RecordInfo type.
            DynamicPeripheralLiveData data = (DynamicPeripheralLiveData)recordData;
            options = options | SetLiveDataOptions.None;
            this.Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Returning null means this adapter supplies nothing for comparison. Otherwise the
            // request goes to the manager.
            if (!this.Manager.CompareClassNotParameters)
                return null;
            options = options | GetLiveDataOptions.None;
            return this.Manager.GetLiveData(loadTypes, options);
        }

        #endregion
    }
}
