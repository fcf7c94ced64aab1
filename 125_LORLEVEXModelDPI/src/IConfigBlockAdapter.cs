using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is used by the Export and Configuration classes to allow more extending of the IDpiConfigClass features.
    /// </summary>
    public interface IConfigBlockAdapter
    {
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="resetToDefaultByDefault">Whether or not default data should be set when not present in the data to set.</param>
        /// <param name="data">The data to set from.</param>
        /// <param name="updater">The dataset between items that can update each other.</param>
        void SetData(bool resetToDefaultByDefault, DpiConfigParsedData data, UpdatedDataSet updater);

        /// <summary>
        /// Gets the parsed data.
        /// </summary>
        /// <param name="requiredData">What data is to be returned by the call.</param>
        /// <param name="includeDefaultData">True to fill in the data with default data.</param>
        List<DpiConfigDataPiece> GetData(DpiConfigParsedData requiredData, bool includeDefaultData);
    }
}
