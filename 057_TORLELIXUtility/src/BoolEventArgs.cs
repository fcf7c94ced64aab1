/*
 * Event data that carries one boolean value, set once in the constructor.
 */
using System;

namespace TORLELIX.Utility
{
    public class BoolEventArgs : EventArgs
    {
        public bool Data { get; private set; }

        public BoolEventArgs(bool value)
        {
            Data = value;
        }
    }
}
