using System.IO;

namespace Trending.FileManager
{
	public static class FileExtensions
	{
		/// <summary>
		/// Opens the file with no sharing, so any other open handle makes this return true. A
		/// missing file returns false.
		/// </summary>
		public static bool IsFileLocked(this FileInfo file)
		{
			FileStream stream = null;

			try
			{
				if (file.Exists)
				{
					stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
				}
			}
			catch (IOException)
			{
				//the file is unavailable because it is:
				//still being written to
				//or being processed by another thread
				//or does not exist (has already been processed)
				return true;
			}
			finally
			{
				stream?.Close();
			}

			//file is not locked
			return false;
		}
	}
}
