/*
 * Holds the GUID strings and the command-set Guid that the package's registration attributes and
 * menu command use.
 */
namespace SELDALOR.GUI.Action
{
    using System;

    public static class GuidList
    {
        public const string GuidActionPkgString = "39737f71-74c1-4935-87ed-614bfeb0e42b";
        public const string GuidActionCmdSetString = "6b42b238-e069-44a7-8505-699c9da4aad3";

        // For the tool window
        public const string GuidToolWindowPersistenceString = "c4c3bd91-043f-4e49-a853-2866e7c4b95b";

        public static readonly Guid GuidActionCmdSet = new Guid(GuidActionCmdSetString);
    }
}
