namespace LORLEVEX.Model.DPI.Node
{
	/// <summary>
	/// Kind of range used when matching values.
	/// </summary>
	internal enum RangeType
	{
		/// <summary>
		/// Any value matches.
		/// </summary>
		Any,

		/// <summary>
		/// No value matches.
		/// </summary>
		None,

		/// <summary>
		/// A single value.
		/// </summary>
		Value,

		/// <summary>
		/// A range between a minimum and a maximum.
		/// </summary>
		MinMax
	}
}
