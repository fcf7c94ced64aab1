using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Interface that supports uploading piecemeal data
    /// </summary>
    public interface IUploadAdapter
    {
        /// <summary>
        /// Gets the upload piecemeal load ratio for the given record type
        /// </summary>
        /// <param name="recordType">The record type to get the upload ratio for</param>
        /// <returns>The ratio of bytes per percent complete</returns>
        UInt32? GetUploadPiecemealLoadRatio(RecordTypes recordType);

        /// <summary>
        /// The task to perform with a specific record type
        /// </summary>
        /// <param name="token">The token used for a timeout in case communication fails</param>
        /// <param name="recordType">The type of task to perform</param>
        void UploadPiecemeal(TaskToken token, RecordTypes recordType);

        /// <summary>
        /// Sets the Node State to Ready. It is expected that the node is in an inactive connection node state for this function
        /// </summary>
        void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater);
    }
}
