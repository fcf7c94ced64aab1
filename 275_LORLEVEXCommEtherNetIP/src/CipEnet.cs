using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Comm.EtherNetIP
{
    /// <summary>
    /// Used by EtherNetIPCommConnection to encapsulate within the CipEnet based messages.
    /// </summary>
    internal class CipEnet : IDisposable
    {
        /// <summary>
        /// EtherNet/IP specific command types.
        /// </summary>
        private enum CipCommand
        {
            NOP = 0x0000,
            ListServices = 0x0004,
            ListIdentities = 0x0063,
            ListInterfaces = 0x0064,
            RegisterSession = 0x0065,
            UnregisterSession = 0x0066,
            SendRRData = 0x006F,
            SendUnitData = 0x0070,
            IndicateStatus = 0x0072,
            Cancel = 0x0073
        }

        /// <summary>
        /// Remember whether or not Dispose has been called.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// The comm connection.
        /// </summary>
        private readonly EtherNetIPCommConnection m_owner;

        /// <summary>
        /// Delegate to call when connect has completed.
        /// </summary>
        private Action<Response<CommConnection>> m_connectCompleteHandler;

        /// <summary>
        /// Token to return to caller when connect is complete.
        /// </summary>
        private object m_connectUserToken;

        /// <summary>
        /// The path to use to route the messages, null if not routed.
        /// </summary>
        private byte[] m_routePath;

        /// <summary>
        /// True if socket has had an error in operation.
        /// </summary>
        private bool m_socketErrored;

        /// <summary>
        /// Count of critical messages sent since last sending a non-critical message.
        /// </summary>
        private byte m_criticalMessagesSent;

        /// <summary>
        /// Count of high messages sent since last sending a non-critical message.
        /// </summary>
        private byte m_highMessagesSent;

        /// <summary>
        /// The next context to use when sending a message.
        /// </summary>
        private ulong m_nextContext;

        /// <summary>
        /// The object used to abstract the TCP socket communications.
        /// </summary>
        private SocketClient m_client;

        /// <summary>
        /// The session handle received in the session registration.
        /// </summary>
        private uint m_sessionHandle;

        /// <summary>
        /// The TNS word to used with the PCCC message.
        /// </summary>
        private ushort m_tnsWord;

        /// <summary>
        /// The maximum active messages to use in a multiple outstanding message scenario.
        /// </summary>
        public uint MaximumActiveMessages
        {
            get { return m_maximumActiveMessages; }
            set 
            {
                // Zero would stall SendNextMessage forever, so the count is clamped to at least 1.
                if (value == 0)
                    value = 1;
                m_maximumActiveMessages = value;
            }
        }

        /// <summary>
        /// Default maximum active messages.
        /// </summary>
        private uint m_maximumActiveMessages = 4;

        /// <summary>
        /// Object used to lock message queues so that access is exclusive.
        /// </summary>
        private readonly object m_lockObjectForMessages = new object();
        
        /// <summary>
        /// Dictionary that holds active messages.
        /// </summary>
        private readonly Dictionary<ulong, MessageHandler> m_activeMessageDictionary = new Dictionary<ulong, MessageHandler>();
        
        /// <summary>
        /// Critical messages which have not been sent.
        /// </summary>
        private readonly Queue<MessageHandler> m_pendingCriticalMessageQueue = new Queue<MessageHandler>();
        
        /// <summary>
        /// High messages which have not been sent.
        /// </summary>
        private readonly Queue<MessageHandler> m_pendingHighMessageQueue = new Queue<MessageHandler>();
        
        /// <summary>
        /// Normal messages which have not been sent.
        /// </summary>
        private readonly Queue<MessageHandler> m_pendingNormalMessageQueue = new Queue<MessageHandler>();

        /// <summary>
        /// Create a new CipEnet object for the session with the specified owner.
        /// </summary>
        /// <param name="owner">The object owning the use of this object.</param>
        public CipEnet(EtherNetIPCommConnection owner)
        {
            m_owner = owner;
            Random random = new Random();
            // The TNS word and the first context start at random values, so that a new session
            // does not reuse the numbers a previous one had outstanding.
            m_tnsWord = (ushort)random.Next(ushort.MaxValue + 1);
            byte[] buf = new byte[8];
            random.NextBytes(buf);
            m_nextContext = BitConverter.ToUInt64(buf, 0);
        }

        /// <summary>
        /// Called to cancel the specified messages.
        /// </summary>
        /// <param name="messages">The list of messages to cancel.</param>
        public void Cancel(IEnumerable<OnlineMessage> messages)
        {
            if ( Logger.Instance.IsDebugEnabled )
                Logger.Instance.Debug("Cancelling a list of messages");

            // The pending queues are rebuilt in their original order, minus the cancelled entries.
            // Cancel handlers run under the message lock. Messages already sent and active are not
            // touched.
            lock (m_lockObjectForMessages)
            {
                List<MessageHandler> tempCriticalMessageQueue = m_pendingCriticalMessageQueue.ToList();
                m_pendingCriticalMessageQueue.Clear();

                List<MessageHandler> tempHighMessageQueue = m_pendingHighMessageQueue.ToList();
                m_pendingHighMessageQueue.Clear();

                List<MessageHandler> tempNormalMessageQueue = m_pendingNormalMessageQueue.ToList();
                m_pendingNormalMessageQueue.Clear();

                foreach (MessageHandler t in tempCriticalMessageQueue)
                {
                    // The match is by reference or Equals on the original request object, so
                    // messages must be the same instances that were passed in.
                    if (messages.Contains(t.Message.OriginalMessage))
                    {
                        t.Message.Result = Result.GetCancelResult();
                        t.Handler(t.Message);
                    }
                    else
                    {
                        m_pendingCriticalMessageQueue.Enqueue(t);
                    }
                }

                foreach (MessageHandler t in tempHighMessageQueue)
                {
                    if (messages.Contains(t.Message.OriginalMessage))
                    {
                        t.Message.Result = Result.GetCancelResult();
                        t.Handler(t.Message);
                    }
                    else
                    {
                        m_pendingHighMessageQueue.Enqueue(t);
                    }
                }

                foreach (MessageHandler t in tempNormalMessageQueue)
                {
                    if (messages.Contains(t.Message.OriginalMessage))
                    {
                        t.Message.Result = Result.GetCancelResult();
                        t.Handler(t.Message);
                    }
                    else
                    {
                        m_pendingNormalMessageQueue.Enqueue(t);
                    }
                }
            }
        }

        /// <summary>
        /// Called to cancel all messages that are not active.
        /// </summary>
        public void CancelAllMessages()
        {
            if (Logger.Instance.IsDebugEnabled)
                Logger.Instance.Debug("Cancelling all messages that are not active");

            lock (m_lockObjectForMessages)
            {
                // The queues are concatenated in priority order, so cancel callbacks fire critical
                // first, then high, then normal.
                List<MessageHandler> tempMessageQueue = m_pendingCriticalMessageQueue.ToList();
                m_pendingCriticalMessageQueue.Clear();
                tempMessageQueue.AddRange(m_pendingHighMessageQueue);
                m_pendingHighMessageQueue.Clear();
                tempMessageQueue.AddRange(m_pendingNormalMessageQueue);
                m_pendingNormalMessageQueue.Clear();

                foreach (MessageHandler t in tempMessageQueue)
                {
                    t.Message.Result = Result.GetCancelResult();
                    t.Handler(t.Message);
                }
            }
        }

        /// <summary>
        /// Send a message to the device.
        /// </summary>
        /// <param name="message">The message to send.</param>
        /// <param name="responseHandler">The handler to call when the message response has been acquired.</param>
        /// <returns>True if request sent.</returns>
        public bool SendMessage(OnlineResponseMessage message, Action<OnlineResponseMessage> responseHandler)
        {
            if (m_socketErrored)
                return false;

            // Only these exact types are accepted; a subclass is rejected because the dispatch in
            // SendNextMessage compares exact types.
            Type objectType = message.OriginalMessage.GetType();
            if (objectType != typeof(CipMessage) && 
                objectType != typeof(DpiMessage) && 
                objectType != typeof(PcccMessage))
                return false;

            lock (m_lockObjectForMessages)
            {
                MessageHandler messageHandler = new MessageHandler {Message = message, Handler = responseHandler};
                // Any priority not listed falls into the normal queue.
                switch (messageHandler.Message.OriginalMessage.Priority)
                {
                    case MessagePriority.Critical:
                        m_pendingCriticalMessageQueue.Enqueue(messageHandler);
                        break;
                    case MessagePriority.High:
                        m_pendingHighMessageQueue.Enqueue(messageHandler);
                        break;
                    case MessagePriority.Normal:
                    default:
                        m_pendingNormalMessageQueue.Enqueue(messageHandler);
                        break;
                }
                
                SendNextMessage();
            }
            return true;
        }

        /// <summary>
        /// Called to handle a EtherNetIP connection to an unrouter device.
        /// </summary>
        /// <param name="userToken">The user token to return to the caller.</param>
        /// <param name="address">The IP address to connect to.</param>
        /// <param name="completeHandler">Delegate to call when done.</param>
        internal void Connect(object userToken, IPAddress address, Action<Response<CommConnection>> completeHandler)
        {
            m_connectCompleteHandler = completeHandler;
            m_connectUserToken = userToken;

            m_routePath = null;
            m_client = new SocketClient();
            m_socketErrored = false;
            // 0xAF12 is the EtherNet/IP TCP port, 44818.
            m_client.Connect(address, 0xAF12, ConnectComplete, ConnectErrorHandler);
        }

        /// <summary>
        /// Called to handle EtherNetIP connection to a routed device.
        /// </summary>
        /// <param name="userToken">The user token to return to the caller.</param>
        /// <param name="address">The IP address to connect to.</param>
        /// <param name="cipPath">The route path to use.</param>
        /// <param name="completeHandler">Delegate to call when done.</param>
        internal void ConnectRouted(object userToken, IPAddress address, byte[] cipPath, Action<Response<CommConnection>> completeHandler)
        {
            m_connectCompleteHandler = completeHandler;
            m_connectUserToken = userToken;
            m_routePath = cipPath;

            m_client = new SocketClient();
            m_socketErrored = false;
            m_client.Connect(address, 0xAF12, ConnectComplete, ConnectErrorHandler);
        }

        /// <summary>
        /// Call to break connection.
        /// </summary>
        public void Disconnect()
        {
            // Clearing the handle means any request sent after a disconnect carries session 0.
            m_client.Disconnect();
            m_sessionHandle = 0;
        }
        #region Internal - Messages

        /// <summary>
        /// Send pending messages while fewer than the maximum are active.
        /// </summary>
        private void SendNextMessage()
        {
            MessageHandler nextMessage = null;

            lock (m_lockObjectForMessages)
            {
                // The queues are drained until MaximumActiveMessages requests are in flight.
                // Messages beyond that limit wait here until a reply or an error frees a slot.
                while (m_activeMessageDictionary.Count < MaximumActiveMessages)
                {
                    if (m_pendingCriticalMessageQueue.Count == 0 && m_pendingHighMessageQueue.Count == 0 &&
                        m_pendingNormalMessageQueue.Count == 0)
                        break;

                    nextMessage = null;

                    // This is a weighted round robin. At most two critical messages are sent in a
                    // row before a high or normal one gets a turn, and at most two high ones
                    // before a normal one. The counters reset once a lower priority is served.
                    if (m_criticalMessagesSent < 2 && m_pendingCriticalMessageQueue.Count > 0)
                    {
                        nextMessage = m_pendingCriticalMessageQueue.Dequeue();
                        ++m_criticalMessagesSent;
                    }
                    else if (m_highMessagesSent < 2 && m_pendingHighMessageQueue.Count > 0)
                    {
                        nextMessage = m_pendingHighMessageQueue.Dequeue();
                        ++m_highMessagesSent;
                        m_criticalMessagesSent = 0;
                    }
                    else if (m_pendingNormalMessageQueue.Count > 0)
                    {
                        nextMessage = m_pendingNormalMessageQueue.Dequeue();
                        m_criticalMessagesSent = 0;
                        m_highMessagesSent = 0;
                    }

                    // This branch is reached only when the counters block every nonempty queue,
                    // for example when there are two critical sends and only critical messages are
                    // queued. Resetting the counters lets the next pass of the loop send again.
                    if (nextMessage == null)
                    {
                        m_criticalMessagesSent = 0;
                        m_highMessagesSent = 0;
                    }
                    else
                    {
                        Type objectType = nextMessage.Message.OriginalMessage.GetType();
                        if (objectType == typeof(CipMessage))
                        {
                            CipMessage singleMessage = (CipMessage)nextMessage.Message.OriginalMessage;
                            SendCipRoutedMessage(nextMessage, m_routePath, singleMessage.ServiceNumber, singleMessage.IOI, singleMessage.ServiceData);
                        }
                        else if (objectType == typeof(DpiMessage))
                        {
                            DpiMessage dpiMessage = (DpiMessage)nextMessage.Message.OriginalMessage;
                            SendDpiPcccCipRoutedMessage(nextMessage, m_routePath, dpiMessage.Path, dpiMessage.ServiceType, dpiMessage.ClassNumber,
                                                  dpiMessage.InstanceNumber, dpiMessage.AttributeNumber, dpiMessage.ServiceData);
                        }
                        else if (objectType == typeof(PcccMessage))
                        {
                            PcccMessage pcccMessage = (PcccMessage)nextMessage.Message.OriginalMessage;
                            SendPcccCipRoutedMessage(nextMessage, m_routePath, pcccMessage.CMD, pcccMessage.Data);
                        }
                        else
                        {
                            if (Logger.Instance.IsWarnEnabled)
                                Logger.Instance.Warn("Unknown Message Object in SendNextMessage");
                            Debug.Assert(false, "Unknown Message Object in SendNextMessage");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add the active message to the dictionary of active messages.
        /// </summary>
        /// <param name="handler"></param>
        private ulong AddActiveMessage(MessageHandler handler)
        {
            handler.Message.SendTimeStamp = DateTime.UtcNow;

            ulong context;
            lock (m_lockObjectForMessages)
            {
                // The context starts at a random 64-bit value and increments for each send,
                // wrapping on overflow. Each in-flight request therefore has a distinct key as
                // long as fewer than 2^64 are outstanding.
                context = m_nextContext++;
                // Dictionary.Add throws on a duplicate key. A context already in use would surface
                // here as an exception during the send.
                m_activeMessageDictionary.Add(context, handler);
            }

            return context;
        }

        /// <summary>
        /// Remove the active message to the dictionary of active messages.
        /// </summary>
        /// <param name="context">The context of the message to remove.</param>
        private MessageHandler RemoveActiveMessage(ulong context)
        {
            MessageHandler handler;
            lock (m_lockObjectForMessages)
            {
                if (m_activeMessageDictionary.TryGetValue(context, out handler))
                {
                    m_activeMessageDictionary.Remove(context);
                }
                else
                {
                    handler = null;
                }
            }

            if (handler != null)
                handler.Message.ReceiveTimeStamp = DateTime.UtcNow;

            return handler;
        }

        /// <summary>
        /// Remove the active message to the dictionary of active messages.
        /// </summary>
        private MessageHandler RemoveAllActiveMessages()
        {
            MessageHandler handler;
            lock (m_lockObjectForMessages)
            {
                try
                {
                    // On an empty dictionary, First() throws, and that is what returns null here.
                    // Only the first active handler is returned; the others are removed without
                    // their handlers being called.
                    handler = m_activeMessageDictionary.First().Value;
                    m_activeMessageDictionary.Clear();
                }
                catch
                {
                    handler = null;
                }
            }
            if (handler != null)
                handler.Message.ReceiveTimeStamp = DateTime.UtcNow;

            return handler;
        }

        #endregion

        #region Internal - Register Session

        /// <summary>
        /// Call to register CIP session.
        /// </summary>
        private void RegisterSession()
        {
            List<byte> ciptcp = new List<byte>(1024)
                                    {
                                        0x65, 0x00, /*RegisterSession*/ 
                                        0x04, 0x00,  /*Length*/
                                        0x00, 0x00, 0x00, 0x00, /*Session Handle*/
                                        0x00, 0x00, 0x00, 0x00, /*Status*/
                                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, /*Sender Context */
                                        0x00, 0x00, 0x00, 0x00, /*Options*/
                                        0x01, 0x00, 0x00, 0x00
                                    }; /*Protocol Version*/

            m_client.SendTcp(ReceiveCipTcpHandler, ciptcp.ToArray());
        }

        /// <summary>
        /// Called when the connection has errored in the connect call.
        /// </summary>
        /// <param name="error">SocketError already received.</param>
        private void ConnectErrorHandler(SocketError error)
        {
            Response<CommConnection> rsp = new Response<CommConnection>
                                               {
                                                   Result =
                                                       new Result("EtherNetIP.CipEnet.ConnectErrorHandler - error occurred",
                                                           Comm.Properties.Resources.CommunicationsErrorCaption,
                                                           string.Format(CultureInfo.CurrentCulture,
                                                                         Comm.EtherNetIP.Properties.Resources.ErrorConnecting,
                                                                         new object[]
                                                                             {
                                                                                 Enum.GetName(typeof (SocketError), error)
                                                                             }))
                                               };

            rsp.Data = null;
            rsp.UserToken = m_connectUserToken;
            m_connectCompleteHandler(rsp);
        }

        /// <summary>
        /// Called when the connect has completed.
        /// </summary>
        /// <param name="connected">True if connected.</param>
        private void ConnectComplete(bool connected)
        {
            if (!connected)
            {
                Result result = new Result("EtherNetIP.CipEnet.ConnectComplete - did not complete connection", Comm.Properties.Resources.CommunicationsErrorCaption, Comm.EtherNetIP.Properties.Resources.UnableToConnect);
                Response<CommConnection> response = new Response<CommConnection>(m_connectUserToken, result);
                m_connectCompleteHandler(response);
            }
            else
            {
                try
                {
                    RegisterSession();
                }
                catch (Exception ex)
                {
                    Response<CommConnection> response = new Response<CommConnection>(m_connectUserToken, ex);
                    m_connectCompleteHandler(response);
                }
            }
        }

        /// <summary>
        /// Called when the RegisterSession calls the ReceiveTcp handler with the data from the connect.
        /// </summary>
        /// <param name="receiveBuffer">The data received.</param>
        private void ReceiveCipTcpHandler(byte[] receiveBuffer)
        {
            byte[] nextBuffer = null;

            do
            {
                // Every frame starts with a 24-byte encapsulation header: command (0-1), data
                // length (2-3), session handle (4-7), status (8-11), sender context (12-19) and
                // options (20-23). A shorter buffer is rejected by throwing.
                if (receiveBuffer.Length < 24)
                    throw new Exception(Comm.EtherNetIP.Properties.Resources.TcpTooShort);

                // The little-endian data length counts only the bytes after the 24-byte header.
                // For example, bytes 0x1E 0x00 give 30, so that frame takes up 54 bytes of the
                // buffer.
                int length = (receiveBuffer[2] + receiveBuffer[3] * 256);
                ushort commandCode = BitConverter.ToUInt16(receiveBuffer, 0);

                // Only RegisterSession and SendRRData replies are acted on. Any other command is
                // skipped, and the loop still steps past its declared length.
                switch ((CipCommand)commandCode)
                {
                    case CipCommand.RegisterSession:
                        RegisterSessionComplete(receiveBuffer);
                        break;
                    case CipCommand.SendRRData:
                        ReceiveCipHandler(receiveBuffer);
                        break;
                }

                nextBuffer = null;

                // One receive may hold several frames back to back. Whatever lies past this
                // frame's 24 + length bytes is copied out and parsed as the next frame, and a
                // buffer that ends exactly on a frame boundary ends the loop.
                if (receiveBuffer.Length > (length + 24))
                {
                    nextBuffer = new byte[receiveBuffer.Length - (length + 24)];
                    Array.Copy(receiveBuffer,
                               length + 24,
                               nextBuffer, 0,
                               receiveBuffer.Length - (length + 24));
                }
                receiveBuffer = nextBuffer;
            }
            while (receiveBuffer != null);

            // Each reply frees an active slot, so queued messages are pumped once after all frames
            // in the buffer have been handled.
            SendNextMessage();
        }

        /// <summary>
        /// Called when a TCP based response to a session registration has been received.
        /// </summary>
        /// <param name="receiveBuffer">The data received.</param>
        private void RegisterSessionComplete(byte[] receiveBuffer)
        {
            int dataLength = (receiveBuffer[2] + receiveBuffer[3] * 256);

            uint status = BitConverter.ToUInt32(receiveBuffer, 8);
            Response<CommConnection> response = new Response<CommConnection> {UserToken = m_connectUserToken};
            // Registration succeeds only with a 4-byte payload (the protocol version) and a zero
            // encapsulation status. The session handle at offset 4 is then stamped into every
            // later request.
            if ((dataLength == 4) && (status == 0))
            {
                m_owner.EthernetMessageReceived();
                m_sessionHandle = BitConverter.ToUInt32(receiveBuffer, 4);
                response.Result = Result.GetSuccessResult();
                response.Data = m_owner;
            }
            else
            {
                m_sessionHandle = 0;
                // On a failed registration the socket is closed and the session handle cleared
                // before the caller is told.
                m_client.Disconnect();
                response.Result = new Result("EtherNetIP.CipEnet.RegisterSessionComplete - dataLength or status from receiveBuffer has error", Comm.Properties.Resources.CommunicationsErrorCaption, string.Format(CultureInfo.CurrentCulture, Comm.EtherNetIP.Properties.Resources.ErrorRegistering, status.ToString(CultureInfo.CurrentCulture)));
                response.Data = null;
            }
            m_connectCompleteHandler(response);
        }

        #endregion

        #region Internal - Receive Handlers

        /// <summary>
        /// Called when CIP packet has arrived.
        /// </summary>
        /// <param name="receiveBuffer">Data received.</param>
        private void ReceiveCipHandler(byte[] receiveBuffer)
        {
            // The sender context at offset 12 is the key that AddActiveMessage issued when the
            // request was sent. Replies whose context is no longer active, for example after a
            // cancel or a socket error, are dropped.
            ulong context = BitConverter.ToUInt64(receiveBuffer, 12);

            MessageHandler handler = RemoveActiveMessage(context);

            if (handler == null)
                return;

            int dataLength = (receiveBuffer[2] + receiveBuffer[3] * 256);

            if (dataLength != 0)
            {
                // Offset 42 is the CIP general status and offset 43 the additional status size in
                // 16-bit words. The 20 bytes are the RRData framing before the CIP reply data,
                // that is, offsets 24 through 43 inclusive. The reply data starts at 44 + the size
                // byte, and the size must fit within dataLength.
                if (receiveBuffer.Length < dataLength + 24 || dataLength < 20 || dataLength < 20 + receiveBuffer[43])
                {
                    ReceiveCipMalformedMessage(handler);
                }
                else if (receiveBuffer[42] != 0)
                {
                    ReceiveCipErrorMessage(receiveBuffer, handler);
                }
                else
                {
                    // This strips the 20 framing bytes and the additional-status bytes so that
                    // dataLength counts only the service reply data. For example, 30 - 20 - 0
                    // leaves 10 bytes.
                    dataLength -= 20;
                    dataLength -= receiveBuffer[43];

                    if (handler.Message.OriginalMessage.GetType() == typeof (PcccMessage) ||
                        handler.Message.OriginalMessage.GetType() == typeof (DpiMessage))
                    {
                        // A PCCC or DPI reply carries an 11-byte PCCC header ahead of its data,
                        // and offset 52 is its STS byte. Anything shorter than 11 bytes cannot
                        // hold that header.
                        if (dataLength < 11)
                        {
                            ReceiveCipMalformedMessage(handler);
                        }
                        else if (receiveBuffer[52] == 0)
                        {
                            ReceiveCipPcccOrDpiSuccessMessage(receiveBuffer, handler, dataLength);
                        }
                        else
                        {
                            ReceiveCipPcccOrDpiErrorMessage(receiveBuffer, handler);
                        }
                    }
                    else
                    {
                        ReceiveCipSuccessMessage(receiveBuffer, handler, dataLength);
                    }
                }
            }
            else
            {
                ReceiveCipZeroLengthMessage(handler);
            }

            // The handler is called exactly once per matched reply, whatever Result was set above.
            handler.Handler(handler.Message);

            SendNextMessage();
        }
        
        /// <summary>
        /// Called when a CIP message has been received during a ReceiveCipHandler and there was a 0 length receive.
        /// </summary>
        /// <param name="handler">The message handler.</param>
        private static void ReceiveCipZeroLengthMessage(MessageHandler handler)
        {
            handler.Message.Result = new Result("EtherNetIP.CipEnet.ReceiveCipHandler - 0 length data", Comm.Properties.Resources.CommunicationsErrorCaption, string.Format(CultureInfo.CurrentCulture, Comm.EtherNetIP.Properties.Resources.GeneralStatus, new object[] { "22" }));
        }

        /// <summary>
        /// Called when a CIP message has been received during a ReceiveCipHandler whose lengths do not fit the received data.
        /// </summary>
        /// <param name="handler">The message handler.</param>
        private static void ReceiveCipMalformedMessage(MessageHandler handler)
        {
            handler.Message.Result = new Result("EtherNetIP.CipEnet.ReceiveCipHandler - length does not match received data", Comm.Properties.Resources.CommunicationsErrorCaption, Comm.EtherNetIP.Properties.Resources.TcpTooShort);
        }

        /// <summary>
        /// Called when a CIP message has been received during a ReceiveCipHandler and there was a non-0 length success receive.
        /// </summary>
        /// <param name="receiveBuffer"></param>
        /// <param name="handler">The message handler.</param>
        /// <param name="dataLength">The length of the data.</param>
        private static void ReceiveCipSuccessMessage(byte[] receiveBuffer, MessageHandler handler, int dataLength)
        {
            handler.Message.Result = Result.GetSuccessResult();
            ((Response<byte[]>) handler.Message).Data = new byte[dataLength];
            Array.Copy(receiveBuffer, (44 + receiveBuffer[43]), ((Response<byte[]>) handler.Message).Data, 0, dataLength);
        }

        /// <summary>
        /// Called when a CIP message has been received during a ReceiveCipHandler and there was a non-0 length success receive.
        /// </summary>
        /// <param name="receiveBuffer">Data received.</param>
        /// <param name="handler">The message handler.</param>
        /// <param name="dataLength">The length of the data.</param>
        private static void ReceiveCipPcccOrDpiSuccessMessage(byte[] receiveBuffer, MessageHandler handler, int dataLength)
        {
            handler.Message.Result = Result.GetSuccessResult();
            ((Response<byte[]>) handler.Message).Data = new byte[dataLength - 11];
            Array.Copy(receiveBuffer, (55 + receiveBuffer[43]), ((Response<byte[]>) handler.Message).Data, 0, dataLength - 11);
 
            if (handler.Message.OriginalMessage.GetType() == typeof (DpiMessage))
            {
                // A DPI reply counts as failed when its second byte is nonzero or it is too short
                // to read. When there is no fourth byte to carry the error code, the fixed code
                // 0xE1 is reported instead.
                if (((Response<byte[]>) handler.Message).Data.Length < 2 || ((Response<byte[]>) handler.Message).Data[1] != 0)
                {
                    if(((Response<byte[]>)handler.Message).Data.Length < 4)
                        handler.Message.Result = new DpiResult(0xE1, (DpiMessage)(handler.Message.OriginalMessage as DpiMessage));
                    else
                        handler.Message.Result = new DpiResult(((Response<byte[]>)handler.Message).Data[3], (DpiMessage)(handler.Message.OriginalMessage as DpiMessage));
                }
            }
        }

        /// <summary>
        /// Called when a CIP PCCC or DPI message has been received during a ReceiveCipHandler and there was a non-0 length success receive.
        /// </summary>
        /// <param name="receiveBuffer">Data received.</param>
        /// <param name="handler">The message handler.</param>
        private static void ReceiveCipPcccOrDpiErrorMessage(byte[] receiveBuffer, MessageHandler handler)
        {
            string result = string.Format(CultureInfo.CurrentCulture, Comm.EtherNetIP.Properties.Resources.PcccStatus, new object[] { receiveBuffer[52].ToString("X2", CultureInfo.InvariantCulture) });

            // STS 0xF0 means an extended status follows, and it is read from offset 55 only when
            // the buffer reaches that far.
            if (receiveBuffer[52] == 0xF0 && receiveBuffer.Length > 55)
                result = result + Environment.NewLine + string.Format(CultureInfo.CurrentCulture, Comm.EtherNetIP.Properties.Resources.PcccExtStatus, new object[] { receiveBuffer[55].ToString("X2", CultureInfo.InvariantCulture) });

            handler.Message.Result = new Result("EtherNetIP.CipEnet.ReceiveCipHandler - PCCC or DPI message has error", Comm.Properties.Resources.CommunicationsErrorCaption, result);
        }

        /// <summary>
        /// Called when a CIP message has been received during a ReceiveCipHandler and there was a error receive.
        /// </summary>
        /// <param name="receiveBuffer">Data received.</param>
        /// <param name="handler">The message handler.</param>
        private static void ReceiveCipErrorMessage(byte[] receiveBuffer, MessageHandler handler)
        {
            string result = string.Format(CultureInfo.CurrentCulture, Comm.EtherNetIP.Properties.Resources.GeneralStatus, new object[] { receiveBuffer[42].ToString("X2", CultureInfo.InvariantCulture) });
            if (receiveBuffer[43] != 0)
            {
                result = result + Environment.NewLine + Comm.EtherNetIP.Properties.Resources.AdditionalStatus;
                // The additional status bytes start at offset 44. The loop runs over
                // receiveBuffer[43] bytes, while ReceiveCipHandler treats that same field as a
                // size in words.
                for (int i = 0; i < receiveBuffer[43]; i++)
                {
                    result = result + " 0x" + receiveBuffer[44 + i].ToString("X2", CultureInfo.InvariantCulture);
                }
            }
            handler.Message.Result = new Result("EtherNetIP.CipEnet.ReceiveCipHandler - error returned in receiveBuffer", Comm.Properties.Resources.CommunicationsErrorCaption, result);
        }

        /// <summary>
        /// Called when the socket has errored during operation.
        /// </summary>
        /// <param name="error"></param>
        private void SocketErrorHandler(SocketError error)
        {
            // Once this flag is set, SendMessage refuses new requests until a new Connect clears
            // it.
            m_socketErrored = true;

            List<MessageHandler> handlers;
            lock (m_lockObjectForMessages)
            {
                handlers = m_activeMessageDictionary.Values.ToList();
                RemoveAllActiveMessages();
            }

            foreach (MessageHandler handler in handlers)
            {
                handler.Message.ReceiveTimeStamp = DateTime.UtcNow;
                handler.Message.Result = new Result("EtherNetIP.CipEnet.SocketErrorHandler", Comm.Properties.Resources.CommunicationsErrorCaption, error.ToString());
                handler.Handler(handler.Message);
            }
        }
        #endregion

        #region Internal - Messages
        /// <summary>
        /// Called when a DPI message is to be sent.
        /// </summary>
        private void SendDpiPcccCipMessage(MessageHandler messageHandler, byte[] dpiPath, DpiService serviceType, ushort classNumber, ushort instanceNumber, ushort attributeNumber, byte[] serviceData)
        {
            // The first two bytes are a marker and a length byte. The length is patched in after
            // the rest of the payload is added, counts the bytes after those two, and is truncated
            // to 8 bits.
            List<byte> sendDataSpecificBuffer = new List<byte>
                                                  {
                                                      0x95, 0x00, /* DBR 0x95 with length */
                                                  };

            sendDataSpecificBuffer.AddRange(dpiPath);
            sendDataSpecificBuffer.Add((byte)serviceType);
            // BitConverter uses the machine's byte order, which is little-endian on the platforms
            // .NET Framework runs on. That matches the wire order.
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(classNumber));
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(instanceNumber));
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(attributeNumber));
            if (serviceData != null)
                sendDataSpecificBuffer.AddRange(serviceData);
            // For example, a 2-byte path, a 1-byte service, 6 bytes of class, instance and
            // attribute, and 3 data bytes give a length of 12.
            sendDataSpecificBuffer[1] = (byte)(sendDataSpecificBuffer.Count - 2);
            SendPcccCipMessage(messageHandler, 0x0f, sendDataSpecificBuffer.ToArray()); // Tunnel PCCC attribute
        }
        /// <summary>
        /// Called when a DPI message is to be sent.
        /// </summary>
        private void SendDpiPcccCipRoutedMessage(MessageHandler messageHandler, byte[] cipPath, byte[] dpiPath, DpiService serviceType, ushort classNumber, ushort instanceNumber, ushort attributeNumber, byte[] serviceData)
        {
            List<byte> sendDataSpecificBuffer = new List<byte>
                                                  {
                                                      0x95, 0x00, /* DBR 0x95 with length */
                                                  };

            sendDataSpecificBuffer.AddRange(dpiPath);
            sendDataSpecificBuffer.Add((byte)serviceType);
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(classNumber));
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(instanceNumber));
            sendDataSpecificBuffer.AddRange(BitConverter.GetBytes(attributeNumber));
            if (serviceData != null)
                sendDataSpecificBuffer.AddRange(serviceData);
            sendDataSpecificBuffer[1] = (byte)(sendDataSpecificBuffer.Count - 2);
            SendPcccCipRoutedMessage(messageHandler, cipPath, 0x0f, sendDataSpecificBuffer.ToArray()); // Tunnel PCCC attribute
        }

        /// <summary>
        /// Called when a PCCC message is to be sent.
        /// </summary>
        private void SendPcccCipMessage(MessageHandler messageHandler, byte cmd, byte[] pcccData)
        {
            byte[] pccc_ioi = new byte[] { 0x20, 0x67, 0x24, 0x01 };   // Symbol 1

            // This is a 9-byte PCCC prefix. With the 2-byte TNS it forms the 11-byte header that
            // replies are expected to echo back.
            List<byte> pccc_dt = new List<byte>(256)
                                     {
                                         0x07, // CMD
                                         0x01, // STS
                                         0x00, 0x00, 0x00, 0x00, 0x00, // FNC, Var1(4), Var2, and Var3
                                         cmd, // PCCC command
                                         0x00
                                     };
            // The TNS word increments before each PCCC request and wraps at 65535. It is shared by
            // all PCCC and DPI sends.
            m_tnsWord++;
            pccc_dt.AddRange(BitConverter.GetBytes(m_tnsWord));
            pccc_dt.AddRange(pcccData);

            SendCipMessage(messageHandler, 0x4b, pccc_ioi, pccc_dt.ToArray());
        }
                /// <summary>
        /// Called when a PCCC message is to be sent.
        /// </summary>
        private void SendPcccCipRoutedMessage(MessageHandler messageHandler, byte[] cipPath, byte cmd, byte[] pcccData)
        {
            byte[] pccc_ioi = new byte[] { 0x20, 0x67, 0x24, 0x01 };   // Symbol 1

            List<byte> pccc_dt = new List<byte>(256)
                                     {
                                         0x07, // CMD
                                         0x01, // STS
                                         0x00, 0x00, 0x00, 0x00, 0x00, // FNC, Var1(4), Var2, and Var3
                                         cmd, // PCCC command
                                         0x00
                                     };
            m_tnsWord++;
            pccc_dt.AddRange(BitConverter.GetBytes(m_tnsWord));
            pccc_dt.AddRange(pcccData);

            SendCipRoutedMessage(messageHandler, cipPath, 0x4b, pccc_ioi, pccc_dt.ToArray());
        }

        /// <summary>
        /// Send a CIP message to the device.
        /// </summary>
        private void SendCipMessage(MessageHandler messageHandler, byte serviceNumber, byte[] ioiPath, byte[] serviceData)
        {
            List<byte> sendCipDataBuffer = new List<byte>(512)
                                               {
                                                   serviceNumber,
                                                   (byte) (ioiPath.Length/2)
                                               };
            sendCipDataBuffer.AddRange(ioiPath);
            if (serviceData != null)
                sendCipDataBuffer.AddRange(serviceData);
            
            SendCip(messageHandler, sendCipDataBuffer);
        }

        /// <summary>
        /// Send a CIP message to the device.
        /// </summary>
        private void SendCipRoutedMessage(MessageHandler messageHandler, byte[] path, byte serviceNumber, byte[] ioiPath, byte[] serviceData)
        {
            List<byte> sendCipDataBuffer = new List<byte>(512);
            if (path != null && path.Length > 0)
            {
                // This builds a wrapper request around the inner request. The last two bytes are a
                // placeholder for its length, which is patched in once the inner request is
                // complete.
                sendCipDataBuffer.Add(0x52);
                sendCipDataBuffer.Add(0x02);
                sendCipDataBuffer.Add(0x20);
                sendCipDataBuffer.Add(0x06);
                sendCipDataBuffer.Add(0x24);
                sendCipDataBuffer.Add(0x01);
                sendCipDataBuffer.Add(0x07);
                sendCipDataBuffer.Add(0x9C);
                sendCipDataBuffer.Add(0x00);
                sendCipDataBuffer.Add(0x00);
            }

            sendCipDataBuffer.Add(serviceNumber);
            sendCipDataBuffer.Add((byte)(ioiPath.Length / 2));
            sendCipDataBuffer.AddRange(ioiPath);
            if (serviceData != null)
                sendCipDataBuffer.AddRange(serviceData);

            if (path != null && path.Length > 0)
            {
                // The embedded request length excludes the 10-byte wrapper header, as a
                // little-endian 16-bit value. For example, 25 bytes gives 0x19 0x00.
                sendCipDataBuffer[8] = (byte)((sendCipDataBuffer.Count - 10) % 256);
                sendCipDataBuffer[9] = (byte)((sendCipDataBuffer.Count - 10) / 256);

                // An odd-length embedded request gets one pad byte so the route path that follows
                // starts on a word boundary.
                if ((sendCipDataBuffer[8] & 1) == 1)
                {
                    sendCipDataBuffer.Add(0x00);
                }

                // The route path size is in words, followed by a reserved zero byte.
                sendCipDataBuffer.Add((byte)(path.Length / 2));
                sendCipDataBuffer.Add(0x00);
                sendCipDataBuffer.AddRange(path);
            }

            SendCip(messageHandler, sendCipDataBuffer);
        }


        private void SendCip(MessageHandler messageHandler, List<byte> sendCipDataBuffer)
        {
            List<byte> cipTcpSendBuffer = new List<byte>(512)
                                              {
                                                  0x6F, 0x00, /* SendRRData */
                                              };
            // The encapsulation length is 16 bytes of interface handle, timeout and item framing,
            // plus the CIP request.
            cipTcpSendBuffer.AddRange(BitConverter.GetBytes((ushort)(16 + sendCipDataBuffer.Count)));

            cipTcpSendBuffer.AddRange(BitConverter.GetBytes(m_sessionHandle)); // Session handle
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00); // Status

            // The context is registered as active before the bytes are sent, so a fast reply
            // always finds its handler.
            cipTcpSendBuffer.AddRange(BitConverter.GetBytes(AddActiveMessage(messageHandler)));

            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00); // Options and interface handle

            // The first two bytes are a 16-bit timeout of 0x0014. They are followed by an item
            // count of 2: a null address item (type 0, length 0), then an unconnected data item
            // (type 0xB2) with its length.
            cipTcpSendBuffer.Add(0x14);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x02);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.Add(0x00);

            cipTcpSendBuffer.Add(0xB2);
            cipTcpSendBuffer.Add(0x00);
            cipTcpSendBuffer.AddRange(BitConverter.GetBytes((ushort)sendCipDataBuffer.Count));
            cipTcpSendBuffer.AddRange(sendCipDataBuffer);

            m_client.SendTcp(ReceiveCipTcpHandler, cipTcpSendBuffer.ToArray());
        }
        #endregion
        
        #region IDisposable Members

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers. 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern. 
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            // Dispose can be called more than once, and m_client is disposed only on the first
            // call. If Connect was never called, m_client is still null and nothing is disposed.
            if (!m_disposed)
            {               
                if (disposing)
                {
                    // Dispose managed resources.
                    if (m_client != null)
                        m_client.Dispose();
                }
            }

            m_disposed = true;
        }

        #endregion
    }
}
