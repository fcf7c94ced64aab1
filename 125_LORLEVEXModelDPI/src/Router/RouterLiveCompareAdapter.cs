using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.Model.DPI.Router
{
    /// <summary>
    /// Adapts dpi or standard drive router to interface ILiveCacheAdapter
    /// </summary>
    public class RouterLiveCompareAdapter : ILiveCacheAdapter
    {
        /// <summary> Gets the router that is adapted </summary>
        public IDpiRouterClass Manager { get; }

        /// <summary> Initializes a new instance of the <see cref="RouterLiveCompareAdapter"/> class. </summary>
        /// <param name="manager">The router or standard drive router.</param>
        public RouterLiveCompareAdapter(IDpiRouterClass manager) { Manager = manager; }

        /// <summary>
        /// Set Router data.
        /// </summary>
        /// <param name="recordData">Record to be stored to DPI Inverter</param>
        /// <param name="options">Set data options</param>
        /// <param name="utcTimeStamp">Sets all parameters read to the UTC date time stamp</param>
        /// <param name="updater">Optional: updater if none pass as null</param>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            RouterLiveData data = (RouterLiveData)recordData;
            // Partial writes are always allowed, so fields the router does not support are skipped
            // rather than failing the write.
            options |= SetLiveDataOptions.SkipMissingData;
            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// Gets Router data.
        /// </summary>
        /// <param name="loadTypes">Record types to be loaded, live or non-live or both</param>
        /// <param name="options">Get data options</param>
        /// <returns><see cref="RecordInfo"/> filled with data</returns>
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Only routers flagged to be compared as a class give data here; others return null
            // and take no part in the compare.
            if (!Manager.CompareClassNotParameters)
                return null;
            // Partial data is allowed so a router that answers only some fields still gives a
            // record to compare.
            options |= GetLiveDataOptions.None;
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
