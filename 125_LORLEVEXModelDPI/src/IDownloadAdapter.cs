using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is used by the Export and Configuration classes to allow more extending of the IDpiConfigClass features.
    /// </summary>
    public interface IDownloadAdapter
    {
        /// <summary>
        /// Gets the data to download.
        /// </summary>
        /// <param name="requiredData">What data is to be returned by the call.</param>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData);
    }
}
