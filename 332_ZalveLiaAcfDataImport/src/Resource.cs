namespace ZalveLia.Acf.DataImport
{
    using System.Text;

    /// <summary>
    /// The data-import port's default log configuration, written beside the other log
    /// configurations the first time the main port starts.
    /// </summary>
    internal static class Resource
    {
        private const string DefaultLogConfig =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<log4net>\n" +
            "  <appender name=\"RollingFile\" type=\"log4net.Appender.RollingFileAppender\">\n" +
            "    <file value=\"DataImport.log\" />\n" +
            "    <appendToFile value=\"true\" />\n" +
            "    <maximumFileSize value=\"1MB\" />\n" +
            "    <maxSizeRollBackups value=\"2\" />\n" +
            "    <layout type=\"log4net.Layout.PatternLayout\">\n" +
            "      <conversionPattern value=\"%date %-5level %logger - %message%newline\" />\n" +
            "    </layout>\n" +
            "  </appender>\n" +
            "  <root>\n" +
            "    <level value=\"WARN\" />\n" +
            "    <appender-ref ref=\"RollingFile\" />\n" +
            "  </root>\n" +
            "</log4net>\n";

        internal static byte[] LogConfig
        {
            get { return Encoding.UTF8.GetBytes(DefaultLogConfig); }
        }
    }
}
