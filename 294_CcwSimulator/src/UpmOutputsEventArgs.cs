using System;
using System.Collections.Generic;

namespace Ccw.Simulator
{
    /// <summary>
    /// UpModule output event
    /// </summary>
    public class UpmOutputsEventArgs : EventArgs
    {
        /// <summary>
        /// Slot
        /// </summary>
        public ushort Slot { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public List<ushort> Data { get; set; }
    }
}
