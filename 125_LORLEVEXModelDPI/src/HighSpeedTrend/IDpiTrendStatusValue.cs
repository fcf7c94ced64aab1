namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Gets the status of the High Speed Trend.
	/// </summary>
	public interface IDpiTrendStatusValue : IChangingData<TrendStatus>, ITrendData
	{
		/// <summary>
		/// Gets the manager of DPI High Speed Trend.
		/// </summary>
		IDpiHighSpeedTrendClass Manager { get; }
	}
}
