/*
 * Represents one remote EtherNet/IP device and runs CIP requests against it over a single TCP
 * connection. FullPath is split into an IP address and an optional comma-separated route, which is
 * turned into an EPath. Connect must run first: it opens TCP and registers a session, storing the
 * session handle that every later frame carries. Each CIP request is encoded, passed through
 * ExchangeCIP and SendRRData, wrapped in an Unconnected Send when a route exists, and exchanged
 * under a lock by ExchangeENIP. A 100 ms timer shared by all of this advances the receive time-out
 * counter and closes the connection after a period with no sends.
 */
using System;
using System.Collections.Generic;

using telvoTor.ECIP.CIP;
using telvoTor.ECIP.EtherNetIP;
using telvoTor.Utility;


namespace telvoTor.ECIP
{
    public class Target
    {

        #region Public Members

        /// <summary>
        /// The getter rebuilds fullPath from iPAddress and remainingPath on every read, so it also
        /// reflects changes made through IPAddress or RemainingPath. The setter does the reverse:
        /// it splits the trimmed text into those two parts and recalculates the route EPath.
        /// </summary>
        public string FullPath
        {
            get
            {
                MergeFullPath();
                return fullPath;
            }
            set
            {
                // A null assignment is ignored, so the previous path, address and route all stay
                // as they were.
                if (value == null)
                    return;
                fullPath = value.Trim();
                SplitFullPath();
                DisconnectOnIPChange();
            }
        }
        /// <summary>
        /// Setting a new address drops an open connection to a different host. The next Connect
        /// then reuses the same TCP object, pointed at the new host.
        /// </summary>
        public string IPAddress
        {
            get { return iPAddress; }
            set 
            { 
                iPAddress = value.Trim();
                DisconnectOnIPChange();
            }
        }

        /// <summary>
        /// Each assignment is trimmed and immediately converted into RemainingEpath. An empty
        /// string clears the route, so later requests are sent directly rather than wrapped.
        /// </summary>
        public string RemainingPath
        {
            get { return remainingPath; }
            set 
            { 
                remainingPath = value.Trim();
                CalculateRemainingEPath();
            }
        }

        /// <summary>
        /// After a receive time-out or an explicit Disconnect the TCP object is discarded, so this
        /// property reports false until Connect runs again.
        /// </summary>
        public bool TCPConnected
        {
            get
            {
                if (tcp == null)
                    return false;
                return tcp.Connected;
            }
        }

        /// <summary>
        /// This value is in milliseconds. SendRRData divides it by 16 and clamps it into a single
        /// byte for the Unconnected Send time-out field.
        /// </summary>
        public uint UnconnectedTimeOut
        {
            get { return unconnectedTimeOut; }
            set { unconnectedTimeOut = value; }
        }

        /// <summary>
        /// This value is compared against receiveTick, which grows by 100 per timer tick. The
        /// default of 500 therefore allows about five ticks, roughly half a second, for a whole
        /// reply.
        /// </summary>
        public double ReceiveTimeOut
        {
            get { return receiveTimeOut; }
            set { receiveTimeOut = value; }
        }

        public double TCPConnectionTimeOut
        {
            get { return tcpConnectionTimeOut; }
            set { tcpConnectionTimeOut = value; }
        }

        /// <summary>
        /// This value uses the same units as receiveTick: the default of 30000 means 300 timer
        /// ticks with no send before the timer closes TCP.
        /// </summary>
        public double TcpInactivityTimeOut
        {
            get { return tcpInactivityTimeOut; }
            set { tcpInactivityTimeOut = value; }
        }
		
        public uint ConnectedTimeOut
        {
            get { return connectedTimeOut; }
            set { connectedTimeOut = value; }
        }

        /// <summary>
        /// Only accurrate after the GetIdentity requests
        /// </summary>
        public IdentityObject Identity
        {
            get { return identity; }
        }

        public List<PortItem> PortItems
        {
            get { return portItems; }
        }

        /// <summary>
        /// The new threshold is pushed straight to the logger, so it takes effect for the very next
        /// log call.
        /// </summary>
        public LogEventThresholdType LogEventThreshold
        {
            get { return logEventThreshold; }
            set 
            { 
                logEventThreshold = value;
                if (eventLogger != null)
                    eventLogger.LogEventThreshold = logEventThreshold;
            }
        }

        /// <summary>
        /// Null when no route is set. SendRRData uses this to decide whether requests must be
        /// wrapped in an Unconnected Send.
        /// </summary>
        public EPath RemainingEpath
        {
            get { return remainingEpath; }
        }
        #endregion Public Members


