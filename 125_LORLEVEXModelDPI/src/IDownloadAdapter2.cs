using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is used by the Export and Configuration classes to allow extra items to be downloaded.
    /// </summary>
    /// <remarks>
    /// This adds a pre-test to confirm the downloadability of the such features.
    /// </remarks>
    public interface IDownloadAdapter2 : IDownloadAdapter
    {
        /// <summary>
        /// Pre-Downloads tests for any of the items on the adapter.
        /// </summary>
        /// <param name="token">The Task Token used to monitor task cancellation and pauses.</param>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        /// <exception cref="DpiConfigFailure">When there will be a problem.</exception>
        void PreDownloadTest(TaskToken token, bool includeDefaultData);
    }
}
