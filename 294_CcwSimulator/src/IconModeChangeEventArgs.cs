using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// Icon mode change event args class
    /// </summary>
    public class IconModeChangeEventArgs : EventArgs
    {
        /// <summary>
        /// True when the window should show in the taskbar.
        /// </summary>
        public bool IsInTaskbar { get; set; }
    }
}
