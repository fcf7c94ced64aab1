using System;
using System.Linq;
using TELVEVIO.PVC.PVcBridge;
using Microsoft.VisualStudio.Shell;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json.Linq;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;

namespace JALROTIX.PVcBridgePackage.Services
{
    public class PVcBridgeServicesLocal : IPVcLocalServices, IDisposable, SPVcBridgeServicesLocal
    {
        #region FIELDS

        private IServiceProvider serviceProvider;
        private AxDTBridge m_AxDTBridge; 
        private bool m_IsAxDTBridgeRunning = false;
        private string m_SessionKey = string.Empty;
        private string m_AppendSessionKey = string.Empty;

        #endregion

        #region CONSTRUCTORS

        public PVcBridgeServicesLocal(IServiceProvider sp)
        {
            Trace.WriteLine("Constructing a new instance of SPVcBridgeServicesLocal");
            serviceProvider = sp;
        }

        public PVcBridgeServicesLocal()
        {
            serviceProvider = null;
        }

        #endregion

        #region

        /// <summary>
        /// Starts the bridge once per instance; later calls return true while it runs. If the
        /// instance check fails, the control is shut down and marked not running, so the next call
        /// creates a new control.
        /// </summary>
        bool IPVcLocalServices.StartBridge()
        {
            // We only run a single instance of the bridge and we should not stop it when 
            // one package is unloaded
            if (m_IsAxDTBridgeRunning)
            {
                return true;
            }

            m_AxDTBridge = new AxDTBridge();

            if (m_AxDTBridge.Startup())
            {
                // Request a session key from the Edit Session to gain access
                // to the bridge functions
                string resp = m_AxDTBridge.AxProcessRequest("", "Cmd=RequestSessionKey", "", "POST");

                JObject jObjRes = JObject.Parse(resp);
                m_SessionKey = (string)jObjRes.SelectToken("sessionKey");

                // Set up the key string to append to the rest of the requests
                m_AppendSessionKey = "&key=" + m_SessionKey;

                // Initially, the instance id will not be valid.  Call something on the
                // bridge to check for a valid instance id
                if (!CheckInstanceId())
                {
                    // If the call fails, shutdown the bridge and return false
                    m_IsAxDTBridgeRunning = false;
                    m_AxDTBridge.Shutdown();

                    return false;
                }

                m_IsAxDTBridgeRunning = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when propvals reports a process count of 0. The query relies on
        /// m_AppendSessionKey already being set, so this must run after the session key request.
        /// </summary>
        private bool CheckInstanceId()
        {
            string path = "";
            string query = "Cmd=GetProperty" + m_AppendSessionKey;
            string requestString = "[[\"RTEProcessCount\"]]";

            string resp = m_AxDTBridge.AxProcessRequest(path, query, requestString, "POST");

            JObject jObjRes = JObject.Parse(resp);

            JToken val;
            bool containsKey = jObjRes.TryGetValue("error", out val);
            if (!containsKey)
            {
                // If this call succeeds, the instance id is valid, 
                // so we should make sure the value is not 0
                JArray valueArray = (JArray)jObjRes["propvals"];
                JValue value = (JValue)valueArray[0];

                int intVal = value.Value<int>();
                if (intVal == 0)
                {
                    return false;
                }
            }

            return true;
        }

        string IPVcLocalServices.SendBridgeCommand(string path, string qry, string request, string requestMethod)
        {
            // Before StartBridge creates the control, callers get an empty string instead of a
            // response.
            if (m_AxDTBridge == null)
            {
                return string.Empty;
            }

            // The path should be empty for non-sim calls.  Don't check
            string query = qry + m_AppendSessionKey;

            string result = m_AxDTBridge.AxProcessRequest(path, query, request, requestMethod);

            return result;
        }

        string IPVcLocalServices.GetSoftwareVersion()
        {
            if (m_AxDTBridge == null)
            {
                return string.Empty;
            }
            // Read from the control, unlike GetPlatformVersion, which is fixed: 5 and 11 give
            // "5.11".
            return m_AxDTBridge.PlatformMajorVersion + "." + m_AxDTBridge.PlatformMinorVersion;
        }

        string IPVcLocalServices.GetPlatformVersion()
        {
            return ((IPVcLocalServices)this).GetPlatfomrMajorVersion() + "." + ((IPVcLocalServices)this).GetPlatfomrMinorVersion();
        }

        int IPVcLocalServices.GetLastBridgeError()
        {
            if (m_AxDTBridge == null)
            {
                // Fixed failure code returned when no control has been created.
                return unchecked((int)0x80004005);
            }
            return m_AxDTBridge.GetLastAxErrorCode();
        }

        long IPVcLocalServices.GetPlatfomrMajorVersion()
        {
            return 5;
        }

        long IPVcLocalServices.GetPlatfomrMinorVersion()
        {
            return 11;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // EndSession is sent only while running. The control is disposed only if Shutdown
                // succeeds; otherwise it stays marked running.
                if (m_IsAxDTBridgeRunning)
                {
                    string path = "";
                    string query = "Cmd=EndSession" + m_AppendSessionKey;
                    string requestString = "";

                    string resp = m_AxDTBridge.AxProcessRequest(path, query, requestString, "POST");

                    JObject jObjRes = JObject.Parse(resp);

                    string val = (string)jObjRes.SelectToken("sessionEndStatus");

                    if (m_AxDTBridge.Shutdown())
                    {
                        m_IsAxDTBridgeRunning = false;
                        m_AxDTBridge.Dispose();
                    }
                }
            }
        }
        #endregion
    }
}
