/*
 * Carries the wireable element involved in a wire table record change.
 */
using System;
using Ccw.Simulator.Interface;
namespace Ccw.Simulator
{
    public class WireTableRecordIOChangedEventArgs : EventArgs
    {
        public IWireableElementViewModel WireableElement { get; set; }
    }
}
