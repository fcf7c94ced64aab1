using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.File
{
	/// <summary>
	/// Represents a property that allows to set the current status of DPI objects.
	/// </summary>
	public interface IDpiWriteCommand : IWritableData<FileWriteCommand>
	{
		/// <summary>
		/// Gets the item which owns this object.
		/// </summary>
		IDpiFileItem Owner { get; }

		/// <summary>
		/// Gets the manager of DPI Files.
		/// </summary>
		IDpiFileClass Manager { get; }
	}
}
