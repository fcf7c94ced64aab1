using System;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents the arguments of a break event.
    /// </summary>
    public class BreakEventArgs : EventArgs, IAcfBreakEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BreakEventArgs"/> class.
        /// </summary>
        /// <param name="breakpoint">The breakpoint.</param>
        public BreakEventArgs(IAcfBreakpoint breakpoint)
        {
            // Stored as given; null is accepted.
            Breakpoint = breakpoint;
        }

        /// <summary>
        /// Gets or sets the breakpoint.
        /// </summary>
        /// <value>The breakpoint.</value>
        public IAcfBreakpoint Breakpoint { get; set; }
    }
}
