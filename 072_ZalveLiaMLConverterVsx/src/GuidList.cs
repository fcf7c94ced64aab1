// MUST match guids.h
using System;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// As const strings these can be used in attribute arguments; only the command-set value is
    /// also parsed into a Guid.
    /// </summary>
    internal static class GuidList
    {
        public const string GuidMlConverterPkgString = "ba1a161b-28a3-47bf-b14e-2ab8db122021";
        public const string GuidMlConverterCmdSetString = "bc411627-8899-49cf-b724-f570e9d2c6e5";
        public const string GuidMicroLogixConverterToolWindowString = "5d3c7e0a-9b41-4d8e-a6f2-3c1b8e7d2f90";

        /// <summary>
        /// Parsed once, when the class is first used.
        /// </summary>
        public static readonly Guid GuidMlConverterCmdSet = new Guid(GuidMlConverterCmdSetString);
    };
}
