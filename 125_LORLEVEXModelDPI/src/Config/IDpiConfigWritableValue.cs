using System;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// This interface is used to create a Block wrapper around DPI configuration block data.
	/// </summary>
	/// <remarks>
	/// Config blocks group all data that only has one instance of data.
	/// They are limited by size of each block, which binds data to them.  For example, 1000 items could bind
	/// so many parameters data together, and device adds padding to make sure it fits within the block.
	/// </remarks>
	public interface IDpiConfigWritableValue
	{
		/// <summary>
		/// gets the instance and type id this class manages.
		/// </summary>
		DpiConfigId GetConfigId();
		/// <summary>
		/// gets all of the configuration data with gaps between the data filled with data from the device.
		/// </summary>
		/// <param name="requiredData">the data filter used from the parsed data, null gets it all.</param>
		/// <param name="includeDefaultData">true includes device defaults to fill gaps, false sends only parsed data</param>
		DpiConfigDataPiece GetConfigPart(DpiConfigParsedData requiredData, Boolean includeDefaultData);
		/// <summary>
		/// applies the parsed data to this value
		/// </summary>
		/// <param name="resetToDefaultByDefault">whether the values are reset to defaults before the parsed data is applied.</param>
		/// <param name="parsedData">the data available when we stop stepping through file</param>
		Result ApplyValue(Boolean resetToDefaultByDefault, DpiConfigParsedData parsedData);
	}
}
