/*
 * Wraps one process-wide log4net logger behind ICCWLogger. The static factory methods record a log
 * file name, then construct an instance. The first construction configures log4net, using a log
 * folder and a config file location taken from the local machine registry. Each level method
 * checks whether that level is enabled before forwarding to log4net.
 */
using System.IO;
using SELDALOR.Logger;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Log4net logger.
    /// </summary>
    public class MSPPkgLogger : ICCWLogger
    {
        #region Private Fields

        private static readonly string buildLoggerName = "PackageBuild.Log.txt";
        private static readonly string installLoggerName = "PackageInstall.Log.txt";
        private static readonly string defaultLoggerName = "PackageTool.Log.txt";

        /// <summary>
        /// Serves both as the log4net logger name and as the GlobalContext property key that holds
        /// the log file path.
        /// </summary>
        private static readonly string cfgLoggerObject = "CCWMSPPackageToolLog";
        private static readonly string logConfigPath = "CCW.MSP.Logging.Config.xml";
        private static readonly string sysRegistrySubKey = @"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1";
        private static readonly string appDataFolderKey = "APPDATAFOLDER";
        private static readonly string appLogPathKey = "LogPath";
        
        /// <summary>
        /// Static, so every MSPPkgLogger instance writes through this one logger.
        /// </summary>
        private static log4net.ILog logger_ = null;
        #endregion Private Fields
        #region Public Properties
        /// <summary>
        /// Storage path for storage log.
        /// </summary>
        public static string LogPath { get; private set; }
        /// <summary>
        /// log file name.
        /// </summary>
        private static string CurrentLoggerName { get; set; }
        #endregion Public Properties
        #region Public Methods
        /// <summary>
        /// Get CCW Package build logger.
        /// </summary>
        /// <returns>ICCWLogger</returns>
        public static ICCWLogger GetBuildLogger()
        {
            // Only the name in effect when the first logger is constructed affects LogPath.
            // Because InitializeLogger configures log4net once, calling this after another logger
            // already exists does not switch files.
            CurrentLoggerName = buildLoggerName;
            return new MSPPkgLogger();
        }

        /// <summary>
        /// Get CCW Package install logger.
        /// </summary>
        /// <returns>ICCWLogger</returns>
        public static ICCWLogger GetInstallLogger()
        {
            CurrentLoggerName = installLoggerName;
            return new MSPPkgLogger();
        }
       
        public static ICCWLogger GetLogger()
        {
            // Keeps any name set earlier by GetBuildLogger or GetInstallLogger, and falls back to
            // the default file only when none was set.
            if (string.IsNullOrWhiteSpace(CurrentLoggerName))
            {
                CurrentLoggerName = defaultLoggerName;
            }
            return new MSPPkgLogger();
        }
        #endregion Public Methods

        #region Constructors and Destructors
        /// <summary>
        /// Private, so instances come only from the factory methods. Each construction calls
        /// InitializeLogger, which does its work only the first time.
        /// </summary>
        private MSPPkgLogger()
        {
            InitializeLogger();
        }
        #endregion Constructors and Destructors

        #region Interface Implementations

        public void Debug(object message)
        {
            if (logger_.IsDebugEnabled)
                logger_.Debug(message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (logger_.IsDebugEnabled)
                logger_.DebugFormat(format, args);
        }

        public void Error(object message)
        {
            if (logger_.IsErrorEnabled)
                logger_.Error(message);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            if (logger_.IsErrorEnabled)
                logger_.ErrorFormat(format, args);
        }

        public void Info(object message)
        {
            if (logger_.IsInfoEnabled)
                logger_.Info(message);
        }

        public void InfoFormat(string format, params object[] args)
        {
            if (logger_.IsInfoEnabled)
                logger_.InfoFormat(format,args);
        }

        public void Warn(object message)
        {
            if (logger_.IsWarnEnabled)
                logger_.Warn(message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            if (logger_.IsWarnEnabled)
                logger_.WarnFormat(format, args);
        }

        public void Fatal(object message)
        {
            if (logger_.IsFatalEnabled)
                logger_.Fatal(message);
        }

        public void FatalFormat(string format, params object[] args)
        {
            if (logger_.IsFatalEnabled)
                logger_.FatalFormat(format, args);
        }

        #endregion Interface Implementations

        /// <summary>
        /// There is a config file for log implement.
        /// </summary>
        private static void InitializeLogger()
        {
            // The GlobalContext property doubles as a once-only flag, because it is set inside
            // this block.
            if (log4net.GlobalContext.Properties[cfgLoggerObject] == null)
            {
                logger_ = log4net.LogManager.GetLogger(cfgLoggerObject);
               
                LogPath = GetLogFilePath();

                // The path is stored before Configure runs, so it is already in place when the
                // configuration file is read.
                log4net.GlobalContext.Properties[cfgLoggerObject] = LogPath;

                log4net.Config.XmlConfigurator.Configure(new FileInfo(GetLogConfigFilePath()));
            }
        }

        private static string GetLogConfigFilePath()
        {
            // If the registry value is missing, MSPRegisterSystem returns a boxed 0, which is not
            // a string, so the bare config file name is used and resolves against the current
            // directory.
            object appDataFolderValue = null;
            appDataFolderValue
                = new MSPRegisterSystem().GetLocalMachinekeyValue(sysRegistrySubKey,appDataFolderKey);
            if (appDataFolderValue is string)
                  return Path.Combine((string) appDataFolderValue, logConfigPath);
            
            
            return logConfigPath;
        }

        private static string GetLogFilePath()
        {
             object logPathRegistryValue 
                 = new MSPRegisterSystem().GetLocalMachinekeyValue(sysRegistrySubKey, appLogPathKey);
            
            // For example, a registry LogPath of D:\Logs with the build logger gives
            // D:\Logs\PackageBuild.Log.txt. Without that value, only the bare file name is
            // returned.
            if (logPathRegistryValue is string)
                return Path.Combine((string)logPathRegistryValue, CurrentLoggerName);

            return CurrentLoggerName;
        }
    }
}
