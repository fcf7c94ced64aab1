/*
 * Hands out one shared log4net logger named for the package; the first read of Logger fetches it
 * and passes the config file name, log file name and embedded default configuration bytes to
 * Log.ConfigureXmlLogger.
 */
namespace ZalveLia.Workbench.Vsx
{
  using System;
  using ZalveLia.Setup;
  using log4net;

  internal class LogVsx
  {
    #region Constants
    
    private const String FileNameLogConfig = "ZalveLia.Workbench.VsxLogConfig.xml";
    private const String FileNameLog = "ZalveLia.Workbench.Vsx.log";

    #endregion Constants
  
    #region Fields

    private static ILog _logger = null;
    private static byte[] _defaultConfig = Resources.LogConfig;

    #endregion Fields

    #region Properties

    internal static ILog Logger
    {
      get
      {
        if (_logger == null)
        {
          _logger = LogManager.GetLogger("ZalveLia.Workbench.Vsx");
          Log.ConfigureXmlLogger(FileNameLogConfig, FileNameLog, _defaultConfig);
        }
        return _logger;
      }
    }

    #endregion Properties
  }
} 
