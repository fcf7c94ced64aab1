/*
 * Carries the wire table record view model that became current.
 */
using System;
using Ccw.Simulator.Interface;
namespace Ccw.Simulator
{
    public class WireTableCurrentRecordChangedEventArgs : EventArgs
    {
        public IWireTableRecordViewModel CurrentRecordViewModel { get; set; }
    }
}
