/*
 * Holds the package GUID used by the package's Guid attribute, and a command-set GUID kept both as
 * a string and as a Guid.
 */
using System;

namespace ixveTor
{
    static class GuidList
    {
        public const string guidCustomFileImportExportExamplePkgString = "73a1c711-5aa8-4e87-9451-a6c882fda779";
        public const string guidCustomFileImportExportExampleCmdSetString = "7580ea95-2591-41a8-95e4-0ffd0cb22397";

        public static readonly Guid guidCustomFileImportExportExampleCmdSet = new Guid(guidCustomFileImportExportExampleCmdSetString);
    };
}
