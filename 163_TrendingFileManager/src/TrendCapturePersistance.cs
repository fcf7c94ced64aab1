/*
 * Buffers trend samples into numbered Avro temp files in a capture directory and then publishes
 * them to a destination directory, optionally keeping only the newest points. StartSavingTrendData
 * must run first: it sets the capture path and resets the counters. Write then opens temp files
 * lazily and rolls to a new one whenever a file would exceed its read limit. SavePendingData
 * closes the open file before copying, and GetTrendData reads a directory's files back in
 * write-time order. One lock object guards the shared writer state in start, write and save.
 */
using Microsoft.Hadoop.Avro.Container;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trending.Dto;

namespace Trending.FileManager
{
	internal class TrendCapturePersistance
	{
		private bool disposed = false;
		private readonly object syncObject = new object();
		private readonly string trendFileExtension = ".avro";
		private readonly Codec codec = Codec.Deflate;
		/// <summary>
		/// Passed to every SequentialWriter this class creates, as its object count per block.
		/// </summary>
		private readonly int syncNumberOfObjects = 100;
		/// <summary>
		/// Upper bound on reads per temp file; Write splits a batch that would cross it between the
		/// current file and a new one.
		/// </summary>
		private readonly int maxNumberOfReadsInFile = 100000;

		private string currentCapturePath;
		private FileStream stream;
		private IAvroWriter<ParameterData> avroWriter;
		private SequentialWriter<ParameterData> avroSequentialWriter;

		//these are reset when capturing starts
		private long totalNumberOfReads;
		private int currentFileNumber;
		private int numberOfReadsInCurrentFile;
		/// <summary>
		/// A null value means SavePendingData copies every temp file without trimming.
		/// </summary>
		private long? maxPointsToKeep;

		public TrendCapturePersistance() { }

		public void StartSavingTrendData(string tempDirectoryPath, long? maxPointsToKeep = null)
		{
			this.maxPointsToKeep = maxPointsToKeep;
			try
			{
				lock (this.syncObject)
				{
					currentCapturePath = Path.GetFullPath(tempDirectoryPath);
					// CreateNewDirectory deletes any existing directory first, so restarting on
					// the same path discards the earlier temp files.
					CreateNewDirectory(tempDirectoryPath);
					this.currentFileNumber = 0;
					this.totalNumberOfReads = 0;
					this.numberOfReadsInCurrentFile = 0;
				}
			}
			catch (Exception exception)
			{
				throw new TrendDataException("Couldn't start capturing trend data, reason: " + exception.Message + ".", exception);
			}
		}

