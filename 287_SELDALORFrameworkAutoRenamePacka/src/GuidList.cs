/*
 * Holds the package GUID as a constant string, which attributes require, and the command-set GUID
 * both as a string and as a parsed Guid.
 */
namespace SELDALOR.Framework.AutoRenamePackage
{
    using System;

    static class GuidList
    {
        public const string guidRA_CCW_Framework_AutoRenamePackagePkgString = "f1799fb7-2cd4-4de4-9e39-2638f7196f71";
        public const string guidRA_CCW_Framework_AutoRenamePackageCmdSetString = "96db8fdd-05be-46f6-a13a-ed78a240ebcb";

        public static readonly Guid guidRA_CCW_Framework_AutoRenamePackageCmdSet = new Guid(guidRA_CCW_Framework_AutoRenamePackageCmdSetString);
    };
}
