using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.File
{
	/// <summary>
	/// Factory interface for providing the write command that allows 
	/// to set the current status of DPI objects.
	/// </summary>
	public interface IFileDpiLiveAdapterFactory
	{
		/// <summary>
		/// Get an object that allows setting the data for a write command.
		/// </summary>
		/// <param name="owner">Owner of the object getting the command.</param>
		/// <returns>Command object.</returns>
		IWritable<FileWriteCommand> GetWriteCommand(IDpiWriteCommand owner);

		/// <summary>
		/// Gets an object for reading the value of a status command.
		/// </summary>
		/// <param name="owner">Owner of the object getting the read status command.</param>
		/// <returns>Read command object.</returns>
		IReadable GetCommandStatus(IDpiCommandStatus owner);

		/// <summary>
		/// Gets an object for reading the data contained in a file in a compressed form.
		/// </summary>
		/// <param name="owner">Particular file object for which the adapter is being created.</param>
		/// <returns>Read compressed data object.</returns>
		IReadable GetFileCompressedData(IDpiFileCompressedData owner);
	}
}
