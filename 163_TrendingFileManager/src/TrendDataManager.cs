using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trending.Common;
using Trending.Dto;

namespace Trending.FileManager
{

	/// <summary>
	/// A general, persisted manager of trend data.
	/// </summary>
	/// <seealso cref="Trending.Common.ITrendDataManager" />
	public class TrendDataManager : ITrendDataManager, IDisposable
	{
		/// <summary>
		/// Owns one persistence object, shared by all captures of this manager.
		/// </summary>
		private TrendCapturePersistance trendCapture;
		private bool disposed;
		private string trendPath = string.Empty;

		//These are ordered in the way that they are created
		private List<string> tempCaptures = new List<string>();
		/// <summary>
		/// Maps each temporary folder to its numbered destination folder.
		/// </summary>
		private Dictionary<string, string> tempCapturePaths = new Dictionary<string, string>();

		private bool allowMultipleCaptures;

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendDataManager"/> class.
		/// </summary>
		/// <param name="allowMultipleCaptures">if set to <c>true</c> if multiple captures will be allowed to be stored simultaneously.</param>
		public TrendDataManager(bool allowMultipleCaptures = false)
		{
			trendCapture = new TrendCapturePersistance();
			this.allowMultipleCaptures = allowMultipleCaptures;
		}

		/// <summary>
		/// Starts saving trend data into avro files.
		/// </summary>
		/// <param name="trendPath">The path where the trend captures are to be saved to.</param>
		/// <param name="maxPointsToKeep">If set, only the last n points will be saved.</param>
		public void StartSavingTrendData(string trendPath, long? maxPointsToKeep = null)
		{
			this.trendPath = trendPath;

			string tempCapturePath = Path.Combine(trendPath, System.Guid.NewGuid().ToString());

			//We want unique captures - could be multiple captures done by the same project
			this.tempCaptures.Add(tempCapturePath);
			trendCapture.StartSavingTrendData(tempCapturePath, maxPointsToKeep);
		}

		/// <summary>
		/// Sends the pending trend data to the specified destination path.
		/// </summary>
		/// <param name="destinationPath">The destination path.</param>
		public void SavePendingData(string destinationPath)
		{
			if (this.allowMultipleCaptures)
			{
				//Save the temp captures
				foreach (string tempCapture in tempCaptures)
				{
					SaveCapture(destinationPath, tempCapture);
				}
			}
			else
			{
				//The temp captures are added in chronological order
				//we delete all of the captures if only allowing a single capture
				//and move the last capture to the shared storage
				if(tempCaptures.Any())
				{
					if (Directory.Exists(destinationPath))
					{
						foreach (string directory in Directory.EnumerateDirectories(destinationPath))
						{
							Directory.Delete(directory, true);
						}
					}

					SaveCapture(destinationPath, tempCaptures.Last());
				}
			}

		}

		/// <summary>
		/// A capture keeps its assigned folder name; when saved to another location only the parent
		/// changes, e.g. "A\Capture2" becomes "B\Capture2".
		/// </summary>
		private void SaveCapture(string destinationPath, string tempCapture)
		{
			if (!tempCapturePaths.ContainsKey(tempCapture))
			{
				string capturePath = GetNextCapturePath(destinationPath);

				this.tempCapturePaths.Add(tempCapture, capturePath);
			}
				//Only recalculate the capture path if the projects were saved in different locations
			else if (!string.Equals(Path.GetFullPath(Path.GetDirectoryName(tempCapturePaths[tempCapture])).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(destinationPath).TrimEnd(Path.DirectorySeparatorChar)))
			{
				tempCapturePaths[tempCapture] = GetUpdatedCapturePath(destinationPath, tempCapturePaths[tempCapture]);
			}

			trendCapture.SavePendingData(tempCapture, tempCapturePaths[tempCapture]);
		}

		private string GetUpdatedCapturePath(string newProjectPath, string currentCapturePath)
		{
			var directory = new DirectoryInfo(currentCapturePath);
			return Path.Combine(newProjectPath, directory.Name);
		}

		/// <summary>
		/// Picks "Capture" followed by one more than the folder count, increasing until unused,
		/// e.g. folders Capture1 and Capture3 give Capture3, then Capture4.
		/// </summary>
		private string GetNextCapturePath(string trendPath)
		{
			try
			{
				if (!Directory.Exists(trendPath))
				{
					Directory.CreateDirectory(Path.GetFullPath(trendPath));
				}
			}
			catch (Exception exception)
			{
				throw new TrendDataException("Couldn't start capturing trend data, reason: " + exception.Message + ".", exception);
			}

			IEnumerable<string> files = Directory.EnumerateDirectories(trendPath);
			int numberFiles = files.Count();
			int numberToUse = numberFiles > 0 ? numberFiles + 1 : 1;
			string captureName = "Capture" + numberToUse;
			while (files.Contains(Path.Combine(trendPath, captureName)))
			{
				captureName = "Capture" + ++numberToUse;
			}

			return Path.Combine(trendPath, captureName);
		}

		/// <summary>
		/// Writes the specified trend data.
		/// </summary>
		/// <param name="data">The captured data.</param>
		public void Write(List<ParameterData> data)
		{
			trendCapture.Write(data);
		}


		/// <summary>
		/// Gets the trend data from the directory if trend data exists there.
		/// </summary>
		/// <param name="trendDataDirectoryPath">The trend data capture directory path.</param>
		/// <returns>
		/// The persisted trend data.
		/// </returns>
		public IEnumerable<ParameterData> GetTrendData(string trendDataDirectoryPath)
		{
			if (Directory.Exists(trendDataDirectoryPath))
			{
				string pathLastCapture = string.Empty;

				//If only one capture is allowed, the captures will be directly in the terndDataDirectoryPath
				DirectoryInfo[] captures = new DirectoryInfo(trendDataDirectoryPath).GetDirectories();
				if (captures.Length != 0)
				{
					//Find the capture that was made last
					pathLastCapture = captures.OrderByDescending((DirectoryInfo d) => d.LastWriteTimeUtc)?.FirstOrDefault()?.FullName;
				}
				else
				{
					pathLastCapture = trendDataDirectoryPath;
				}

				//Read the last capture
				return trendCapture.GetTrendData(pathLastCapture);
			}

			return null;
		}

		/// <summary>
		/// Stops saving trend data into avro files.
		/// </summary>
		public void StopSavingTrendData()
		{
			trendCapture.StopSavingTrendData();

			//Do not allow empty captures to clutter the record
			if (tempCaptures.Any() && trendCapture.IsCaptureEmpty(tempCaptures.Last()))
			{
				tempCapturePaths.Remove(tempCaptures.Last());
				tempCaptures.RemoveAt(tempCaptures.Count - 1);
			}
		}


		/// <summary>
		/// Deletes the whole trend folder with every unsaved temporary capture in it.
		/// </summary>
		public void Dispose()
		{
			this.trendCapture?.StopSavingTrendData();

			if (Directory.Exists(this.trendPath))
			{
				Directory.Delete(this.trendPath, true);
			}

			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed)
				return;


			if (disposing)
			{
				this.trendCapture?.StopSavingTrendData();
			}

			this.disposed = true;
		}
	}
}
