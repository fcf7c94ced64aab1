namespace LORLEVEX.Model.DPI.FileGroups
{
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the object for representing the DPI file.
	/// </summary>
	public interface IDpiFileItem : IDpiFileGroupItem
	{
		/// <summary>
		/// Gets the collection of the file groups inside the file.
		/// </summary>
		ReadOnlySortedList<ushort, IDpiGroupItem> Groups { get; }
	}
}
