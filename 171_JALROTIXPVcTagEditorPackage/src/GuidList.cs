/*
 * Holds the GUID strings for the package, its command set and the tool window's persistence slot;
 * only the command-set GUID is also kept as a parsed Guid.
 */
using System;

namespace JALROTIX.PVcTagEditorPackage
{
    static class GuidList
    {
        public const string guidPVcTagEditorPackagePkgString = "d2680cd4-ea08-43a9-a1f0-f4d627a23a8f";
        public const string guidPVcTagEditorPackageCmdSetString = "579176e6-c405-4449-9e3d-ee738792f224";
        public const string guidToolWindowPersistanceString = "93062c96-7134-4b7c-9314-d606df1c7052";

        public static readonly Guid guidPVcTagEditorPackageCmdSet = new Guid(guidPVcTagEditorPackageCmdSetString);
    };
}
