using System;
using System.Collections.Generic;

namespace Ccw.Simulator
{
    /// <summary>
    /// ExpansionModule output event
    /// </summary>
    public class ExpansionOutputsEventArgs : EventArgs
    {
        /// <summary>
        /// Slot
        /// </summary>
        public ushort Slot { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public List<short> Data { get; set; }
    }
}
