using System;
using System.Collections.Generic;
using System.IO;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Determines equality between two FileSystemInfo objects (like DirectoryInfo,
    /// FileInfo, etc) based on the full name of the item (including full path).
    /// </summary>
    public class FileSystemInfoComparer : IEqualityComparer<FileSystemInfo>
    {
        public bool Equals(FileSystemInfo x, FileSystemInfo y)
        {
            // Two nulls are equal; a null and a non-null never are.
            bool retVal = System.Object.ReferenceEquals(x, y);
            retVal = retVal || (x != null && y != null
                && String.Equals(x.FullName, y.FullName, StringComparison.Ordinal)
                && x.GetType() == y.GetType());
            return retVal;
        }

        public int GetHashCode(FileSystemInfo obj)
        {
            if (obj == null)
            {
                return 0;
            }
            // Ordinal FullName hash, matching the case-sensitive Equals even though Windows paths
            // ignore case.
            return obj.FullName.GetHashCode();
        }
    }
}
