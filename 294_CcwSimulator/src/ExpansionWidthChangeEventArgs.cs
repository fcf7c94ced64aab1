/*
 * Carries a new width value for expansion width change notifications.
 */
using System;

namespace Ccw.Simulator
{
    public class ExpansionWidthChangeEventArgs : EventArgs
    {
        public double Width { get; set; }
    }
}
