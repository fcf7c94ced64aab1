/*
 * Holds the package GUID string used by the package's Guid attribute, plus a command-set GUID
 * string and its parsed Guid.
 */
using System;

namespace SELDALOR.ActivationPkg
{
    public static class GuidList
    {
        public const string guidActivationPkgString = "f9ce2a95-587b-4c44-b10d-f91daf88d35e";

        internal const string guidRA_CCW_ActivationPkgCmdSetString = "e1b30b3f-dcf7-4a6d-83fa-898942c97e62";
        internal static readonly Guid guidRA_CCW_ActivationPkgCmdSet = new Guid(guidRA_CCW_ActivationPkgCmdSetString);
    };
}
