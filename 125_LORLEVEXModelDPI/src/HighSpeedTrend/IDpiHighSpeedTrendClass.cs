using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using System.Collections.Generic;

	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents the class featureDPIHighSpeedTrend.
	/// </summary>
	[Guid("9BCE62C6-E3A1-4E3A-B708-8B89FDB51B49")]
	public interface IDpiHighSpeedTrendClass : IDpiModuleData
	{
		/// <summary>
		/// Gets or sets the definition data for DPI High Speed Trend.
		/// </summary>
		HighSpeedTrendDefinitionData DefinitionData { get; set; }

		/// <summary>
		/// Gets the read-only collection of configured trend options.
		/// </summary>
		IList<TrendConfigurationOption> TrendConfigurationOptions { get; }

		/// <summary>
		/// Gets the miscellaneous trigger options for High Speed Trend.
		/// </summary>
		TriggerOptions TriggerOptions { get; }

		/// <summary>
		/// Gets the option support bits associated with High Speed Trending.
		/// </summary>
		OptionSupportBits OptionSupportBits { get; }

		/// <summary>
		/// Gets the property to retrieve the currently active mode of High Speed Trending.
		/// </summary>
		IDpiActiveModeValue ActiveMode { get; }

		/// <summary>
		/// Gets the object representing the High Speed Trend Status.
		/// </summary>
		IDpiTrendStatusValue TrendStatus { get; }

		/// <summary>
		/// Gets the object representing the High Speed Trend Command.
		/// </summary>
		IDpiTrendCommandValue TrendCommand { get; }
	}
}