		public void SavePendingData(string capturePath, string destinationDirectoryPath)
		{
			try
			{
				lock (this.syncObject)
				{
					// Returns before stopping the writer, so an empty capture changes nothing at
					// the destination.
					if (IsCaptureEmpty(capturePath))
					{
						return;
					}

					string fullProjectTrendPath = Path.GetFullPath(destinationDirectoryPath);

					CreateNewDirectory(fullProjectTrendPath);

					// Closes the open temp file so its container is complete before it is copied
					// and read. Because the writer becomes null, the next Write opens a fresh,
					// higher-numbered file.
					StopSavingTrendData();
					long numberOfPointsWritten = 0;
					//finalize the temp file as an avro file and place in storage
					IEnumerable<FileInfo> files = new DirectoryInfo(capturePath).GetFiles();
					// Newest first, so a cap keeps the most recent points. For example, with a cap
					// of 150 and three files of 100 points each, the newest is copied whole (100),
					// the next is cut to its last 50 points, and the loop stops.
					IEnumerable<FileInfo> filesOrderedByCreationDate = files.OrderByDescending((FileInfo d) => d.LastWriteTimeUtc);
					foreach (FileInfo tempFile in filesOrderedByCreationDate)
					{
						string avroFileName = Path.Combine(fullProjectTrendPath, Path.GetFileNameWithoutExtension(tempFile.Name) + this.trendFileExtension);
						IEnumerable<ParameterData> dataPoints = ReadFileData(tempFile.FullName);
						if (maxPointsToKeep != null 
							&& numberOfPointsWritten + dataPoints.Count() > maxPointsToKeep)
						{
							long amountLeft = maxPointsToKeep.Value - numberOfPointsWritten;
							WriteToFile(dataPoints.Skip(dataPoints.Count() - (int)amountLeft), avroFileName);
							// Gives the trimmed file its source's write time, so GetTrendData's
							// ordering by write time still places it correctly.
							File.SetLastWriteTimeUtc(avroFileName, tempFile.LastWriteTimeUtc);
							break;
						}
						else
						{
							File.Copy(tempFile.FullName, avroFileName);
							numberOfPointsWritten += dataPoints.Count();
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw new TrendDataException("Couldn't save the trend data, reason: " + exception.Message, exception);
			}
		}

		private void CreateNewDirectory(string destinationPath)
		{
			if (Directory.Exists(destinationPath))
			{
				// Recursive delete, which removes any previous contents of the directory.
				Directory.Delete(destinationPath, true);
			}

			Directory.CreateDirectory(destinationPath);
		}

		internal bool IsCaptureEmpty(string capturePath)
		{
			if (!Directory.Exists(capturePath) || !Directory.GetFiles(capturePath).Any())
			{
				return true;
			}

			return false;
		}

		private void NextFile()
		{
			StopSavingTrendData();

			this.currentFileNumber++;
			this.numberOfReadsInCurrentFile = 0;
			// Names run 1.tmp, 2.tmp and so on, because the counter is incremented before use and
			// reset to 0 on start.
			this.stream = new FileStream(Path.Combine(this.currentCapturePath, $"{this.currentFileNumber}.tmp"), FileMode.Create);
			this.avroWriter = AvroContainer.CreateWriter<ParameterData>(this.stream, Codec.Deflate);
			this.avroSequentialWriter = new SequentialWriter<ParameterData>(this.avroWriter, syncNumberOfObjects);
		}

		public void WriteToFile(IEnumerable<ParameterData> parametersData, string filePath)
		{
			using (FileStream stream = new FileStream(filePath, FileMode.Create))
			using (IAvroWriter<ParameterData> avroWriter = AvroContainer.CreateWriter<ParameterData>(stream, this.codec))
			using (SequentialWriter<ParameterData> avroSequentialWriter = new SequentialWriter<ParameterData>(avroWriter, this.syncNumberOfObjects))
			{
				parametersData.ToList().ForEach(avroSequentialWriter.Write);
			}
		}

		public void Write(List<ParameterData> data)
		{
			try
			{
				lock (this.syncObject)
				{
					//Check to see if data was returned
					if (data.Any())
					{

						//Make sure a file is ready to be written to
						if (avroSequentialWriter == null)
						{
							NextFile();
						}

						//Check to see if this would push us over the amount of records we want in a file
						int numberOfReads = data.Count();
						// For example, with 99,950 reads already in the file and a batch of 120,
						// 50 reads fill this file, NextFile opens the next one, and the other 70
						// go there; the total still grows by 120.
						if (numberOfReads + numberOfReadsInCurrentFile > maxNumberOfReadsInFile)
						{
							//Write the amount of reads that still fits in the file
							int numberOfReadsLeftInFile = this.maxNumberOfReadsInFile - this.numberOfReadsInCurrentFile;

							SaveDataPoints(data.Take(numberOfReadsLeftInFile).ToList());

							//Move on to the next file
							NextFile();

							//Write the remainder of the data
							SaveDataPoints(data.Skip(numberOfReadsLeftInFile).ToList());
						}
						else
						{
							//Write everything out
							SaveDataPoints(data);
						}

						this.totalNumberOfReads += numberOfReads;
					}
				}
			}
			catch (Exception exception)
			{
				throw new TrendDataException("Couldn't write the trend data to file, reason: " + exception.Message, exception);
			}
		}

		private void SaveDataPoints(List<ParameterData> reads)
		{
			reads.ForEach(dataPoint =>
			{
				// Mutates the caller's objects, converting each read time to UTC before it is
				// serialized.
				dataPoint.ReadTime = dataPoint.ReadTime.ToUniversalTime();
				this.avroSequentialWriter.Write(dataPoint);
			});

			this.numberOfReadsInCurrentFile += reads.Count();
		}

		private IEnumerable<ParameterData> ReadFileData(string filePath)
		{
			List<ParameterData> data = new List<ParameterData>();
			using (FileStream stream = new FileStream(filePath, FileMode.Open))
			using (IAvroReader<ParameterData> avroReader = AvroContainer.CreateReader<ParameterData>(stream))
			using (SequentialReader<ParameterData> sequentialReader = new SequentialReader<ParameterData>(avroReader))
			{
				data.AddRange(sequentialReader.Objects);
			}

			// Written times were UTC, so the ticks are relabelled as Utc kind rather than
			// converted again.
			data.ForEach(point => point.ReadTime = new DateTime(point.ReadTime.Ticks, DateTimeKind.Utc));
			return data;
		}

		public IEnumerable<ParameterData> GetTrendData(string trendDataDirectoryPath)
		{
			if (!Directory.Exists(trendDataDirectoryPath))
			{
				return null;
			}

			List<ParameterData> data = new List<ParameterData>();
			try
			{
				// Oldest first, so the returned points follow capture order across the rolled
				// files.
				foreach (var file in new DirectoryInfo(trendDataDirectoryPath).GetFiles().OrderBy(f => f.LastWriteTimeUtc))
				{
					data.AddRange(ReadFileData(file.FullName));
				}
			}
			catch (Exception exception)
			{
				throw new TrendDataException("Couldn't read the saved data, reason: " + exception.Message, exception);
			}

			return data;
		}

		/// <summary>
		/// Disposes from the outermost writer inward to the stream; nulling the fields is how Write
		/// knows it must open a new file.
		/// </summary>
		public void StopSavingTrendData()
		{
			this.avroSequentialWriter?.Dispose();
			this.avroSequentialWriter = null;

			this.avroWriter?.Dispose();
			this.avroWriter = null;

			this.stream?.Dispose();
			this.stream = null;
		}

		public void Dispose()
		{
			this.StopSavingTrendData();
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;


			if (disposing)
			{
				this.StopSavingTrendData();
			}

			disposed = true;
		}
	}
}
