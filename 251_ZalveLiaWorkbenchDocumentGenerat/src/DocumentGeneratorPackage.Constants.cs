namespace ZalveLia.Workbench.DocumentGenerator {
  /// <summary>
  /// File names shared by logging setup. The config name is where the embedded config is written
  /// out as a file.
  /// </summary>
  internal static class Constant
  {
    /// <summary>
    /// Name of the logging configuration file.
    /// This name is absolute in the package as we write a copy of the embedded resoure to file.
    /// </summary>
    internal const string FileNameLogConfig = "DocGenLogConfig.xml";

    /// <summary>
    /// Name of the log file.
    /// This name is common to all packages. The Integrator installation have a single log file.
    /// </summary>
    internal const string FileNameLog = "DocGen.log";
  }
}
