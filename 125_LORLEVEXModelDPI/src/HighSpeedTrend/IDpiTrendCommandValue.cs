namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Gets or sets the property that allows to send a command to the High Speed Trend.
	/// </summary>
	public interface IDpiTrendCommandValue : IWritableData<TrendCommand>, ITrendData
	{
		/// <summary>
		/// Gets the manager of DPI High Speed Trend.
		/// </summary>
		IDpiHighSpeedTrendClass Manager { get; }
	}
}
