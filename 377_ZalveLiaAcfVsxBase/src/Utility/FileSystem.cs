namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// File and folder helpers of the project system: deletes that clear read-only flags and wait
    /// until the folder is really gone, folder copy and rename.
    /// </summary>
    public static class FileSystem
    {
        private const int WaitSteps = 50;
        private const int WaitStepMilliseconds = 20;

        /// <summary>
        /// Deletes a file or a folder. A folder is deleted with its content unless
        /// <paramref name="onlyIfEmpty"/> is set; <paramref name="clearReadOnly"/> clears read-only
        /// flags first, so that files under version control can go too.
        /// </summary>
        public static void DeleteFileSystemInfo(FileSystemInfo info, bool onlyIfEmpty, bool clearReadOnly)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            info.Refresh();
            if (!info.Exists)
            {
                return;
            }
            DirectoryInfo directory = info as DirectoryInfo;
            if (directory == null)
            {
                if (clearReadOnly)
                {
                    info.Attributes &= ~FileAttributes.ReadOnly;
                }
                info.Delete();
                return;
            }
            if (onlyIfEmpty && directory.GetFileSystemInfos().Length > 0)
            {
                return;
            }
            if (clearReadOnly)
            {
                foreach (FileSystemInfo child in directory.GetFileSystemInfos("*", SearchOption.AllDirectories))
                {
                    child.Attributes &= ~FileAttributes.ReadOnly;
                }
                directory.Attributes &= ~FileAttributes.ReadOnly;
            }
            DirectoryDeleteSync(directory.FullName);
        }

        /// <summary>
        /// Deletes a batch of files and folders (068's tombstone queue commits its deletes so), each with its
        /// content and read-only flags cleared, as the other callers delete.
        /// </summary>
        public static void DeleteFileSystemInfo(FileSystemInfo[] infos)
        {
            if (infos == null)
            {
                throw new ArgumentNullException("infos");
            }
            foreach (FileSystemInfo info in infos)
            {
                DeleteFileSystemInfo(info, false, true);
            }
        }

        /// <summary>
        /// Deletes a folder with its content and returns once it no longer exists. Returns false
        /// when there was no folder to delete.
        /// </summary>
        public static bool DirectoryDeleteSync(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return false;
            }
            Directory.Delete(path, true);
            for (int i = 0; i < WaitSteps && Directory.Exists(path); i++)
            {
                Thread.Sleep(WaitStepMilliseconds);
            }
            return true;
        }

        /// <summary>Copies a folder with all its files and subfolders into the target folder.</summary>
        public static void DirectoryCopy(string sourcePath, string targetPath)
        {
            Utilities.CopyAll(new DirectoryInfo(sourcePath), new DirectoryInfo(targetPath));
        }

        /// <summary>Renames (moves) a folder or a file.</summary>
        public static void Rename(string oldPath, string newPath)
        {
            if (Directory.Exists(oldPath))
            {
                if (string.Equals(oldPath, newPath, StringComparison.OrdinalIgnoreCase) && !string.Equals(oldPath, newPath))
                {
                    // A change of letter case only: go through a temporary name.
                    string temp = oldPath.TrimEnd(Path.DirectorySeparatorChar) + "~" + Guid.NewGuid().ToString("N");
                    Directory.Move(oldPath, temp);
                    oldPath = temp;
                }
                Directory.Move(oldPath, newPath);
            }
            else
            {
                File.Move(oldPath, newPath);
            }
        }
    }
}
