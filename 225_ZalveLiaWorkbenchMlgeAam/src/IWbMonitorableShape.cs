/*
 * A shape taking part in online monitoring: it reports through an out array which variable
 * accesses should be watched, and the session's online status is pushed to it through
 * SetSessionOnlineStatus.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbMonitorableShape : IWbPart
  {
    /// <summary>
    /// Gets the variables to monitor.
    /// </summary>
    /// <param name="variables">The variables.</param>
    void GetVariablesToMonitor(out ZalveLia.Acf.Control.Imperative.IAcfVariableAccess[] variables);

    /// <summary>
    /// Sets the session's online status.
    /// </summary>
    /// <param name="status">The status.</param>
    void SetSessionOnlineStatus(AcfOnlineStatus status);
  }
}
