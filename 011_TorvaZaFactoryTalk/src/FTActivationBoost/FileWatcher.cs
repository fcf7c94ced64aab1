/*
 * Creates one non-recursive FileSystemWatcher per supplied directory and sends each watcher's
 * rename, delete, create and change events to the same handler. All watchers are kept in a
 * WatcherList so Dispose can release them together. A path the watcher constructor rejects with an
 * ArgumentException, such as one that does not exist or is null, is traced and skipped. Any other
 * exception is traced and ends setup, so later paths go unwatched. The list is built and cleared
 * under the same lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{ 
	/// <summary>
	/// attempt to create an event watcher for each of the supplied path.
	/// if a particular path does not exist, skip it.
	/// </summary>

	internal class FileWatcher : IDisposable
	{
		private WatcherList watchList;
		private ITrace tracer;
		private FileSystemEventHandler handler;
        private bool isDisposed;

        /// <summary>
        /// Single-path form: wraps the path in a one-element array and defers to the set
        /// constructor.
        /// </summary>
        public FileWatcher(string path, string filter, FileSystemEventHandler handler, ITrace tracer)
            :this(new[]{path}, filter, handler, tracer)
        {
        }

		public FileWatcher(IEnumerable<string> pathSet, string filter, FileSystemEventHandler handler, ITrace tracer)
		{
		    this.handler = handler;
			this.tracer = tracer;

			lock (lockObj)
			{
				watchList = new WatcherList();

				foreach (string path in pathSet)
				{
					try
					{
						FileSystemWatcher watcher = new FileSystemWatcher(path, filter);
						tracer.Trace("FileWatcher created FileSystemWatcher: " + path);

						watcher.EnableRaisingEvents = true;
						watcher.IncludeSubdirectories = false;
						watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;

						// Renamed needs a RenamedEventHandler. The shared handler fits because
						// RenamedEventArgs derives from FileSystemEventArgs, so renames reach it
						// with their old and new names.
						watcher.Renamed += new RenamedEventHandler(handler);
						watcher.Deleted += new FileSystemEventHandler(handler);
						watcher.Created += new FileSystemEventHandler(handler);
						watcher.Changed += new FileSystemEventHandler(handler);

						watchList.Add(watcher);
					}
					catch (ArgumentException e)
					{
						tracer.Trace("FileWatcher caught ArgumentException while creating FileSystemWatcher and continuing: " + e.Message);
					}
					catch (Exception e)
					{
						tracer.Trace("FileWatcher caught other exception while creating FileSystemWatcher: " + e.Message);
                        // Leaves the constructor holding only the watchers created before this
                        // failure.
                        return;
					}
				}
			}
		}

        private object lockObj = new object();

		private void StopFileWatchers()
		{
			lock (lockObj)
			{
				foreach (FileSystemWatcher watcher in watchList)
					watcher.Dispose();

				watchList.Clear();
			}

		}


		#region IDisposable Members

		public void Dispose()
		{
			// The flag makes repeat calls do nothing; without it a second call would try to
			// enumerate the list that was set to null.
			if (! isDisposed)
			{
				isDisposed = true;

				StopFileWatchers();
				watchList = null;
			}
		}

        #endregion
	}

    public class WatcherList : IEnumerable<FileSystemWatcher>
    {
        private List<FileSystemWatcher> _items = new List<FileSystemWatcher>();

        public WatcherList() {}

        public void Add(FileSystemWatcher item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Hands out the underlying list itself, so changes made through it change what this
        /// WatcherList enumerates.
        /// </summary>
        public List<FileSystemWatcher> Items
        {
            get { return _items; }
        }

        public void Clear()
        {
            _items.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)_items.GetEnumerator();
        }

        IEnumerator<FileSystemWatcher> IEnumerable<FileSystemWatcher>.GetEnumerator()
        {
            return (IEnumerator<FileSystemWatcher>)_items.GetEnumerator();
        }
    }
}
