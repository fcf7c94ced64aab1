/*
 * Holds the package and command-set GUIDs as constant strings, plus a parsed Guid for the command
 * set.
 */
using System;

namespace SELDALOR.InstructionLibrary.Service
{
    internal static class GuidList
    {
        public const string GuidSeldaLorInstructionLibraryServicePkgString = "0238c7d8-d221-48a4-b99b-8dd93a60dcad";
        public const string GuidSeldaLorInstructionLibraryServiceCmdSetString = "724e4f02-7e66-43ef-9dbd-dc06cdadf5b0";

        /// <summary>
        /// Parsed from the string constant so both forms always match.
        /// </summary>
        public static readonly Guid GuidSeldaLorInstructionLibraryServiceCmdSet = new Guid(GuidSeldaLorInstructionLibraryServiceCmdSetString);
    };
}
