/*
 * Defines an event argument for solution events that carries no data.
 */
using System;

namespace ZalveLia.Acf.Internal.Core
{
    public class SolutionEventArgs : EventArgs
    {
        public SolutionEventArgs() { }
    }
}
