using System;
using MvDesigntimeLib;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TELVEVIO.PVC.PVcBridge
{
    /// <summary>
    /// Declares the COM IObjectSafety contract so the bridge can answer hosts that query it;
    /// because it derives from IUnknown, the methods are bound by their order in the vtable, so the
    /// two methods must stay in this order.
    /// </summary>
    [ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig keeps the int HRESULT as the return value instead of turning a failure into
        /// an exception, so a caller gets E_FAIL back as a plain number.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        [PreserveSig]
        int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

    /// <summary>
    /// AutoDispatch exposes the public members to late-bound COM clients through IDispatch.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AxDTBridge : IObjectSafety, IDisposable, MvVersion, AxDesigner, IAxDesigner
    {
        // Constants needed for dealing with Objects of type AxDesigner
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int E_POINTER = unchecked((int)0x80004003);
        // constants needed to track RTE failure of load and try again
        private const uint STARTUP_TRY_LIMIT = 10;
        /// <summary>
        /// Milliseconds between startup attempts. With the limit of 10 tries, a run that fails
        /// every time sleeps nine times, about 90 seconds, before it gives up.
        /// </summary>
        private const int STARTUP_WAIT_INTERVAL = 10000;
        /// <summary>
        /// Bit flags that SetInterfaceSafetyOptions tests together.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;

        private bool m_Disposed;
        private MvVersion m_MvVersion;
        private AxDesigner m_AxDesigner;
        /// <summary>
        /// Holds the last HRESULT recorded by a wrapper call, which callers read through
        /// GetLastAxErrorCode.
        /// </summary>
        private int m_AxReturnCode;
        private uint m_StartupTries;
        // These should be controlled at this level and not instance level
        private static bool m_MvRTERunning = false;
        /// <summary>
        /// Counts the bridges whose constructor succeeded; Cleanup decrements it.
        /// </summary>
        private static int m_ObjectCount = 0;

        // IObjectSafety
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            // Reports no supported and no enabled options, while still returning S_OK.
            pdwSupportedOptions = 0;
            pdwEnabledOptions = 0;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // Fails only when a safe-for-untrusted bit is both in the mask and enabled. Mask 3
            // with enabled 1 gives 3 & 1 & 3 = 1, so the result is E_FAIL; mask 2 with enabled 1
            // gives 0, so the result is S_OK.
            if ((dwOptionSetMask & dwEnabledOptions & (INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA)) != 0)
            {
                return E_FAIL;
            }
            return 0;
        }

        // use this property internally at this class level
        protected bool Disposed
        {
            get
            { lock (this) { return m_Disposed; } }
        }

      #region IDisposable Members

        /// <summary>
        /// Cleans up all resources that this instance is currently holding onto.
        /// </summary>
        public void Dispose()
        {
            // The lock makes the check and set of m_Disposed atomic, so concurrent Dispose calls
            // run Cleanup once. SuppressFinalize then stops the finalizer from running Cleanup a
            // second time.
            lock (this)
            {
                if (!m_Disposed)
                {
                    Cleanup();
                    m_Disposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// This method performs the actual cleaning up of resources for this instance.
        /// This will also call any inherited destructors properly.
        /// </summary>
        protected virtual void Cleanup()
        {
            //There is NO Managed Data here - this is destructor called from .COMBridge instance
            m_ObjectCount--;
            // The count drops below zero when Cleanup runs for a bridge whose constructor caught a
            // COMException, since that bridge never incremented it. The count is reset to zero so
            // later instances are counted from a sound base.
            if ((m_ObjectCount != 0) || m_MvRTERunning)
            {
                if (m_ObjectCount < 0)
                {
                    Trace.WriteLine("(m_ObjectCount < 0) [Cleanup()]: Illegal call to Cleanup!");
                    m_ObjectCount = 0;
                }
            }
        }

        /// <summary>
        /// This destructor will run only if the Dispose method does not get called.
        /// It gives your base class the opportunity to finalize.
        /// </summary>
        ~AxDTBridge()
        {
            // Runs on the finalizer thread without taking the instance lock.
            Cleanup();
        }

        /// <summary>
        /// This Method checks for dispose state and instance availability
        /// </summary>
        /// <returns>Success</returns>
        public bool DisposeCheck()
        {
            //Check to see if Dispose has already been called.
            if (Disposed || ( m_AxDesigner == null))
            {
                // E_POINTER overwrites any error code the constructor stored, so read
                // GetLastAxErrorCode before making other calls if you need to see why construction
                // failed.
                m_AxReturnCode = E_POINTER;
                Trace.WriteLine("[DisposeCheck()]: Object is already disposed!");
                return false;
            }
            return true;
        }

      #endregion

      #region MvVersion

         public uint EngineMajorVersion
         {
            // m_MvVersion stays null when the constructor caught a COMException, and in that case
            // these getters throw NullReferenceException.
            get { return m_MvVersion.EngineMajorVersion; }
         }

         public uint EngineMinorVersion
         {
            get { return m_MvVersion.EngineMinorVersion; }
         }

         public uint PlatformMajorVersion
         {
            get { return m_MvVersion.PlatformMajorVersion; }
         }

         public uint PlatformMinorVersion
         {
            get { return m_MvVersion.PlatformMinorVersion; }
         }

      #endregion

        #region IAxDesigner
        /// <summary>
        /// Returns the designer's response string, or on failure the HRESULT as a decimal string,
        /// for example E_POINTER as "-2147467261". Callers must tell these codes apart from real
        /// responses.
        /// </summary>
        public string AxProcessRequest( string path, string qry, string request, string requestMethod)
        {
            if (!DisposeCheck())
            {
                return E_POINTER.ToString();
            }
            // Requests are refused until some bridge's Startup has succeeded, because this flag is
            // shared by all bridges.
            if (!m_MvRTERunning )
            {
                m_AxReturnCode = E_FAIL;
                return (E_FAIL.ToString());
            }
            // Locks this instance only, so calls made through different bridges are not serialized
            // against each other.
            lock (this)
            {
                return (m_AxDesigner.AxProcessRequest(path, qry, request, requestMethod));
            }
        }
        // Constructor
        public AxDTBridge()
        {
            // If either COM creation throws, the count is not raised and m_AxDesigner stays null.
            // DisposeCheck then fails every later wrapper call on this bridge.
            try
            { 
                m_MvVersion = new MvVersionClass();
                m_AxDesigner = new AxDesignerClass();
                m_AxReturnCode = S_OK;
                m_ObjectCount++;
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                //handle exception  
                m_AxReturnCode = comEx.ErrorCode;
                Trace.WriteLine("System.Runtime.InteropServices.COMException [AxDTBridge()] : "
                                                + comEx.ErrorCode);

            }
        }

        // Wrapper for AxDesigner.Startup() to allow for Retry on fail
        public bool Startup()
        {
            // could we be here with a disposed object?
            if (!DisposeCheck())
            {
                return false;
            }
            if (m_MvRTERunning)
            {
                return m_MvRTERunning;
            }
            // The retry counter restarts on each call to Startup.
            m_StartupTries = 0;
            var retVal = string.Empty;
            do
            {
                try
                {
                    m_AxReturnCode = S_OK;
                    m_StartupTries++; // need to have a limit in case AxDesigner_Startup stops working
                    retVal = m_AxDesigner.AxProcessRequest("", "Cmd=MetaObjects&language=en", "", "GET"); //This instantiate MetaObject include general language tables.
                    // Success is judged only by the absence of a COMException; the response held
                    // in retVal is never inspected.
                    m_MvRTERunning = true;
                }
                catch (System.Runtime.InteropServices.COMException comEx)
                {
                    Trace.WriteLine("System.Runtime.InteropServices.COMException [Startup()] : "
                                                    + comEx.ErrorCode);
                    m_AxReturnCode = comEx.ErrorCode;
                    // On the tenth failure this shows a blocking message box and returns false
                    // without waiting. Earlier failures sleep and then retry.
                    if (m_StartupTries >= STARTUP_TRY_LIMIT)
                    {
                        System.Windows.Forms.MessageBox.Show("PanelView Runtime Engine unable to load successfully due to low in resources.");
                        return false;
                    }
                    Wait(STARTUP_WAIT_INTERVAL); // wait ten seconds to try again
                }
            } while (!m_MvRTERunning); // exit loop if service loaded
            return true; // loaded and operational
        }

        // Wrapper for AxDesigner.Shutdown to ensure RTE shut down when all clients are terminated
        public bool Shutdown()
        {
            if (!DisposeCheck())
            {
                return false;
            }
            // A runtime that is already stopped counts as success, so this returns true.
            if (!m_MvRTERunning)
            {
                return !m_MvRTERunning;
            }
            m_AxReturnCode = S_OK;
            var retVal = string.Empty;
            if ((m_AxDesigner != null) && m_MvRTERunning)
            {
                try
                {
                    retVal = m_AxDesigner.AxProcessRequest("", "Cmd=Shutdown", "", "GET");
                    // Clearing the shared flag stops AxProcessRequest on every bridge until
                    // Startup runs again.
                    m_MvRTERunning = false;
                }
                catch (System.Runtime.InteropServices.COMException comEx)
                {
                    //Trivial COMExceptions - don't care
                    Trace.WriteLine("System.Runtime.InteropServices.COMException [Shutdown()] : "
                        + comEx.ErrorCode);
                    m_AxReturnCode = comEx.ErrorCode;
                    // Only E_FAIL reports failure. Other COM errors return true while the shared
                    // flag stays set, so a later Startup returns at once and a later Shutdown
                    // sends the command again.
                    if (comEx.ErrorCode == E_FAIL)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the code from the most recent wrapper call that set it; after a successful call
        /// this is S_OK.
        /// </summary>
        public int GetLastAxErrorCode()
        {
            return m_AxReturnCode;
        }

        /// <summary>Generic wait method that uses the 'ms' input to wait the specified amount of milliseconds.</summary>
        /// <param name="ms">Time in milliseconds to wait.</param>
        public void Wait(int ms)
        {
            // Blocks the calling thread, including a UI thread, for the whole interval.
            System.Threading.Thread.Sleep(ms);
        }

        #endregion
    }
}
