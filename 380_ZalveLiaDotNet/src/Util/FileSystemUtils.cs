namespace ZalveLia.DotNet.Util
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Deletes the files and folders that match name patterns under a folder (the clean of a
    /// project's output and intermediate files). A pattern may name a sub-folder, as "DTT\*.*".
    /// Given a tombstone queue, a match is queued there instead, to be deleted when the owner
    /// commits it (Isa5FileSystemTombstoneQueue.Commit).
    /// </summary>
    public static class FileSystemUtils
    {
        /// <param name="directory">The folder searched; nothing happens when it does not exist.</param>
        /// <param name="patterns">File name patterns (wildcards * and ?).</param>
        /// <param name="recursive">Also search the sub-folders.</param>
        /// <param name="deletedFiles">When given, receives the full name of each file deleted or queued.</param>
        /// <param name="tombstone">When given, the files are queued there instead of deleted.</param>
        /// <param name="throwOnError">False: a file that cannot be deleted is left as it is.</param>
        public static void DeleteFiles(string directory, IEnumerable<string> patterns, bool recursive,
            List<string> deletedFiles, Queue<FileSystemInfo> tombstone, bool throwOnError = true)
        {
            foreach (string file in Find(directory, patterns, recursive, false))
            {
                if (Delete(new FileInfo(file), tombstone, throwOnError) && deletedFiles != null)
                    deletedFiles.Add(file);
            }
        }

        /// <summary>
        /// Deletes (or queues) the folders that match the patterns, with all they hold.
        /// </summary>
        public static void DeleteDirectories(string directory, IEnumerable<string> patterns, bool recursive,
            List<string> deletedDirectories = null, Queue<FileSystemInfo> tombstone = null, bool throwOnError = true)
        {
            foreach (string folder in Find(directory, patterns, recursive, true))
            {
                if (Delete(new DirectoryInfo(folder), tombstone, throwOnError) && deletedDirectories != null)
                    deletedDirectories.Add(folder);
            }
        }

        /// <summary>
        /// Deletes a folder with all it holds, read-only files included; a missing folder is no error.
        /// </summary>
        public static void DeleteDirectory(string directory)
        {
            if (!Directory.Exists(directory)) return;
            foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(directory, true);
        }

        private static IEnumerable<string> Find(string directory, IEnumerable<string> patterns, bool recursive, bool folders)
        {
            var found = new List<string>();
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory)) return found;
            var option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (string pattern in patterns)
            {
                string folder = Path.Combine(directory, Path.GetDirectoryName(pattern) ?? string.Empty);
                if (!Directory.Exists(folder)) continue;
                string name = Path.GetFileName(pattern);
                foreach (string match in folders ? Directory.GetDirectories(folder, name, option) : Directory.GetFiles(folder, name, option))
                {
                    if (!found.Contains(match)) found.Add(match);
                }
            }
            return found;
        }

        private static bool Delete(FileSystemInfo info, Queue<FileSystemInfo> tombstone, bool throwOnError)
        {
            if (tombstone != null)
            {
                tombstone.Enqueue(info);
                return true;
            }
            try
            {
                var folder = info as DirectoryInfo;
                if (folder != null)
                    DeleteDirectory(folder.FullName);
                else
                {
                    info.Attributes = FileAttributes.Normal;
                    info.Delete();
                }
                return true;
            }
            catch (Exception e) when (!throwOnError && (e is IOException || e is UnauthorizedAccessException))
            {
                return false;
            }
        }
    }
}
