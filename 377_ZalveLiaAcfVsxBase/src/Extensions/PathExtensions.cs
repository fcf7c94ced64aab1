namespace ZalveLia.Acf.VsxBase.Extensions
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>Path helpers of the project system: relative build item paths and path comparison.</summary>
    public static class PathExtensions
    {
        /// <summary>
        /// Writes a path with one kind of separator (backslash when <paramref name="backslash"/> is
        /// set, else slash), no doubled separators and no trailing one: the form of build items.
        /// </summary>
        public static string Format(this string path, bool backslash)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            char separator = backslash ? '\\' : '/';
            StringBuilder result = new StringBuilder(path.Length);
            foreach (char c in path)
            {
                bool isSeparator = c == '\\' || c == '/';
                if (isSeparator && result.Length > 0 && result[result.Length - 1] == separator && result.Length > 1)
                {
                    continue;
                }
                result.Append(isSeparator ? separator : c);
            }
            if (result.Length > 1 && result[result.Length - 1] == separator)
            {
                result.Length--;
            }
            return result.ToString();
        }

        /// <summary>The path of <paramref name="path"/> relative to the folder <paramref name="directory"/>.</summary>
        public static string MakeRelative(string directory, string path)
        {
            if (string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(path))
            {
                return path;
            }
            if (!Path.IsPathRooted(path))
            {
                return path.Format(true);
            }
            string[] from = Path.GetFullPath(directory).Format(true).Split('\\');
            string[] to = Path.GetFullPath(path).Format(true).Split('\\');
            int common = 0;
            while (common < from.Length && common < to.Length &&
                   string.Equals(from[common], to[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }
            if (common == 0)
            {
                return path;
            }
            StringBuilder relative = new StringBuilder();
            for (int i = common; i < from.Length; i++)
            {
                if (from[i].Length > 0)
                {
                    relative.Append(@"..\");
                }
            }
            relative.Append(string.Join(@"\", to, common, to.Length - common));
            return relative.ToString().TrimEnd('\\');
        }

        public static string MakeRelative(this DirectoryInfo directory, FileSystemInfo info)
        {
            return MakeRelative(directory.FullName, info.FullName);
        }

        /// <summary>True when both paths name the same file or folder (case and separators aside).</summary>
        public static bool IsSamePath(string path1, string path2)
        {
            if (path1 == null || path2 == null)
            {
                return path1 == path2;
            }
            return string.Equals(Path.GetFullPath(path1).Format(true), Path.GetFullPath(path2).Format(true), StringComparison.OrdinalIgnoreCase);
        }
    }
}
