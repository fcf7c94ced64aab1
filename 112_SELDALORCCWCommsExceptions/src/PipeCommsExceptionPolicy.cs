/*
 * Runs caller-supplied delegates and decides, by exception type, whether a failure is swallowed,
 * stored as an HRESULT or rethrown. Each Process overload invokes its delegate in a try block and
 * hands any exception to ProcessException, which logs it first and then classifies it. Timeout and
 * IO failures are absorbed, so callers must read HRESULT after Process returns to notice them. The
 * server flag set by a constructor or by Process(action, bServer) stays on the instance for later
 * calls.
 */
using System;
using SELDALOR.Logger;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization;

namespace SELDALOR.CCWCommsExceptions
{
    public class PipeCommsExceptionPolicy
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// When true, a SerializationException is swallowed; when false it is rethrown.
        /// </summary>
        private bool bServer_;

        /// <summary>
        /// Starts as HR_S_OK and is only overwritten for timeout or IO failures; Process never
        /// resets it, so an old value survives later successful calls.
        /// </summary>
        public UInt32 HRESULT
        {
            get;
            set;
        }

        public PipeCommsExceptionPolicy()
        {
            bServer_ = false;
            HRESULT = PipeHResult.HR_S_OK;
        }

        public PipeCommsExceptionPolicy(bool bServer)
        {
            bServer_ = bServer;
            HRESULT = PipeHResult.HR_S_OK;
        }


        public delegate void Action<T>(ref T refParam);

        /// <summary>
        /// parm is passed by ref, so changes the action made before failing still reach the caller,
        /// even when the exception is swallowed.
        /// </summary>
        public void Process<T>(Action<T> action, ref T parm)
        {
            try
            {
                action(ref parm);
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
        }

        public void Process(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
        }

        /// <summary>
        /// Runs the action under the client's or (bServer) the server's rules.
        /// </summary>
        public void Process(Action action, bool bServer)
        {
            bServer_ = bServer;
            Process(action);
        }

        private void ProcessException(Exception e)
        {
            logger_.Error(e);
            // The two derived types must be tested before the CCWException branch, or that branch
            // would rethrow them; their statuses other than the single ignored one fall through to
            // the final rethrow.
            if (e is RSLinxException)
            {
                if ((e as RSLinxException).GeneralStatus == RSLinxException.ERR_BAD_PATH)
                    return;
            }
            else if (e is NamedPipeException)
            {
                if ((e as NamedPipeException).PipeError == NamedPipeException.ERR_PIPE_EXISTS)
                    return;
            }
            else if (e is CCWException)
            {
                throw e;
            }
            else if (e is TimeoutException)
            {
                HRESULT = (uint)System.Runtime.InteropServices.Marshal.GetHRForException(e);
                return;           
            }
            else if (e is IOException)
            {
                HRESULT = (uint)System.Runtime.InteropServices.Marshal.GetHRForException(e);
                return;
            }
            else if (e is SerializationException)
            {
                if (bServer_)
                    return;
            }
            else
            {
                throw e;
            }
            
            throw e;
        }

        public class PipeHResult
        {
            public const UInt32 HR_S_OK = 0;
            public const UInt32 HR_S_FALSE = 1;
            public const UInt32 HR_E_FAIL = 0x80004005;
            public const UInt32 HR_BROKENPIPE = 0x801F006D;
            public const UInt32 HR_COR_E_TIMEOUT = 0x80131505;
        }

        
    }
}
