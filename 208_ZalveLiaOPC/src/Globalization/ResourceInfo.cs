/*
 * Holds only string constants for a resource's info: the token labels that name its fields, the
 * code-type and modified/unmodified values, and the text for each mode a resource can be in. Being
 * public const, each value is copied into any calling assembly at compile time, so an edit here
 * takes effect there only after that assembly is rebuilt.
 */
using System;

namespace ZalveLia.OPC.Globalization
{
    public class ResourceInfo
    {
        //Tokens present in each Resource Info object
        public const string IsaResInfoTokenCrc = "CRC";
        public const string IsaResInfoTokenRdcc = "RDCC";
        public const string IsaResInfoTokenModuleCrc = "module CRC";
        public const string IsaResInfoTokenModuleSize = "module size";
        public const string IsaResInfoTokenRunDate = "run date";
        public const string IsaResInfoTokenRunVersion = "run version";
        public const string IsaResInfoTokenUserVersion = "user version";
        public const string IsaResInfoTokenCodeType = "code type";
        public const string IsaResInfoTokenMode = "mode";

        //Values
        public const string IsaCodeTypeTic = "TIC";
        public const string IsaCodeTypeC = "C";
        public const string IsaCodeModified = "modified";
        public const string IsaCodeUnmodified = "unmodified";


        public const string IsaResModeUnknown = "Unknown Mode";
        public const string IsaResModeNoResource = "No resource";
        public const string IsaResModeStored = "Stored";
        public const string IsaResModeReady = "Ready";
        /// <summary>
        /// Named RealTime, but its text is Continuous, so anything that shows or compares mode text
        /// sees Continuous.
        /// </summary>
        public const string IsaResModeRealTime = "Continuous";
        public const string IsaResModeSingleCycle = "Single Cycle";
        public const string IsaResModeBreak = "Breakpoint";
        public const string IsaResModeSingleStep = "Single Step";
        public const string IsaResModeFatalError = "Fatal Error";
        /// <summary>
        /// These three single-step texts are whole sentences that differ only after their shared
        /// opening, so each must be kept exact.
        /// </summary>
        public const string IsaResModeStepError = "Single Step and encountered an exception";
        public const string IsaResModeStepDivZero = "Single Step and encountered a divide by zero";
        public const string IsaResModeStepBound = "Single Step and encountered a bound check";
    }
}
