using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// ModeChangeEventArgs class
    /// </summary>
    public class ModeChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Old mode
        /// </summary>
        public ushort OldMode { get; set; }

        /// <summary>
        /// New mode
        /// </summary>
        public ushort NewMode { get; set; }
    }
}
