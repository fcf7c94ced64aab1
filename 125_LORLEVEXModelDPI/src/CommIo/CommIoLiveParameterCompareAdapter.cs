using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// This class is the live adapter used to create host writes that only includes DPI parameters that 
    /// have changed from current device values
    /// </summary>
    public class CommIoLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        /// <summary>
        ///  property for the communication manager
        /// </summary>
        public IDpiCommIoClass CommManager { get; }

        /// <summary>
        ///  property for the host manager
        /// </summary>
        public IDpiHostIoClass HostManager { get; }

        /// <summary>
        ///  property for the underlying live cache adapter
        /// </summary>
        public ILiveCacheAdapter BaseAdapter { get; }

        /// <summary>
        /// CommIoLiveParameterCompareAdapter
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="baseAdapter"></param>
        public CommIoLiveParameterCompareAdapter(IDpiCommIoClass manager, ILiveCacheAdapter baseAdapter)
        {
            CommManager = manager;
            BaseAdapter = baseAdapter;
        }

        /// <summary>
        /// CommIoLiveParameterCompareAdapter
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="baseAdapter"></param>
        public CommIoLiveParameterCompareAdapter(IDpiHostIoClass manager, ILiveCacheAdapter baseAdapter)
        {
            HostManager = manager;
            BaseAdapter = baseAdapter;
        }

        /// <summary>
        /// Live adapter base for all parameter records.
        /// </summary>
        /// <param name="recordData"></param>
        /// <param name="options"></param>
        /// <param name="utcTimeStamp"></param>
        /// <param name="updater"></param>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// get data for all parameter records.
        /// </summary>
        /// <param name="loadTypes"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Limit host write values to only loding LiveData that has changed...
            options |= GetLiveDataOptions.None;
            // The hard cast assumes the base adapter returns ParameterLiveData, and it throws
            // InvalidCastException for any other record type.
            ParameterLiveData liveData =
                (ParameterLiveData) BaseAdapter?.GetData(loadTypes, options);
            if (liveData.IsNull())
            {
                return null;
            }
            if (CommManager.IsNotNull() && CommIoUploadDownloadAdapter.HasProxy(CommManager) )
            {
                // Proxies need all data
                return liveData;
            }
            // The host-manager fallback runs only when CommManager is null, which holds because
            // the two constructors set exactly one of the managers.
            IoParameterSetType hostWriteChoice = CommManager?.CompareClassNotParameters ??
                                                 HostManager.CompareClassNotParameters;
            if (hostWriteChoice == IoParameterSetType.None)
            {
                return liveData;
            }
            ParameterLiveItemData notMatched = new ParameterLiveItemData();
            foreach (IDpiBasicParameterItem dup in CommManager?.GetCommIoParameters(hostWriteChoice) ??
                                                   HostManager.GetCommIoParameters(hostWriteChoice))
            {
                // Only parameters owned by this manager's own parameter list are compared;
                // parameters linked from elsewhere stay in the output.
                if (dup.Manager == (CommManager?.Parameters ?? HostManager.Parameters) &&
                    liveData.Parameters.TryGetValue(dup.Instance, out ParameterLiveItemData loadedData))
                {
                    // This nulls the value on the stored entry itself. If that entry then equals
                    // an empty item, it held nothing but a value, and it is dropped from the host
                    // write.
                    loadedData.Value = null;
                    if (loadedData.Equals(notMatched))
                    {
                        liveData.Parameters.Remove(dup.Instance);
                    }
                }
            }
            return liveData;
        }
    }
}
