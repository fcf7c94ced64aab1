namespace PluginsInstall
{
    using System;
    using System.IO;

    /// <summary>
    /// Writes the tool's trace lines to a log file, each stamped with the time.
    /// </summary>
    public class Logger
    {
        private readonly int _level;
        private StreamWriter _writer;

        /// <summary>
        /// MainForm passes (1, 1, file). No file names the two numbers, so they are read here as a
        /// level (0 = no logging) and an append flag (non-zero appends to an existing log, 0 starts a
        /// new one).
        /// </summary>
        public Logger(int level, int append, string logfile)
        {
            this._level = level;
            this.Logfile = Path.GetFullPath(logfile);
            if (level > 0)
            {
                this._writer = new StreamWriter(this.Logfile, append != 0) { AutoFlush = true };
            }
        }

        public string Logfile { get; private set; }

        public void Log(string msg)
        {
            if (this._level > 0 && this._writer != null)
            {
                this._writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, msg);
            }
        }

        public void Close()
        {
            if (this._writer != null)
            {
                this._writer.Close();
                this._writer = null;
            }
        }
    }
}
