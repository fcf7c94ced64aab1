/*
 * A disposable session over an envelope that reports progress through an event and can be closed.
 */
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfSession : IDisposable
    {
        IAcfEnvelope Envelope { get; }

        event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback;

        void CloseSession();
    }
}
