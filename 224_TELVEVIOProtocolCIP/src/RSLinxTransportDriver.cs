/*
 * Implements a CIP transport over a communication driver that comes from the browser whose name
 * matches RSLinxBrowserName. Connect opens that driver on a path. SendMessage builds a CIP request
 * from class, instance and an optional attribute, then sends it synchronously by blocking on an
 * event that the driver's callback sets. OpenConnection starts a connected session and waits until
 * the status callback reports back through a ManualResetEvent. The browser and driver are static
 * fields, so every instance shares them, and ClearCommDriver disposes the driver for all of them.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Comm;
using JALROTIX.PVcGlobalDataService.Interfaces;
using Microsoft.VisualStudio.Shell;
using System.Threading;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace TELVEVIO.Protocol.CIP
{
    public class RSLinxTransportDriver : ICIPTransport
    {
        #region Constansts
        /// <summary>
        /// Sentinel meaning "no attribute": MessageFromService builds a class/instance-only IOI
        /// when it receives this value.
        /// </summary>
        public const UInt16 CIPSVC_INVALID_ATRIBUTE = 0xFFFF;
        public const uint CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE = 20000;
        public const int SERVER_SENDMESSAGE_TIMEOUT = 60000;
        public const uint CIP_CONNECTION_MAX_PACKET_SIZE = 502;
        public const uint CIP_CONNECTION_RPI_DEFAULT_VALUE = 7500;
        public const uint CIP_MESSAGEROUTER_CLASS = 0x02;
        public const uint CIP_MESSAGEROUTER_INSTANCE = 0x01;

        /// <summary>
        /// ConnUserToken is the user token passed to ConnectAsync when the connected session is
        /// opened.
        /// </summary>
        public const uint ConnUserToken = 0x123123;
        public const uint ReplyUserToken = 0x321321;
        #endregion
        #region Constructor
        public RSLinxTransportDriver()
        {
            _conncted = false;
            _connectionStatus = ConnectionStatus.Undefined;
            connectionStatusEvent_ = new ManualResetEvent(false);
            // OpenConnection sets the keeper's Period before connecting. ConnStatusCallBack starts
            // it on Connected and stops it on any other status.
            keeper = new KeepAlive(this, -1);
            _lock = new Object();
            // Copied into every built message's Timeout by MessageFromService. It is separate from
            // the wait limit in SendCIPMessage, which defaults to 20000 ms.
            TimeOut = 10000;
        }
        #endregion
        #region Icip-transport members
        /// <summary>
        /// Returns -1 when no browser matches, 0 when Open succeeds and 1 when it fails. The driver
        /// is created once and kept in the static field, so later calls reuse it.
        /// </summary>
        public int Connect(string path)
        {
            if (_commBrowser == null)
            {
                return -1;
            }
            if (_comDriver == null)
            {
                _comDriver = _commBrowser.CreateComm();
            }
            if (_comDriver != null)
            {
                if (_comDriver.Open(path).IsSuccess())
                {
                    Log("Connect Successfully");
                    _conncted = true;
                    return 0;
                }
                else
                {
                    Log("Failed to connect");
                    _conncted = false;
                    return 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Only clears the connected flag. The driver stays open until ClearCommDriver disposes it.
        /// </summary>
        public int Disconnect()
        {
            if (_comDriver != null)
            {
                _conncted = false;
            }
            return 0;
        }
        public bool IsConnected()
        {
            return _conncted;
        }
        public Identity GetIdentity()
        {
            // Sends CIP service 0x01 (Get_Attributes_All) to the Identity object (class 1,
            // instance 1), with the sentinel so that no attribute enters the path. Returns null on
            // a non-zero status or when no data came back.
            CIPResponse resp = SendMessage(1, 1, 1, CIPSVC_INVALID_ATRIBUTE, null);
            if (resp.Status == 0 && resp.ResponseData != null)
            {
                return new Identity(resp.ResponseData);
            }
            return null;

        }
        public bool ConnectAsycn()
        {
            // Targets the Message Router, class 2 instance 1, as the connection endpoint.
            var conName = CipMessage.CreateIoi(CIP_MESSAGEROUTER_CLASS, CIP_MESSAGEROUTER_INSTANCE, true);

            var result = (_comDriver as LORLEVEX.Utilities.Message.ICipConnectedMessaging).ConnectAsync(
                conName,
                CIP_CONNECTION_MAX_PACKET_SIZE,
                CIP_CONNECTION_RPI_DEFAULT_VALUE,
                CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE,
                ConnUserToken,
                ConnStatusCallBack
                );
            // Blocks until the driver accepts the request. The resulting connection state arrives
            // later through ConnStatusCallBack.
            return result.Result.IsSuccess();
        }

        public int OpenConnection()
        {
            if (connectionStatusEvent_ != null)
            {
                // Reset before connecting, so that a Set left over from an earlier status callback
                // cannot satisfy the wait below.
                connectionStatusEvent_.Reset();
            }
            if (keeper != null)
            {
                keeper.Period = 7500;
            }
            int status = 1;
            var result = Task.Run<bool>(() =>
            {
                return ConnectAsycn();
            });
            if (result.Result)
            {
                Log("Connection Status Event wait...");
                if (connectionStatusEvent_ != null)
                {
                    // Waits up to 60000 ms for any status callback. The result becomes 0 only if
                    // the stored status is Connected. ForwardOpen, Failed, Closed or a timeout all
                    // leave 1.
                    if (!connectionStatusEvent_.WaitOne(SERVER_SENDMESSAGE_TIMEOUT))
                    {
                        Log("Connection Status Event wait Timeout!");
                        status = 1;
                    }
                    else
                    {
                        if (_connectionStatus == ConnectionStatus.Connected)
                        {
                            status = 0;
                        }
                    }
                    Log("Connection Status Event wait OK");
                }

            }
            return status;
        }
        public int CloseConnection()
        {
            (_comDriver as LORLEVEX.Utilities.Message.ICipConnectedMessaging).DisconnectAsync();
            return 0;
        }
        /// <summary>
        /// MessageFromService casts service to a byte, so only the low 8 bits are sent: for
        /// example, 0x10E goes out as 0x0E.
        /// </summary>
        public CIPResponse SendMessage(UInt32 service,
            UInt32 classCode, UInt32 instance, UInt32 attribute, byte[] data)
        {
            CIPResponse resp = new CIPResponse();
            CipMessage msq = MessageFromService(service, classCode, instance, attribute, data);
            if (msq == null)
            {
                return resp;
            }
            return SendCIPMessage(msq);
        }
        #endregion
        #region dispose and comm members
        /// <summary>
        /// Static, so it affects every instance. The next _commBrowser access searches the browser
        /// list again.
        /// </summary>
        public static void ClearCommBrowser()
        {
            _browser = null;
        }
        /// <summary>
        /// Disposes the shared driver. A later Connect then creates a new one through CreateComm.
        /// </summary>
        public static void ClearCommDriver()
        {
            if (_comDriver != null)
            {
                _comDriver.Dispose();
            }
            _comDriver = null;
        }
        public virtual void Clear()
        {
            ClearCommBrowser();
            ClearCommDriver();
        }
        #endregion
        #region dispose and comm properties
        public uint TimeOut { get; set; }
        public DelegateLogMessage UserLogService { get; set; }
        public static String RSLinxBrowserName
        {
            get
            {
                // Prefers the name supplied by the Visual Studio global data service and falls
                // back to the built-in name when that service is unavailable. It is evaluated on
                // every access, including on the error path of InternalSendCIPMessage.
                var vc = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                if (vc != null)
                {
                    return vc.GetRSLinxBrowserName();
                }
                else
                {
                    return "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
                }
            }
        }

        #endregion
        #region public members
        /// <summary>
        /// Comunication browse against a driver.
        /// </summary>
        /// <param name="path">online plc path</param>
        /// <param name="parentwindow">Win32 Window</param>
        /// <returns>true if a path was selected</returns>
        public static bool PromptCommunicationPath(out String path, IWin32Window parentwindow = null)
        {
            path = null;
            // The loop does not break, so the last matching browser wins. It is stored in the
            // shared static that _commBrowser reuses afterwards.
            foreach (var com in CommBrowser.GetBrowserList())
            {
                if (com.ToString() == RSLinxBrowserName)
                {
                    _browser = com;
                }
            }
            if (_browser == null)
            {
                return false;
            }
            var result = _browser.Browse(null, (TaskToken)null);
            // A path is returned only when the browse result carries non-empty data.
            if (result == null || String.IsNullOrEmpty(result.Data))
            {
                return false;
            }
            path = result.Data;
            return true;
        }


        #endregion
        #region private member

        private void ConnStatusCallBack(Response<ConnectionStatus> message)
        {
            bool sendEvent = false;
            // The status is stored before the event is set, so OpenConnection reads the value this
            // callback reported once WaitOne returns.
            _connectionStatus = message.Data;
            Log(String.Format("Conn Status:{0}", message.Data));
            switch (message.Data)
            {
                case ConnectionStatus.Connected:
                    keeper.Start();
                    break;
                case ConnectionStatus.ForwardOpen:
                case ConnectionStatus.Undefined:
                case ConnectionStatus.Closed:
                case ConnectionStatus.Failed:
                    sendEvent = true;
                    break;
                default:
                    sendEvent = true;
                    break;
            }
            if (connectionStatusEvent_ != null)
            {
                // Every status, including the intermediate ForwardOpen, releases the waiter. Only
                // Connected keeps the keep-alive running.
                connectionStatusEvent_.Set();
            }
            if (sendEvent)
            {
                keeper.Stop();
            }
        }
        /// <summary>
        /// Lazily finds the browser and caches it in the static field. Unlike
        /// PromptCommunicationPath, it returns the first match.
        /// </summary>
        private CommBrowser _commBrowser
        {
            get
            {
                if (_browser != null)
                {
                    return _browser;
                }
                foreach (var com in CommBrowser.GetBrowserList())
                {
                    if (com.ToString() == RSLinxBrowserName)
                    {
                        _browser = com;  
                        return _browser;
                    }
                }
                return null;
            }
        }
        private void Log(String text)
        {
            if (UserLogService != null)
            {
                UserLogService(text);
            }
        }
        private CipMessage MessageFromService(uint service,
               uint classCode, uint instance, uint attribute, byte[] data)
        {
            CipMessage msq = new CipMessage();
            // The sentinel selects the two-part IOI. Any other value adds the attribute as a third
            // path element.
            if (attribute == CIPSVC_INVALID_ATRIBUTE)
            {
                msq.IOI = CipMessage.CreateIoi(classCode, instance, true);
            }
            else
            {
                msq.IOI = CipMessage.CreateIoi(classCode, instance, attribute, true);
            }
            msq.ServiceNumber = (byte)service;
            msq.ServiceData = data;
            msq.Timeout = TimeOut;
            return msq;
        }
        public CIPResponse SendCIPMessage(CipMessage message, int timeout = (int)CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE)
        {
            // Every send resets the keep-alive timer before the request goes out.
            keeper.Reset();

            CIPResponse rest = null;
            // Serializes sends made through this instance, so each request waits for its own reply
            // before the next one starts.
            lock (_lock)
            {
                rest = InternalSendCIPMessage(message, timeout);
            }
            return rest;
        }
        private CIPResponse InternalSendCIPMessage(CipMessage message, int timeout)
        {
            CIPResponse resp = new CIPResponse();
            resp.ResponseData = null;
            // Status starts at -1, so a missing driver or a callback that hasn't run by the
            // timeout yields a failure response with null data.
            resp.Status = -1;
            if (_comDriver == null)
            {
                resp.Status = -1;
                return resp;
            }
            // The driver callback fills resp and then sets this event. The caller waits up to
            // timeout ms, 20000 by default.
            AutoResetEvent wait = new AutoResetEvent(false);
            _comDriver.SendMessage(message, message, (cbresp) =>
            {

                if (!cbresp.Result.IsSuccess())
                {
                    Log("Error Response:" + cbresp.Result.Message);

                    // A CIP error yields the general and additional status, and in that branch
                    // ResponseData stays null. Otherwise the driver-specific error code is taken
                    // according to which browser name is configured, and the returned data is
                    // kept.
                    var ccresult = cbresp.Result as LORLEVEX.Utilities.Message.CipResult;
                    if (ccresult != null)
                    {
                        resp.ErrorCode = ccresult.GeneralStatus;
                        resp.AdditionalStatus = ConvertToUint(ccresult.AdditionalStatus);
                    }
                    else
                    {
                        if (RSLinxBrowserName.Contains("RSLinxEnterprise"))
                        {
                            var pccresult = cbresp.Result as LORLEVEX.Comm.RSLinxEnterprise.RSLEResult;
                            if (pccresult != null)
                            {
                                resp.ErrorCode = pccresult.ErrorCode;

                            }
                        }
                        else
                        {
                            var pccresult = cbresp.Result as LORLEVEX.Comm.RSLinx.RSLinxResult;
                            if (pccresult != null)
                            {
                                resp.ErrorCode = pccresult.ErrorCode;
                            }
                        }
                        resp.Status = -1;
                        resp.ResponseData = cbresp.Data;

                    }
                }
                else
                {
                    resp.Status = 0;
                    resp.ResponseData = cbresp.Data;
                }
                wait.Set();
            });
            wait.WaitOne(timeout);
            return resp;
        }
        /// <summary>
        /// Decodes up to four bytes little-endian: {0x34, 0x12} gives 0x1234 and {0x01} gives 1.
        /// Null or empty input gives 0, and five or more bytes throw.
        /// </summary>
        private UInt32 ConvertToUint(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return 0;
            }
            UInt32 rel = 0;
            switch (data.Length)
            {
                case 1:
                    {
                        rel = data[0];
                        break;
                    }
                case 2:
                    {
                        rel = data[1];
                        rel <<= 8;
                        rel += data[0];
                        break;
                    }
                case 3:
                    {
                        rel = data[2];
                        rel <<= 8;
                        rel += data[1];
                        rel <<= 8;
                        rel += data[0];
                        break;
                    }
                case 4:
                    {
                        rel = data[3];
                        rel <<= 8;
                        rel += data[2];
                        rel <<= 8;
                        rel += data[1];
                        rel <<= 8;
                        rel += data[0];
                        break;
                    }
                default:
                    throw new InvalidOperationException("Does not support size > 4 buffer!");
            }
            return rel;
        }
        #endregion
        #region private member
        /// <summary>
        /// Shared by every instance of this class.
        /// </summary>
        private static CommBrowser _browser = null;
        private static CommConnection _comDriver = null;
        private bool _conncted = false;
        private ConnectionStatus _connectionStatus = ConnectionStatus.Undefined;
        /// <summary>
        /// Set by ConnStatusCallBack and awaited by OpenConnection.
        /// </summary>
        private ManualResetEvent connectionStatusEvent_;
        private KeepAlive keeper = null;
        private object _lock;
        #endregion
        #region Error codes
        public static byte UnspecifiedCommError = 0xFF;
        #endregion
    }
}
