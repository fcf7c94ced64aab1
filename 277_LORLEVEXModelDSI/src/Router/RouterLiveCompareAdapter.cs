/*
 * Adapts a router manager to the live cache interface by passing records straight through to the
 * manager's SetLiveData and GetLiveData. Reads are served only when the manager's
 * CompareClassNotParameters flag is set.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.Core;
using System;

namespace LORLEVEX.Model.DSI.Router
{
    public class RouterLiveCompareAdapter : ILiveCacheAdapter
    {
        public IDsiRouterClass Manager { get; }

        public RouterLiveCompareAdapter(IDsiRouterClass manager)
        {
            Manager = manager;
        }

        public void SetData(RecordInfo recordData,
                            SetLiveDataOptions options,
                            DateTime utcTimeStamp,
                            UpdatedDataSet updater)
        {
            Guard.ArgumentNotNull(recordData, "recordData");
            Guard.ArgumentNotNull(updater, "updater");
            // This direct cast throws InvalidCastException if the record is not a RouterLiveData.
            // The null checks above run before it.
            RouterLiveData liveData = (RouterLiveData)recordData;
            options |= SetLiveDataOptions.None;
            Manager.SetLiveData(liveData,
                                options,
                                utcTimeStamp,
                                updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes,
                                  GetLiveDataOptions options)
        {
            // When the flag is clear, the adapter reports no data at all and never queries the
            // manager.
            if (!Manager.CompareClassNotParameters)
            {
                return null;
            }
            options |= GetLiveDataOptions.None;
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
