/*
 * Keeps two GUIDs as constant strings and parses the second once into a Guid value.
 */
using System;

namespace JALROTIX.PVcBridgePackage
{
    static class GuidList
    {
        public const string guidPVcBridgePackagePkgString = "7a46c0dd-1b99-4da9-ab32-219964dbb73c";
        public const string guidPVcBridgePackageCmdSetString = "5846769d-16e1-4ab4-ad9b-69f5613f8808";

        /// <summary>
        /// Parsed during type initialization, so a malformed string would surface as a
        /// TypeInitializationException.
        /// </summary>
        public static readonly Guid guidPVcBridgePackageCmdSet = new Guid(guidPVcBridgePackageCmdSetString);
    };
}
