/*
 * Event data carrying one RmdMode value, fixed at construction and exposed read-only.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This class holds the event parameters for the GSV which indicates that the 
    /// Mode of the RMD DEVICE has changed.
    /// </summary>
    public class RmdModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so every handler of one event sees the same mode.
        /// </summary>
        private readonly RmdMode _currentMode;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="currentMode"></param>
        public RmdModeChangedEventArgs(RmdMode currentMode): base()
        {
            _currentMode = currentMode;
        }

        /// <summary>
        /// Enumerated value indicating the current mode of the RMD 
        /// device
        /// </summary>
        public RmdMode CurrentMode
        {
            get { return _currentMode; }
        }
    }
}
