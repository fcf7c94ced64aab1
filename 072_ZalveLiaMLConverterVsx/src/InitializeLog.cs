using System.Reflection;
using log4net;
using log4net.Core;
using ZalveLia.Setup;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Provide static methods for log setup.
    /// </summary>
    public static class InitializeLog
    {
        /// <summary>
        /// Setup log for the whole assembly. This method should be called when the assembly is loaded.
        /// </summary>
        public static ILog SetupLogs()
        {
            // The assembly name gives the logger name, the config file name and the log file name,
            // for example "XLogConfig.xml" and "X.log".
            var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            var logger = LogManager.GetLogger(assemblyName);
            var configFileName = assemblyName + "LogConfig.xml";
            var logFileName = assemblyName + ".log";
            // Resource.LogConfig is passed alongside the config file name and the log file name.
            ZalveLia.Setup.Log.ConfigureXmlLogger(configFileName, logFileName, Resource.LogConfig);  // changes the default log filename
            return logger;
        }
    }
}
