/*
 * Forwards live-data reads and writes for device information to the IDpiDeviceInfoClass supplied
 * at construction. SetData casts the record to DeviceInfoLiveData first, so any other record type
 * throws InvalidCastException before the manager is reached.
 */
namespace LORLEVEX.Model.DPI.DeviceInfo
{
    using System;
    using LORLEVEX.Model.Core;

    public class DeviceInfoLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDpiDeviceInfoClass Manager { get; private set; } 

        public DeviceInfoLiveCacheAdapter(IDpiDeviceInfoClass manager)
        {
            this.Manager = manager;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var op = (DeviceInfoLiveData)recordData;
            this.Manager.SetLiveData(op, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return this.Manager.GetLiveData(loadTypes, options);
        }
    }
}
