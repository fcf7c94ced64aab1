using System.IO;

namespace Trending.FileManager
{
	public static class R1FileCompatibilityHelper
	{
		private const string R1EndDirectoryName = "_LastRun";
		/// <summary>
		/// Keeps the text before the first underscore of the last folder name and appends
		/// "_LastRun", e.g. "C:\t\Run_7\" becomes "C:\t\Run_LastRun".
		/// </summary>
		public static string ConvertDirectory(string pathToConvert)
		{
			string withTrailingSlashTrimmed = pathToConvert.TrimEnd(Path.DirectorySeparatorChar);
			// Split applies only to the last folder name, so underscores in parent folders are
			// kept.
			int lastSeparator = withTrailingSlashTrimmed.LastIndexOf(Path.DirectorySeparatorChar);
			string preSplitDirectory = withTrailingSlashTrimmed.Substring(0, lastSeparator + 1)
				+ withTrailingSlashTrimmed.Substring(lastSeparator + 1).Split('_')[0];
			return preSplitDirectory + R1EndDirectoryName;
		}

	}
}
