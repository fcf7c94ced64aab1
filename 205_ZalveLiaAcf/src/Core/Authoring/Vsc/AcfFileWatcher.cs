using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Watches the files that elements write. A file written outside the IDE (its time stamp moves
    /// while it is not suspended) has its tree node update its element from the file; a write that
    /// Suspend and Resume bracket is the IDE's own and is passed over.
    /// </summary>
    public sealed class AcfFileWatcher : IAcfFileWatcher, SAcfFileWatcher
    {
        private sealed class Watched
        {
            public IAcfTreeNode Node;
            public FileSystemWatcher Watcher;
            public DateTime Stamp;
            public bool Suspended;
        }

        private readonly Dictionary<string, Watched> files_ = new Dictionary<string, Watched>(StringComparer.OrdinalIgnoreCase);
        private bool allSuspended_;

        public void AddFileToWatch(string fileName, IAcfTreeNode node)
        {
            string path = Path.GetFullPath(fileName);
            lock (files_)
            {
                if (files_.ContainsKey(path))
                    return;
                var watched = new Watched { Node = node, Stamp = File.GetLastWriteTimeUtc(path) };
                watched.Watcher = new FileSystemWatcher(Path.GetDirectoryName(path), Path.GetFileName(path));
                // An editor writes the file in place, or writes another and renames it over the file.
                watched.Watcher.Changed += (sender, e) => Changed(path);
                watched.Watcher.Created += (sender, e) => Changed(path);
                watched.Watcher.Renamed += (sender, e) => Changed(path);
                watched.Watcher.EnableRaisingEvents = true;
                files_[path] = watched;
            }
        }

        /// <summary>Suspends the file, or every file (null).</summary>
        public void SuspendFileToWatch(string fileName)
        {
            SetSuspended(fileName, true);
        }

        /// <summary>Resumes the file, or every file (null): what was written meanwhile is the IDE's.</summary>
        public void ResumeFileToWatch(string fileName)
        {
            SetSuspended(fileName, false);
        }

        public void RemoveFileToWatch(string fileName)
        {
            lock (files_)
            {
                Watched watched;
                string path = Path.GetFullPath(fileName);
                if (files_.TryGetValue(path, out watched))
                {
                    watched.Watcher.Dispose();
                    files_.Remove(path);
                }
            }
        }

        private void SetSuspended(string fileName, bool suspended)
        {
            lock (files_)
            {
                IEnumerable<Watched> files = fileName == null ? files_.Values.ToList() : files_.Where(f => f.Key == Path.GetFullPath(fileName)).Select(f => f.Value).ToList();
                if (fileName == null)
                    allSuspended_ = suspended;
                foreach (Watched watched in files)
                {
                    watched.Suspended = suspended;
                    if (!suspended)
                        watched.Stamp = File.GetLastWriteTimeUtc(watched.Watcher.Path + Path.DirectorySeparatorChar + watched.Watcher.Filter);
                }
            }
        }

        private void Changed(string path)
        {
            Watched watched;
            lock (files_)
            {
                DateTime stamp = File.GetLastWriteTimeUtc(path);
                if (!files_.TryGetValue(path, out watched) || watched.Suspended || allSuspended_ || stamp == watched.Stamp)
                    return;
                watched.Stamp = stamp;
            }
            var node = watched.Node as AcfTreeNode;
            if (node != null)
                node.UpdateElement();
        }
    }
}
