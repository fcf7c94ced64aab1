namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Enumerates the types of tables you can embed into reports.
	/// </summary>
	public enum Isa5EmbeddedTableType
	{
		/// <summary>
		/// The reduced table containing a subset of the information.
		/// </summary>
		Reduced = 1,

		/// <summary>
		/// The complete table containing all the information.
		/// </summary>
		Completed,

		// Table types 068's resources set (Linear under failover, which refuses BlackBox3G); no file
		// gives their values, so the next free ones are taken.
		Linear,
		BlackBox3G
	}
}
