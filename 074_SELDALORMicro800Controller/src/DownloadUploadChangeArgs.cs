#region Using directives...

using System;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Event class describing a Download/Upload
  /// </summary>
  sealed public class DownloadUploadChangeArgs : EventArgs
  {
    /// <summary>
    /// Shows if controller is downloading/uploading
    /// </summary>
    public bool IsInProcess { get; private set; }

    /// <summary>
    /// Shows if the last Download/Upload was succcessful
    /// </summary>
    public bool IsFinished { get; private set; }

    /// <summary>
    /// Constrcuctor
    /// </summary>
    /// <param name="isInProcess"></param>
    /// <param name="isFinished"></param>
    public DownloadUploadChangeArgs(bool isInProcess, bool isFinished)
      : base()
    {
      // Both flags are fixed when the object is built. Going by the property comments, IsInProcess
      // tells whether a transfer is running and IsFinished tells whether the last one succeeded.
      IsInProcess = isInProcess;
      IsFinished = isFinished;
    }
  }
}
