namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents a property that holds the current active mode of the High Speed Trend.
	/// </summary>
	public interface IDpiActiveModeValue : IWritableData<ushort>, ITrendData
	{
		/// <summary>
		/// Gets the manager of DPI High Speed Trend.
		/// </summary>
		IDpiHighSpeedTrendClass Manager { get; }
	}
}
