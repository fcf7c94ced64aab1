using log4net;

namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>
  /// Fixed logger names form a hierarchy under ra.viewe.serviceframework.dotnet, so log4net
  /// configuration can switch each area on separately or all together through the common prefix.
  /// </summary>
  public static class Loggers
  {
    /// <summary>
    /// Logger whose logging categories match <c>ra.viewe.serviceframework.dotnet.startup</c>
    /// and any hierarchical sub-logs.
    /// It should record logging events regarding library loading and initialization.
    /// </summary>
    public static readonly ILog startup = LogManager.GetLogger("ra.viewe.serviceframework.dotnet.startup");

    /// <summary>
    /// Logger whose logging categories match <c>ra.viewe.serviceframework.dotnet.sessions</c>
    /// and any hierarchical sub-logs.
    /// It should record logging events regarding sessions being opened and closed.
    /// </summary>
    public static readonly ILog sessions = LogManager.GetLogger("ra.viewe.serviceframework.dotnet.sessions");

    /// <summary>
    /// Logger whose logging categories match <c>ra.viewe.serviceframework.dotnet.messages</c>
    /// and any hierarchical sub-logs.
    /// It should record logging regarding sending, receiving, processing messages.
    /// </summary>
    public static readonly ILog messages = LogManager.GetLogger("ra.viewe.serviceframework.dotnet.messages");

    /// <summary>
    /// Logger whose logging categories match <c>ra.viewe.serviceframework.dotnet.messagedetail</c>
    /// and any hierarchical sub-logs.
    /// It is used to record the contents of messages being sent and received. This information
    /// is often presented in hex-format maybe with interpreted data. Logging this information
    /// may impact performance but may also help identify problems processing messages.
    /// </summary>
    public static readonly ILog messagedetail = LogManager.GetLogger("ra.viewe.serviceframework.dotnet.messagedetail");
    
    /// <summary>
    /// Logger whose logging categories match <c>ra.viewe.serviceframework.dotnet.kernelwrapper</c>
    /// and any hierarchical sub-logs. It records the kernelwrapper messages
    /// </summary>
    public static readonly ILog kernelwrapper = LogManager.GetLogger("ra.viewe.serviceframework.dotnet.kernelwrapper");
  }
}
