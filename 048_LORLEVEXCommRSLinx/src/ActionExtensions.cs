using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinx
{
    internal static class ActionExtensions
    {
        /// <summary>Calls the callback on a pool thread, never on the calling one.</summary>
        public static bool BeginInvoke<T>(this Action<T> method, T arg)
        {
            return ThreadInvoker.BeginInvoke(method, arg);
        }
    }
}
