using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Base of the tracers: a subclass writes a finished line, this class formats the message.
    /// </summary>
    public abstract class TraceBase : ITrace
    {
        public abstract void Trace(string message);

        public void Trace(string format, params object[] parms)
        {
            Trace(string.Format(format, parms));
        }
    }

    /// <summary>
    /// Tracer for the service, which has no console: every line goes to the diagnostics trace
    /// listeners.
    /// </summary>
    internal class ServiceTracer : TraceBase
    {
        public override void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("FTActivationBoost: {0}", message));
        }
    }
}
