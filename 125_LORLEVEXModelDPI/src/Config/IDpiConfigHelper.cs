using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// This Helper provides the ability to abstract tricky functionality out of the class.
	/// </summary>
	[CLSCompliant(false)]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
	public interface IDpiConfigHelper
	{
		/// <summary>
		/// the configuration object this IDpiConfigHelper acts on
		/// </summary>
		IDpiConfigClass Manager { get; }

		/// <summary>
		/// Assembles block data for piccolo based devices
		/// </summary>
		/// <param name="fileName">the name of the file used for logging and exceptions</param>
		/// <param name="excludeResetToDefaults">this determines whether to exclude ResetToDefault commands.</param>
		/// <param name="type">The type of data to upload from either the original data format, real device, or virtual device.</param>
		/// <param name="token">The token provides communication locking services.</param>
		Response<DpiConfigBlockData> TryAssembleBlockData(DpiConfigLoadType type, String fileName, Boolean excludeResetToDefaults, TaskToken token);
		/// <summary>
		/// Will get the data as Confgiuration Blocks.
		/// </summary>
		/// <returns>the current configuration blocks</returns>
		Response<DpiConfigBlockData> TryGetCurrent(String fileName, TaskUserInput userInput, out List<DpiConfigDataPieceDownload> downloadPieces, out Boolean prefixDownloadWithResetToDefaults, out Boolean downloadDefaultDataToo);
		/// <summary>
		/// this will take a set of data and apply the parameters from a part or whole file in FileConfigData to the DeviceData. 
		/// </summary>
		/// <param name="data">the data to apply to the devices.</param>
		/// <param name="utcTimeStamp">the device's time stamp to use when updating the data</param>
		/// <param name="updater">the updater used to automatically updated the device in the end.</param>
		Result TryApply(DpiConfigParsedSet data, DateTime utcTimeStamp, UpdatedDataSet updater);
		/// <summary>
		/// Parses an Embedded String File to get the Piccolo Standard Header blocks for this module.
		/// </summary>
		/// <param name="first">The header passed in</param>
		/// <param name="second">The added catalog data</param>
		/// <param name="numberOfBlocks">the numberOfBlock specified in piccolo specification</param>
		/// <param name="fileName">the embedded or physical file used for this class' configuration data</param>
		void GetHeaderBlocksForModule(UInt16 numberOfBlocks, String fileName, out DpiConfigHeaderBlockOne first, out DpiConfigHeaderBlockTwo second);
		/// <summary>
		/// gets the device's configuration data as CIP messages for full download
		/// </summary>
		List<CipMessage> GetCurrentModuleDownloadAsCip(TaskToken token, DpiDownloadOptions options);
		/// <summary>
		/// Attempts to parse this device's configuration data from cip messages (will process cip download, cip upload, and any device that supports cip for this device)
		/// </summary>
		Response<DpiConfigParsedSet> TryParseCipMessages(IEnumerable<CipMessage> messages, out List<CipMessage> unparsedCipMessages);
	}
}
