/*
 * Carries a single flag telling handlers whether the system is ready.
 */
using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// SystemReadyEventArgs
    /// </summary>
    public class SystemReadyEventArgs : EventArgs
    {
        public bool IsReady { get; set; }
    }
}
