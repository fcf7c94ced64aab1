#region Using directives...

using System;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Event class describing a build
  /// </summary>
  sealed public class BuildChangeArgs : EventArgs
  {
    /// <summary>
    /// Shows if controller is building
    /// </summary>
    public bool IsBuilding { get; private set; }

    /// <summary>
    /// Constrcuctor
    /// </summary>
    /// <param name="isBuilding"></param>
    public BuildChangeArgs(bool isBuilding)
      : base()
    {
      // The value is fixed when the object is built, because the setter is private.
      IsBuilding = isBuilding;
    }
  }
}
