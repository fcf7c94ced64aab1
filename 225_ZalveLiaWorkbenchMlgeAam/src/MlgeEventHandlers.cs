using System;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Represents the method that will handle the MonitoredVariable event.
  /// </summary>
  public delegate void MonitoredVariableEventHandler(IWbMasterDocument sender, IWbMonitorEventArgs args);

  /// <summary>Represents the method that will handle the command.</summary>
  public delegate int ExecuteCommand(object sender, EventArgs e);

  /// <summary>Represents the method that will handle the command.</summary>
  public delegate int QueryCommandStatus(object sender, EventArgs e);

  /// <summary>Represents the method that will handle the document reloaded event.</summary>
  public delegate void DocumentReloadedEventHandler(IWbDocument sender);

  /// <summary>Represents the method that will handle any sub document events.</summary>
  public delegate void SubDocumentEventHandler(IWbSubDocumentManager sender, IWbDocumentEventArgs e);
}
