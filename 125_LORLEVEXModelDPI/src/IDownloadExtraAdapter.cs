using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is used by the Export and Configuration classes to allow extra items to be downloaded.
    /// </summary>
    public interface IDownloadExtraAdapter : IDownloadAdapter
    {
        /// <summary>
        /// How much time out of 100% is doing the extra things.
        /// </summary>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        /// <returns>null for 1%</returns>
        uint? GetDownloadExtraLoadRatio(bool includeDefaultData);
        /// <summary>
        /// Programs the device with the extra download for this Download adapter.
        /// </summary>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        /// <param name="token">A means to cancel or pause the download.</param>
        void DownloadExtraConfigData(bool includeDefaultData, TaskToken token);
        /// <summary>
        /// Gets the extra download for this Download adapter.  Usually derived items.
        /// </summary>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        List<OnlineMessage> GetExtraDownload(bool includeDefaultData);
    }
}
