namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	/// <summary>
	/// Command for the trend feature.
	/// </summary>
	public enum TrendCommand : byte
	{
		/// <summary>
		/// The trend feature is disabled.
		/// </summary>
		Disable,

		/// <summary>
		/// The trend feature is enabled.
		/// </summary>
		Enable,

		/// <summary>
		/// This function will only work in trend modes triggered on an event.
		/// In all other modes, it has no function. The Enable/ForceEnd function,
		/// effects the HST state machine which starts a trend capture, if the state
		/// machine is in the Enabled state and no trigger has occurred.
		/// </summary>
		ForceEnd,
	}
}
