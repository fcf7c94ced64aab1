/*
 * Carries one boolean, set at construction, through an event as an IBoolEventArgs.
 */
using NORSAREX.Device.Interfaces;
using System;

namespace NORSAREX.Utilities
{
    public class BoolEventArgs : EventArgs, IBoolEventArgs
    {
        public bool Data { get; private set; }

        public BoolEventArgs(bool value)
        {
            Data = value;
        }
    }
}
