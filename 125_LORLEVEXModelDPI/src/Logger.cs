/*
 * Shares one Log, fetched once from Log.GetLogger, across the assembly.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.DPI
{
    static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}
