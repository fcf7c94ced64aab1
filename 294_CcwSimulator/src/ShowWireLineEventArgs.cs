using System;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// To carry data for ShowWireLine event
    /// </summary>
    public class ShowWireLineEventArgs : EventArgs
    {
        /// <summary>
        /// The element whose wire line is to be shown.
        /// </summary>
        public IWireableElementViewModel WireableElementViewModel { get; set; }
    }
}
