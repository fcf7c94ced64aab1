using System.Runtime.CompilerServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// The failure of an RSLinx call, with the driver's error code (0 = success).
    /// </summary>
    public sealed class RSLinxResult : Result
    {
        public RSLinxResult(uint errorCode, string logMessage, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : base(logMessage, sourceLineNumber, sourceFilePath, memberName)
        {
            ErrorCode = errorCode;
        }

        /// <summary>The RSLinx error code: 0 = success.</summary>
        public uint ErrorCode { get; private set; }
    }
}
