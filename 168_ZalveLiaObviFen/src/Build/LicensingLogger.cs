/*
 * Creates and configures, once per process, the static logger used by the licensing code: the
 * static constructor runs before the first read of Logger, creates the logger and then loads an
 * XML logging configuration from embedded resource text.
 */
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Setup;

namespace ZalveLia.ObviFen.Build
{
    /// <summary>
    /// Logger for the entire licensing process.
    /// This class encapsulates configuration of the logger as well, so that that logger is configured before its usage.
    /// </summary>
    public static class LicensingLogger
    {
        #region Class implementation

        /// <summary>
        /// Initialize the logger.
        /// </summary>
        static LicensingLogger()
        {
            try
            {
                // The logger is created before configuration so that the catch block below has a
                // logger to write to.
                Logger = AcfVsxShell.CreateLogger(typeof(LicensingLogger));
                Log.ConfigureXmlLogger("ZalveLia.ObviFen.Licensing.LogConfig.xml", "ZalveLia.ObviFen.Licensing.log", ResourcesBuild.ZalveLiaObviFenBuildLicensingLogConfig);
            }
            catch (System.ArgumentException e)
            {
                // An ArgumentException from configuration is logged rather than rethrown, so a
                // configuration failure does not make type initialization fail.
                Logger.WriteInfo("Starting Licensing Log, Log cannot be configured:" + e.ToString());
            }
        }

        #endregion

        #region Public properties implementation

        /// <summary>
        /// Gets the log4net-wrapper logger of the driver.
        /// </summary>
        public static IAcfLogger Logger { get; private set; }

        #endregion
    }
}
