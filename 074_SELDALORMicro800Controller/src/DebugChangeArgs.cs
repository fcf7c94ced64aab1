#region Using directives...

using System;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Event class describing a debug
  /// </summary>
  sealed public class DebugChangeArgs : EventArgs
  {
    /// <summary>
    /// Shows if controller is in debug mode
    /// </summary>
    public bool IsDebug { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isDebug"></param>
    public DebugChangeArgs(bool isDebug)
      : base()
    {
      // The value is fixed when the object is built, because the setter is private.
      IsDebug = isDebug;
    }
  }
}
