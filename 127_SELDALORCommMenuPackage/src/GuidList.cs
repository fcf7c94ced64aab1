/*
 * Holds the package and command-set GUID strings, plus the command-set Guid parsed once from its
 * string.
 */
using System;

namespace SELDALOR.CommMenuPackage
{
    static class GuidList
    {
        public const string GuidCommMenuPackagePkgString = "7c05f964-d7c7-46ae-83e5-774576f87d98";
        public const string GuidCommMenuPackageCmdSetString = "62560154-4c45-480a-b589-c4222324d5d5";

        public static readonly Guid GuidCommMenuPackageCmdSet = new Guid(GuidCommMenuPackageCmdSetString);
    };
}
