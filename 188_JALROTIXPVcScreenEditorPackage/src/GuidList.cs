/*
 * Holds identifier GUIDs as string constants, which can be used where compile-time constants are
 * required, and parses two of them into Guid values for code that needs the structured form.
 */
using System;

namespace JALROTIX.PVcScreenEditorPackage
{
    internal static class GuidList
    {
        public const string guidPVcScreenEditorPackagePkgString = "5f873ad7-d19a-4593-8e89-00141c5f6c0b";
        public const string guidPVcScreenEditorPkgCmdSetString = "4b716004-4cbd-4ff6-a87b-44160b4fa3ec";
        public const string guidPVcScreenEditorPkgEditorFactoryString = "03074034-32e5-409d-b240-15195bf023b8";

        /// <summary>
        /// Parsed from the matching string constants when the class is first initialized, so each
        /// Guid and its string always agree.
        /// </summary>
        public static readonly Guid guidPVcScreenEditorPkgCmdSet = new Guid(guidPVcScreenEditorPkgCmdSetString);
        public static readonly Guid guidPVcScreenEditorPkgEditorFactory = new Guid(guidPVcScreenEditorPkgEditorFactoryString);
    };
}
