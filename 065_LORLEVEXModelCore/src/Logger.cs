/*
 * Holds one shared log instance for this assembly, obtained at type initialization.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.Core
{
    internal static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}
