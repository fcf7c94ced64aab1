/*
 * Carries a numeric fault code with fault event notifications.
 */
using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// FaultEventArgs
    /// </summary>
    public class FaultEventArgs : EventArgs
    {
        public ushort FaultCodeValue { get; set; }
    }
}
