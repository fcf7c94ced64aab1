/*
 * Runs pipe communication delegates inside a try/catch and sorts any exception by type. After
 * logging, it either swallows the exception, records its HRESULT, or rethrows it. RSLinx bad-path
 * errors and pipe-exists errors are swallowed. Timeout and IO errors are stored in HRESULT instead
 * of thrown, so callers must read HRESULT after Process returns. HRESULT starts at HR_S_OK, and
 * Process never resets it. Serialization errors are swallowed only when the policy was built in
 * server mode.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.IO;

using TORLELIX.Logger;

namespace TORLELIX.CommsException
{
    public class PipeCommsExceptionPolicy
    {
        private static BELMEMEXLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if ( logger_ == null)
                {
                    // Created on first use and named after the getter's declaring type, which is
                    // PipeCommsExceptionPolicy.
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Hides System.Action&lt;T&gt; inside this class; the ref parameter lets the called action
        /// replace the caller's variable through Process&lt;T&gt;.
        /// </summary>
        public delegate void Action<T>(ref T refParam);

        public class PipeHResult
        {
                    //no error from pipe
            public const UInt32 HR_S_OK = 0x00000000;
                    //nothing returned from pipe
            public const UInt32 HR_S_FALSE = 0x00000001;
                    //some pipe error
            public const UInt32 HR_E_FAIL = 0x80004005;
                    // broken pipe
            public const UInt32 HR_BROKENPIPE = 0x8007006D;
                    // timeout
            public const UInt32 HR_COR_E_TIMEOUT = 0x80131505;
        }

        private bool bServer_;

        /// <summary>
        /// Only the constructors and the timeout and IO branches of ProcessException write this
        /// value.
        /// </summary>
        public UInt32 HRESULT{get;set;}

        // .NET default constructor
        public PipeCommsExceptionPolicy()
        {
            HRESULT = PipeHResult.HR_S_OK;
        }
            
        public void Process<T>( Action<T> action, ref T parm )
        {
            try
            {
                action(ref parm);
            }
            catch ( Exception e )
            {
                ProcessException( e );
            }
        }

        public void Process(System.Action action)
        {
            try
            {
                action();
            }
            catch ( Exception e )
            {
                ProcessException( e );
            }
        }

        private void ProcessException(Exception e)
        {
            Logger.Error( e );
            if ( e is RSLinxException)
            {
                // Only the bad-path status is swallowed; any other RSLinx status falls through to
                // the final rethrow.
                if (        (e as RSLinxException).GeneralStatus == RSLinxException.ERR_BAD_PATH ) return;
            }
            else if ( e is NamedPipeException)
            {
                // Only ERR_PIPE_EXISTS is swallowed; every other pipe error code reaches the final
                // rethrow.
                if ( (e as NamedPipeException).PipeError == NamedPipeException.ERR_PIPE_EXISTS) return;
            }
            else if ( e is BELMEMEXException )
            {
                throw e;
            }
            else if ( e is System.TimeoutException )
            {
                // For a TimeoutException this is COR_E_TIMEOUT; the negative int wraps in the
                // unchecked cast to 0x80131505, which equals HR_COR_E_TIMEOUT.
                HRESULT = (UInt32)Marshal.GetHRForException(e);
                return;
           
            }
            else if (e is IOException)
            {
                HRESULT = (UInt32)Marshal.GetHRForException(e);
                return;
            }
            else if ( e is SerializationException)
            {
                // Clients rethrow serialization failures, but a server swallows them after
                // logging.
                if ( bServer_ ) return;
            }
            else if ( e is ArgumentException )
            {
                throw e;
            }

            // Reached by every case that did not return above.
            throw e;
        }

        public PipeCommsExceptionPolicy(bool bServer)
        {
            bServer_ = bServer;
            HRESULT = PipeHResult.HR_S_OK;
        }
    }

}
