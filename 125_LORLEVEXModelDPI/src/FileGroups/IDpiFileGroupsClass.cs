using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.FileGroups
{
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the interface for the DPI file groups.
	/// </summary>
	[Guid("71397785-A327-4E26-B900-E238DB0A9297")]
	public interface IDpiFileGroupsClass : IDpiModuleData
	{
		/// <summary>
		/// Gets the collection of the files with file groups.
		/// </summary>
		ReadOnlySortedList<ushort, IDpiFileItem> Files { get; }

		/// <summary>
		/// Gets or sets File Groups definition data.
		/// </summary>
		FileGroupsDefinitionData DefinitionData { get; set; }

		/// <summary>
		/// Sets the language translation data.
		/// </summary>
		/// <param name="data">File group long names to use which may not be supported by definition.</param>
		void SetLanguageData(FileGroupsLanguageData data);
	}
}
