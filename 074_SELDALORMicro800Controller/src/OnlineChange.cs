#region Using directives...

using System;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Event class describing a go online/offline request
  /// </summary>
  sealed public class OnlineChange : EventArgs
  {
    /// <summary>
    /// Shows if controller is online
    /// </summary>
    public bool IsOnline { get; private set; }

    /// <summary>
    /// shows the type of operation in progress
    /// </summary>
    public UserAction CurrAction { get; private set; }

    /// <summary>
    /// Constrcuctor
    /// </summary>
    /// <param name="isOnline"></param>
    /// <param name="currAction"></param>
    public OnlineChange(bool isOnline, UserAction currAction)
      : base()
    {
      // Both values are fixed when the object is built. CurrAction tells listeners which user
      // action was running when the online state changed.
      IsOnline = isOnline;
      CurrAction = currAction;
    }
  }
}
