using System.Linq;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// provide readers/writers needed to get storage items from device, such as item lists, commands, and config blocks
	/// </summary>
	public interface IConfigReadSourceFactory
	{
		/// <summary>
		/// a long readable object to receiver bytes for config item list
		/// </summary>
		ILongReadable GetInstanceSetReader(IDpiConfigClass owner);
		/// <summary>
		/// a reader and writer for the config command
		/// </summary>
		IWritable<DpiConfigCommands> GetCommandReaderWriter(IDpiCommandValue owner);
		/// <summary>
		/// a reader and writer for config 'block' data
		/// </summary>
		IWritable<DpiConfigBlockData> GetConfigBlockReaderWriter(IDpiConfigLoadValue owner);
	}
}
