/*
 * A value captured at a given time, with an action to run after Delay milliseconds.
 */
using System;

namespace Ccw.Simulator
{
    public class DelayAction
    {
        public DateTime ActionCreatedTime { get; set; }
        public int Delay { get; set; }
        public object OutputValue { get; set; }
        public Action Execute { get; set; }
    }
}
