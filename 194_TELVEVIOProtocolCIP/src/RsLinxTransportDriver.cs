/*
 * Sends requests over a connection obtained from a browser object, turning each service call into
 * a CipMessage and blocking until its asynchronous reply arrives. Connect must succeed first,
 * because SendCipMessage returns Status -1 while no connection exists. The browser is chosen once
 * from the available list according to the configured edition and is then cached in Browser. Only
 * Status and ResponseData of the returned CipResponse are filled; ErrorCode and AdditionalStatus
 * keep their default 0.
 */
using System;
using System.Threading;
using System.Collections.ObjectModel;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using SELDALOR.ShellInterop;

namespace TELVEVIO.Protocol.CIP
{
    public class RsLinxTransportDriver : ICipTransport
    {
        /// <summary>
        /// Marks that no attribute is given, in which case MessageFromService builds the request
        /// path from class and instance only, as every FileManager call does.
        /// </summary>
        public const UInt16 CipsvcInvalidAtribute = 0xFFFF;

        private CommConnection connection;
        public CommBrowser Browser;
        /// <summary>
        /// Holds the outcome of the last Connect and is read through IsConnected.
        /// </summary>
        private bool conncted;

        public RsLinxTransportDriver()
        {
            conncted = false;
            TimeOut = 10000;
        }

        /// <summary>
        /// Returns -1 when no browser is available, 0 once the path opens, and 1 when opening
        /// fails.
        /// </summary>
        public int Connect(string path)
        {
            if (CommBrowser == null)
            {
                return -1;
            }
            connection = CommBrowser.CreateComm();
            if (connection != null)
            {
                if (connection.Open(path).IsSuccess())
                {
                    Log("Connect Successfully");
                    conncted = true;
                    return 0;
                }
                Log("Failed to connect");
                conncted = false;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Only the IsConnected flag is cleared; the connection object is kept.
        /// </summary>
        public int Disconnect()
        {
            if (connection != null)
            {
                conncted = false;
            }
            return 0;
        }

        public bool IsConnected
        {
            get { return conncted; }
        }

        /// <summary>
        /// The message carries the service number, request path, data and TimeOut, and the reply
        /// comes from SendCipMessage.
        /// </summary>
        public CipResponse SendMessage(uint service, uint classCode, uint instance, uint attribute, byte[] data)
        {
            CipResponse rs = new CipResponse();
            CipMessage cmsg = MessageFromService(service, classCode, instance, attribute, data);
            if (cmsg == null)
            {
                return rs;
            }
            
            return SendCipMessage(cmsg);
        }

        /// <summary>
        /// Set to 10000 by the constructor and copied into the Timeout of every message.
        /// </summary>
        public UInt32 TimeOut
        {
            get;set;
        }
        public DelegateLogMessage UserLogService
        {
            get;
            set;
        }
        /// <summary>
        /// Returns Browser if it is already set. Otherwise it returns the first listed browser
        /// whose type name matches the current edition and caches it, or null if none matches.
        /// </summary>
        CommBrowser CommBrowser
        {
            get
            {
                if (Browser != null)
                {
                    return Browser;
                }
                ReadOnlyCollection<CommBrowser> cbrowers = CommBrowser.GetBrowserList();
                RSLinxEdition ed = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
                foreach (CommBrowser cb in cbrowers)
                {
                    if (cb.ToString() == "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser" && ed == RSLinxEdition.Enterprise)
                    {
                        this.Browser = cb;
                        return Browser;
                    }
                    else if (cb.ToString() == "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser" && ed == RSLinxEdition.RSLC)
                    {
                        this.Browser = cb;
                        return Browser;
                    }
                }
                return null;
            }
        }
        private void Log(string text)
        {
            if (UserLogService != null)
            {
                UserLogService(text);
            }
        }
        private CipMessage MessageFromService(uint service, uint classCode, UInt32 instance, uint attribute, byte[] data)
        {
            CipMessage msg = new CipMessage();
            if (attribute == CipsvcInvalidAtribute)
            {
                msg.IOI = CipMessage.CreateIoi(classCode, instance, true);
            }
            else
            {
                msg.IOI = CipMessage.CreateIoi(classCode, instance, attribute, true);
            }
            msg.ServiceNumber = (byte)service;
            msg.ServiceData = data;
            msg.Timeout = this.TimeOut;
            return msg;
        }

        /// <summary>
        /// Sends the message asynchronously and blocks on an AutoResetEvent until the callback
        /// signals or 10000 ms pass; this wait is fixed and does not depend on TimeOut. On a
        /// timeout or a failed result, Status stays -1 and ResponseData stays null, and a failed
        /// result is also logged.
        /// </summary>
        private CipResponse SendCipMessage(CipMessage message)
        {
            CipResponse resp = new CipResponse();
            resp.ResponseData = null;
            resp.Status = -1;
            if (connection == null)
            {
                resp.Status = -1;
            }
            else
            {
                AutoResetEvent wait = new AutoResetEvent(false);
                connection.SendMessage(message, message, (OnlineResponseMessage cb) =>
                {
                    if (cb.Result.IsSuccess() == false)
                    {
                        Log("Error Response:"+cb.Result.Message);
                    }
                    else
                    {
                        resp.Status = 0;
                        resp.ResponseData = cb.Data;
                    }
                    wait.Set();
                });
                wait.WaitOne(10000);
            }
            return resp;
        }
    }
}
