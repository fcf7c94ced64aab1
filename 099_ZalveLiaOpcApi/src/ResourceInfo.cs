/*
 * Names the tokens in a resource info reply and the fixed texts that the code type and mode tokens
 * take as values. The module CRC and module size tokens are the same text as in PouInfo.
 */
namespace ZalveLia.Opc.Api{
    public static class ResourceInfo
    {
        public const string IsaResInfoTokenCrc = "CRC";
        public const string IsaResInfoTokenRdcc = "RDCC";
        public const string IsaResInfoTokenModuleCrc = "module CRC";
        public const string IsaResInfoTokenModuleSize = "module size";
        public const string IsaResInfoTokenRunDate = "run date";
        public const string IsaResInfoTokenRunVersion = "run version";
        public const string IsaResInfoTokenUserVersion = "user version";
        public const string IsaResInfoTokenCodeType = "code type";
        /// <summary>
        /// The private parts end in a space, so joining gives "TIC " + "modified" = "TIC modified"
        /// or "C unmodified"; only the four joined forms are public.
        /// </summary>
        private const string IsaCodeTypeTic = "TIC ";
        private const string IsaCodeTypeC = "C ";
        private const string IsaCodeTypeModified = "modified";
        private const string IsaCodeTypeUnmodified = "unmodified";
        public const string IsaCodeTypeTicModified = IsaCodeTypeTic + IsaCodeTypeModified;
        public const string IsaCodeTypeTicUnmodified = IsaCodeTypeTic + IsaCodeTypeUnmodified;
        public const string IsaCodeTypeCModified = IsaCodeTypeC + IsaCodeTypeModified;
        public const string IsaCodeTypeCUnmodified = IsaCodeTypeC + IsaCodeTypeUnmodified;
        /// <summary>
        /// Mode texts differ in form, from the single word "Continuous" for the real-time member to
        /// full sentences for the step error cases, so each has to be matched exactly as written.
        /// </summary>
        public const string IsaResInfoTokenMode = "mode";
        public const string IsaResModeUnknown = "Unknown Mode";
        public const string IsaResModeNoResource = "No resource";
        public const string IsaResModeStored = "Stored";
        public const string IsaResModeReady = "Ready";
        public const string IsaResModeRealTime = "Continuous";
        public const string IsaResModeSingleCycle = "Single Cycle";
        public const string IsaResModeBreak = "Breakpoint";
        public const string IsaResModeSingleStep = "Single Step";
        public const string IsaResModeFatalError = "Fatal Error";
        public const string IsaResModeStepError = "Single Step and encountered an exception";
        public const string IsaResModeStepDivZero = "Single Step and encountered a divide by zero";
        public const string IsaResModeStepBound = "Single Step and encountered a bound check";
    }
}
