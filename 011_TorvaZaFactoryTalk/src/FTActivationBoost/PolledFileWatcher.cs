/*
 * Detects changes in a directory by polling. Every 10 s it hashes the sorted names, UTC creation
 * times and last-write times of the entries that match the filter. When the MD5 differs from the
 * stored one, it keeps the new hash and raises a single Changed event for the directory. The event
 * reports that something changed, not what changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Text;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	internal class PolledFileWatcher : IDisposable
	{
		private const int PollDelayInMilliseconds = 10000;

		private ITrace tracer;
		private byte[] baseHash;
		private string path;
		private string filter;
		private Timer pollTimer;
		private FileSystemEventHandler handler;
        private bool isDisposed;
		private MD5 md5 = new MD5CryptoServiceProvider();

		public PolledFileWatcher(string path, string filter, FileSystemEventHandler handler, ITrace tracer)
		{
			this.path = path;
			this.filter = filter;
			this.tracer = tracer;
			this.handler = handler;

			tracer.Trace("PolledFileWatcher created for: {0}", path);

			// Because a baseline is taken at construction, entries already present do not raise an
			// event on the first poll.
			baseHash = ScannedHash();

			StartPollTimer();
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (! isDisposed)
			{
				isDisposed = true;
				
				tracer.Trace("PolledFileWatcher.Dispose called for: {0}", path);

				StopPollTimer();
			}
		}

		#endregion

		private bool CompareHash(byte[] hash1, byte[] hash2)
		{
			// A failed scan yields null. Two failed scans in a row compare equal and stay quiet,
			// but a failure after a successful scan, or the reverse, counts as a change.
			if (hash1 == null && hash2 == null)
				return true;

			if (hash1 == null || hash2 == null)
				return false;

			if (hash1.Length != hash2.Length)
				return false;

			for (int i = 0; i < hash1.Length; i++)
				if (hash1[i] != hash2[i])
					return false;

			return true;
		}

		private byte[] ScannedHash()
		{
			try
			{
				// create a sorted array of files in the directory
				List<string> files = new List<string>(Directory.GetFileSystemEntries(path, filter));
				// GetFileSystemEntries does not guarantee an order, so sorting keeps the hash
				// stable when nothing has changed.
				files.Sort();

				// create a string that contains the file name,
				// creation/write time and size for each file
				StringBuilder builder = new StringBuilder();
				foreach (string file in files)
				{
					// When path is absolute, entries come back absolute and Combine returns them
					// unchanged.
					string pathname = Path.Combine(path, file);

					DateTime creationTime = File.GetCreationTimeUtc(pathname);
					DateTime lastWriteTime = File.GetLastWriteTimeUtc(pathname);
					builder.AppendFormat("*{0}*{1}*{2}", file, creationTime.Ticks.ToString(), lastWriteTime.Ticks.ToString());
				}

				// compute the hash of the values

				byte[] raw = Encoding.Default.GetBytes(builder.ToString());

				return md5.ComputeHash(raw);
			}
			catch (Exception e)
			{
				tracer.Trace("PolledFileWatcher.ScannedHash: Exception \"{0}\"", e.Message);
				return null;
			}
		}

		private void StartPollTimer()
		{
			TimerCallback callback = new TimerCallback(OnPollTimer);
			// The first poll comes 10 s after construction, then one every 10 s.
			pollTimer = new Timer(callback, null, PollDelayInMilliseconds, PollDelayInMilliseconds);
		}

		private void StopPollTimer()
		{
			pollTimer.Dispose();
			pollTimer = null;
		}

		private void OnPollTimer(object state)
		{
			byte[] hash = ScannedHash();

			if (CompareHash(baseHash, hash))
				return;

			tracer.Trace("PolledFileWatcher.OnPollTimer: Something changed in {0}", path);

			baseHash = hash;

			if (handler != null)
				handler(this, new FileSystemEventArgs(WatcherChangeTypes.Changed, path, string.Empty));
		}

	}
}
