namespace LORLEVEX.Model.DPI.FileGroups
{
	using System.Collections.Generic;

	using LORLEVEX.Model.DPI.Parameters;
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the object for representing the DPI group.
	/// </summary>
	public interface IDpiGroupItem : IDpiFileGroupItem
	{
		/// <summary>
		/// Gets the collection of the group elements inside the group.
		/// </summary>
		ReadOnlySortedList<ushort, ushort> Elements { get; }

		/// <summary>
		/// Gets list of Dpi Parameter items used by the group.
		/// </summary>
		List<IDpiParameterItem> GroupParamters { get; }
	}
}
