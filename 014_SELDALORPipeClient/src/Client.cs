/*
 * Sends serializable transaction objects to a pipe server and turns the replies into results for
 * callers. The constructor opens the server's named ready event, and every operation builds a
 * PipeTransaction subclass. It then passes that object by reference through SendMessage,
 * SendPipeWithExceptionPolicy and SendPipeMessage to Server.SendPipeMessage, and afterwards reads
 * results from the transaction that comes back. EvaluateResponse judges each reply and keeps any
 * error object in a field guarded by a reader-writer lock. A local connected flag is cleared by
 * Disconnect and set again only by SetCIPPath.
 */
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;
using SELDALOR.PipeServer;
using LORLEVEX.Utilities.Message;
using System;
using System.Diagnostics;
using System.Threading;

namespace SELDALOR.PipeClient
{
    public class Client : IDisposable
    {
        /// <summary>
        /// Opened once in the constructor and handed to every Server.SendPipeMessage call together
        /// with the transaction.
        /// </summary>
        private EventWaitHandle serverReadyEvent_ = null;

        /// <summary>
        /// Last error object taken from a reply by EvaluateResponse; only SetCIPPath clears it, so
        /// a later clean reply leaves an older error in place.
        /// </summary>
        private CCWErrorObject errorObject_ = null;
        /// <summary>
        /// Starts true; while false, IsConnected and Connected answer false without sending
        /// anything.
        /// </summary>
        private Boolean connected = true;

        /// <summary>
        /// NoRecursion is enough because each getter and setter enters and exits the lock within
        /// one member and never nests.
        /// </summary>
        private ReaderWriterLockSlim lock_ = new ReaderWriterLockSlim(
            LockRecursionPolicy.NoRecursion);

        public Client()
        {
            PipeCommsExceptionPolicy exceptionPolicy = new PipeCommsExceptionPolicy();
            // OpenExisting throws if no event with that name exists yet, so the call is run inside
            // the exception policy.
            exceptionPolicy.Process(delegate()
            {
                serverReadyEvent_ = EventWaitHandle.OpenExisting(Server.CCWServerReadyEvent);
            });
        }

        /// <summary>
        /// Read and write locks let other threads read the error while EvaluateResponse replaces
        /// it; the setter is protected so only this class and subclasses record errors.
        /// </summary>
        public CCWErrorObject ErrorObject
        {
            get
            {
                lock_.EnterReadLock();
                CCWErrorObject retVal = errorObject_;
                lock_.ExitReadLock();
                return retVal;
            }
            protected set
            {
                lock_.EnterWriteLock();
                errorObject_ = value;
                lock_.ExitWriteLock();
            }
        }

        /// <summary>
        /// Answers from local state only, with no pipe call: false after Disconnect, otherwise true
        /// when no error is recorded or the recorded error's IsConnected reports true.
        /// </summary>
        public Boolean Connected
        {
            get
            {
                if (!(connected))
                {
                    return false;
                }
                CCWErrorObject errorObject = null;
                Interlocked.Exchange(ref errorObject, ErrorObject);
                return errorObject == null || errorObject.IsConnected();
            }
        }

        /// <summary>
        /// Resets the connected flag and clears the stored error before sending, so the new path is
        /// judged only by its own reply; a failed server-side connect adds error code 0xFFFFFFFF,
        /// which EvaluateResponse records.
        /// </summary>
        public Boolean SetCIPPath(String cipPath, String rslinxEdition)
        {
            connected = true;
            ErrorObject = null;

            PipeTransaction cipParam = new SetCIPPathTransaction(cipPath, rslinxEdition);

            return SendMessage(ref cipParam);
        }

        /// <summary>
        /// Returns "" when the send fails, which looks the same as the "" the transaction reports
        /// when the server has no CommDriver.
        /// </summary>
        public String GetCIPPath()
        {
            PipeTransaction cipParam = new GetCIPPathTransaction(); ;

            if (SendMessage(ref cipParam))
            {
                return (cipParam as GetCIPPathTransaction).CIPPath;
            }

            return "";
        }

