using System;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Raised while a firmware update redistributes its files to the device.
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
    }
}
