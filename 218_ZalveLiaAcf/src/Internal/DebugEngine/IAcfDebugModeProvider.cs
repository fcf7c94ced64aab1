/*
 * Declares the current debug mode and a ModeChanged event that carries the mode in
 * DebugModeEventArgs.
 */
using ZalveLia.Acf.DebugEngine;
using System;

namespace ZalveLia.Acf.Internal.DebugEngine
{
    public interface IAcfDebugModeProvider
    {
        AcfDBGMODE Mode { get; }
        event EventHandler<DebugModeEventArgs> ModeChanged;
    }
}
