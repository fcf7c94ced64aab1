using System.IO;

namespace SELDALOR.CommServer
{
    /// <summary>
    /// Files embedded in this program.
    /// </summary>
    internal static class StaticResource
    {
        /// <summary>
        /// The default log4net configuration, written out on the first run.
        /// </summary>
        public static string Log4netConfigFile
        {
            get
            {
                using (Stream stream = typeof(StaticResource).Assembly.GetManifestResourceStream("SELDALOR.CommServer.Config.xml"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
