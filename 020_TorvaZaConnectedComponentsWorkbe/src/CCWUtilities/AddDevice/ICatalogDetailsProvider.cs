using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    /// <summary>
    /// Reads per-device texts and version lists from the device catalog. Text lookups choose the
    /// entry by culture LCID.
    /// </summary>
    public interface ICatalogDetailsProvider
    {
        string GetDeviceDescriptionById(string deviceId, CultureInfo cultureInfo);

        string GetDeviceAdditionalDescriptionById(string deviceId, CultureInfo cultureInfo);

        /// <summary>
        /// Returns null when the device or its version data is missing.
        /// </summary>
        Version[] GetSupportedProjectVersionById(string deviceId);

        /// <summary>
        /// Get the keyword from Catalog XML file.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        string GetDeviceKeywordById(string deviceId, CultureInfo cultureInfo);

        /// <summary>
        /// Finds all keywords based on current language and consolidates them.
        /// </summary>
        ObservableCollection<SearchTag> GetAllKeywordsAndMerge();

        /// <summary>
        /// Returns an empty string when no device has the given Name.
        /// </summary>
        string GetDeviceCatalogIdByProductName(string productName);
    }
}
