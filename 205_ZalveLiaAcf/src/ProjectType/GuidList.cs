/*
 * Holds the GUIDs of the project type package, its command set, editor factory, project factory
 * and virtual node. The const strings can serve as attribute arguments, which need compile-time
 * constants. The static Guid fields parse four of them once for code that needs Guid values.
 */
using System;

namespace ZalveLia.Acf.ProjectType
{
    static class GuidList {
        public const string guidProjectTypePkgString = "ce9b791e-5bbe-4b9b-a30e-8036a85dad5d";
        public const string guidProjectTypeCmdSetString = "184ba4d8-7ca4-4d7f-9ead-b6154754a31d";
        public const string guidProjectTypeEditorFactoryString = "fe91fccc-88d5-4e9f-bc6b-6d1b56ec8472";
        public const string guidProjectTypeProjectFactoryString = "A6F45E2C-46AC-4E2B-9F75-4E058226B5AB";
        public const string guidProjectTypeVirtualNodeString = "5aefa723-11c4-4698-8b41-e54623010eda";

        public static readonly Guid guidProjectTypeCmdSet = new Guid(guidProjectTypeCmdSetString);
        public static readonly Guid guidProjectTypeEditorFactory = new Guid(guidProjectTypeEditorFactoryString);
        public static readonly Guid guidProjectTypeProjectFactory = new Guid(guidProjectTypeProjectFactoryString);
        public static readonly Guid guidProjectTypeVirtualNode = new Guid(guidProjectTypeVirtualNodeString);
    }
}