        #region Private Data Members

        /// <summary>
        /// This timer is the only clock for the receive time-out and the inactivity time-out. Both
        /// counters are advanced from its Elapsed handler on a timer thread, while the receive
        /// loops poll them.
        /// </summary>
        System.Timers.Timer receiveTimeOutTimer = new System.Timers.Timer();

        #endregion Private Data Members


        #region Constructor and Initializer

        public Target()
        {
            random = new Random();
            // The 100 ms interval is the step by which receiveTick and tcpInactivityTick grow, and
            // so sets the resolution of every time-out in this class.
            receiveTimeOutTimer.Interval = 100;
            receiveTimeOutTimer.Elapsed += new System.Timers.ElapsedEventHandler(receiveTimeOutTimerElapsed);
            // The timer starts with the object and is not stopped anywhere in this class, so the
            // inactivity check keeps running after Disconnect as well.
            receiveTimeOutTimer.Enabled = true;
            receiveTick = 0;
            identity = new IdentityObject();
            portItems = new List<PortItem>();
            thisLock = new object();
            udpLock = new object();

            // Default Values
            unconnectedTimeOut = 800;
            receiveTimeOut = 500;
            tcpConnectionTimeOut = 1.1; //Seconds
            tcpInactivityTimeOut = 30000; // 30 Seconds
            connectedTimeOut = 9856;

            tcpInactivityTick = 0;
            logEventThreshold = LogEventThresholdType.Error;
            eventLogger = new EventLogger("telvoTor", "Fenlevio Automation");
            eventLogger.LogEventThreshold = logEventThreshold;
        }

        #endregion Constructor and Initializer

        #region Public Methods

