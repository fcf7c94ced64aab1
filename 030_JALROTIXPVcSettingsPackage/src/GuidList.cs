using System;

namespace JALROTIX.PVcSettingsPackage
{
    // Helper class that exposes the GUIDs used in this VSPackage.
    internal static class GuidList
    {
        // Package GUID string.
        public const string guidPVcSettingsPackagePkgString = "f07860c1-5c06-4325-af34-2b2f1d7a260f";
        // Command set GUID string.
        public const string guidPVcSettingsPackageCmdSetString = "14d15861-508c-444f-846d-c9e974f6c8d7";
        // Tool Window Persistence GUID string.
        public const string guidToolWindowPersistanceString = "abad0f4e-4b4d-4992-9428-0ce81979ee72";

        // VSPackage command set GUID.
        public static readonly Guid guidPVcSettingsPackageCmdSet = new Guid(guidPVcSettingsPackageCmdSetString);
    };
}
