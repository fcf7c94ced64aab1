/*
 * Log severity levels numbered upward from Debug (0) to Error (4), so numeric comparison ranks
 * them.
 */
namespace telvoTor.Utility
{
    public enum LogEventThresholdType : byte
    {
        Debug = 0,
        Verbose,
        Info,
        Warning,
        Error
    }
}
