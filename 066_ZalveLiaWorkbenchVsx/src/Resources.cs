namespace ZalveLia.Workbench.Vsx
{
  using System.Text;

  /// <summary>
  /// The package's default log configuration, written as ZalveLia.Workbench.VsxLogConfig.xml the
  /// first time the logger is asked for.
  /// </summary>
  internal static class Resources
  {
    private const string DefaultLogConfig =
      "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
      "<log4net>\n" +
      "  <appender name=\"RollingFile\" type=\"log4net.Appender.RollingFileAppender\">\n" +
      "    <file value=\"ZalveLia.Workbench.Vsx.log\" />\n" +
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
      get { return Encoding.UTF8.GetBytes (DefaultLogConfig); }
    }
  }
}
