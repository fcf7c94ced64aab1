/*
 * Adds files from disk to a zip archive as top-level entries, dropping their folder paths.
 */
using System.Collections.Generic ;
using System.IO ;
using System.IO.Compression ;

namespace LORLEVEX.Utilities
{
	public static class ZipFileExtensions
	{
		#region Flat
		public static void CreateFlatEntriesFromFiles(this ZipArchive destination, IEnumerable<string> sourceFileNames , CompressionLevel compressionLevel = CompressionLevel.Optimal)
		{
			foreach(string fullFileName in sourceFileNames)
			{
				// "C:\a\x.txt" and "D:\b\x.txt" both become the entry name "x.txt".
				string fileName = Path.GetFileName(fullFileName);
				// Fully qualified because this class shares the framework class's name.
				System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(destination, fullFileName, fileName, compressionLevel);
			}
		}
		#endregion
	}
}
