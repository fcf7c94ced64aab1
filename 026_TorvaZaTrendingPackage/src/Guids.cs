/*
 * Holds the identifiers the package uses, each as a string constant and some also as a parsed
 * Guid. The string forms are compile-time constants, so they can appear in attribute arguments.
 * The Guid fields are parsed once, when the class is initialized.
 */
using System;

namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// Helper class that exposes all GUIDs used across VS Package.
    /// </summary>
    public static class Guids
    {
        public const string GuidTrendingPackagePkgString = "ae4832bc-0ccf-477d-90be-38c4f6344138";
        public const string GuidTrendingPackageCmdSetString = "0cdeb879-cfb6-45a6-8ad9-c139cc230764";
        public const string GuidTrendCamIdString = "0B9C99C3-84EB-4B09-9B54-0470D6517467";
        /// <summary>
        /// Same value as the Guid attribute on TrendWindow.
        /// </summary>
        public const string GuidTrendToolWindowString = "59362563-7863-4b24-9150-0bafb4d599fe";
        public const string GuidTrendNodeTypeString = "f52190d3-499f-483c-8a5e-9e75bc64d73f";
        public const string GuidTrendNodeTypeStyleString = "C123CB0B-FF0C-485b-961A-C813BBD56D77";
        public const string GuidTrendProjectNodeString = "86505EEB-3FBC-4734-8832-647B63995EB1";
        public const string GuidTrendVsxCmdSetString = "f767a6c7-7758-40a9-9885-00fbd8861681";
        public const string GuidNormalStyleString = "063D9ACE-A490-4CA4-BFED-9376F5E64782";
        /// <summary>
        /// Unlike the other strings, this one includes braces; the Guid constructor accepts both
        /// forms, so the parsed field below gets the plain value.
        /// </summary>
        public const string GuidRelayDeviceMenuCmdSetString = "{9D2A5186-729A-4370-BE28-9ADA4D1C427F}";

        /// <summary>
        /// Only some strings have a parsed Guid field: GuidTrendingPackagePkgString and
        /// GuidTrendToolWindowString exist only as strings. A malformed string would make type
        /// initialization throw on first access to any static field.
        /// </summary>
        public static readonly Guid GuidTrendingPackageCmdSet = new Guid(GuidTrendingPackageCmdSetString);
        public static readonly Guid GuidTrendCamId = new Guid(GuidTrendCamIdString);
        public static readonly Guid GuidTrendNodeType = new Guid(GuidTrendNodeTypeString);
        public static readonly Guid GuidTrendNodeTypeStyle = new Guid(GuidTrendNodeTypeStyleString);
        public static readonly Guid GuidTrendProjectNode = new Guid(GuidTrendProjectNodeString);
        public static readonly Guid GuidTrendVsxCmdSet = new Guid(GuidTrendVsxCmdSetString);
        public static readonly Guid GuidNormalStyle = new Guid(GuidNormalStyleString);
        public static readonly Guid GuidRelayDeviceMenuCmdSet = new Guid(GuidRelayDeviceMenuCmdSetString);
    }
}
