/*
 * Holds the identifier strings shared by the package: its registration identifier, the command set
 * for its menu command, and the tool window's persistence slot.
 */
using System;

namespace JALROTIX.PVcValidationUIPackage
{
    static class GuidList
    {
        public const string guidPVcValidationUIPackagePkgString = "99f2e967-8edd-43ac-adec-91ddfbd04f8d";
        public const string guidPVcValidationUIPackageCmdSetString = "7bf4bb9c-402b-47b1-a187-0631e661204e";
        public const string guidToolWindowPersistanceString = "7185347e-46c5-4dad-99a7-e89da59a7e0c";
        public static readonly Guid guidPVcValidationUIPackageCmdSet = new Guid(guidPVcValidationUIPackageCmdSetString);
    };
}
