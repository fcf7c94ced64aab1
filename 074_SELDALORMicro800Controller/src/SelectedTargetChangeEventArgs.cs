using System;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Event class telling that the configuration solution's target (hardware or simulator) changed.
  /// </summary>
  public sealed class SelectedTargetChangeEventArgs : EventArgs
  {
    public SelectedTargetChangeEventArgs(ConfigSolutionsTarget selectedTarget)
    {
      SelectedTarget = selectedTarget;
    }

    public ConfigSolutionsTarget SelectedTarget { get; private set; }
  }
}
