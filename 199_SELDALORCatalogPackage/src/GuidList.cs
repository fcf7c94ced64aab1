/*
 * GUID strings are kept as constants for use in attributes such as Guid on the package.
 */
using System;

namespace SELDALOR.CatalogPackage
{
    public static class GuidList
    {
        public const string GuidCatalogToolBoxPkgString = "35cc301c-5007-4d71-a8e6-81698cfa26b8";
        public const string GuidCatalogToolBoxCmdSetString = "fe3a5521-98ca-4440-9804-7fc796864c9b";
        public const string GuidCCW_Shell_ViewGlobalPanesCmdSetString = "690D92F2-F48A-4BA7-9FA6-4A5D9A670914";

        public const string GuidToolWindowPersistanceString = "fab60ffe-85d2-458a-a6f1-4ae737557552";

        /// <summary>
        /// Parsed form of the command-set string, used when building CommandIDs in Initialize.
        /// </summary>
        public static readonly Guid GuidCatalogToolBoxCmdSet = new Guid(GuidCatalogToolBoxCmdSetString);
    };
}
