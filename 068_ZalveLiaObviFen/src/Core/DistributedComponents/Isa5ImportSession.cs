/*
 * Base for import sessions. Each public IAcfImportSession method takes the SyncRoot lock and
 * delegates to a virtual Core method, whose defaults do nothing, return null or yield nothing.
 * SafeInvokeImportAnnexedData forwards annexed-data import to the global port service held by the
 * Isa5Session base. It logs any exception rather than letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
  public abstract class Isa5ImportSession : Isa5Session, IAcfImportSession
  {
    #region Constructors

    protected Isa5ImportSession(IAcfEnvelope envelope) : base(envelope)
    {
    }

    #endregion

    #region Protected methods definitions

    protected virtual void ImportParameterizedCore()
    {
    }

    protected virtual IAcfOwnerParameters AddOwnerParametersCore(IAcfElement owner)
    {
      return null;
    }

    protected virtual void RemoveOwnerParametersCore(IAcfOwnerParameters owner)
    {
    }

    protected virtual IEnumerable<IAcfOwnerParameters> GetOwnersCore()
    {
      yield break;
    }

    #endregion

    #region Protected methods definitions

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected void SafeInvokeImportAnnexedData(IAcfElement owner, IAcfElement parentElement, IAcfElement destinationElement, bool replaced)
    {
      try
      {
        IAcfPort gPortService = GetGlobalPortService();
        // When no global port service was found at construction, annexed-data import is skipped
        // silently.
        if (gPortService == null)
        {
          return;
        }
        gPortService.ImportAnnexedData(this, owner, parentElement, destinationElement, replaced);
      }
      catch (Exception e)
      {
        LogServiceUnhandledException(e);
      }
    }

    #endregion

    #region IAcfImportSession Members

    public void ImportParameterized()
    {
      lock (SyncRoot)
      {
        ImportParameterizedCore();
      }
    }

    public IAcfOwnerParameters AddOwnerParameters(IAcfElement owner)
    {
      IAcfOwnerParameters result;
      lock (SyncRoot)
      {
        result = AddOwnerParametersCore(owner);
      }
      return result;
    }

    public void RemoveOwnerParameters(IAcfOwnerParameters parameter)
    {
      lock (SyncRoot)
      {
        RemoveOwnerParametersCore(parameter);
      }
    }

    public IEnumerable<IAcfOwnerParameters> GetOwners()
    {
      IEnumerable<IAcfOwnerParameters> result;
      lock (SyncRoot)
      {
        // Only obtaining the sequence happens under the lock. The caller enumerates it after the
        // lock is released, and for the default iterator no code runs until then.
        result = GetOwnersCore();
      }
      return result;
    }

    #endregion
  }
}
