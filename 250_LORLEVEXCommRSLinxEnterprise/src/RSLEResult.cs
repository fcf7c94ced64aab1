using System.Runtime.CompilerServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
  /// <summary>
  /// Utility class that encapsulates the success or failure of an RSLE Operation
  /// If successful:  ErrorCode = 0
  /// If not successful: ErrorCode = target error code
  /// </summary>
  public sealed class RSLEResult : Result
  {
    /// <summary>
    /// Pass error code: 0 = success
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="logMessage"></param>
    /// <param name="sourceLineNumber"></param>
    /// <param name="sourceFilePath"></param>
    /// <param name="memberName"></param>
    public RSLEResult(uint errorCode, string logMessage, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
      : base(logMessage, sourceLineNumber, sourceFilePath, memberName)
    {
      // Stored unchanged. Only zero means success, so any nonzero target code, including a large
      // one, marks a failure.
      this.ErrorCode = errorCode;
    }

    /// <summary>
    /// Get the error code: 0 = success
    /// </summary>
    public uint ErrorCode { get; private set; }
  }
}
