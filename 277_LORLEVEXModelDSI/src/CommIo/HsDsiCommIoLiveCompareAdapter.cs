/*
 * Connects the live cache to a comm I/O manager by forwarding both directions unchanged. SetData
 * casts the record to HsDsiCommIoLiveData, so any other record type throws InvalidCastException,
 * and GetData returns whatever the manager's GetLiveData produces.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiCommIoLiveCompareAdapter : ILiveCacheAdapter
    {
        public IHsDsiCommIoClass Manager { get; }

        public HsDsiCommIoLiveCompareAdapter(IHsDsiCommIoClass manager)
        {
            Manager = manager;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var data = (HsDsiCommIoLiveData)recordData;
            options |= SetLiveDataOptions.None;

            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
