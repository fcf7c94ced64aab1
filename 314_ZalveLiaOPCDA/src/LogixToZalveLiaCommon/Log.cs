namespace LogixToZalveLiaCommon
{
    using System.IO;

    /// <summary>
    /// Log helpers shared by the gateway programs.
    /// </summary>
    internal static class Log
    {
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
    }
}
