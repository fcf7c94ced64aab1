/*
 * Formats the executing assembly's version as display strings, padding each component after the
 * major one to at least two digits.
 */
using System.Reflection;

namespace ZalveLia.MLConverter
{
    public static class AssemblyInformation
    {
        private const string Leading2Zeros = "D2";
        public static string FileVersion
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                return $"{version.Major}.{version.Minor.ToString(Leading2Zeros)}";
            }
        }
        public static string FileVersionWithRevision
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                return $"{version.Major}.{version.Minor.ToString(Leading2Zeros)}.{version.Build.ToString(Leading2Zeros)}.{version.Revision.ToString(Leading2Zeros)}";
            }
        }
    }
}