        /// <summary>
        /// The send result is not checked; the status is whatever the returned transaction holds,
        /// which is Closed unless the server executed it.
        /// </summary>
        public ConnectionStatus GetConnectionStatus()
        {
            PipeTransaction cipParam = new ConnectionStatusTransaction();
            
            SendMessage(ref cipParam);

            return (cipParam as ConnectionStatusTransaction).ConnectionStatus;                     
        }

        /// <summary>
        /// The flag is cleared first, so only the first call after a connect sends
        /// DisconnectTransaction; the reply is not evaluated.
        /// </summary>
        public void Disconnect()
        {
            if (connected)
            {
                connected = false;
                PipeTransaction cipParam = new DisconnectTransaction();

                SendMessage(ref cipParam);
            }
        }

        public void Stop()
        {
            PipeTransaction cipParam = new StopServerTransaction();

            SendMessage(ref cipParam);
        }

        /// <summary>
        /// Local flag first, then a server query; true needs both a successful send and a true
        /// Connected value in the returned transaction.
        /// </summary>
        public Boolean IsConnected()
        {
            if (!connected)
            {
                return false;
            }

            PipeTransaction cipParam = new IsConnectedTransaction();

            return (SendMessage(ref cipParam) && (cipParam as IsConnectedTransaction).Connected);
        }

        /// <summary>
        /// bTimedOut stays true unless the send succeeds. On success with no error object, the
        /// first two reply bytes are read in the machine's byte order, so Data [0x01, 0x02] gives
        /// 0x0201 on a little-endian machine. If the send succeeds but an error object is attached,
        /// GeneralStatus is returned, and it is 0 because EvaluateResponse only succeeds at status
        /// 0.
        /// </summary>
        public UInt16 GetGeneralStatus(ref Boolean bTimedOut)
        {
            bTimedOut = true;

            PipeTransaction cipParam = CIPMessageTransaction.GeneralStatusTransaction;

            if (SendMessage(ref cipParam))
            {
                bTimedOut = false;
                if (cipParam.ErrorObject == null)
                {
                    return BitConverter.ToUInt16((cipParam as CIPMessageTransaction).Data.ToArray(), 0);
                }
            }
            
            return (UInt16)cipParam.GeneralStatus;
        }

        /// <summary>
        /// The caller's reference is replaced by the transaction the send returns, so results must
        /// be read through the ref argument after the call.
        /// </summary>
        public virtual Boolean SendMessage(ref PipeTransaction cipParam)
        {
            cipParam = SendPipeWithExceptionPolicy(cipParam);

            return EvaluateResponse(cipParam);
        }

        /// <summary>
        /// A nonzero GeneralStatus gives false without storing an error. A status of 0 with an
        /// error object stores that error and gives false only when ResponseFailed is set. A status
        /// of 0 with no error object gives true.
        /// </summary>
        protected Boolean EvaluateResponse(PipeTransaction cipParam)
        {
            Boolean retVal = true;

            if (cipParam.GeneralStatus == 0)
            {
                if (cipParam.ErrorObject != null)
                {
                    ErrorObject = cipParam.ErrorObject;
                    if (cipParam.ErrorObject.ResponseFailed)
                    {
                        retVal = false;
                    }
                }
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// A nonzero HRESULT left by the policy is attached to the transaction as an error object,
        /// so a transport exception reaches EvaluateResponse like any other reply error.
        /// </summary>
        protected PipeTransaction SendPipeWithExceptionPolicy(PipeTransaction cipParam)
        {
            PipeCommsExceptionPolicy exceptionPolicy = new PipeCommsExceptionPolicy();
            exceptionPolicy.Process<PipeTransaction>(SendPipeMessage, ref cipParam);
            if (exceptionPolicy.HRESULT != 0)
            {
                cipParam.AddErrorObject(new CCWExceptionErrorObject(exceptionPolicy.HRESULT, "Exception Policy Error"));
            }
            return cipParam;
        }


        void SendPipeMessage(ref PipeTransaction cipParam)
        {
            // Passes the ready event and the timeout value 120000 along with the transaction
            // reference, which the server call may replace.
            Server.SendPipeMessage(ref cipParam, serverReadyEvent_, 120000);
        }


        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the lock is released; after that, ErrorObject and Connected throw
        /// ObjectDisposedException when they try to enter it.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                lock_.Dispose();
            }
        }
        #endregion
    }
}
