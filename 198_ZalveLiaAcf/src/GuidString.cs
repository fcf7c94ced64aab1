/*
 * The same identifiers as const strings, usable in attributes and other constant contexts.
 * GuidList parses each one into a Guid, so editing a value here changes both forms.
 */
namespace ZalveLia.Acf
{
    public static class GuidString
    {
        #region string definition
        public const string IAcfPou = "75D979B7-268C-49a4-AD48-883F36189106";
        public const string IAcfBreakpointManager = "315E27F1-3912-42eb-9B54-72F1CC559696";
        public const string IAcfStencilManager = "DF82FE62-13BB-4f34-A902-0CF6DB0758FB";
        public const string DebugEngine = "C6D8CFA2-EC65-4d07-9235-84738B8E27AF";
        public const string DebugPort = "9FD5B2DD-B0F9-47db-B305-70E2FACA3489";
        #endregion
    }
}
