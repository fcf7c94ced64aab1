using System;

namespace ZalveLia.ObviFen.Vsx.Standard
{
    /// <summary>
    /// Helper class that exposes all GUIDs used across VS Package.
    /// </summary>
    internal static class GuidList
    {
        /// <summary>
        /// Must match the Guid attribute on the package class and the package GUID in the command
        /// table.
        /// </summary>
        public const string guidZalveLia_ObviFen_Vsx_PackagePkgString = "b46c6f2b-48a4-4f0c-a181-1d828fc801af";
        public const string guidZalveLia_ObviFen_Vsx_PackageCmdSetString = "59e62ffa-ff8c-4076-8aaa-b62ae175b80b";
        public static readonly Guid guidZalveLia_ObviFen_Vsx_PackageCmdSet = new Guid(guidZalveLia_ObviFen_Vsx_PackageCmdSetString);
    }
}
