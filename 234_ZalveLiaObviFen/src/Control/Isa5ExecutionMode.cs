namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Enumerates the execution modes.
	/// </summary>
	public enum Isa5ExecutionMode
	{
		/// <summary>
		/// Specifies real time mode.
		/// </summary>
		RealTime = 0,

		/// <summary>
		/// Specifies cycle to cycle mode.
		/// </summary>
		CycleToCycle
	}
}
