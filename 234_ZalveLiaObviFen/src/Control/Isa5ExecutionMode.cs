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
		CycleToCycle,

		// The two modes 068's resources store as their ExecMode flag (true for Safe); no file
		// gives their values, so the next free ones are taken.
		Fast,
		Safe,
	}
}
