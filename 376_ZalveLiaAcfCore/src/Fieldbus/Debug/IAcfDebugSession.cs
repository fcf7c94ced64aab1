using System;
using System.ComponentModel;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A debug session of a resource.
    /// </summary>
    public interface IAcfDebugSession : IAcfOnlineSession, IAcfBreakpointCollectionProvider, IAcfStackFrameCollectionProvider
    {
        event AsyncCompletedEventHandler DebugCompleted;
        event EventHandler Breaked;
        void Resume();
        void StepInto();
        void StepOver();
        void StepOut();
        void NotifyBreaked(IAcfBreakpoint breakpoint);
        void NotifyCompleted(Exception error, bool cancelled, object userState);
    }
}
