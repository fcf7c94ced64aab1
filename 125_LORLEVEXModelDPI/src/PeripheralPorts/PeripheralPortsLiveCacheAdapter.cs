/*
 * Connects the live-data cache to a peripheral-ports manager. It passes records and timestamps
 * straight to the manager's SetLiveData and GetLiveData and keeps no state beyond that manager.
 */
using System;
using LORLEVEX.Model.Core;

// ReSharper disable once CheckNamespace
namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDpiPeripheralPortsClass Manager { get; }

        public PeripheralPortsLiveCacheAdapter(IDpiPeripheralPortsClass manager)
        {
            Manager = manager;
        }

        /// <summary>
        /// The record must be a PeripheralPortsLiveData, or the cast throws before the manager is
        /// called.
        /// </summary>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var liveData = (PeripheralPortsLiveData) recordData;
            Manager.SetLiveData(liveData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
