using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Provides data for a monitoring event.
  /// </summary>
  public interface IWbMonitorEventArgs : IWbEventArgs, IWbPart
  {
    /// <summary>
    /// Gets the monitoring session.
    /// </summary>
    IAcfMonitoringSession MonitoringSession { get; }

    /// <summary>
    /// Gets the monitoring subscription.
    /// </summary>
    IAcfMonitoringSubscription MonitoringSubscription { get; }
  }
}
