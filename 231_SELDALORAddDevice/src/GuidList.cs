using System;

namespace SELDALOR.AddDevice
{
    /// <summary>
    /// Helper class that stores the GUIDs for the VSPackage.
    /// </summary>
    public static class GuidList
    {
        public const string guidRA_CCW_AddDevicePkgString = "73f21f21-1f3e-433c-97d6-a2a8000e2a2c";
        public const string guidRA_CCW_AddDeviceCmdSetString = "75772bb2-c0ab-4663-9d9c-c4c668788d47";
        /// <summary>
        /// Parsed once from the string above; both must match the command set declared in the menu
        /// resource.
        /// </summary>
        public static readonly Guid guidRA_CCW_AddDeviceCmdSet = new Guid(guidRA_CCW_AddDeviceCmdSetString);
    };
}
