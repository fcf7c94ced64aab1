using System;
using System.IO;

namespace telvoTor.Utility
{
    /// <summary>
    /// Appends the library's messages to its log file, "&lt;local application data&gt;\&lt;company&gt;\
    /// &lt;application&gt;.log". Only messages at or above LogEventThreshold are written; the bytes of
    /// an exchange follow the message in hex. A file that cannot be written is passed over, so
    /// logging never stops an exchange with a device.
    /// </summary>
    public class EventLogger
    {
        private readonly string logFilePath;
        private readonly object fileLock = new object();

        public LogEventThresholdType LogEventThreshold { get; set; }

        public EventLogger(string applicationName, string companyName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyName);
            logFilePath = Path.Combine(folder, applicationName + ".log");
            LogEventThreshold = LogEventThresholdType.Error;
        }

        public void LogEventVerbose(string message, byte[] data = null)
        {
            LogEvent(LogEventThresholdType.Verbose, message, data);
        }

        public void LogEventInfo(string message, byte[] data = null)
        {
            LogEvent(LogEventThresholdType.Info, message, data);
        }

        public void LogEventWarning(string message, byte[] data = null)
        {
            LogEvent(LogEventThresholdType.Warning, message, data);
        }

        private void LogEvent(LogEventThresholdType level, string message, byte[] data)
        {
            if (level < LogEventThreshold)
                return;
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + message;
            if (data != null && data.Length > 0)
                line += " [" + BitConverter.ToString(data) + "]";
            try
            {
                lock (fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                    File.AppendAllText(logFilePath, line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
