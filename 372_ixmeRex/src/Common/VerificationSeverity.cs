/*
 * Ranks verification results as Info, Warning or Error, in ascending byte values 0 to 2.
 */
namespace ixmeRex.Common
{
    public enum VerificationSeverity : byte
    {
        Info = 0,
        Warning = 1,
        Error = 2
    }
}
