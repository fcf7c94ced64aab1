namespace ZalveLia.OPC.DA
{
    using System.IO;
    using log4net;
    using log4net.Core;

    /// <summary>
    /// Log helpers shared by the gateway programs.
    /// </summary>
    internal static class Log
    {
        /// <summary>
        /// Name of the level between INFO and WARN that Form1.Main registers in the log4net
        /// repository (value 35000): detailed information that is still logged at INFO.
        /// </summary>
        private const string InfoFineName = "INFOFINE";

        /// <summary>
        /// Creates the folder of the log files (and its parents) when it does not exist yet.
        /// </summary>
        public static void CreateLogFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// Logs the message at the INFOFINE level; before that level is registered, at INFO.
        /// </summary>
        public static void InfoFine(this ILog log, string message)
        {
            Level level = log.Logger.Repository.LevelMap[InfoFineName] ?? Level.Info;
            log.Logger.Log(typeof(Log), level, message, null);
        }
    }
}
