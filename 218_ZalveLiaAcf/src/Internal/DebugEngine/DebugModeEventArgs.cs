/*
 * Defines event arguments that carry a debug mode. The constructor sets it, and outside code can
 * only read it.
 */
using ZalveLia.Acf.DebugEngine;
using System;

namespace ZalveLia.Acf.Internal.DebugEngine
{
    public class DebugModeEventArgs : EventArgs
    {
        public AcfDBGMODE Mode { get; private set; }
        public DebugModeEventArgs(AcfDBGMODE mode)
        {
            this.Mode = mode;
        }
    }
}
