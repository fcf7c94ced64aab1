using System;

namespace LORLEVEX.WpfViews.WpfUtilities
{
    /// <summary>
    /// Asks the control bar to start or stop controlling the device (toggle when no value is
    /// given); the control bar sets Cancel when the user declines.
    /// </summary>
    public class ControlIoRequestEventArgs : EventArgs
    {
        public ControlIoRequestEventArgs()
        {
        }

        public ControlIoRequestEventArgs(bool controlRequested)
        {
            ControlRequested = controlRequested;
        }

        public bool? ControlRequested { get; private set; }

        public bool Cancel { get; set; }
    }
}
