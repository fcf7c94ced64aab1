using System;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// Denotes a window that wants to be informed when it is about to be closed (RequestClose event).
    /// </summary>
    public interface IClosableWindow
    {
        /// <summary>
        /// Triggers when Window wants to close.
        /// </summary>
        event EventHandler<EventArgs> RequestClose;
    }
}
