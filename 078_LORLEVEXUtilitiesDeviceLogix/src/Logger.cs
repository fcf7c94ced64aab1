using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities.Logging;
using ILog = LORLEVEX.Utilities.Logging.Log;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Logging stubs
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Static Logger class")]
    internal static class Logger
    {
        /// <summary>
        /// Gets the log instance
        /// </summary>
        public static readonly ILog Instance = ILog.GetLogger();
    }
}