        /// <summary>
        /// Opens TCP and then registers a session. Requests sent before this succeeds fail, because
        /// ExchangeENIP needs both the TCP object and the session handle. If registration fails,
        /// the TCP connection is left open.
        /// </summary>
        public bool Connect()
        {
            string commentStr = "(Connect : FullPath=" + fullPath + ")";
            if (!ConnectTCP())
            {
                eventLogger.LogEventWarning("Unable to TCPConnect." + commentStr);
                return false;
            }

            if (!RegisterSession())
            {
                eventLogger.LogEventWarning("Unable to Register Seesion." + commentStr);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Discards the TCP object; the session handle is kept but is replaced by the next
        /// RegisterSession.
        /// </summary>
        public void Disconnect()
        {
            DisconnectTCP();
        }

        /// <summary>
        /// Reads all attributes of class 0x01, instance 0x01 and decodes the reply into identity.
        /// On a decode failure, identity still holds the new raw bytes with whatever fields the
        /// failed decode left.
        /// </summary>
        public bool GetIdentity(ref CIPGeneralStatusCodes status)
        {
            string commentStr = " (GetIdentity)";

            byte[] rspData = new Byte[0];
            if (!GetAttributeAll((byte)0x01, 0x01, ref rspData, ref status))
            {
                eventLogger.LogEventWarning("GetAttributeAll CIP Failed." + commentStr);
                return false;
            }

            if (identity == null)
                identity = new IdentityObject();
            identity.RawData = rspData;
            if (!identity.Decode())
            {
                eventLogger.LogEventWarning("Identity Decode Failed." + commentStr, rspData);
                return false;
            }

            eventLogger.LogEventVerbose("Identity Reply : Name=" + identity.ProductName + " S/N=" + identity.SerialNumber.ToString("X").PadLeft(8, '0') + commentStr, rspData);
            return true;
        }

        /// <summary>
        /// Encodes a GetAttributeAll request and returns only the reply's data. It returns false if
        /// the exchange fails, the reply cannot be decoded, the status is an error, or the reply's
        /// service differs from the request.
        /// </summary>
        public bool GetAttributeAll(ushort classID, ushort instanceID, ref byte[] response, ref CIPGeneralStatusCodes status)
        {
            string commentStr = " (GetAttributeAll : Class=0x" + classID.ToString("X").PadLeft(2, '0')
                                + " Instance=0x" + instanceID.ToString("X").PadLeft(2, '0')
                                + ")";

            GetAttributeAllRequest request = new GetAttributeAllRequest();
            request.ClassID = classID;
            request.InstanceID = instanceID;
            request.Encode();

            byte[] rspData = new Byte[0];
            if (!ExchangeCIP(request.RawData, ref rspData))
            {
                eventLogger.LogEventWarning("Exchange CIP Failed." + commentStr);
                return false;
            }

            GenericResponse rsp = new GenericResponse();
            rsp.RawData = rspData;
            if (!rsp.Decode())
            {
                eventLogger.LogEventWarning("CIP Response Decode Fail." + commentStr, rsp.RawData);
                return false;
            }
            // status is written once the reply decodes, even when the status is an error, so
            // callers can inspect the device's refusal. It stays untouched if the exchange or the
            // decode fails.
            status = rsp.GeneralStatus;
            if ((rsp.GeneralStatus != CIPGeneralStatusCodes.Success)
                && (rsp.GeneralStatus != CIPGeneralStatusCodes.PartialTransfer))
            {
                eventLogger.LogEventWarning("CIP Response Fail, Status = " + rsp.GeneralStatus.ToString() + ". " + commentStr);
                return false;
            }

            // The service check guards against accepting a decoded reply to a different request.
            if (rsp.Service != CIPServiceCodes.GetAttributesAll)
            {
                eventLogger.LogEventWarning("CIP Service Mismatch." + commentStr);
                return false;
            }
            response = rsp.Data;
            eventLogger.LogEventVerbose("Reply Data Attached." + commentStr, response);

            return true;
        }

        /// <summary>
        /// Works the same way as GetAttributeAll, with the attribute ID added to the request, and
        /// it applies the same status and service checks.
        /// </summary>
        public bool GetAttributeSingle(ushort classID, ushort instanceID, ushort attributeID, ref byte[] response, ref CIPGeneralStatusCodes status)
        {
            string commentStr = " (GetAttributeSingle : Class=0x" + classID.ToString("X").PadLeft(2, '0')
                                + " Instance=0x" + instanceID.ToString("X").PadLeft(2, '0')
                                + " Attribute=0x" + attributeID.ToString("X").PadLeft(4, '0')
                                + ")";

            GetAttributeSingleRequest request = new GetAttributeSingleRequest();
            request.ClassID = classID;
            request.InstanceID = instanceID;
            request.AttributeID = attributeID;
            request.Encode();

            byte[] rspData = new Byte[0];
            if(!ExchangeCIP(request.RawData, ref rspData))
            {
                eventLogger.LogEventWarning("Exchange CIP Failed." + commentStr);
                return false;
            }

            GenericResponse rsp = new GenericResponse();
            rsp.RawData = rspData;
            if(!rsp.Decode())
            {
                eventLogger.LogEventWarning("CIP Response Decode Fail." + commentStr, rsp.RawData);
                return false;
            }
            status = rsp.GeneralStatus;
            if ((rsp.GeneralStatus != CIPGeneralStatusCodes.Success)
                && (rsp.GeneralStatus != CIPGeneralStatusCodes.PartialTransfer))
            {
                eventLogger.LogEventWarning("CIP Response Fail, Status = " + rsp.GeneralStatus.ToString() + ". " + commentStr);
                return false;
            }

            if (rsp.Service != CIPServiceCodes.GetAttributeSingle)
            {
                eventLogger.LogEventWarning("CIP Service Mismatch." + commentStr);
                return false;
            }
            response = rsp.Data;
            eventLogger.LogEventVerbose("Reply Data Attached." + commentStr, response);

            return true;
        }

        /// <summary>
        /// Sends the given bytes as the new attribute value and returns no reply data. Unlike the
        /// read methods, only Success counts here; a PartialTransfer status returns false.
        /// </summary>
        public bool SetAttributeSingle(ushort classID, ushort instanceID, ushort attributeID, Byte[] request, ref CIPGeneralStatusCodes status)
        {
            string commentStr = " (SetAttributeSingle : Class=0x" + classID.ToString("X").PadLeft(2, '0')
                               + " Instance=0x" + instanceID.ToString("X").PadLeft(2, '0')
                               + " Attribute=0x" + attributeID.ToString("X").PadLeft(4, '0')
                               + ")";
            eventLogger.LogEventVerbose("Set Data Attached." + commentStr, request);

            SetAttributeSingleRequest req = new SetAttributeSingleRequest();
            req.ClassID = classID;
            req.InstanceID = instanceID;
            req.AttributeID = attributeID;
            req.Data = request;
            req.Encode();

            byte[] rspData = new Byte[0];
            if (!ExchangeCIP(req.RawData, ref rspData))
            {
                eventLogger.LogEventWarning("Exchange CIP Failed." + commentStr);
                return false;
            }

            GenericResponse rsp = new GenericResponse();
            rsp.RawData = rspData;
            if (!rsp.Decode())
            {
                eventLogger.LogEventWarning("CIP Response Decode Fail." + commentStr, rsp.RawData);
                return false;
            }
            status = rsp.GeneralStatus;
            if (rsp.GeneralStatus != CIPGeneralStatusCodes.Success)
            {
                eventLogger.LogEventWarning("CIP Response Fail, Status = " + rsp.GeneralStatus.ToString() + ". " + commentStr);
                return false;
            }
            if (rsp.Service != CIPServiceCodes.SetAttributeSingle)
            {
                eventLogger.LogEventWarning("CIP Service Mismatch." + commentStr);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Need to pass the path in this function.
        /// </summary>
        public bool CustomExchange(byte service, EPath ePath, Byte[] request, ref byte[] response, ref CIPGeneralStatusCodes status)
        {
            // The caller supplies the complete EPath, so any segments beyond class and instance
            // can be addressed. The service byte is echoed in logs and must come back in the
            // reply's service field.
            string commentStr = " (CustomExchange (EPath) : Service=" + service.ToString("X").PadLeft(2, '0') + ")";

            eventLogger.LogEventVerbose("Request Data Attached." + commentStr, request);

            CustomRequestWithEPath req = new CustomRequestWithEPath();
            req.Service = service;
            req.EPath = ePath;
            req.Data = request;
            req.Encode();

            byte[] rspData = new Byte[0];
            if (!ExchangeCIP(req.RawData, ref rspData))
            {
                eventLogger.LogEventWarning("Exchange CIP Failed." + commentStr);
                return false;
            }

            GenericResponse rsp = new GenericResponse();
            rsp.RawData = rspData;
            if (!rsp.Decode())
            {
                eventLogger.LogEventWarning("CIP Response Decode Fail." + commentStr, rsp.RawData);
                return false;
            }
            status = rsp.GeneralStatus;
            if ((rsp.GeneralStatus != CIPGeneralStatusCodes.Success)
                && (rsp.GeneralStatus != CIPGeneralStatusCodes.PartialTransfer))
            {
                eventLogger.LogEventWarning("CIP Response Fail, Status = " + rsp.GeneralStatus.ToString() + ". " + commentStr);
                return false;
            }

            // The raw service byte is cast to the enum so that replies to any service, including
            // ones the enum does not name, can be compared.
            if (rsp.Service != (CIPServiceCodes)service)
            {
                eventLogger.LogEventWarning("CIP Service Mismatch." + commentStr);
                return false;
            }
            response = rsp.Data;
            eventLogger.LogEventVerbose("Reply Data Attached." + commentStr, response);
            
            return true;
        }

        /// <summary>
        /// Builds a padded logical path of just class and instance, e.g. class 0x01, instance 0x01.
        /// It then defers to the EPath overload, so checks and logging come from there.
        /// </summary>
        public bool CustomExchange(byte service, ushort classID, ushort instanceID, Byte[] request, ref byte[] response, ref CIPGeneralStatusCodes status)
        {

            EPath path = new EPath();
            path.PackingType = EPath.EPathPackingType.Padded;
            path.AppendLogicalSegment(EPath.EPathLogicalType.ClassID, classID);
            path.AppendLogicalSegment(EPath.EPathLogicalType.InstanceID, instanceID);
            
            return CustomExchange(service, path, request, ref response, ref status);
        }

        /// <summary>
        /// Uses CustomRequest with an attribute ID instead of an EPath. Apart from that, it follows
        /// the EPath overload step by step.
        /// </summary>
        public bool CustomExchange(byte service, ushort classID, ushort instanceID, ushort attributeID, Byte[] request, ref byte[] response, ref CIPGeneralStatusCodes status)
        {
            string commentStr = " (CustomExchange : Class=0x" + classID.ToString("X").PadLeft(2, '0')
                               + " Instance=0x" + instanceID.ToString("X").PadLeft(2, '0')
                               + " Attribute=0x" + attributeID.ToString("X").PadLeft(4, '0')
                               + ")";
            eventLogger.LogEventVerbose("Set Data Attached." + commentStr, request);

            CustomRequest req = new CustomRequest();
            req.Service = service;
            req.ClassID = classID;
            req.InstanceID = instanceID;
            req.AttributeID = attributeID;
            req.Data = request;
            req.Encode();

            byte[] rspData = new Byte[0];
            if (!ExchangeCIP(req.RawData, ref rspData))
            {
                eventLogger.LogEventWarning("Exchange CIP Failed." + commentStr);
                return false;
            }

            GenericResponse rsp = new GenericResponse();
            rsp.RawData = rspData;
            if (!rsp.Decode())
            {
                eventLogger.LogEventWarning("CIP Response Decode Fail." + commentStr, rsp.RawData);
                return false;
            }
            status = rsp.GeneralStatus;
            if ( (rsp.GeneralStatus != CIPGeneralStatusCodes.Success)
                && (rsp.GeneralStatus != CIPGeneralStatusCodes.PartialTransfer) )
            {
                eventLogger.LogEventWarning("CIP Response Fail, Status = " + rsp.GeneralStatus.ToString() + ". " + commentStr);
                return false;
            }

            if (rsp.Service != (CIPServiceCodes)service)
            {
                eventLogger.LogEventWarning("CIP Service Mismatch." + commentStr);
                return false;
            }
            response = rsp.Data;
            eventLogger.LogEventVerbose("Reply Data Attached." + commentStr, response);

            return true;
        }

        /// <summary>
        /// The single entry point through which every CIP request in this class reaches the wire.
        /// </summary>
        public bool ExchangeCIP(byte[] send, ref byte[] receive)
        {
            return SendRRData(send, ref receive);
        }

        /// <summary>
        /// Wraps a CIP request in a Common Packet Format with a null address item and an
        /// unconnected data item, and sends it as a SendRRData encapsulation. It returns the data
        /// of the unconnected item from the reply. When a route is set, send must hold at least one
        /// byte, because its first byte is inspected.
        /// </summary>
        public bool SendRRData(byte[] send, ref byte[] receive)
        {
            string commentStr = " (SendRRData)";

            byte[] cpfData = new byte[0];
            bool doUnconnectedSend = false;
            // With no route, the request goes to the device at the IP address directly. With a
            // route, it must be forwarded through an Unconnected Send, except for requests whose
            // first byte is 0x54 or 0x4E.
            if (remainingEpath != null)
            {
                if ((send[0] != 0x54) && (send[0] != 0x4E))
                {
                    doUnconnectedSend = true;
                }
            }
            if (doUnconnectedSend)
            {
                // Prepare Unconnected Send
                UnconnectedSendRequest uar = new UnconnectedSendRequest();
                uar.Priority = 4;
                // For example, the default 800 gives 800 / 16 = 50. A value of 10 gives 0, raised
                // to 1, and 5000 gives 312, capped at 255.
                int temp = ((int)unconnectedTimeOut / 16);
                if (temp < 1)
                    temp = 1;
                if (temp > 255)
                    temp = 255;
                uar.TimeOut = (byte)temp;
                uar.Path = remainingEpath;
                uar.Data = send;
                uar.Encode();
                cpfData = uar.RawData;
            }
            else
            {
                cpfData = send;
            }

            // Prepare the CPF
            ENIPCommonPacketFormat cpf = new ENIPCommonPacketFormat();
            // The null address item comes first and the data item second; the reply is searched by
            // item type rather than by position.
            cpf.AddCPFItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem.NullAddressItem);
            cpf.AddCPFItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem.UnconnectedDataItem, cpfData);
            cpf.Encode();

            // Prepare RRData
            ENIPSendRRData ssc = new ENIPSendRRData();
            ssc.CommonPacketFormat = cpf;
            ssc.InterfaceHandle = 0x00;
            ssc.Timeout = 0x0A; // 10s
            ssc.Encode();

            ENIPEncap eip = new ENIPEncap();

            // On failure the details are already logged by ExchangeENIP or ReceiveENIP. The extra
            // entry here only adds the address and method context.
            if(!ExchangeENIP(ssc.Encap, ref eip))
            {
                eventLogger.LogEventWarning("Exchange ENIP Failed. " + iPAddress + commentStr);
                return false;
            }
            ENIPSendRRData ssr = new ENIPSendRRData();
            ssr.Encap = eip;
            if (!ssr.Decode())
            {
                eventLogger.LogEventWarning("Decode RR Failed. " + iPAddress + commentStr, eip.RawData);
                return false;
            }

            Byte[] cpfReply = new Byte[0];
            // Fails when the reply carries no unconnected data item. In that case receive keeps
            // the value the caller passed in.
            if( !ssr.CommonPacketFormat.ReturnDataFromMatchingItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem.UnconnectedDataItem, ref cpfReply) )
            {
                eventLogger.LogEventWarning("CommonPacketFormat Data Extraction Failed. " + iPAddress + commentStr);
                return false;
            }
            receive = cpfReply;

            return true;
        }

        #endregion PublicMethods


        #region Private Methods

        /// <summary>
        /// Sends one encapsulation frame and waits for its reply inside a lock, so concurrent
        /// callers never interleave their frames or read each other's replies on the shared
        /// connection. If tcp is null, the dereference throws inside the try and the method returns
        /// false.
        /// </summary>
        private bool ExchangeENIP(ENIPEncap send, ref ENIPEncap receive)
        {
            string commentStr = " (ExchangeENIP)";

            bool receiveStatus = false;
            bool sendSuccess = false;
            lock (thisLock)
            {

                // Every frame carries the current session handle, which is 0 while RegisterSession
                // runs and the device's handle afterwards.
                send.SessionHandle = sessionHandle;
                // The context advances before each frame and wraps back to senderContextStart once
                // past senderContextEnd. After RegisterSession resets it, the first frame carries
                // 0x0ABCDE01.
                senderContext++;
                if (senderContext > senderContextEnd)
                    senderContext = senderContextStart; //Overflow was encountered
                sendSuccess = true;
                send.SenderContext = senderContext;

                try
                {
                    send.Encode();

                    // Any send attempt counts as activity and restarts the inactivity countdown.
                    tcpInactivityTick = 0;

                    sendSuccess = tcp.SendData(send.RawData);
                    if (!sendSuccess)
                    {
                        eventLogger.LogEventWarning("TCP Send Data Failed. " + iPAddress + commentStr);
                    }

                }
                catch(Exception ex)
                {
                    eventLogger.LogEventWarning("TCP Send Data Failed. (" + ex.Message + ") . " + iPAddress + commentStr);
                    return false;
                }
                
                // ReceiveENIP may disconnect and discard tcp on a time-out, so the next call must
                // reconnect.
                receiveStatus = ReceiveENIP(ref receive);
                if (!receiveStatus)
                {
                    eventLogger.LogEventWarning("ReceiveENIP Failed / Time-out. " + iPAddress + commentStr);
                    return false;
                }


                // The device echoes the sender context. A mismatch means the buffered reply
                // belongs to another request, and it is rejected.
                if (receive.SenderContext != send.SenderContext)
                {
                    eventLogger.LogEventWarning("SenderContext Mismatch. Received=" + receive.SenderContext.ToString("X")
                                                + " Expecting=" + send.SenderContext.ToString("X") + " " + iPAddress + commentStr);
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Polls the TCP receive buffer until a full encapsulation frame is present or
        /// receiveTimeOut is reached. It decodes the frame into receive, and on a time-out or
        /// incomplete frame it disconnects TCP.
        /// </summary>
        private bool ReceiveENIP(ref ENIPEncap receive)
        {
            string commentStr = " (ReceiveENIP)";

            // receiveTick is reset only here, so the wait for the header and the wait for the rest
            // of the frame share one time-out budget.
            this.receiveTick = 0;
            bool receiveStatus = false;
            // This is a busy-wait that spins until the timer thread advances receiveTick or data
            // arrives.
            while((receiveStatus == false) && (receiveTick < this.receiveTimeOut))
            {
                if (tcp == null)
                    return false;
                // Waits until at least a full 24-byte EtherNet/IP encapsulation header is
                // buffered. Payload bytes beyond the header are waited for after the first read.
                receiveStatus = (tcp.ReceiveBufferCount >= 24);
            }
            if(receiveStatus == false)
            {
                eventLogger.LogEventWarning("Receive Time-out. " + iPAddress + commentStr);
                DisconnectTCP();
                return false;
            }

            Byte[] eipBytes = new Byte[0];
            // Everything buffered is taken at once, which may already be more than the header.
            tcp.ReceiveData(ref eipBytes);
            // The header's length field (bytes 2-3, little-endian) gives the payload size. Further
            // segments are appended until the whole frame has arrived or the time-out passes.
            while ((eipBytes.Length >= 24) && (eipBytes.Length < 24 + (eipBytes[2] | (eipBytes[3] << 8)))
                   && (receiveTick < this.receiveTimeOut))
            {
                if (tcp == null)
                    return false;
                if (tcp.ReceiveBufferCount > 0)
                {
                    Byte[] moreBytes = new Byte[0];
                    tcp.ReceiveData(ref moreBytes);
                    Byte[] joined = new Byte[eipBytes.Length + moreBytes.Length];
                    Buffer.BlockCopy(eipBytes, 0, joined, 0, eipBytes.Length);
                    Buffer.BlockCopy(moreBytes, 0, joined, eipBytes.Length, moreBytes.Length);
                    eipBytes = joined;
                }
            }
            // For example, length bytes 0x10 and 0x00 mean a 16-byte payload, so at least 40 bytes
            // are needed; 30 bytes after the time-out is rejected.
            if ((eipBytes.Length < 24) || (eipBytes.Length < 24 + (eipBytes[2] | (eipBytes[3] << 8))))
            {
                eventLogger.LogEventWarning("Incomplete Frame / Time-out. " + iPAddress + commentStr, eipBytes);
                DisconnectTCP();
                return false;
            }
            receive = new ENIPEncap();
            receive.RawData = eipBytes;
            
            // Extra bytes beyond the declared length are passed on to Decode as part of RawData.
            return receive.Decode();
        }

        #region ENIP

        /// <summary>
        /// Obtains a session handle from the device; ExchangeENIP then stamps it on every later
        /// frame.
        /// </summary>
        private bool RegisterSession()
        {
            string commentStr = "(RegisterSession : IPAddress = " + iPAddress + ")";

            eventLogger.LogEventInfo("Registering Session." + commentStr);

            ENIPEncap send = ENIPBuilder.EncodeRegisterSessionRequest();
            ENIPEncap receive = new ENIPEncap();

            // The handle is cleared because no session exists yet. The sender context restarts so
            // that each session's contexts begin at the same value.
            sessionHandle = 0;
            senderContext = senderContextStart;
            if (!ExchangeENIP(send, ref receive))
            {
                eventLogger.LogEventWarning("Exchange ENIP Failed. " + iPAddress + commentStr);
                return false;
            }

            if (receive.Status != ENIPEncap.ENIPStatus.Success)
            {
                eventLogger.LogEventWarning("Register Session Fail, Status = " + receive.Status.ToString() + ".  " + iPAddress + commentStr);
                return false;
            }

            // Kept only after a Success status; on failure the handle stays 0.
            sessionHandle = receive.SessionHandle;

            return true;
        }

        #endregion ENIP

        /// <summary>
        /// Reuses an existing TCP object if there is one, e.g. after an address change, and points
        /// it at the current IP address with the configured connection time-out before connecting.
        /// </summary>
        private bool ConnectTCP()
        {
            string commentStr = " (ConnectTCP : IPAddress=" + iPAddress + ")";

            eventLogger.LogEventInfo("TCP Connect." + commentStr);

            Console.WriteLine("TARGET : ConnectTCP");

            if(tcp == null)
                tcp = new telvoTor.ECIP.Ethernet.TCPServices();

            tcp.HostName = iPAddress;
            // 44818 is the registered EtherNet/IP TCP port.
            tcp.LocalPort = 44818;
            tcp.ConnectionTimeOut = this.tcpConnectionTimeOut;

            // Resets the counter so the timer does not close a new connection because of idle time
            // before it.
            tcpInactivityTick = 0;

            return tcp.Connect();
        }

        private void DisconnectTCP()
        {
            string commentStr = " (DisconnectTCP)";

            eventLogger.LogEventInfo("TCP Disconnect. " + iPAddress + commentStr);

            // Calls made with no connection return here, after logging.
            if (tcp == null)
                return;
            Console.WriteLine("TARGET : DisconnectTCP ");
            tcp.Disconnect();
            // Dropping the object is what makes TCPConnected report false and forces ConnectTCP to
            // build a fresh one.
            tcp = null;
        }

        /// <summary>
        /// Called from both address setters. It only acts on a live connection whose host no longer
        /// matches iPAddress, and it keeps the TCP object for reuse.
        /// </summary>
        private void DisconnectOnIPChange()
        {
            if (tcp == null)
                return;
            if (tcp.Connected == false)
                return;
            if (iPAddress != tcp.HostName)
            {
                string commentStr = " (DisconnectOnIPChange From=" + tcp.HostName + " To=" + iPAddress + ")";
                eventLogger.LogEventInfo("IP Change triggered TCP Disconnect." + commentStr);
                tcp.Disconnect();
            }
        }

        /// <summary>
        /// Splits at the first comma only. For example, "host,1,0" yields address "host" and route
        /// "1,0", while "host" alone yields an empty route and so a null RemainingEpath.
        /// </summary>
        private void SplitFullPath()
        {
            int commaPos = fullPath.IndexOf(',');
            if (commaPos < 0)
            {
                iPAddress = fullPath;
                remainingPath = "";
                CalculateRemainingEPath();
            }
            else
            {
                // A trailing comma, as in "host,", leaves an empty route, which
                // CalculateRemainingEPath turns into a null EPath.
                iPAddress = fullPath.Substring(0, commaPos);
                if (fullPath.Length > commaPos)
                {
                    remainingPath = fullPath.Substring(commaPos + 1, fullPath.Length - (commaPos + 1));
                    CalculateRemainingEPath();
                }
                else
                {
                    remainingPath = "";
                    CalculateRemainingEPath();
                }
            }
        }
        /// <summary>
        /// The reverse of SplitFullPath: the comma is added only when the route is non-empty, so a
        /// path with no route reads back as the bare address.
        /// </summary>
        private void MergeFullPath()
        {
            string mergedPath = "";
            if (iPAddress != null)
                mergedPath = iPAddress;
            if (remainingPath != null)
            {
                if (remainingPath.Length > 0)
                {
                    mergedPath = mergedPath + "," + remainingPath;
                }
            }
            fullPath = mergedPath;
        }

        /// <summary>
        /// Turns the text route into the EPath used for Unconnected Send. Null or empty text clears
        /// it.
        /// </summary>
        private void CalculateRemainingEPath()
        {
            if (remainingPath == null)
            {
                remainingEpath = null;
                return;
            }

            if (remainingPath == "")
            {
                remainingEpath = null;
                return;
            }

            string commentStr = " (IPAddress=" + iPAddress + " RemainingPath=" + remainingPath + ")";

            // One leading comma is dropped, so a route written as ",1,0" is treated like "1,0".
            // The stripped form is also stored back into remainingPath.
            if (remainingPath.Substring(0,1) == ",")
                remainingPath = remainingPath.Substring(1, remainingPath.Length - 1);

            // A null result is kept as is and only logged, so an unparsable route ends up behaving
            // like no route.
            remainingEpath = CIPDefinitions.GetPortEPath(remainingPath);

            if (remainingEpath == null)
                eventLogger.LogEventInfo("New Path is null.");
            else    
                eventLogger.LogEventInfo("New Path." + commentStr, remainingEpath.RawData);
        }
        #endregion Private Methods


        #region Private Timers

        /// <summary>
        /// Runs on a timer thread every 100 ms. It advances the time-out counters and closes TCP
        /// once no frame has been sent for longer than tcpInactivityTimeOut.
        /// </summary>
        private void receiveTimeOutTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            receiveTick = receiveTick +  this.receiveTimeOutTimer.Interval;
            receiveUDPTick = receiveUDPTick + receiveTimeOutTimer.Interval;

            if (tcp != null)
            {
                // Counting happens only while a TCP object exists. ExchangeENIP and ConnectTCP
                // reset it to 0, so only idle time between sends accumulates.
                tcpInactivityTick = tcpInactivityTick + this.receiveTimeOutTimer.Interval;
                if (tcpInactivityTick > tcpInactivityTimeOut)
                {
                    Console.WriteLine("Target : Closing TCP Connection due to Inactivity ");
                    eventLogger.LogEventInfo("Closing TCP Connection due to Inactivity. " + iPAddress);
                    Disconnect();
                }
            }
        }

        #endregion Private Timers

        #region Private Data Members
        
        /// <summary>
        /// Sender contexts run from this start value up to senderContextEnd. ExchangeENIP
        /// increments before use, so the start value itself is never sent.
        /// </summary>
        const UInt64 senderContextStart = 0x0ABCDE00;
        const UInt64 senderContextEnd = 0xEFFFFFFF;
        
        /// <summary>
        /// Shared TCP connection, created by ConnectTCP and set to null by DisconnectTCP.
        /// </summary>
        Ethernet.TCPServices tcp;

        string fullPath;
        string iPAddress;
        string remainingPath;

        uint unconnectedTimeOut;
        EPath remainingEpath;

        /// <summary>
        /// Zero until RegisterSession succeeds; sent in every encapsulation header.
        /// </summary>
        UInt32 sessionHandle;
        UInt64 senderContext;
        uint connectedTimeOut;
        Random random;
        IdentityObject identity;
        List<telvoTor.ECIP.CIP.PortItem> portItems;
        
        /// <summary>
        /// Advanced by the timer thread and reset by ReceiveENIP; compared with receiveTimeOut in
        /// the same units as the timer interval.
        /// </summary>
        double receiveTick;
        double receiveUDPTick;
        double receiveTimeOut;
        double tcpInactivityTimeOut;
        double tcpInactivityTick;
        double tcpConnectionTimeOut;


        EventLogger eventLogger;
        /// <summary>
        /// Guards ExchangeENIP, so only one request-reply pair uses the connection at a time.
        /// </summary>
        object thisLock;
        object udpLock;

        LogEventThresholdType logEventThreshold;
        #endregion Private Data Members
    }
}
