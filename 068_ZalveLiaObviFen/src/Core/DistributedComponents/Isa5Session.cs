/*
 * Base for sessions over an envelope. The constructor stores the envelope and looks up the main
 * port service from the shell, which GetGlobalPortService later returns and which may be null.
 * Closing runs CloseSessionCore at most once under SyncRoot, guarded by a flag, and disposing
 * closes the session.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
  public abstract class Isa5Session : AcfServiceProviderElement, IAcfSession
  {
    #region Fields

    private readonly IAcfEnvelope _envelope;
    private bool _sessionClosed;
    private IAcfMainPort _globalPortService;

    #endregion

    #region Events

    public abstract event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback;

    #endregion

    #region Constructors

    protected Isa5Session(IAcfEnvelope envelope)
    {
      _envelope = envelope;
      InitializeGlobalPortServiceIfPresent();
      _sessionClosed = false;
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      CloseSession();
    }

    #region Protected methods definitions

    protected virtual void CloseSessionCore()
    {
    }

    protected IAcfPort GetGlobalPortService()
    {
      return _globalPortService;
    }
    #endregion

    #region Protected methods definitions

    protected void LogServiceUnhandledException(Exception e)
    {
      Isa5Logger.Logger.Error(ImportExport.ServiceUnhandledException, e);
    }

    #endregion

    #region Private methods definitions

    private void InitializeGlobalPortServiceIfPresent()
    {
      // With an explicit cast, a null service yields null, while a service of another type throws
      // InvalidCastException.
      IAcfMainPort pm = (IAcfMainPort)AcfShell.Shell.GetService(typeof(IAcfMainPort));
      _globalPortService = pm;
    }

    #endregion

    #region IAcfSession members

    public IAcfEnvelope Envelope
    {
      get { return _envelope; }
    }


    public void CloseSession()
    {
      lock (SyncRoot)
      {
        // The flag turns every CloseSession or Dispose call after the first into a no-op.
        if (!_sessionClosed)
        {
          CloseSessionCore();
          _sessionClosed = true;
        }
      }
    }

    #endregion
  }
}
