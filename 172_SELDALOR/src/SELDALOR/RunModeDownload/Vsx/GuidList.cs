/*
 * Holds the identifiers of the package and its command set.
 */
using System;

namespace SELDALOR.RunModeDownload.Vsx
{
    internal static class GuidList
    {
        public const string GuidRunModeDownloadVsxPkgString = "2075351f-509c-4a78-b8c1-cc7eecb7f6fb";
        public const string GuidRmdCmdSetString = "F7D232CD-B8F1-4195-B39A-57B6D2005E14";
        /// <summary>
        /// Parsed from the string constant, so both forms name the same command set.
        /// </summary>
        public static readonly Guid GuidRmdCmdSet = new Guid(GuidList.GuidRmdCmdSetString);
    };
}
