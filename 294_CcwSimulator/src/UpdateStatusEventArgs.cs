/*
 * Pairs a status name with an integer value for status update events.
 */
using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// UpdateStatusEventArgs class
    /// </summary>
    public class UpdateStatusEventArgs : EventArgs
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
