using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    ///  This is used by the Import and Configuration classes to allow more extending of the IDpiConfigClass features.
    /// </summary>
    public interface IUploadAdapter
    {
        /// <summary>
        /// How much time out of 100% is doing the job of this Adapter.
        /// </summary>
        /// <param name="token">The task token to monitor cancellation</param>
        /// <param name="recordTypes">The types of records to upload.</param>
        /// <param name="blocksWillBeProvided">If the data will be provided</param>
        /// <returns>The load ratio.</returns>
        uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided);

        /// <summary>
        /// Reads the device's data for this Upload adapter.
        /// </summary>
        /// <param name="token">A means to cancel or pause the upload.</param>
        /// <param name="recordTypes">The types of records to upload, such as groups and timer configs.</param>
        /// <param name="data">contains all uploaded data, and then collects the info fromsub-adapters.</param>
        /// <param name="updater">The dataset between items that can update each other.</param>
        /// <param name="utcTimeStamp">The time when the data was read.</param>
        void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, System.DateTime utcTimeStamp, UpdatedDataSet updater);
    }
}
