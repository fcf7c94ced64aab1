/*
 * Exposes one shared log instance for the RSLinx communication code.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Comm.RSLinx
{
    internal static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}
