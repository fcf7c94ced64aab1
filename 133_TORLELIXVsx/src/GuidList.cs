/*
 * Holds the GUIDs the package uses as constant strings, which attribute arguments can use, and as
 * parsed Guid fields for code. Each Guid field is initialised from its string when the class is
 * first used.
 */
using System;

namespace TORLELIX.Vsx
{
    static class GuidList
    {
        /// <summary>
        /// A malformed string here would make the type initializer throw on first use of GuidList.
        /// </summary>
        public static readonly Guid GuidGSRNodeType = new Guid(GuidGSRNodeTypeString);
        public static readonly Guid GuidGSRNodeTypeStyle = new Guid(GuidGSRNodeTypeStyleString);
        public static readonly Guid GuidGSRProjectNode = new Guid(GuidGSRProjectNodeString);
        public static readonly Guid GuidGSRVsxCmdSet = new Guid(GuidGSRVsxCmdSetString);
        public static readonly Guid GuidGSRCamId = new Guid(GuidGSRCamIdString);
        public static readonly Guid GuidEditorFactory = new Guid(GuidEditorFactoryString);
        public static readonly Guid guidRelayDeviceMenuCmdSet = new Guid(guidRelayDeviceMenuCmdSetString);
        public static readonly Guid GuidNormalStyle = new Guid(GuidNormalStyleString);
        public static readonly Guid GuidSwUnCompatibleStyle = new Guid(GuidSwUnCompatibleStyleString);

        public const string GuidGSRNodeTypeString = "f72190d3-499f-483c-8a5e-9e75bc64d73d";
        public const string GuidGSRNodeTypeStyleString = "C133CB0B-FF0C-485b-961A-C813BBD56D77";
        public const string GuidGSRProjectNodeString = "8650EEEB-3FBC-4734-8832-647B63995EB1";
        /// <summary>
        /// These two strings have no matching Guid field.
        /// </summary>
        public const string GuidGSRVsxPkgString = "8b5134e3-9e15-4733-b0b6-344c751d2c65";
        public const string GuidGSRVsxCmdSetString = "f967a6c7-7758-40a9-9885-00fbd8861681";
        /// <summary>
        /// This is the same value as the Guid attribute on GSRComponentWindow.
        /// </summary>
        public const string GuidToolWindowPersistanceString = "5e7929be-9c67-4c67-ae02-efb72bc587e0";
        public const string GuidGSRCamIdString = "0B9C99C3-84EB-4B09-9B54-0470D6517469";
        public const string GuidEditorFactoryString = "93fa4dc3-61ec-47af-b0ba-50cad3caf049";
        /// <summary>
        /// This string has braces; the Guid(string) constructor accepts that format too.
        /// </summary>
        public const string guidRelayDeviceMenuCmdSetString = "{9D2A5186-729A-4370-BE28-9ADA4D1C427F}";
        public const string GuidNormalStyleString = "063D9ACE-A490-4CA4-BFED-9376F5E6478F";
        public const string GuidSwUnCompatibleStyleString = "A7761E0A-345A-4801-86F5-A1F75F0DCCC1";
    }
}
