namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	/// <summary>
	/// Status of the High Speed Trend feature.
	/// </summary>
	public enum Status : byte
	{
		/// <summary>
		/// The trend feature is currently not configured.
		/// </summary>
		NotConfigured,

		/// <summary>
		/// The trend feature is configured but is currently disabled.
		/// </summary>
		Disabled,

		/// <summary>
		/// The trend feature is configured and is enabled, but the trigger condition has not yet occurred.
		/// </summary>
		Enabled,

		/// <summary>
		/// The trend feature is configured, is enabled and the trigger condition has occurred.
		/// </summary>
		Triggered,

		/// <summary>
		/// The trend feature has been completed and the data from the trend is now ready.
		/// </summary>
		Complete
	}
}
