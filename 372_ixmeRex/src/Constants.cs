/*
 * Holds one internal string constant, MsgWndName, shared across the whole assembly.
 */
namespace ixmeRex
{
    internal static class Constants
    {
        internal const string MsgWndName = "ixmeRex";
    }
}
