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
		Completed
	}
}
