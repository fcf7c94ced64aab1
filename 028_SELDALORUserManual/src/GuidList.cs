/*
 * Holds the package and command-set GUIDs as strings, plus the command-set GUID parsed once for
 * building command IDs.
 */
using System;

namespace SELDALOR.UserManual
{
    static class GuidList
    {
        public const string GuidUserManualPkgString = "55ee8ef1-35cf-420c-b743-a6e669d031ca";
        public const string GuidUserManualCmdSetString = "dd923f9e-f736-4500-ac0b-304b37b6db99";

        public static readonly Guid GuidUserManualCmdSet = new Guid(GuidUserManualCmdSetString);
    };
}
