using System;
using System.IO;

namespace TorvaZa.TrendingPackage.Extensions
{
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Whether the path, once resolved ("..", "."), lies inside the folder or is the folder.
        /// </summary>
        public static bool IsPathInsideFolder(this DirectoryInfo path, DirectoryInfo folder)
        {
            string folderPath = folder.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = path.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return fullPath.Equals(folderPath, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(folderPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
