/*
 * Holds the package, command set, node type, style and camera identifiers as string constants, and
 * parses most of them once into Guid fields when the class is first used. The string forms serve
 * where a compile-time constant is needed, and the Guid fields are compared at run time; for
 * example, Helper looks up GuidLcNodeType as the key of node data taken from the clipboard.
 */
using System;

namespace NORSAREX.Vsx
{
    static class GuidList
    {
        /// <summary>
        /// The package id is kept only as a string; no Guid field below parses it, unlike the other
        /// identifiers.
        /// </summary>
        public const string GuidLcVsxPkgString = "b57ea74e-b21e-4579-b5e6-44be56a221bf";
        public const string GuidLcVsxCmdSetString = "097fb2a1-8ee5-4c87-8067-981bb5266c45";
        public const string GuidLcNodeTypeString = "DD6BF3B6-ED15-4F51-96B7-E108958683B9";
        public const string GuidLcProjectNodeString = "FC636710-C538-463E-8367-2B8E2BF35AF9";
        public const string GuidLcNodeTypeStyleString = "FA1A94CA-8E53-4BA1-ABC7-3F680CEE1F8F";
        public const string GuidLcCamIdString = "70C062EF-1842-4F3A-B60A-A07FC30C6096";
        public const string GuidLcNodeTypeOnlineStyleString = "FA1A94CA-8E53-4BA1-ABC7-3F680CEE1F81";
        public const string GuidLcDeviceMenuCmdSetString = "1B79ACD6-18A7-4593-8075-5C781828AA6A";
        public const string GuidSwUnCompatibleStyleString = "28F296D7-5EF6-4FFD-90E8-33267C5BC4CB";

        public static readonly Guid GuidLcVsxCmdSet = new Guid(GuidLcVsxCmdSetString);
        public static readonly Guid GuidLcNodeType = new Guid(GuidLcNodeTypeString);
        public static readonly Guid GuidLcProjectNode = new Guid(GuidLcProjectNodeString);
        public static readonly Guid GuidLcNodeTypeStyle = new Guid(GuidLcNodeTypeStyleString);
        public static readonly Guid GuidLcCamId = new Guid(GuidLcCamIdString);
        public static readonly Guid GuidLcNodeTypeOnlineStyle = new Guid(GuidLcNodeTypeOnlineStyleString);
        public static readonly Guid GuidLcDeviceMenuCmdSet = new Guid(GuidLcDeviceMenuCmdSetString);
        public static readonly Guid GuidSwUnCompatibleStyle = new Guid(GuidSwUnCompatibleStyleString);
    }
}
