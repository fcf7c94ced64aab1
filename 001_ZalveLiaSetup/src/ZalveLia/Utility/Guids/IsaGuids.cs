/*
 * Holds a set of GUIDs in two matching forms: string constants, and Guid values parsed from those
 * strings. Each static readonly Guid is built from its constant when the class is initialized, so
 * the two forms can't drift apart. A string constant can be used where C# needs a compile-time
 * value, such as an attribute argument, while a Guid field suits runtime comparisons. A malformed
 * string makes the Guid constructor throw FormatException during type initialization, which
 * callers then see as TypeInitializationException on any Guid field.
 */
using System;

namespace ZalveLia.Utility.Guids
{
    /// <summary>
    /// Contains guids used by PLC Workbench.
    /// </summary>
    public static class IsaGuids
    {
        #region Guid Definition

        /// <summary>
        /// The compiler copies const values into every assembly that uses them, so after changing
        /// one here, rebuild the dependent assemblies too. Each value must stay in a format the
        /// Guid(string) constructor accepts.
        /// </summary>
        public const string guidStopResourceString = "d25635c9-00bb-41db-9dea-881a8e84f90a";
        public const string guidStopSimulationString = "188fbbf6-b480-4e42-820f-d109d2a9ad7d";
        public const string guidExecuteOneCycleString = "6dde1d22-35d2-44bc-a2c3-7b9f7a6d9676";
        public const string guidUploadString = "653494cc-a4ec-457f-b76d-48c6d57e3080";
        public const string guidVsxCmdSetString = "b5e53a6b-e2a6-421b-b1a3-42ecb6cfe4d8";
        public const string guidStartSimulationString = "239852a0-36a2-4515-95fb-258f48028fd3";
        public const string guidStartSystemEventsString = "4fe70170-2ef7-4c29-845b-d4d4e51b0400";
        public const string guidImagesString = "679799a2-864f-45d5-8e12-5483ac13351c";
        public const string guidRealTimeModeString = "c0a045cc-675b-4ccd-a011-7dad01abe54b";
        public const string guidOfficeIconString = "d309f794-903f-11d0-9efc-00a0c911004f";
        public const string guidVsxPkgString = "76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee";
        /// <summary>
        /// This constant and the next differ only in the eighth hex digit of their first group, so
        /// keep them distinct when editing either.
        /// </summary>
        public const string Pkg_UndefinedString = "8328592a-227c-11d3-b870-00c04f79f802";
        public const string Group_UndefinedString = "83285929-227c-11d3-b870-00c04f79f802";
        public const string guidDownloadString = "a3aa619e-ae13-4821-9039-fb80f3a4b490";
        public const string guidStopSystemEventsString = "69d44415-c2ef-4fb5-8014-14800e66f060";
        public const string guidPauseString = "f55c5f59-8199-4085-87df-3cc1a8b48773";
        public const string guidTargetExecutionCmdSetString = "827abd9b-acbc-4d4f-935f-8caf96eb6b9c";
        public const string guidStartResourceString = "930e8391-889c-4595-bb06-6e17078887df";
        public const string guidOnlineChangeString = "b4044980-9643-4822-ba6c-c6a57bf19630";

        #endregion

        #region Guids

        /// <summary>
        /// These are static readonly rather than const because Guid is a struct and can't be a
        /// compile-time constant.
        /// </summary>
        public static readonly Guid guidStopResource = new Guid(guidStopResourceString);
        public static readonly Guid guidStopSimulation = new Guid(guidStopSimulationString);
        public static readonly Guid guidExecuteOneCycle = new Guid(guidExecuteOneCycleString);
        public static readonly Guid guidUpload = new Guid(guidUploadString);
        public static readonly Guid guidVsxCmdSet = new Guid(guidVsxCmdSetString);
        public static readonly Guid guidStartSimulation = new Guid(guidStartSimulationString);
        public static readonly Guid guidStartSystemEvents = new Guid(guidStartSystemEventsString);
        public static readonly Guid guidImages = new Guid(guidImagesString);
        public static readonly Guid guidRealTimeMode = new Guid(guidRealTimeModeString);
        public static readonly Guid guidOfficeIcon = new Guid(guidOfficeIconString);
        public static readonly Guid guidVsxPkg = new Guid(guidVsxPkgString);
        /// <summary>
        /// Pkg_Undefined and Group_Undefined are different values, so comparing one against the
        /// other returns false.
        /// </summary>
        public static readonly Guid Pkg_Undefined = new Guid(Pkg_UndefinedString);
        public static readonly Guid Group_Undefined = new Guid(Group_UndefinedString);
        public static readonly Guid guidDownload = new Guid(guidDownloadString);
        public static readonly Guid guidStopSystemEvents = new Guid(guidStopSystemEventsString);
        public static readonly Guid guidPause = new Guid(guidPauseString);
        public static readonly Guid guidTargetExecutionCmdSet = new Guid(guidTargetExecutionCmdSetString);
        public static readonly Guid guidStartResource = new Guid(guidStartResourceString);
        /// <summary>
        /// Any new GUID needs both a string constant above and a matching Guid field here.
        /// </summary>
        public static readonly Guid guidOnlineChange = new Guid(guidOnlineChangeString);

        #endregion
    }
}
