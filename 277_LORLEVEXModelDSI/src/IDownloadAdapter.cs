using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Represents the class that helps an object download data
    /// </summary>
    public interface IDownloadAdapter
    {
        /// <summary>
        /// Gets the download data from the inheriting device
        /// </summary>
        /// <returns>The data to download</returns>
        List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData);
    }
}
