using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Vsc;
using log4net;
using log4net.Repository;
using System;
using ZalveLia.Setup;

namespace ZalveLia.Acf.Vsc
{
    /// <summary>
    /// Global class that allows logging within Vsc context.
    /// </summary>
    public static class AcfVscLogger
    {
        /// <summary>
        /// Vsc Name
        /// </summary>
        private const string VscName = "Vsc";
        /// <summary>
        /// Log config file name
        /// </summary>
        private const string FileNameLogConfig = "VscLogConfig.xml";
        /// <summary>
        /// Log file name
        /// </summary>
        private const string FileNameLog = "ZalveliaVsc.log";

        /// <summary>
        /// Log of Vsc 
        /// </summary>
        private static readonly IAcfLogger LogVsc;

        /// <summary>
        /// Static constructor
        /// </summary>
        static AcfVscLogger()
        {
            try
            {

                IAcfShell2 shell = AcfShell.Shell;
                // When no shell exists, LogVsc stays null and every Log call becomes a no-op.
                if (shell != null)
                {
                    LogVsc = shell.LogManager.CreateLogger(typeof(AcfVscLogger));

              
                // Configuration runs after the logger is created, so the warning in the catch
                // block has a logger only when the ArgumentException comes from this call or
                // later.
                ZalveLia.Setup.Log.ConfigureXmlLogger(FileNameLogConfig, FileNameLog, Resources.VscLogConfig);
                    LogVsc.WriteInfo("ZalveLia Vsc Log created");


                }
            }
            catch (ArgumentException e)
            {
                // If CreateLogger itself threw ArgumentException, LogVsc is null here and this
                // call throws inside the static constructor, making the type unusable.
                LogVsc.WriteWarn("Starting Zalvelia Vsc, Log cannot be configured:" + e.ToString());
            }

        }
       
        #region Log

        /// <summary>
        /// Logs the specified message at the specified severity level.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The severity level.</param>
        public static void Log(string message, LogLevel level = LogLevel.Info)
        {
            if (LogVsc == null)
            {
                return;
            }

            switch (level)
            {
                case LogLevel.Debug:
                    LogVsc.WriteDebug(message);
                    break;

                case LogLevel.Info:
                    LogVsc.WriteInfo(message);
                    break;

                case LogLevel.Warning:
                    LogVsc.WriteWarn(message);

                    break;

                case LogLevel.Error:
                    LogVsc.WriteError(message);
                    break;

                // Unknown level values are logged as errors rather than dropped.
                default:
                    LogVsc.WriteError(message);
                    break;
            }
            
        }
        /// <summary>
        /// Level of Logging. Do not push log level &lt; info in production mode otherwise it will slow down processing time
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// Debug level
            /// </summary>
            Debug = 0,
            /// <summary>
            /// Info level
            /// </summary>
            Info = 1,
            /// <summary>
            /// Warning level
            /// </summary>
            Warning = 2,
            /// <summary>
            /// Error level
            /// </summary>
            Error = 3,
            // The upper-case names that 205's tree nodes log with; an application trace is debug output.
            DEBUG = Debug,
            APP_TRACE = Debug,
            WARNING = Warning,
            ERROR = Error,
            LL_ERROR = Error,
        }
        #endregion
    }
}
