/*
 * Sends request objects to a server over a named pipe and turns the replies into plain results.
 * The constructor opens the server-ready event by name. Each public operation builds a
 * PipeTransaction subclass and passes it to SendMessage. SendMessage runs the send under
 * PipeCommsExceptionPolicy, adds an error object when the policy reports a nonzero HRESULT, and
 * then judges the reply in EvaluateResponse. Error objects from replies are kept behind a
 * reader-writer lock, and Connected reads that stored error.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

using TORLELIX.PipeBase;
using TORLELIX.Logger;
using TORLELIX.PipeServer;
using TORLELIX.CommsException;
using LORLEVEX.Utilities.Message;

namespace TORLELIX.PipeClient
{
  public class Client
  {
    private static GSRLogger logger_ = null;

    private EventWaitHandle serverReadyEvent_ = null;
    private String pipeName_ = null;
    private ReaderWriterLockSlim lock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
    private GSRErrorObject errorObject_ = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static GSRLogger Logger
    {
      get
      {
        if (null == logger_)
        {
          // Created on first use and named after the declaring type.
          logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        return logger_;
      }
    }

    public Client(String pipeName)
    {
      pipeName_ = pipeName;
      // The event name is the pipe name plus Server.ServerReadyStr, so client and server must be
      // given the same pipe name.
      new PipeCommsExceptionPolicy().Process(() =>{  serverReadyEvent_ = EventWaitHandle.OpenExisting(pipeName + Server.ServerReadyStr); });
    }


    public GSRErrorObject ErrorObject
    {
      get
      {
        lock_.EnterReadLock();
        GSRErrorObject errorObject = errorObject_;       
        lock_.ExitReadLock();
        return errorObject;
      }
      protected set
      {
        lock_.EnterWriteLock();
        errorObject_ = value;
        lock_.ExitWriteLock();
      }
    }


    public bool Connected
    {
      get
      {
        GSRErrorObject error = null;
        Interlocked.Exchange<GSRErrorObject>(ref error, ErrorObject);

        // No stored error counts as connected, so a fresh client reports true until a reply
        // carries an error object.
        if (null == error)
        {
          return true;
        }

        return error.IsConnected();
      }
    }

    public bool SetCIPPath(String cipPath)
    {
      // Clears any stored error first, so an error from an earlier call does not affect Connected
      // after a new path is set.
      ErrorObject = null;
      PipeTransaction cipParam = new SetCIPPathTransaction(cipPath);
      return SendMessage(ref cipParam);
    }

    public String GetCIPPath()
    {
      PipeTransaction cipParam = new GetCIPPathTransaction();
      bool result = SendMessage(ref cipParam);
      if (false == result)
        return "";
      return (cipParam as GetCIPPathTransaction).CIPPath;
    }

    public ConnectionStatus GetConnectionStatus()
    {
      PipeTransaction cipParam = new ConnectionStatusTransaction();
      // The send result is ignored here. If no server-side Execute set the status, the
      // constructor's Disconnected default is what comes back.
      SendMessage(ref cipParam);
      return (cipParam as ConnectionStatusTransaction).ConnectionStatus;
    }

    public void Disconnect()
    {
      PipeTransaction cipParam = new DisconnectTransaction();
      SendMessage(ref cipParam);
    }

    public bool IsConnected()
    {
      PipeTransaction cipParam = new IsConnectedTransaction();
      bool bResult = SendMessage(ref cipParam);
      return bResult && (cipParam as IsConnectedTransaction).Connected;
    }

    public UInt16 GetGeneralStatus(ref bool bTimedOut )
    {
      // Stays true only if SendMessage fails.
      bTimedOut = true;
      PipeTransaction cipParam = CIPMessageTransaction.GeneralStatusTransaction;
      if (SendMessage(ref cipParam))
      {
        bTimedOut = false;
        if (cipParam.ErrorObject == null)
        {
          // A reply with no error object gives the first two bytes of Data, read as a UInt16 in
          // machine byte order. Otherwise the transaction's GeneralStatus is returned.
          return BitConverter.ToUInt16((cipParam as CIPMessageTransaction).Data.ToArray(), 0);
        }
      }      
      return (UInt16)cipParam.GeneralStatus;
    }    

    public bool SendMessage(ref PipeTransaction cipParam)
    {
      // The reference is reassigned, so the caller sees the transaction that came back, not the
      // one it built.
      cipParam = SendPipeWithExceptionPolicy(cipParam);
      bool bResult = EvaluateResponse(cipParam);
      return bResult;
    }

    protected bool EvaluateResponse(PipeTransaction cipParam)   
    {      
      bool bResult = true;
      // Example: GeneralStatus 0 with an error whose ResponseFailed is false still returns true,
      // but that error is stored. A nonzero status returns false and stores nothing. A stored
      // error is replaced only by a later non-null one.
      if (0 == cipParam.GeneralStatus)
      {
        if (null != cipParam.ErrorObject)
        {
          ErrorObject = cipParam.ErrorObject;
          if (cipParam.ErrorObject.ResponseFailed)
          {
            bResult = false;
          }
        }
      }
      else
      {
        bResult = false;
      }
      return bResult;
    }

    protected PipeTransaction SendPipeWithExceptionPolicy(PipeTransaction cipParam)
    {
      PipeCommsExceptionPolicy commsExceptionPolicy = new PipeCommsExceptionPolicy();
      commsExceptionPolicy.Process<PipeTransaction>(SendPipeMessage, ref cipParam);
      if (commsExceptionPolicy.HRESULT != 0)
      {
        // A policy failure becomes an error object on the transaction, so EvaluateResponse handles
        // it the same way as a server-reported error.
        cipParam.AddErrorObject(new CCWExceptionErrorObject(commsExceptionPolicy.HRESULT, "Exception Policy Error"));
      }
      return cipParam;
    }

    private void SendPipeMessage(ref PipeTransaction cipParam)
    {
      // Passes the pipe name, the ready event and a fixed 120000 value to the server's send
      // routine.
      Server.SendPipeMessage(ref cipParam, pipeName_, serverReadyEvent_, 120000);
    }     
  }
}
