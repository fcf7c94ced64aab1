/*
 * Wraps one shared log4net logger so that every message is prefixed with the name of the type that
 * asked for it. InitializeLogger must run first. It publishes a log file path as a log4net global
 * property and loads the XML configuration from the common application data folder. It throws
 * SimulatorUiException if the repository then reports that it is not configured. After that,
 * GetLogger hands out lightweight instances whose level methods check the level before building
 * the prefixed text.
 */
using System;
using System.IO;
using log4net;
using Ccw.Simulator.Exceptions;
using log4net.Config;

namespace Ccw.Simulator
{
    /// <summary>
    /// To get instance of this logger, caller should call member function "GetLogger", and acquire a "SimulatorLogger" object;
    /// Then call "Logger.Info('content')" to write logs
    /// </summary>
    public class SimulatorLogger
    {
        public static void InitializeLogger()
        {
            // A non-null path property marks initialization as done, so later calls return at
            // once. The property is set before configuration is attempted, so a call made after a
            // failed configuration also returns without retrying.
            if (log4net.GlobalContext.Properties["__SimulatorLogPath__"] != null)
            {
                return;
            }

            // initialize simulator log path
            string commonAppDataFoldPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string commonProgramData = Path.Combine(commonAppDataFoldPath, @"Fenlevio\CCW\Log\RA.Simulator.log");
            // The path is published before the XML file is loaded, so it already exists when the
            // configuration is read.
            log4net.GlobalContext.Properties["__SimulatorLogPath__"] = commonProgramData;

            //configration log4net
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Fenlevio\CCW\RA.Simulator.Logging.Config.xml")));

            //check if log4net configured successful
            var repository = LogManager.GetRepository();
            if (null != repository && repository.Configured)
            {
                // This goes through the private Debug method, so the confirmation is written only
                // when debug level is enabled.
                GetLogger(typeof(log4net.Core.ILogger)).Debug("Configured log4net");
            }
            else
            {
                throw new SimulatorUiException("Logger is failed to be initialized");
            }
        }

        /// <summary>
        /// All instances write through this one named logger and differ only in the prefix they
        /// add.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("__SimulatorLogger__");
        private readonly string type;

        private SimulatorLogger(string type)
        {
            // For the type Ccw.Simulator.SimulatorLogger the prefix becomes
            // "Ccw.Simulator.SimulatorLogger | ", which is placed before every message or format
            // string.
            this.type = type + " | ";
        }

        public static SimulatorLogger GetLogger(Type t)
        {
            if (t == null)
            {
                throw new SimulatorUiException("Loger type is null");
            }

            return new SimulatorLogger(t.ToString());
        }

        private void Debug(object message)
        {
            // Each level method checks its enabled flag first, so the prefix is not concatenated
            // when that level is off.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(type + message);
            }
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugFormat(type + format, args);
            }
        }

        public void Error(object message)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(type + message);
            }
        }

        public void ErrorFormat(string format, params object[] args)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.ErrorFormat(type + format, args);
            }
        }

        public void Fatal(object message)
        {
            if (Logger.IsFatalEnabled)
            {
                Logger.Fatal(type + message);
            }
        }

        public void FatalFormat(string format, params object[] args)
        {
            if (Logger.IsFatalEnabled)
            {
                Logger.FatalFormat(type + format, args);
            }
        }

        public void Info(object message)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(type + message);
            }
        }

        public void InfoFormat(string format, params object[] args)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.InfoFormat(type + format, args);
            }
        }

        public void Warn(object message)
        {
            if (Logger.IsWarnEnabled)
            {
                Logger.Warn(type + message);
            }
        }

        public void WarnFormat(string format, params object[] args)
        {
            if (Logger.IsWarnEnabled)
            {
                Logger.WarnFormat(type + format, args);
            }
        }
    }
}
