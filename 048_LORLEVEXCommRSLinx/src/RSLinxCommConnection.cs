/*
 * Wraps the native RSLinx DTL messaging API as a CommConnection that sends CIP, PCCC and DPI
 * requests and can also hold one CIP connected-messaging session. The constructor starts a
 * dedicated STA worker thread that initialises RSLinx and runs a message loop on a
 * PostableContext. Open, queued sends and the final RSLinx cleanup run on or are posted to that
 * thread, while native completion and connection-status callbacks reach the object through
 * RSLinxCallbackClass. Outgoing messages wait in three priority queues, move into an active
 * dictionary keyed by a context number when handed to RSLinx, and are removed and answered when a
 * callback returns that number. A timer probes the target whenever nothing is in flight, and one
 * lock object guards the queues, the dictionary and the context counter.
 */
namespace LORLEVEX.Comm.RSLinx
{
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.Diagnostics.Contracts;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using global::System.Security.Permissions;
    using global::System.Text;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::System.Windows.Forms;
    using global::log4net;
    using global::log4net.ObjectRenderer;
    using global::LORLEVEX.Utilities;
    using global::LORLEVEX.Utilities.Message;
    using global::LORLEVEX.Utilities.WinForms;
    using global::LORLEVEX.Comm.RSLinx.Properties;
    using global::System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implements CommConnection on top of RSLinx and adds the connected-messaging members
    /// (ConnectAsync, DisconnectAsync, connection defaults and ConnectionId). Instances must be
    /// disposed so the worker thread leaves its message loop and releases its DTSAs and RSLinx
    /// itself.
    /// </summary>
    public class RSLinxCommConnection : CommConnection, ICipConnectedMessaging
    {
        #region Class Data

        /// <summary>
        /// Created stopped in the constructor and started with a 5000 ms due time and period only
        /// after a successful Open. Its state object is a WeakReference to this connection, so the
        /// timer by itself does not keep the connection reachable.
        /// </summary>
        private System.Threading.Timer m_statusTimer;
        /// <summary>
        /// Lazily built cache returned by SupportedConnectionTypes; it stays null until the first
        /// read.
        /// </summary>
        private ReadOnlyCollection<Guid> m_supportedConnections;
        private string m_connectionPath;
        /// <summary>
        /// Context number for the next message handed to RSLinx. AddActiveMessage takes it and
        /// increments it under m_lockObjectForMessages; it is the key of m_activeMessageDictionary
        /// and comes back as userData in the native completion callback.
        /// </summary>
        private uint m_nextContext;
        private string m_displayPath;
        /// <summary>
        /// How many critical messages SendNextMessage has sent in a row; once it reaches 2, a
        /// waiting high or normal message gets a turn before more critical ones.
        /// </summary>
        private byte m_criticalMessagesSent;
        /// <summary>
        /// How many high-priority messages SendNextMessage has sent since the last normal one; at
        /// 2, a waiting normal message goes next.
        /// </summary>
        private byte m_highMessagesSent;
        /// <summary>
        /// Upper bound on m_activeMessageDictionary.Count that SendNextMessage checks before
        /// handing another message to RSLinx.
        /// </summary>
        private uint m_maximumActiveMessages = 4;
        /// <summary>
        /// Guards the three pending queues, the active dictionary and m_nextContext, which are used
        /// from the caller's thread, the worker thread and native callback threads.
        /// </summary>
        private object m_lockObjectForMessages = new object();

        /// <summary>
        /// Worker thread that runs RSLinxThread; SendMessage and RSLinxCallback compare against it
        /// to decide whether to run work directly or post it.
        /// </summary>
        private Thread m_rslinxThread;
        /// <summary>
        /// State shared with the worker thread. RSLinxThread is static and receives only this
        /// object, so the cleanup it performs after its loop ends reads the DTSA pointers and flags
        /// from here.
        /// </summary>
        private ThreadData m_threadData;
        /// <summary>
        /// Holds the delegates whose native function pointers are passed to RSLinx for completions
        /// and connection status.
        /// </summary>
        private RSLinxCallbackClass m_callbackClass;
        /// <summary>
        /// Keeps the connection-status delegate reachable while native code holds its function
        /// pointer; freed in Dispose together with m_gchandle.
        /// </summary>
        private GCHandle m_statusCallbackGCHandle;
        /// <summary>
        /// Keeps the message-completion delegate reachable while native code holds its function
        /// pointer.
        /// </summary>
        private GCHandle m_gchandle;

        /// <summary>
        /// Caller's handler from ConnectAsync; ConnectedStatusProcessing invokes it asynchronously
        /// for every connection status event, not only the first.
        /// </summary>
        private Action<Response<ConnectionStatus>> m_connectionStatusMessageHandler;

        /// <summary>
        /// Awaited by ConnectAsync and DisconnectAsync and completed by ConnectedStatusProcessing.
        /// Each of those methods replaces it before calling into RSLinx, and TrySetResult keeps
        /// only the first status reported after that replacement.
        /// </summary>
        private TaskCompletionSource<ConnectionStatus> m_connectionProcessComplete = null;

        #region Connected Messaging
        /// <summary>
        /// Backed by the volatile field in ThreadData so the worker thread, callback threads and
        /// callers see the same value; SendCipMessage uses it to choose the connected DTSA.
        /// </summary>
        public bool IsCipConnected
        {
            get { return m_threadData.IsCipConnected; }
            protected set { m_threadData.IsCipConnected = value; }
        }

        /// <summary>
        /// Unmanaged DTSA used for PCCC and DPI sends and for CIP sent by way of PCCC; set by
        /// OpenThread and released by RSLinxThread when its loop ends.
        /// </summary>
        internal IntPtr DtsaPccc
        {
            get { return m_threadData.DtsaPccc; }
            set { m_threadData.DtsaPccc = value; }
        }

        /// <summary>
        /// Unmanaged DTSA used for unconnected CIP sends and as the base of ConnectAsync; set by
        /// OpenThread and released by RSLinxThread when its loop ends.
        /// </summary>
        internal IntPtr DtsaCip
        {
            get { return m_threadData.DtsaCip; }
            set { m_threadData.DtsaCip = value; }
        }
        #endregion

        #endregion Class Data

        #region Construction / Destruction

        public RSLinxCommConnection()
        {
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxCommConnection created"); }
            m_threadData = new ThreadData();

            //Timer to track if online and update status
            m_statusTimer = new System.Threading.Timer(new TimerCallback(StatusTimer_Tick), new WeakReference(this), System.Threading.Timeout.Infinite, Timeout.Infinite);

            // Defaults exposed read-only through the CipConnection* properties; ConnectAsync does
            // not read them and takes its packet size, RPI and timeout as arguments.
            m_threadData.CipConnectionTimeoutDefaultValue = 5000;
            m_threadData.CipConnectionRpiDefaultValue = 7500;
            m_threadData.CipConnectionMaxPacketSize = 504;

            // these are thread locals and so need to be maintained 
            // when we change threads
            m_threadData.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            m_threadData.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

            // rand.Next(int.MaxValue) returns 0 to int.MaxValue - 1, so context numbering starts
            // at a random value below 2^31 and counts up from there.
            Random rand = new Random();
            m_nextContext = (uint)rand.Next(int.MaxValue);

            //NOTE: this is very odd. Ownership of this object will be transferred to the thread function
            // this is needed to prevent the object from being garbage collected
            // we must create localvariables for all these items and assign them to the class members
            // to keep the object alive!!!
            m_callbackClass = RSLinxCallbackClass.Create(this, out m_gchandle, out m_statusCallbackGCHandle);

            // The thread gets m_threadData, not this, as its start argument; RSLinxThread is
            // static and touches the connection only through the posted instance methods.
            m_rslinxThread = new Thread(RSLinxThread);
            m_rslinxThread.Name = "RSLinx (ThreadId = " + m_rslinxThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture) + ")";
            // Background, so a thread that never leaves Application.Run does not keep the process
            // alive; STA because the worker runs a Windows Forms message loop.
            m_rslinxThread.IsBackground = true;
            m_rslinxThread.SetApartmentState(ApartmentState.STA);
            m_rslinxThread.Start(m_threadData);

            // Waits up to 15000 ms for RSLinxThread to signal. Context is assigned by the worker
            // just before it sets the event, so without the signal Open, SendMessage and Dispose
            // would find no context to post to.
            if (!m_threadData.ResetEvent.WaitOne(15000))
            {
                throw new CommException("Could not start the RSLinx thread");
            }
        }

        /// <summary>
        /// Asks the worker to leave Application.Run; RSLinxThread then closes any CIP connection,
        /// releases both DTSAs and uninitialises RSLinx before its finally block disposes the
        /// context.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_threadData.Context.IsNotNull())
            {
                m_threadData.Context.ExitThread();
            }

            // Both handles are allocated together in RSLinxCallbackClass.Create, so checking one
            // decides for both; after this the callback delegates can be collected.
            if (m_gchandle.IsAllocated)
            {
                m_gchandle.Free();
                m_statusCallbackGCHandle.Free();
            }

            if (disposing)
            {
                m_statusTimer.Dispose();

                m_threadData.Dispose();

                // Waits at most 1500 ms; if the worker is still in its cleanup the method carries
                // on and the thread keeps running in the background.
                m_rslinxThread.Join(1500);
                m_rslinxThread = null;
                m_threadData.ResetEvent.Close();
                m_threadData.ResetEvent = null;
            }

            // Cleared after the worker was told to exit so later SendCipMessage calls no longer
            // take the connected route.
            IsCipConnected = false;

            base.Dispose(disposing);
        }

        #endregion

        #region Public Members

        ////////////////////////////////////////////////////
        // Properties
        ////////////////////////////////////////////////////

        // ConnectionPath
        public override string ConnectionPath
        {
            get { return m_connectionPath; }
        }

        public override string ConnectionPathDisplay
        {
            get { return m_displayPath; }
        }

        public override uint MaximumOutstandingMessages
        {
            get
            {
                return m_maximumActiveMessages;
            }

            set
            {
                // Zero is rejected because SendNextMessage only sends while the active count is
                // below this value, so nothing would ever be sent.
                if (value == 0)
                {
                    throw new ArgumentOutOfRangeException("value", "value must be greater than zero");
                }

                m_maximumActiveMessages = value;
            }
        }

        public override string Name
        {
            get { return LORLEVEX.Comm.RSLinx.Properties.Resources.MenuText; }
        }

        /////////////////////////////////////////////////////////////
        // Methods
        /////////////////////////////////////////////////////////////

        private static Response<string> ValidatePath(string path)
        {
            // A path starting with the 13-character "!!!CIPPATH!!!" marker is returned unchanged.
            // Otherwise the text before the first '!' is treated as a computer name and replaced
            // by this machine's name, so "PC2!DRIVER\NODE" becomes "<local name>!DRIVER\NODE".
            // Failures are returned in the Response instead of thrown.
            Guard.ArgumentNotNull(path, nameof(path));

            if (path.StartsWith("!!!CIPPATH!!!", StringComparison.Ordinal))
            {
                return new Response<string>(path);
            }

            // Note:  I am doing this so that the user can type in a valid
            // path, but does not have to know the machine name.  Instead,
            // it is assumed that they are using the local machine name
            string machineName = System.Environment.MachineName;
            int i = path.IndexOf('!');
            // i is -1 when there is no '!' and 0 when the path starts with one; either way there
            // is no computer name to swap, so a failed Response is returned.
            if (i <= 0)
            {
                return new Response<string>(new Result("missing '!' in path to separate machine name from network path", LORLEVEX.Comm.RSLinx.Properties.Resources.PathNotValid, string.Format(CultureInfo.CurrentCulture, LORLEVEX.Comm.RSLinx.Properties.Resources.ThePathIsNotAValidPathX0, path)));
            }

            string networkComputerName = path.Substring(0, i);
            // Already this machine's name: the path is returned as given.
            if (networkComputerName == machineName)
            {
                return new Response<string>(path);
            }

            path = path.Replace(networkComputerName + "!", System.Environment.MachineName + "!");
            return new Response<string>(path);
        }

        /// <summary>
        /// Validates the path, stores the connection and display paths, then posts OpenThread to
        /// the worker and blocks until ConnectComplete signals. Only a successful result starts the
        /// status timer and raises Online; a blank path throws, but validation and RSLinx failures
        /// come back as the returned Result.
        /// </summary>
        public override Result Open(string path)
        {
            
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Entering Open() method for: " + path); }

            Guard.ArgumentNotNull(path, nameof(path));
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path must be a valid RSLinx path.  It cannot be blank.", nameof(path));
            }

            Response<string> validatePathResponse = ValidatePath(path);
            if (!validatePathResponse.Result.IsSuccess())
            {
                return validatePathResponse.Result;
            }

            m_connectionPath = validatePathResponse.Data;

            // CIP-marker paths are stored in hex form, so they are converted into a readable route
            // for ConnectionPathDisplay; other paths are shown as they are.
            if (m_connectionPath.StartsWith("!!!CIPPATH!!!", StringComparison.Ordinal))
            {
                m_displayPath = ConvertCipToRswhoPath(m_connectionPath);
            }
            else
            {
                m_displayPath = m_connectionPath;
            }

            // Carries the wait handle to ConnectComplete and the response back; it travels as the
            // user token of the posted call.
            var valuePairClass = new ValuePairClass();

            valuePairClass.ResetEvent = new ManualResetEvent(false);
            // OpenThread runs on the worker, chooses how to build the DTSAs, and always reports
            // through ConnectComplete, which stores the Response and sets the event waited on
            // next.
            m_threadData.Context.Post<object, string, Action<Response<CommConnection>>>(OpenThread, valuePairClass, m_connectionPath, ConnectComplete);

            // sync wait
            valuePairClass.ResetEvent.WaitOne();

            if (valuePairClass.Response.Result.IsSuccess())
            {
                // Periodic probing begins only now, after the DTSAs exist; StatusTimer_Tick sends
                // the probes.
                m_statusTimer.Change(5000, 5000);
                OnCommStatusChange(StatusConnection.Online);
            }
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Exiting Open() method"); }
            return valuePairClass.Response.Result;
        }

        /// <summary>
        /// Builds a display path from a CIP-marker path: the text between the 13-character marker
        /// and the next '!' becomes the prefix, and the hex route after that '!' is walked one port
        /// segment at a time. The low nibble of each segment picks the step text: 0 adds "\", 1
        /// adds "\Backplane\", 15 returns an empty string, and 2 to 14 add a letter counting from
        /// 'A' at 2. Bit 4 says whether a length-prefixed text address follows instead of a
        /// one-byte number.
        /// </summary>
        private static string ConvertCipToRswhoPath(string cipPath)
        {
            // The path is identified as Same Device/Rack, but actual path is greater than 0 bytes.
            //
            // [node]!!!CIPPATH!!!002120BF[path]
            //
            //
            string node = cipPath.Substring(13, cipPath.IndexOf('!', 13) - 13);
            byte[] path = TextToHex(cipPath.Substring(13 + node.Count() + 1));

            // Convert hex path to RSWho Path.
            int i = 0;
            string networkConverted = string.Empty;
            while (i < path.Length)
            {
                int portIndex = i;
                // Any of the top three bits set means the byte is not a port segment this method
                // handles, so the whole display path becomes empty.
                if ((path[portIndex] & 0b11100000) != 0)
                {
                    return string.Empty;
                }

                // Example of the default branch: segment 0x03 gives 'A' + 3 - 2 = 'B', so "\B\" is
                // appended.
                switch (path[portIndex] & 0b00001111)
                {
                    case (0):
                        networkConverted += @"\";
                        break;
                    case (1):
                        networkConverted += @"\Backplane\";
                        break;
                    case (15):
                        return string.Empty;
                    default:
                        networkConverted += @"\";
                        networkConverted += ((char)((int)'A' + (path[portIndex] & 0b00001111) - 2)).ToString();
                        networkConverted += @"\";
                        break;
                }

                i++;
                // Extended address, for example bytes 12 03 78 79 7A 00: "\A\" and then the three
                // characters "xyz" are appended. Because the length 3 is odd, the pad byte is
                // skipped, and i++ below moves to the next segment.
                if (Convert.ToBoolean(path[portIndex] & 0b00010000))
                {
                    // size in next step
                    for (int j = 0; j < path[portIndex + 1]; j++)
                    {
                        i++;
                        networkConverted += ((char)path[i]).ToString();
                    }

                    if (Convert.ToBoolean(path[portIndex + 1] & 0b00000001))
                    {
                        i++;
                    }
                }
                else
                {
                    // One-byte address printed in decimal, for example bytes 01 05 give
                    // "\Backplane\5"; i already points at the address byte after the i++ above.
                    networkConverted += path[i].ToString(CultureInfo.InvariantCulture);
                }

                i++;
            }

            // A route that starts on the backplane drops the leading "\Backplane" (10 characters),
            // so bytes 01 05 with prefix "N" end up as "N\5".
            if (networkConverted.StartsWith(@"\Backplane", StringComparison.Ordinal))
            {
                networkConverted = networkConverted.Substring(10);
            }

            // Assemble everything 
            networkConverted = networkConverted.Insert(0, node);
            return networkConverted;
        }

        public override IEnumerable<Guid> SupportedConnectionTypes
        {
            get
            {
                // Built once; the three GUIDs are the message types that SendMessage_Thread and
                // SendNextMessage know how to send.
                if (m_supportedConnections == null)
                {
                    List<Guid> list = new List<Guid>();
                    list.Add(typeof(CipMessage).GUID);
                    list.Add(typeof(PcccMessage).GUID);
                    list.Add(typeof(DpiMessage).GUID);
                    m_supportedConnections = new ReadOnlyCollection<Guid>(list);
                }

                return m_supportedConnections;
            }
        }

        ////////////////////////////////////////////////////////////////////////
        //                   BEGIN CANCEL METHODS
        ////////////////////////////////////////////////////////////////////////

        public override void Cancel(IEnumerable<OnlineMessage> messages)
        {
            // Only pending messages are affected; messages already handed to RSLinx keep running.
            // Each queue is drained into a list and rebuilt from the entries that are kept, so
            // their order stays the same. A match on OriginalMessage gets a cancel Result, its
            // callback is started asynchronously, and its handler is disposed.
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Cancelling a list of messages"); }
            lock (m_lockObjectForMessages)
            {
                // get a copy of each list
                var criticalList = m_pendingCriticalMessageQueue.ToList();
                m_pendingCriticalMessageQueue.Clear();

                var highList = m_pendingHighMessageQueue.ToList();
                m_pendingHighMessageQueue.Clear();

                var normalList = m_pendingNormalMessageQueue.ToList();
                m_pendingNormalMessageQueue.Clear();

                // cancel any item requested
                foreach (var msgHandler in criticalList)
                {
                    if (messages.Contains(msgHandler.Message.OriginalMessage))
                    {
                        msgHandler.Message.Result = Result.GetCancelResult();
                        msgHandler.Handler.BeginInvoke(msgHandler.Message);
                        msgHandler.Dispose();
                    }
                    else
                    {
                        m_pendingCriticalMessageQueue.Enqueue(msgHandler);
                    }
                }

                foreach (var msgHandler in highList)
                {
                    if (messages.Contains(msgHandler.Message.OriginalMessage))
                    {
                        msgHandler.Message.Result = Result.GetCancelResult();
                        msgHandler.Handler.BeginInvoke(msgHandler.Message);
                        msgHandler.Dispose();
                    }
                    else
                    {
                        m_pendingHighMessageQueue.Enqueue(msgHandler);
                    }
                }

                foreach (var msgHandler in normalList)
                {
                    if (messages.Contains(msgHandler.Message.OriginalMessage))
                    {
                        msgHandler.Message.Result = Result.GetCancelResult();
                        msgHandler.Handler.BeginInvoke(msgHandler.Message);
                        msgHandler.Dispose();
                    }
                    else
                    {
                        m_pendingNormalMessageQueue.Enqueue(msgHandler);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel all the active and pending online messages
        /// </summary>
        public override void CancelAllMessages()
        {
            // Pending messages are answered and removed; active messages are answered but stay in
            // m_activeMessageDictionary with a null Handler until their RSLinx callback removes
            // them and frees their slot.
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Cancelling all messages"); }
            lock (m_lockObjectForMessages)
            {
                RemoveAllPendingMessages();
                RemoveAllActiveMessages();
            }
        }

        ////////////////////////////////////////////////////////////////////////
        //                   END CANCEL METHODS
        ////////////////////////////////////////////////////////////////////////

        ////////////////////////////////////////////////////////////////////////
        //                   BEGIN SEND METHODS
        ////////////////////////////////////////////////////////////////////////

        public override void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
        {
            // When Offline or Unknown the callback is started asynchronously with a not-connected
            // Result and nothing is queued. Otherwise the message is queued on the worker,
            // directly when already on that thread or by posting it to the worker's context.
            Guard.ArgumentNotNull(message, nameof(message));

            var response = new OnlineResponseMessage();
            response.OriginalMessage = message;
            response.UserToken = userToken;

            if (Status == StatusConnection.Offline || Status == StatusConnection.Unknown)
            {
                response.Result = new Result(
                    "cannot send message: not connected",
                    LORLEVEX.Comm.Properties.Resources.CommunicationsErrorCaption,
                    LORLEVEX.Comm.RSLinx.Properties.Resources.NotConnected);

                callback.BeginInvoke(response);
                return;
            }

            // Already on the worker (for example from a completion that runs there), so the
            // message is queued at once instead of behind other posted work.
            if (Thread.CurrentThread == m_rslinxThread)
            {
                SendMessage_Thread(response, callback);
            }
            else
            {
                m_threadData.Context.Post<OnlineResponseMessage, Action<OnlineResponseMessage>>(SendMessage_Thread, response, callback);
            }
        }

        /// <summary>
        /// Sends one probe suited to the primary connection type and completes the task with the
        /// connection Status once any response or error arrives; the probe's own Result is not
        /// inspected.
        /// </summary>
        public override Task<StatusConnection> TestConnection()
        {
            OnlineMessage message = null;
            if (PrimaryConnectionType == typeof(PcccMessage).GUID || PrimaryConnectionType == typeof(DpiMessage).GUID)
            {
                var pccMsg = new PcccMessage();
                pccMsg.MakeIdentifyHostMessage();
                message = pccMsg;
            }
            else if (PrimaryConnectionType == typeof(CipMessage).GUID)
            {
                message = new CipMessage()
                {
                    ServiceNumber = 14,
                    IOI = CipMessage.CreateIoi(1, 1, 1, true)
                };
            }

            // No primary type matched, so there is nothing to probe and the current Status is
            // returned at once.
            if (message == null)
            {
                return Task.FromResult(this.Status);
            }

            var tcs = new TaskCompletionSource<StatusConnection>();
            // The probe's failure must not raise ConnectedWithCommErrors in RSLinxCallback; the
            // task completion source travels as the user token and is cleared once read.
            message.ExpectedCommError = ExpectedCommError.IgnoreCommunicationError;
            SendMessage(
                message,
                tcs,
                response =>
                {
                    var tc = (TaskCompletionSource<StatusConnection>)response.UserToken;
                    response.UserToken = null;
                    tc.TrySetResult(this.Status);
                });

            return tcs.Task;
        }

        ////////////////////////////////////////////////////////////////////////
        //                   END SEND METHODS
        ////////////////////////////////////////////////////////////////////////

        // Threaded code for Periodically checking status of remote node.
        private static void StatusTimer_Tick(object o)
        {
            // Runs on a timer thread with the connection behind a WeakReference; a collected
            // connection makes the tick do nothing.
            RSLinxCommConnection rslinxConnection = ((WeakReference)o).Target as RSLinxCommConnection;
            if (rslinxConnection == null)
            {
                return;
            }

            // A probe is sent only when every queue and the active dictionary are empty, so it
            // does not wait behind real traffic.
            lock (rslinxConnection.m_lockObjectForMessages)
            {
                if (rslinxConnection.m_pendingCriticalMessageQueue.Count > 0 ||
                    rslinxConnection.m_pendingHighMessageQueue.Count > 0 ||
                    rslinxConnection.m_pendingNormalMessageQueue.Count > 0 ||
                    rslinxConnection.m_activeMessageDictionary.Count > 0)
                {
                    return;
                }
            }

            // Same probe messages as TestConnection, but without IgnoreCommunicationError, so a
            // failed probe moves the status to ConnectedWithCommErrors in RSLinxCallback and a
            // good one goes through OnMessageReceived.
            if (rslinxConnection.PrimaryConnectionType == typeof(PcccMessage).GUID || rslinxConnection.PrimaryConnectionType == typeof(DpiMessage).GUID)
            {
                var pccMsg = new PcccMessage();
                pccMsg.MakeIdentifyHostMessage();
                rslinxConnection.SendMessage(pccMsg, 0, rslinxConnection.CommStatusResponse);
            }
            else if (rslinxConnection.PrimaryConnectionType == typeof(CipMessage).GUID)
            {
                CipMessage message = new CipMessage();
                message.ServiceNumber = 14;
                message.IOI = CipMessage.CreateIoi(1, 1, 1, true);
                rslinxConnection.SendMessage(message, 0, rslinxConnection.CommStatusResponse);
            }
        }

        // This one does nothing but receive a response.
        private void CommStatusResponse(OnlineResponseMessage message)
        {
        }
        #endregion Public Methods

        #region Connected Messaging

        /// <summary>
        /// Non-zero only while a connected session built by ConnectAsync is in place; ConnectAsync
        /// refuses to start another one while it is set.
        /// </summary>
        internal IntPtr ConnectedDtsa
        {
            get { return m_threadData.ConnectedDtsa; }
            set { m_threadData.ConnectedDtsa = value; }
        }

        /// <summary>
        /// Unmanaged copy of the connection parameters passed to DTL_CIP_CONNECTION_OPEN; freed
        /// together with ConnectedDtsa by ConnectionClosed or DisconnectAsync, or at once when the
        /// open call fails.
        /// </summary>
        internal IntPtr Cip_connPtr
        {
            get { return m_threadData.CipConnectionPointer; }
            set { m_threadData.CipConnectionPointer = value; }
        }

        public uint CipConnectionTimeoutDefaultValue
        {
            get
            {
                return m_threadData.CipConnectionTimeoutDefaultValue;
            }
        }

        public uint CipConnectionRpiDefaultValue
        {
            get
            {
                return m_threadData.CipConnectionRpiDefaultValue;
            }
        }

        public uint CipConnectionMaxPacketSize
        {
            get
            {
                return m_threadData.CipConnectionMaxPacketSize;
            }
        }

        /// <summary>
        /// Connection number returned by DTL_CIP_CONNECTION_OPEN; stored only after the session
        /// reports Connected and reset to 0 when it is closed.
        /// </summary>
        public uint ConnectionId
        {
            get
            {
                return m_threadData.ConnectionId;
            }
        }

        /// <summary>
        /// Opens a CIP connected session over DtsaCip, so Open must have succeeded first. It fills
        /// a transport structure in unmanaged memory, calls DTL_CIP_CONNECTION_OPEN with the status
        /// callback, and awaits the first status that ConnectedStatusProcessing reports. Connected
        /// builds ConnectedDtsa for SendCipMessage; any other status gives a CipResult.
        /// </summary>
        public async Task<Result> ConnectAsync(
            byte[] ioi,
            uint packetSize,
            uint rpi,
            uint connectionTimeout,
            uint userToken,
            Action<Response<ConnectionStatus>> connectionStatusDelegate)
        {
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Entering ConnectAsync(ConnectedMessagingParameters) method"); }

            // Check if connected
            if (ConnectedDtsa != IntPtr.Zero)
            {
                var failureResult = new Result(
                    "Attempted to make a CIP messaging connection when one already exists",
                    "CIP Messaging Connection Error",
                    "Attempted to make a CIP messaging connection when one already exists");

                return failureResult;
            }

            // Stored before the open call because status callbacks can arrive before this method
            // resumes.
            m_connectionStatusMessageHandler = connectionStatusDelegate;

            // CIP Connection Structure Preparation
            NativeMethods.DTL_CIP_TRANSPORT_CONNECTION tmpConn = new NativeMethods.DTL_CIP_TRANSPORT_CONNECTION();
            // The same packet size and RPI are used for both directions; rpi is multiplied by
            // 1000, so rpi 7500 is sent as 7500000.
            tmpConn.ctype = 256;
            tmpConn.mode = 1;
            tmpConn.trigger = 2;
            tmpConn.transport = 3;
            tmpConn.tmo_mult = 1;
            tmpConn.OT.conn_type = 2;
            tmpConn.OT.priority = 0;
            tmpConn.OT.pkt_type = 1;
            tmpConn.OT.pkt_size = (ushort)packetSize;
            tmpConn.OT.rpi = rpi * 1000;
            tmpConn.OT.api = 0; // unused
            tmpConn.TO.conn_type = 2;
            tmpConn.TO.priority = 0;
            tmpConn.TO.pkt_type = 1;
            tmpConn.TO.pkt_size = (ushort)packetSize;
            tmpConn.TO.rpi = rpi * 1000;
            tmpConn.TO.api = 0; // unused

            Cip_connPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tmpConn));
            Marshal.StructureToPtr(tmpConn, Cip_connPtr, false);

            // Setup ioi
            List<byte> ioiList = new List<byte>();
            // RSLinx receives the IOI with a leading length byte of ioi.Count() / 2, so an 8-byte
            // IOI gets the prefix 4.
            ioiList.Add((byte)(ioi.Count() / 2));
            ioiList.AddRange(ioi);

            NativeMethods.DTSA_AB_CIP_CONN dtsa_conn = new NativeMethods.DTSA_AB_CIP_CONN();
            // Replaced before the open call so a status callback from this attempt completes this
            // source, not one left from an earlier connect or disconnect.
            m_connectionProcessComplete = new TaskCompletionSource<ConnectionStatus>();
            // userToken comes back as conn_param in the status callback and ends up as the
            // UserToken of each Response given to the status handler.
            uint ret_status = NativeMethods.DTL_CIP_CONNECTION_OPEN(DtsaCip, ioiList.ToArray(), ref dtsa_conn.dwConnection, userToken, Cip_connPtr, IntPtr.Zero, m_callbackClass.StatusCallbackDelegatePointer, connectionTimeout);
            // The open call failed at once: no callback will follow, so the parameter block is
            // freed here and the error text is returned.
            if (ret_status != 0)
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S(ret_status, errorText, errorText.Capacity);
                Result resultInfo = new Result(
                    "NativeMethods.DTL_CIP_CONNECTION_OPEN failed",
                    LORLEVEX.Comm.Properties.Resources.CommunicationsErrorCaption,
                    errorText.ToString());
                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug(resultInfo); }
                Marshal.FreeHGlobal(Cip_connPtr);
                Cip_connPtr = IntPtr.Zero;
                return resultInfo;
            }

            // Resumes on the first status after the open; only Connected is treated as success.
            ConnectionStatus connectionStatus = await m_connectionProcessComplete.Task;
            if (connectionStatus == ConnectionStatus.Connected)
            {
                ConnectedDtsa = Marshal.AllocHGlobal(Marshal.SizeOf(dtsa_conn));
                dtsa_conn.atype = 111;
                // driver_id is the 32-bit value at byte offset 4 of the CIP DTSA; the round trip
                // through bytes reads it as unsigned, so -1 becomes 0xFFFFFFFF.
                dtsa_conn.driver_id = BitConverter.ToUInt32(BitConverter.GetBytes(Marshal.ReadInt32(DtsaCip, sizeof(uint))), 0);
                m_threadData.ConnectionId = dtsa_conn.dwConnection;
                Marshal.StructureToPtr(dtsa_conn, ConnectedDtsa, false);
                Result returnResult = Result.GetSuccessResult();
                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP Connection Success"); }
                return returnResult;
            }
            else
            {
                var returnResult = new CipResult(1);
                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.DebugFormat("CIP Connection Failed - {0}", new object[] { connectionStatus }); }
                return returnResult;
            }
        }

        /// <summary>
        /// Called from RSLinx through RSLinxCallbackClass for each connection state change. It maps
        /// the native state to a ConnectionStatus, tears down local state when an open connection
        /// drops, completes the pending task source, and forwards the Response to the caller's
        /// handler.
        /// </summary>
        private uint ConnectedStatusProcessing(uint conn_id, uint conn_param, uint status, IntPtr info, uint info_size)
        {
            Response<ConnectionStatus> resp = new Response<ConnectionStatus> { UserToken = conn_param, Data = ConnectionStatus.Connected };

            switch ((NativeMethods.DTL_DEFINES_CONNECTION_STATE)status)
            {
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_ESTABLISHED:
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP messaging connection establishment has completed successfully"); }
                    IsCipConnected = true;
                    resp.Data = ConnectionStatus.Connected;
                    resp.ReceiveTimeStamp = DateTime.UtcNow;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_ERROR:
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP messaging connection establishment or closure could not be completed"); }
                    // Local cleanup happens only for a session that was open; an error while still
                    // connecting has nothing to free yet.
                    if (IsCipConnected)
                    {
                        ConnectionClosed();
                        IsCipConnected = false;
                    }

                    uint err_code = (uint)Marshal.ReadInt32(info);
                    StringBuilder err_text = new StringBuilder(256);
                    NativeMethods.DTL_ERROR_S(err_code, err_text, err_text.Capacity);
                    resp.Data = ConnectionStatus.ConnectionError;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_FAILED:
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP messaging connection establishment or closure has received a failure response"); }
                    if (IsCipConnected)
                    {
                        ConnectionClosed();
                        IsCipConnected = false;
                    }
                    resp.Data = ConnectionStatus.Failed;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_TIMEOUT:
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP messaging connection has timed out"); }
                    // A timeout calls ConnectionClosed even when no session is marked open; in
                    // that case it only logs its warning.
                    ConnectionClosed();
                    IsCipConnected = false;
                    resp.Data = ConnectionStatus.TimedOut;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_CLOSED:
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("CIP messaging connection has been closed successfully"); }
                    IsCipConnected = false;
                    resp.Data = ConnectionStatus.Disconnected;
                    break;
                default:
                    {
                        if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Unknown CIP messaging connection Event"); }
                        break;
                    }
            }

            // Because the source is only replaced by ConnectAsync and DisconnectAsync, later
            // events such as a timeout hours after connecting call TrySetResult on a source that
            // is already complete, which changes nothing.
            if (m_connectionProcessComplete.IsNotNull())
            {
                // The status may return multiple times if the connection can not be completed on the first attempt.
                m_connectionProcessComplete.TrySetResult(resp.Data);
            }

            // Invoked asynchronously, so the handler does not run on the RSLinx callback thread.
            if (m_connectionStatusMessageHandler != null)
            {
                m_connectionStatusMessageHandler.BeginInvoke(resp);
            }

            return 0;
        }

        /// <summary>
        /// Releases the connected DTSA and parameter block when a session ends on its own; a call
        /// while no session is marked open logs a warning and frees nothing.
        /// </summary>
        private void ConnectionClosed()
        {
            if (!IsCipConnected)
            {
                Logger.Instance.Warn("ConnectionClose should only be called if a connection was open");
            }

            if (IsCipConnected)
            {
                IsCipConnected = false;

                m_threadData.ConnectionId = 0;
                // ConnectedDtsa is only set after a successful connect, so it also tells whether
                // Cip_connPtr still needs to be freed here.
                if (ConnectedDtsa != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ConnectedDtsa);
                    Marshal.FreeHGlobal(Cip_connPtr);
                    ConnectedDtsa = IntPtr.Zero;
                    Cip_connPtr = IntPtr.Zero;
                }
            }
        }

        #endregion Connected Messaging

        #region Callback

        /// <summary>
        /// Completion callback signature for DTL_PCCC_MSG_CB and DTL_CIP_MESSAGE_SEND_CB: userData
        /// is the context number from AddActiveMessage and ioStatus is 0 on success.
        /// </summary>
        private delegate void CallbackDelegate(uint userData, uint ioStatus);

        /// <summary>
        /// Connection status callback signature passed to DTL_CIP_CONNECTION_OPEN.
        /// </summary>
        private delegate uint StatusDelegate(uint conn_id, uint conn_param, uint status, IntPtr info, uint info_size);

        /// <summary>
        /// Owns the delegates behind the native function pointers and reaches the connection only
        /// through a WeakReference, so the pointers stay usable while the connection itself can
        /// still be collected.
        /// </summary>
        private class RSLinxCallbackClass
        {
            private CallbackDelegate m_callbackDelegate;
            private StatusDelegate m_connectedStatusCallbackDelegate;
            private WeakReference<RSLinxCommConnection> m_owner;

            public IntPtr CallbackPointer
            {
                get;
                private set;
            }

            public IntPtr StatusCallbackDelegatePointer
            {
                get;
                private set;
            }

            /// <summary>
            /// Builds both delegates, pins them with GCHandles returned to the caller, and takes
            /// their function pointers; the caller must keep the handles and free them when done.
            /// </summary>
            public static RSLinxCallbackClass Create(RSLinxCommConnection owner, out GCHandle gchandle, out GCHandle statusCallbackgchandle)
            {
                var callbackClass = new RSLinxCallbackClass();
                callbackClass.m_owner = new WeakReference<RSLinxCommConnection>(owner);
                callbackClass.m_callbackDelegate = new CallbackDelegate(callbackClass.RSLinxCallback);
                // Native code holds only the raw function pointer, so without this handle the
                // delegate could be collected and a later callback would jump into freed memory.
                gchandle = GCHandle.Alloc(callbackClass.m_callbackDelegate);
                callbackClass.CallbackPointer = Marshal.GetFunctionPointerForDelegate(callbackClass.m_callbackDelegate);

                callbackClass.m_connectedStatusCallbackDelegate = new StatusDelegate(callbackClass.ConnectedStatusProcessing);
                statusCallbackgchandle = GCHandle.Alloc(callbackClass.m_connectedStatusCallbackDelegate);
                callbackClass.StatusCallbackDelegatePointer = Marshal.GetFunctionPointerForDelegate(callbackClass.m_connectedStatusCallbackDelegate);

                return callbackClass;
            }

            /// <summary>
            /// Forwards a completion to the connection if it is still alive; otherwise the
            /// completion is dropped.
            /// </summary>
            private void RSLinxCallback(uint userData, uint iostatus)
            {
                RSLinxCommConnection connection;
                if (m_owner.TryGetTarget(out connection))
                {
                    connection.RSLinxCallback(userData, iostatus);
                }
            }

            /// <summary>
            /// Returns 0 to RSLinx when the connection is gone, the same value
            /// ConnectedStatusProcessing returns.
            /// </summary>
            private uint ConnectedStatusProcessing(uint conn_id, uint conn_param, uint status, IntPtr info, uint info_size)
            {
                RSLinxCommConnection connection;
                if (m_owner.TryGetTarget(out connection))
                {
                    return connection.ConnectedStatusProcessing(conn_id, conn_param, status, info, info_size);
                }

                return 0;
            }
        }

        /// <summary>
        /// Handoff between Open and ConnectComplete: Open waits on ResetEvent and then reads
        /// Response.
        /// </summary>
        private class ValuePairClass
        {
            public ManualResetEvent ResetEvent { get; set; }

            public Response<CommConnection> Response { get; set; }
        }

        #endregion Callback

        #region Private

        /// <summary>
        /// State shared by the connection and the static worker method: the posted context, the
        /// start-up event, both DTSA pointers, the connected session and the cultures to reapply on
        /// other threads.
        /// </summary>
        private class ThreadData : IDisposable
        {
            private bool m_disposed = false;
            /// <summary>
            /// Volatile because it is written from status callbacks and DisconnectAsync and read
            /// from the worker while sending.
            /// </summary>
            private volatile bool m_isCipConnected;

            public ThreadData()
            {
                this.ResetEvent = new AutoResetEvent(false);
            }

            public PostableContext Context { get; set; }
            public AutoResetEvent ResetEvent { get; set; }

            public bool IsCipConnected
            {
                get
                {
                    return m_isCipConnected;
                }

                set
                {
                    m_isCipConnected = value;
                }
            }

            /// <summary>
            /// One flag for both DTSAs: when true RSLinxThread releases them with DTL_DestroyDtsa,
            /// otherwise with Marshal.FreeHGlobal.
            /// </summary>
            public bool DtsaCreatedByRSLinx { get; set; }

            public IntPtr DtsaPccc { get; set; }

            public IntPtr DtsaCip { get; set; }

            public uint CipConnectionTimeoutDefaultValue { get; set; }

            public uint CipConnectionRpiDefaultValue { get; set; }

            public uint CipConnectionMaxPacketSize { get; set; }

            public IntPtr ConnectedDtsa { get; set; }

            public IntPtr CipConnectionPointer { get; set; }

            public System.Globalization.CultureInfo CurrentCulture { get; set; }

            public System.Globalization.CultureInfo CurrentUICulture { get; set; }

            public uint ConnectionId { get; set; }

            public void Dispose() {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Closes ResetEvent once; m_disposed makes repeat calls do nothing.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!this.m_disposed)
                {
                    if (disposing)
                    {
                        // Dispose of resources held by this instance.
                        this.ResetEvent.Close();
                    }

                    // Indicate that the instance has been disposed.
                    this.m_disposed = true;
                }
            }
        }

        /// <summary>
        /// Records the send time, assigns the next context number and registers the handler so
        /// RSLinxCallback can find it. For example, with m_nextContext at 0x10 the handler gets
        /// 0x10 and the counter becomes 0x11; Dictionary.Add throws if the number is already in
        /// use.
        /// </summary>
        private uint AddActiveMessage(MessageHandler handler)
        {
            handler.Message.SendTimeStamp = DateTime.UtcNow;
            uint context;
            lock (m_lockObjectForMessages)
            {
                // storing a context value and pointer in a dictionary so that we can retrieve later
                context = m_nextContext;
                m_nextContext++;
                handler.UserData = context;
                m_activeMessageDictionary.Add(context, handler);
            }

            return context;
        }

        /// <summary>
        /// Takes the handler out of the active dictionary and stamps its receive time. An unknown
        /// context returns null after a debug log and Debug.Fail, and callers must then skip the
        /// message.
        /// </summary>
        private MessageHandler RemoveActiveMessage(uint context)
        {
            MessageHandler msgHandler;

            lock (m_lockObjectForMessages)
            {
                if (m_activeMessageDictionary.TryGetValue(context, out msgHandler))
                {
                    m_activeMessageDictionary.Remove(context);
                    msgHandler.Message.ReceiveTimeStamp = DateTime.UtcNow;
                }
                else
                {
                    string msg = "MessageHandler object 0x" + context.ToString("X8", CultureInfo.InvariantCulture) + " not found in activeMessageDictionary";
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug(msg); }
                    Debug.Fail(msg);
                    msgHandler = null;
                }
            }

            return msgHandler;
        }

        /// <summary>
        /// Answers every active message with a cancel Result but leaves it in the dictionary, since
        /// RSLinx will still call back for it; the null Handler tells RSLinxCallback and later
        /// cancels that it was already answered.
        /// </summary>
        private void RemoveAllActiveMessages()
        {
            lock (m_lockObjectForMessages)
            {
                foreach (var kp in m_activeMessageDictionary)
                {
                    MessageHandler msgHandler = kp.Value;

                    // Already cancelled by an earlier call, so it is not answered twice.
                    if (msgHandler.Handler == null)
                    {
                        continue;
                    }

                    msgHandler.Message.Result = Result.GetCancelResult();

                    // log and make callback
                    LogAndCallback(msgHandler);

                    // make the item null so that it does not get canceled again
                    msgHandler.Handler = null;
                }
            }
        }

        /// <summary>
        /// Answers and disposes every pending message in critical, high and normal order, then
        /// empties each queue.
        /// </summary>
        private void RemoveAllPendingMessages()
        {
            lock (m_lockObjectForMessages)
            {
                foreach (MessageHandler msgHandler in m_pendingCriticalMessageQueue)
                {
                    msgHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(msgHandler);
                    msgHandler.Dispose();
                }

                m_pendingCriticalMessageQueue.Clear();

                foreach (MessageHandler msgHandler in m_pendingHighMessageQueue)
                {
                    msgHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(msgHandler);
                    msgHandler.Dispose();
                }

                m_pendingHighMessageQueue.Clear();

                foreach (MessageHandler msgHandler in m_pendingNormalMessageQueue)
                {
                    msgHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(msgHandler);
                    msgHandler.Dispose();
                }

                m_pendingNormalMessageQueue.Clear();
            }
        }

        /// <summary>
        /// Entry point for a completed send. It reapplies the saved cultures, removes the handler
        /// by context, fills the Result from the I/O status or the response buffers, updates the
        /// connection status, calls the caller back, and then lets SendNextMessage fill the freed
        /// slot.
        /// </summary>
        private void RSLinxCallback(uint userData, uint iostatus)
        {
            // we must set these threal local variables when we get to this thread
            Thread.CurrentThread.CurrentCulture = m_threadData.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = m_threadData.CurrentUICulture;

            // The handler is disposed when this block ends, so every byte needed from its response
            // and extended-status buffers must be copied out inside it.
            using (MessageHandler messageHandler = RemoveActiveMessage(userData))
            {
                if (messageHandler == null)
                {
                    return;
                }

                // Handler is null only when RemoveAllActiveMessages already answered this message;
                // the callback just frees its slot and asks for the next send.
                if (messageHandler.Handler == null)
                {
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Received Callback, but no handler is available"); }
                    m_threadData.Context.Post(SendNextMessage);
                    return;
                }

                bool communicationsError;
                // Three routes: a non-zero status is an error; CIP that went through PCCC has its
                // own reply layout; everything else is copied as a plain response.
                if (iostatus != 0)
                {
                    communicationsError = ProcessIOStatusError(iostatus, messageHandler);
                }
                else if (messageHandler.CipSentViaPccc && messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
                {
                    communicationsError = ProcessCipByPcccResponse(messageHandler);
                }
                else
                {
                    communicationsError = ProcessResponse(messageHandler);
                }

                // default behavior is to log a communications error and then log
                // the message success or failure and also callback on the handler.
                //  We do not want a communications error - unless it was expected
                //  We continue to log the message failure or success and callback on the handler
                if (communicationsError)
                {
                    // A communications error changes the connection status unless the sender asked
                    // to ignore it, as TestConnection does.
                    if (!messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.IgnoreCommunicationError))
                    {
                        OnCommStatusChange(StatusConnection.ConnectedWithCommErrors);
                    }
                }
                else
                {
                    // we got a valid response
                    OnMessageReceived();
                }

                LogAndCallback(messageHandler);
            }

            // On the worker the next send starts at once; from any other callback thread it is
            // posted to the worker.
            if (m_rslinxThread == Thread.CurrentThread)
            {
                SendNextMessage();
            }
            else
            {
                m_threadData.Context.Post(SendNextMessage);
            }
        }

        /// <summary>
        /// Copies the reply into Message.Data and starts from a success Result. A DPI reply with a
        /// non-zero byte 1 is turned into a DpiResult, using byte 3 when at least 4 bytes arrived
        /// and 0xE1 otherwise. Always reports no communications error.
        /// </summary>
        private static bool ProcessResponse(MessageHandler messageHandler)
        {
            // get the length of the response
            int length = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
            messageHandler.Message.Data = new byte[length];
            Marshal.Copy(messageHandler.ResponseDataIntPtr, messageHandler.Message.Data, 0, length);
            messageHandler.Message.Result = Result.GetSuccessResult();

            // is this a CIP message?
            if (messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
            {
                // we get the pccc-based message, which does not have a pccc response,
                //  if it did not actually send via pccc, but rather used DTL or connected messaging
            }
            else if (messageHandler.Message.OriginalMessage.GetType() == typeof(DpiMessage))
            {
                if (messageHandler.Message.Data[1] != 0)
                {
                    if (messageHandler.Message.Data.Length < 4)
                    {
                        messageHandler.Message.Result = new DpiResult(0xE1, messageHandler.Message.OriginalMessage as DpiMessage);
                    }
                    else
                    {
                        messageHandler.Message.Result = new DpiResult(messageHandler.Message.Data[3], messageHandler.Message.OriginalMessage as DpiMessage);
                    }
                }
            }
            else if (messageHandler.Message.OriginalMessage.GetType() == typeof(PcccMessage))
            {
                //nothing needs to be done
            }
            else
            {
                messageHandler.Message.Result =
                    new Result(string.Format(CultureInfo.InvariantCulture, "Unknown Message Type = {0}", messageHandler.Message.OriginalMessage.GetType().Name));
            }

            return false;
        }

        /// <summary>
        /// Decodes a CIP reply that came back through PCCC: byte 4 is the general status, byte 5
        /// the count of extended status bytes starting at byte 6, and on success the payload starts
        /// at byte 6. For example, a 10-byte reply with byte 4 equal to 0 yields Data of the four
        /// bytes 6 to 9.
        /// </summary>
        private static bool ProcessCipByPcccResponse(MessageHandler messageHandler)
        {
            // get the length of the response
            int length = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
            byte[] rawData = new byte[length];
            Marshal.Copy(messageHandler.ResponseDataIntPtr, rawData, 0, length);

            if (rawData[4] != 0)
            {
                // error code
                if (rawData[5] != 0)
                {
                    // extended error code.  the extended error data does not appear to 
                    // be given by this method, so we will just have to give the status code
                    // and hope for the best
                    List<byte> list = new List<byte>(rawData[5]);
                    for (int i = 0; i < rawData[5]; i++)
                    {
                        list.Add(rawData[6 + i]);
                    }

                    messageHandler.Message.Data = list.ToArray();
                    messageHandler.Message.Result = new CipResult(rawData[4], messageHandler.Message.Data, messageHandler.Message.OriginalMessage as CipMessage);
                }
                else
                {
                    // no extended error code
                    messageHandler.Message.Result = new CipResult(rawData[4], null, messageHandler.Message.OriginalMessage as CipMessage);
                }
            }
            else
            {
                messageHandler.Message.Data = new byte[length - 6];
                Array.Copy(rawData, 6, messageHandler.Message.Data, 0, length - 6);
                messageHandler.Message.Result = Result.GetSuccessResult();
            }

            return false;
        }

        ////////////////////////////////////////////////////////////////////////
        // DTL_ERROR_S should be used for:
        // C_ type codes
        // RSW types codes
        // CIP extended Status
        // DP_ type codes
        ////////////////////////////////////////////////////////////////////////
        private bool ProcessIOStatusError(uint iostatus, MessageHandler messageHandler)
        {
            // Fills the Result for a non-zero status and reports whether it counts as a
            // communications error. CIP messages first copy any extended status and response
            // bytes, and then the status value chooses the decoder: above 0x100 and below 0x300
            // PCCC, above 0x400 and below 0x800 CIP, anything else RSLinx's own error text.
            bool communicationsError = false;
            byte[] extendedStatus = null; // Check every time RSLINX_CALLBACK is called.

            if (messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
            {
                //NOTE: the data received from the network starts at the extended status bytes
                if (messageHandler.ExtendedStatusSizeIntPtr != IntPtr.Zero)
                {
                    int length1 = Marshal.ReadInt32(messageHandler.ExtendedStatusSizeIntPtr);
                    extendedStatus = new byte[length1];
                    Marshal.Copy(messageHandler.ExtendedStatusDataIntPtr, extendedStatus, 0, length1);
                }

                // I believe that for CIP messages, this is actually allocated a buffer of 0xFB (251) bytes.
                //  This is the max allowed CIP response (I believe)
                if (messageHandler.ResponseSizeIntPtr != IntPtr.Zero)
                {
                    int length2 = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
                    messageHandler.Message.Data = new byte[length2];
                    Marshal.Copy(messageHandler.ResponseDataIntPtr, messageHandler.Message.Data, 0, length2);
                }
            }

            // Example: 0x120 goes to DecodeRSLinxPcccError, 0x405 to DecodeRSLinxCipError, and
            // 0x900 to the DTL_ERROR_S branch below.
            if (iostatus > 0x100 && iostatus < 0x300)
            {
                messageHandler.Message.Result = DecodeRSLinxPcccError(iostatus, messageHandler.Message.OriginalMessage);

                var pRes = messageHandler.Message.Result as PcccResult;
                if (pRes != null)
                {
                    // PCCC status 0x20 counts as a communications error only when the primary
                    // connection type is set and is not CIP; status 0x05 counts in every case.
                    if (this.PrimaryConnectionType != Guid.Empty && this.PrimaryConnectionType != typeof(CipMessage).GUID && pRes.Status == 0x20)
                    {
                        communicationsError = true;
                    }

                    if (pRes.Status == 0x05)
                    {
                        communicationsError = true;
                    }
                }
            }
            else if (iostatus > 0x400 && iostatus < 0x800)
            {
                messageHandler.Message.Result = DecodeRSLinxCipError(iostatus, extendedStatus, messageHandler.Message.OriginalMessage);
            }
            else
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S(iostatus, errorText, errorText.Capacity);
                messageHandler.Message.Result = new RSLinxResult(iostatus, "got RSLinx error")
                {
                    Header = LORLEVEX.Comm.RSLinx.Properties.Resources.RSLinxErrorCaption,
                    Message = errorText.ToString()
                };
            }

            return communicationsError;
        }

        #region RSLinx Thread

        /// <summary>
        /// Body of the worker thread. It initialises RSLinx, creates and publishes the
        /// PostableContext, signals the constructor and runs a Windows Forms message loop until
        /// Dispose calls ExitThread. Afterwards it closes any CIP session, releases both DTSAs, and
        /// uninitialises RSLinx on the thread that initialised it.
        /// </summary>
        private static void RSLinxThread(object o)
        {
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread started"); }

            ////////////////////////////////////////////////////////////////////
            // initialize RSLinx API
            ////////////////////////////////////////////////////////////////////
            int errorCode = NativeMethods.DTL_INIT_RSI(10, 940640517);

            if (errorCode != 0)
            {
                // This returns before ResetEvent is set, so the constructor's 15 s wait times out.
                if (Logger.Instance.IsErrorEnabled) { Logger.Instance.Error("Could not initialize RSLinx."); }
                return;
            }

            ThreadData threadData = (ThreadData)o;

            Thread.CurrentThread.CurrentCulture = threadData.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = threadData.CurrentUICulture;

            // Context must exist before ResetEvent is set below, because the constructor's caller
            // starts posting to it as soon as the wait ends.
            PostableContext threadContext = threadData.Context = new PostableContext();
            try
            {
                // all P/Invoke win32 callback made here - after this runs complete the entire
                // data processing logic needs to run
                threadData.ResetEvent.Set();
                // Blocks here processing posted work and native callbacks until ExitThread is
                // called from Dispose.
                Application.Run(threadData.Context);

                // Cleared first so the loop is known to be over before the session handle is
                // closed.
                threadData.IsCipConnected = false;

                // close the CIP connection
                if (threadData.ConnectedDtsa != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread closing CIP connection"); }
                    NativeMethods.DTL_CIP_CONNECTION_CLOSE(threadData.ConnectionId, 5000);
                    threadData.ConnectedDtsa = IntPtr.Zero;
                    threadData.ConnectionId = 0;
                }

                // destroy the DTSA
                if (threadData.DtsaPccc != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread() destroying PCCC Messaging DTSA"); }
                    // either call DTL_DestroyDtsa to destroy a DTSA created by 
                    // DTL_CreateDtsaFromPathString or manually free the memory. 
                    if (threadData.DtsaCreatedByRSLinx)
                    {
                        NativeMethods.DTL_DestroyDtsa(threadData.DtsaPccc);
                        threadData.DtsaPccc = IntPtr.Zero;
                    }
                    else
                    {
                        Marshal.FreeHGlobal(threadData.DtsaPccc);
                        threadData.DtsaPccc = IntPtr.Zero;
                    }

                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread() PCCC Messaging DTSA destroyed"); }
                }

                if (threadData.DtsaCip != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread() destroying CIP Unconnected Messaging DTSA"); }
                    // either call DTL_DestroyDtsa to destroy a DTSA created by 
                    // DTL_CreateDtsaFromPathString or manually free the memory. 
                    if (threadData.DtsaCreatedByRSLinx)
                    {
                        NativeMethods.DTL_DestroyDtsa(threadData.DtsaCip);
                        threadData.DtsaCip = IntPtr.Zero;
                    }
                    else
                    {
                        Marshal.FreeHGlobal(threadData.DtsaCip);
                        threadData.DtsaCip = IntPtr.Zero;
                    }

                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread() CIP Unconnected Messaging DTSA destroyed"); }
                }

                // shut down RSLinx
                // this will cancel any outstanding messages, but because the 
                // thread is exiting, those messages will not be processed
                errorCode = NativeMethods.DTL_UNINIT(24);
                // An RSLinx shutdown failure is only logged; the thread still exits normally.
                if (errorCode != 0)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        StringBuilder errorText = new StringBuilder(1024);
                        NativeMethods.DTL_ERROR_S((uint)errorCode, errorText, errorText.Capacity);
                        errorText.AppendLine("NativeMethods.DTL_UNINIT(24) returned error code");
                        Logger.Instance.Error(errorText);
                    }
                }

                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("RSLinxThread Exit"); }
            }
            finally
            {
                // Disposes the context even when the cleanup above throws.
                if (threadContext != null)
                {
                    threadContext.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs on the worker for Open. CIP-marker paths get DTSAs built by hand in unmanaged
        /// memory; other paths get DTSAs from RSLinx, and the flag records that RSLinxThread must
        /// destroy them with DTL_DestroyDtsa.
        /// </summary>
        private void OpenThread(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("OpenThread opening unconnected RSLinx messaging"); }

            if (path.StartsWith("!!!CIPPATH!!!", StringComparison.Ordinal))
            {
                CreateDtsaInMemory(connectUserToken, path, connectCompleteHandler);
            }
            else
            {
                m_threadData.DtsaCreatedByRSLinx = true;
                CreateDtsaUsingRSLinx(connectUserToken, path, connectCompleteHandler);
            }
        }

        /// <summary>
        /// Builds one CIP path DTSA from the driver name and hex route and copies it into two
        /// separate 256-byte blocks, one for PCCC and one for CIP sends. Every exit, including the
        /// early return and exceptions, reaches the finally block, which reports to the completion
        /// handler once.
        /// </summary>
        private void CreateDtsaInMemory(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            // setup all the local var
            Result resultInfo = Result.GetSuccessResult();
            OnCommStatusChange(StatusConnection.Offline);

            try
            {
                // Extracts out the node information, and the Network Node Path
                string networkName = path.Substring(13, path.IndexOf('!', 13) - 13);

                // Finds the Driver ID associated with the network name (RSLinx Alias)
                uint driverID = NativeMethods.DTL_GetHandleByDriverName(networkName);
                // uint.MaxValue means no driver was found for that name; the return still runs the
                // finally block, so Open receives this failure.
                if (driverID == uint.MaxValue)
                {
                    resultInfo = new Result("Didn't find the driver", Properties.Resources.CommunicationsError, Properties.Resources.FailedToGetDriverHandle);
                    return;
                }

                // Figures out what the network path is. Note it always start with a 02, which indicated port 1
                byte[] networkPath = TextToHex(path.Substring(13 + networkName.Count() + 1));

                // Create and populate the Device type object
                NativeMethods.DTSA_AB_CIP_PATH tmpDtsa = new NativeMethods.DTSA_AB_CIP_PATH();
                // SendCipMessage checks for this atype value at the start of DtsaCip to send CIP
                // directly instead of through PCCC.
                tmpDtsa.atype = 110;
                tmpDtsa.driver_id = (int)driverID;//if 0, Invalid handle.
                tmpDtsa.wControl = 0;//unsuported
                tmpDtsa.dwLength = (uint)networkPath.Count();
                // baPath is fixed at 242 bytes; a longer route makes CopyTo throw, and the catch
                // below turns that into the Result.
                tmpDtsa.baPath = new byte[242];
                networkPath.CopyTo(tmpDtsa.baPath, 0);

                // Separate blocks because RSLinxThread frees DtsaPccc and DtsaCip one after the
                // other with FreeHGlobal, since DtsaCreatedByRSLinx stays false on this path.
                DtsaPccc = Marshal.AllocHGlobal(256); //allocate enoungh memory for tmpDtsa
                Marshal.StructureToPtr(tmpDtsa, DtsaPccc, true);

                DtsaCip = Marshal.AllocHGlobal(256); //allocate enoungh memory for tmpDtsa
                Marshal.StructureToPtr(tmpDtsa, DtsaCip, true);

                OnCommStatusChange(StatusConnection.Online);
            }
            catch (Exception ex)
            {
                resultInfo = ex.GetAsResult();
            }
            finally
            {
                // Open blocks until this handler runs, so it must run on every path.
                connectCompleteHandler(new Response<CommConnection>(connectUserToken, resultInfo, this, DateTime.Now));
            }
        }

        /// <summary>
        /// Splits the text into pieces with StringExtensions.EnumerateByLength(path, 3) and parses
        /// each as hexadecimal; a piece that does not parse is skipped without error, so bad input
        /// yields a shorter route rather than an exception.
        /// </summary>
        private static byte[] TextToHex(string path)
        {
            List<byte> networkPath = new List<byte>();
            byte hexByte;
            foreach (string hexSubstring in StringExtensions.EnumerateByLength(path, 3))
            {
                if (byte.TryParse(hexSubstring, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hexByte))
                {
                    networkPath.Add(hexByte);
                }
            }

            return networkPath.ToArray();
        }

        /// <summary>
        /// Asks RSLinx to build two DTSAs from the same path string, one for PCCC (last argument 0)
        /// and one for CIP (last argument 1). A failure on either stops at that point with RSLinx's
        /// error text, and the finally block reports the outcome to the completion handler once.
        /// </summary>
        private void CreateDtsaUsingRSLinx(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            uint errorCode = 0;
            Result resultInfo = Result.GetSuccessResult();
            OnCommStatusChange(StatusConnection.Offline);

            try
            {
                IntPtr dtsaPTR = NativeMethods.DTL_CreateDtsaFromPathString(path, ref errorCode, 0);
                if (errorCode != 0)
                {
                    StringBuilder errorText = new StringBuilder(1024);
                    NativeMethods.DTL_ERROR_S(errorCode, errorText, errorText.Capacity);
                    resultInfo = new Result(
                        "error from DTL_CreateDtsaFromPathString (PCCC)",
                        LORLEVEX.Comm.RSLinx.Properties.Resources.RSLinxErrorCaption,
                        errorText.ToString());
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Unsuccessful RSLinx CreateDtsaFromPathString: " + errorText + " for PCCC DTSA"); }
                    return;
                }

                this.DtsaPccc = dtsaPTR;
                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Successful RSLinx CreateDtsaFromPathString for PCCC DTSA = " + ReadDtsa(dtsaPTR).ToByteString()); }

                // errorCode is reused by reference; the earlier success left it 0, so a non-zero
                // value here comes from this call.
                dtsaPTR = NativeMethods.DTL_CreateDtsaFromPathString(path, ref errorCode, 1); //even if CIP, it may not be a CIP connection!
                if (errorCode != 0)
                {
                    StringBuilder errorText = new StringBuilder(1024);
                    NativeMethods.DTL_ERROR_S(errorCode, errorText, errorText.Capacity);
                    resultInfo = new Result(
                        "error from DTL_CreateDtsaFromPathString (CIP)",
                        LORLEVEX.Comm.RSLinx.Properties.Resources.RSLinxErrorCaption,
                        errorText.ToString());
                    if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Unsuccessful RSLinx CreateDtsaFromPathString: " + errorText + " for CIP DTSA"); }
                    return;
                }

                this.DtsaCip = dtsaPTR;
                if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Successful RSLinx CreateDtsaFromPathString for CIP DTSA = " + ReadDtsa(dtsaPTR).ToByteString()); }

                OnCommStatusChange(StatusConnection.Online);
            }
            catch (Exception ex)
            {
                resultInfo = ex.GetAsResult();
            }
            finally
            {
                connectCompleteHandler(new Response<CommConnection>(connectUserToken, resultInfo, this, DateTime.Now));
            }
        }

        /// <summary>
        /// Copies DTL_GET_DTSA_SIZE_MAX bytes from the DTSA; used only for the debug log lines
        /// above.
        /// </summary>
        private static byte[] ReadDtsa(IntPtr dtsaPointer)
        {
            int dtsaSize = NativeMethods.DTL_GET_DTSA_SIZE_MAX();
            byte[] dtsaBytes = new byte[dtsaSize];
            Marshal.Copy(dtsaPointer, dtsaBytes, 0, dtsaSize);
            return dtsaBytes;
        }

        /// <summary>
        /// Runs on the worker. It wraps the message in a MessageHandler, queues it by priority
        /// under the lock, and then lets SendNextMessage decide whether it can go out now.
        /// </summary>
        private void SendMessage_Thread(OnlineResponseMessage message, Action<OnlineResponseMessage> callback)
        {
            Type t = message.OriginalMessage.GetType();
            if (t == typeof(CipMessage) || t == typeof(DpiMessage) || t == typeof(PcccMessage))
            {
                MessageHandler messageHandler = null;
                try
                {
                    // queue up the message
                    messageHandler = new MessageHandler();
                    messageHandler.Message = message;
                    messageHandler.Handler = callback;

                    lock (m_lockObjectForMessages)
                    {
                        switch (message.OriginalMessage.Priority)
                        {
                            case MessagePriority.Critical:
                                m_pendingCriticalMessageQueue.Enqueue(messageHandler);
                                break;

                            case MessagePriority.High:
                                m_pendingHighMessageQueue.Enqueue(messageHandler);
                                break;

                            // Any priority other than Critical or High, including unknown values,
                            // is queued as normal.
                            default:
                            case MessagePriority.Normal:
                                m_pendingNormalMessageQueue.Enqueue(messageHandler);
                                break;
                        }
                    }

                    // Once queued, the handler belongs to the queue; clearing the local keeps the
                    // finally block from disposing it, which happens only if queuing threw.
                    messageHandler = null; // so it does not get disposed
                }
                finally
                {
                    if (messageHandler != null)
                    {
                        messageHandler.Dispose();
                    }
                }

                SendNextMessage();
            }
            else
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unknown message type = " + message.GetType().Name);
                }
                Debug.Fail("Should never get this message");
            }
        }

        /// <summary>
        /// Maps a PCCC-range status to a PcccResult. Listed STS codes give status byte iostatus -
        /// 0x100, so 0x120 gives 0x20; listed EXT codes give status 0xF with extended byte iostatus
        /// - 0x200, so 0x205 gives 0x05. Anything else becomes a general Result with RSLinx's error
        /// text and is logged.
        /// </summary>
        private static Result DecodeRSLinxPcccError(uint iostatus, OnlineMessage originalMessage)
        {
            if (iostatus == 0)
            {
                Logger.Instance.Error("iostatus should NOT be zero");
            }

            if (iostatus <= 0x100 || iostatus >= 0x300)
            {
                Logger.Instance.Error("iostatus should be greater than 0x100 and less than 0x300");
            }

            // Zero is logged above as unexpected and then treated as success.
            if (iostatus == 0)
            {
                return Result.GetSuccessResult();
            }

            var pcccMessage = originalMessage as PcccMessage;
            NativeMethods.RSLinxPcccError statusCode = (NativeMethods.RSLinxPcccError)(int)iostatus;
            switch (statusCode)
            {
                case NativeMethods.RSLinxPcccError.PCCCSTS01:
                case NativeMethods.RSLinxPcccError.PCCCSTS02:
                case NativeMethods.RSLinxPcccError.PCCCSTS03:
                case NativeMethods.RSLinxPcccError.PCCCSTS04:
                case NativeMethods.RSLinxPcccError.PCCCSTS05:
                case NativeMethods.RSLinxPcccError.PCCCSTS06:
                case NativeMethods.RSLinxPcccError.PCCCSTS07:
                case NativeMethods.RSLinxPcccError.PCCCSTS08:
                case NativeMethods.RSLinxPcccError.PCCCSTS10:
                case NativeMethods.RSLinxPcccError.PCCCSTS20:
                case NativeMethods.RSLinxPcccError.PCCCSTS30:
                case NativeMethods.RSLinxPcccError.PCCCSTS40:
                case NativeMethods.RSLinxPcccError.PCCCSTS50:
                case NativeMethods.RSLinxPcccError.PCCCSTS60:
                case NativeMethods.RSLinxPcccError.PCCCSTS70:
                case NativeMethods.RSLinxPcccError.PCCCSTS80:
                case NativeMethods.RSLinxPcccError.PCCCSTS90:
                case NativeMethods.RSLinxPcccError.PCCCSTSA0:
                case NativeMethods.RSLinxPcccError.PCCCSTSA2:
                case NativeMethods.RSLinxPcccError.PCCCSTSA4:
                case NativeMethods.RSLinxPcccError.PCCCSTSA5:
                case NativeMethods.RSLinxPcccError.PCCCSTSA7:
                case NativeMethods.RSLinxPcccError.PCCCSTSA8:
                case NativeMethods.RSLinxPcccError.PCCCSTSA9:
                case NativeMethods.RSLinxPcccError.PCCCSTSB0:
                case NativeMethods.RSLinxPcccError.PCCCSTSC0:
                    return new PcccResult((byte)(iostatus - 0x100), 0, pcccMessage);
                case NativeMethods.RSLinxPcccError.PCCCEXT01:
                case NativeMethods.RSLinxPcccError.PCCCEXT02:
                case NativeMethods.RSLinxPcccError.PCCCEXT03:
                case NativeMethods.RSLinxPcccError.PCCCEXT04:
                case NativeMethods.RSLinxPcccError.PCCCEXT05:
                case NativeMethods.RSLinxPcccError.PCCCEXT06:
                case NativeMethods.RSLinxPcccError.PCCCEXT07:
                case NativeMethods.RSLinxPcccError.PCCCEXT08:
                case NativeMethods.RSLinxPcccError.PCCCEXT09:
                case NativeMethods.RSLinxPcccError.PCCCEXT0A:
                case NativeMethods.RSLinxPcccError.PCCCEXT0B:
                case NativeMethods.RSLinxPcccError.PCCCEXT0C:
                case NativeMethods.RSLinxPcccError.PCCCEXT0D:
                case NativeMethods.RSLinxPcccError.PCCCEXT0E:
                case NativeMethods.RSLinxPcccError.PCCCEXT0F:
                case NativeMethods.RSLinxPcccError.PCCCEXT10:
                case NativeMethods.RSLinxPcccError.PCCCEXT11:
                case NativeMethods.RSLinxPcccError.PCCCEXT12:
                case NativeMethods.RSLinxPcccError.PCCCEXT13:
                case NativeMethods.RSLinxPcccError.PCCCEXT14:
                case NativeMethods.RSLinxPcccError.PCCCEXT15:
                case NativeMethods.RSLinxPcccError.PCCCEXT16:
                case NativeMethods.RSLinxPcccError.PCCCEXT17:
                case NativeMethods.RSLinxPcccError.PCCCEXT18:
                case NativeMethods.RSLinxPcccError.PCCCEXT19:
                case NativeMethods.RSLinxPcccError.PCCCEXT1A:
                case NativeMethods.RSLinxPcccError.PCCCEXT1B:
                    return new PcccResult(0xF, (byte)(iostatus - 0x200), pcccMessage);
                default:
                    {
                        StringBuilder errorText = new StringBuilder(1024);
                        NativeMethods.DTL_ERROR_S(iostatus, errorText, errorText.Capacity);
                        var ret = new Result("unknown PCCC error - " + Math2.ToHexString(iostatus), 
                                           LORLEVEX.Comm.Properties.Resources.CommunicationsErrorCaption,
                                           errorText.ToString());
                        Logger.Instance.Error(ret);
                        return ret;
                    }
            }
        }

        /// <summary>
        /// Maps a CIP-range status to a CipResult whose general status is the low byte, so 0x405
        /// gives 0x05, with the extended status bytes copied by ProcessIOStatusError attached.
        /// </summary>
        private static Result DecodeRSLinxCipError(uint iostatus, byte[] extendedStatus, OnlineMessage originalMessage)
        {
            if (iostatus == 0)
            {
                Logger.Instance.Error("iostatus should NOT be zero");
            }

            if (iostatus <= 0x400 || iostatus >= 0x800)
            {
                Logger.Instance.Error("iostatus should be greater than 0x400 and less than 0x800");
            }

            if (iostatus == 0)
            {
                return Result.GetSuccessResult();
            }

            int firstStatusByte = (int)(iostatus & 0xFF);
            return new CipResult((byte)firstStatusByte, extendedStatus, originalMessage as CipMessage);
        }

        #endregion RSLinx Thread

        #region Message Stuff

        /// <summary>
        /// Messages handed to RSLinx and awaiting their callback, keyed by context number; its
        /// Count limits how many more SendNextMessage may send.
        /// </summary>
        private Dictionary<uint, MessageHandler> m_activeMessageDictionary = new Dictionary<uint, MessageHandler>();

        /// <summary>
        /// Pending critical messages, served first but at most two in a row while other work waits.
        /// </summary>
        private Queue<MessageHandler> m_pendingCriticalMessageQueue = new Queue<MessageHandler>();

        /// <summary>
        /// Pending high-priority messages, served between critical runs and at most two before a
        /// waiting normal message.
        /// </summary>
        private Queue<MessageHandler> m_pendingHighMessageQueue = new Queue<MessageHandler>();

        /// <summary>
        /// Pending normal messages, served when no critical or high message may go first.
        /// </summary>
        private Queue<MessageHandler> m_pendingNormalMessageQueue = new Queue<MessageHandler>();

        #region Message Sending Logic

        /// <summary>
        /// Moves pending messages into RSLinx until the active count reaches the maximum or the
        /// queues are empty. It does nothing while Offline or Unknown, leaving messages queued. For
        /// example, with five critical, one high and one normal waiting and room for all, the order
        /// is C, C, H, C, C, N, C.
        /// </summary>
        private void SendNextMessage()
        {
            lock (m_lockObjectForMessages)
            {
                if (Status == StatusConnection.Offline || Status == StatusConnection.Unknown)
                {
                    return;
                }

                while (m_activeMessageDictionary.Count < m_maximumActiveMessages)
                {
                    if (m_pendingCriticalMessageQueue.Count == 0
                        && m_pendingHighMessageQueue.Count == 0
                        && m_pendingNormalMessageQueue.Count == 0)
                    {
                        break;
                    }

                    MessageHandler messageHandler = null;
                    int error = 0;
                    try
                    {
                        // Each critical send adds to its counter; high and normal sends reset it,
                        // so critical messages cannot hold back the other queues for more than two
                        // sends.
                        if (m_criticalMessagesSent < 2 && m_pendingCriticalMessageQueue.Count > 0)
                        {
                            // dequeue a critical message from the array
                            messageHandler = m_pendingCriticalMessageQueue.Dequeue();
                            m_criticalMessagesSent++;
                        }
                        else if (m_highMessagesSent < 2 && m_pendingHighMessageQueue.Count > 0)
                        {
                            messageHandler = m_pendingHighMessageQueue.Dequeue();
                            m_highMessagesSent++;
                            m_criticalMessagesSent = 0;
                        }
                        else if (m_pendingNormalMessageQueue.Count > 0)
                        {
                            messageHandler = m_pendingNormalMessageQueue.Dequeue();
                            m_criticalMessagesSent = 0;
                            m_highMessagesSent = 0;
                        }

                        // reset the critical message priority counter so that we start again with critical messages
                        if (messageHandler == null)
                        {
                            m_criticalMessagesSent = 0;
                            m_highMessagesSent = 0;
                            continue;
                        }

                        Type t = messageHandler.Message.OriginalMessage.GetType();

                        if (t == typeof(CipMessage))
                        {
                            error = SendCipMessage(messageHandler);
                        }
                        else if (t == typeof(DpiMessage))
                        {
                            error = SendDpiPcccMessage(messageHandler);
                        }
                        else if (t == typeof(PcccMessage))
                        {
                            error = SendPcccMessage(messageHandler);
                        }
                        else
                        {
                            if (Logger.Instance.IsErrorEnabled)
                            {
                                Logger.Instance.Error(ConnectionPath + Environment.NewLine + "Unknown Message Object in SendNextMessage");
                            }

                            Debug.Fail("Unknown Message Object in SendNextMessage");
                            messageHandler.Message.Result = new Result(
                                "Unknown Message Object in SendNextMessage",
                                LORLEVEX.Comm.Properties.Resources.CommunicationsErrorCaption,
                                LORLEVEX.Comm.RSLinx.Properties.Resources.UnkMessage);
                            
                            LogAndCallback(messageHandler);
                            messageHandler.Dispose();
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A throw before a handler was dequeued leaves error at 0, so nothing is
                        // answered; otherwise the exception becomes the message's Result.
                        if (messageHandler.IsNotNull())
                        {
                            error = 1;
                            messageHandler.Message.Result = ex.GetAsResult();
                            //NOTE: logging, etc, done in code below
                        }
                    }

                    // A failed send was already removed from the active dictionary by
                    // ErrorSendingMessage, so it is answered and disposed here and the loop goes
                    // on with the next message.
                    if (error != 0 && messageHandler.IsNotNull())
                    {
                        LogAndCallback(messageHandler);
                        messageHandler.Dispose();
                    }
                }
            }
        }

        #region PCCC methods

        /// <summary>
        /// Wraps a DPI request in a PCCC command packet: LSAP byte, count byte, path, service,
        /// class, instance, attribute and optional service data, with the numbers in the machine's
        /// byte order from BitConverter. The context is registered before the call so a fast
        /// callback can already find it.
        /// </summary>
        private int SendDpiPcccMessage(MessageHandler messageHandler)
        {
            //  Total length of DST,SRC,LSAP command packet, LESS 2 bytes since
            //  we do NOT include the length word or the destination link id word
            List<byte> cmdPkt = new List<byte>();
            cmdPkt.Add(0x95);  //LSAP = 149;
            cmdPkt.Add(0); //Count ByTE Calculated below

            // PCCC command packet as follows:
            DpiMessage dpiMsg = messageHandler.Message.OriginalMessage as DpiMessage;
            cmdPkt.AddRange(dpiMsg.Path);
            cmdPkt.Add((byte)dpiMsg.ServiceType);
            cmdPkt.AddRange(BitConverter.GetBytes((short)dpiMsg.ClassNumber));
            cmdPkt.AddRange(BitConverter.GetBytes(dpiMsg.InstanceNumber));
            cmdPkt.AddRange(BitConverter.GetBytes((short)dpiMsg.AttributeNumber));
            if (dpiMsg.ServiceData != null)
            {
                cmdPkt.AddRange(dpiMsg.ServiceData);
            }

            // The count excludes the LSAP and count bytes, so a 14-byte packet gets a count of 12;
            // the cast keeps only the low 8 bits.
            cmdPkt[1] = (byte)(cmdPkt.Count - 2);
            uint context = AddActiveMessage(messageHandler);
            int m_errorCode;

            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder messageText = new StringBuilder();
                using (StringWriter sw = new StringWriter(messageText, CultureInfo.InvariantCulture))
                {
                    sw.NewLine = Environment.NewLine + "\t";
                    sw.WriteLine("Sending DPI message via DTL_PCCC_MSG_CB");
                    sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", context));
                    sw.WriteLine(ConnectionPath);
                    Logger.Instance.Render(dpiMsg, sw);
                    Logger.Instance.Debug(messageText.ToString());
                }
            }

            m_errorCode = NativeMethods.DTL_PCCC_MSG_CB(
                    DtsaPccc,
                    15,
                    cmdPkt.ToArray(),
                    (uint)cmdPkt.Count,
                    messageHandler.ResponseDataIntPtr,
                    messageHandler.ResponseSizeIntPtr,
                    dpiMsg.Timeout,
                    m_callbackClass.CallbackPointer,
                    context);

            // A non-zero return means RSLinx did not accept the message and will not call back, so
            // the context is released now.
            if (m_errorCode != 0)
            {
                ErrorSendingMessage(messageHandler, context, m_errorCode, "DTL_PCCC_MSG_CB");
            }

            return m_errorCode;
        }

        private int SendPcccMessage(MessageHandler messageHandler)
        {
            uint size = 0;
            PcccMessage pcccMsg = messageHandler.Message.OriginalMessage as PcccMessage;
            // A PcccMessage with no data is sent with a size of 0.
            if (pcccMsg.Data != null)
            {
                size = (uint)pcccMsg.Data.Length;
            }

            uint context = AddActiveMessage(messageHandler);
            int m_errorCode;

            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder messageText = new StringBuilder();
                using (StringWriter sw = new StringWriter(messageText, CultureInfo.InvariantCulture))
                {
                    sw.NewLine = Environment.NewLine + "\t";
                    sw.WriteLine("Sending PCCC message via DTL_PCCC_MSG_CB");
                    sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", context));
                    sw.WriteLine(ConnectionPath);
                    Logger.Instance.Render(pcccMsg, sw);
                    Logger.Instance.Debug(messageText.ToString());
                }
            }

            m_errorCode = NativeMethods.DTL_PCCC_MSG_CB(
                    DtsaPccc,
                    pcccMsg.CMD,
                    pcccMsg.Data,
                    size,
                    messageHandler.ResponseDataIntPtr,
                    messageHandler.ResponseSizeIntPtr,
                    pcccMsg.Timeout,
                    m_callbackClass.CallbackPointer,
                    context);

            if (m_errorCode != 0)
            {
                ErrorSendingMessage(messageHandler, context, m_errorCode, "DTL_PCCC_MSG_CB");
            }

            return m_errorCode;
        }

        #endregion PCCC methods

        #region CIP Methods

        /// <summary>
        /// Picks the route for a CIP message: the connected session when one is marked open, the
        /// CIP DTSA when it holds the atype set by CreateDtsaInMemory, and otherwise the PCCC DTSA.
        /// The last route sets CipSentViaPccc so RSLinxCallback decodes the reply with
        /// ProcessCipByPcccResponse.
        /// </summary>
        private int SendCipMessage(MessageHandler messageHandler)
        {
            if (IsCipConnected)
            {
                return SendCipMessageViaCip(messageHandler, ConnectedDtsa);
            }

            if (DtsaCip != IntPtr.Zero && Marshal.ReadInt32(DtsaCip) == 110)
            {
                return SendCipMessageViaCip(messageHandler, DtsaCip);
            }

            messageHandler.CipSentViaPccc = true;
            return SendCipMessageViaPccc(messageHandler);
        }

        /// <summary>
        /// Sends a CIP service directly over the given DTSA with separate buffers for the response
        /// and the extended status, which ProcessIOStatusError reads on failure.
        /// </summary>
        private int SendCipMessageViaCip(MessageHandler messageHandler, IntPtr dtsa)
        {
            List<byte> ioi = new List<byte>();
            // The IOI gets a leading length byte of its length halved; a null IOI makes Count()
            // throw before any context is taken, and SendNextMessage's catch reports that as the
            // message's Result.
            ioi.Add((byte)(((CipMessage)messageHandler.Message.OriginalMessage).IOI.Count() / 2));
            ioi.AddRange(((CipMessage)messageHandler.Message.OriginalMessage).IOI);

            uint serviceDataLength = 0;
            if (((CipMessage)messageHandler.Message.OriginalMessage).ServiceData != null)
            {
                serviceDataLength = (uint)((CipMessage)messageHandler.Message.OriginalMessage).ServiceData.Length;
            }

            uint context = AddActiveMessage(messageHandler);
            int m_errorCode;

            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder messageText = new StringBuilder();
                messageText.AppendLine("Sending CIP message via DTL_CIP_MESSAGE_SEND_CB");
                messageText.AppendLine(string.Format(CultureInfo.InvariantCulture, "\tContext = 0x{0:X8}", context));
                messageText.AppendLine(ConnectionPath);
                RendererMap rendererMap = LogManager.GetRepository().RendererMap;
                messageText.Append(rendererMap.FindAndRender(messageHandler.Message.OriginalMessage));
                Logger.Instance.Debug(messageText.ToString());
            }

            m_errorCode = NativeMethods.DTL_CIP_MESSAGE_SEND_CB(
                        dtsa,
                        ((CipMessage)messageHandler.Message.OriginalMessage).ServiceNumber,
                        ioi.ToArray(),
                        ((CipMessage)messageHandler.Message.OriginalMessage).ServiceData,
                        serviceDataLength,
                        messageHandler.ResponseDataIntPtr,
                        messageHandler.ResponseSizeIntPtr,
                        messageHandler.ExtendedStatusDataIntPtr,
                        messageHandler.ExtendedStatusSizeIntPtr,
                        messageHandler.Message.OriginalMessage.Timeout,
                        m_callbackClass.CallbackPointer,
                        context);

            if (m_errorCode != 0)
            {
                ErrorSendingMessage(messageHandler, context, m_errorCode, "DTL_CIP_MESSAGE_SEND_CB");
            }

            return m_errorCode;
        }

        /// <summary>
        /// Sends CIP inside a PCCC command packet: two zero header bytes, the service number, an
        /// IOI length byte (0 when the IOI is null) with the IOI, and any service data. The reply
        /// comes back in the layout that ProcessCipByPcccResponse reads.
        /// </summary>
        private int SendCipMessageViaPccc(MessageHandler messageHandler)
        {
            List<byte> cipPacket = new List<byte>(256);
            cipPacket.Add(0); // length of packet from command to data
            cipPacket.Add(0); // See spec: IN PROGRESS = 0x01,  SUCCESSFUL = 0x02,  FAILED = 0x03,  UNDEFINED = 0xFF
            cipPacket.Add(((CipMessage)messageHandler.Message.OriginalMessage).ServiceNumber);
            if (((CipMessage)messageHandler.Message.OriginalMessage).IOI == null)
            {
                cipPacket.Add(0x00);
            }
            else
            {
                cipPacket.Add((byte)(((CipMessage)messageHandler.Message.OriginalMessage).IOI.Count() / 2)); // if required
                cipPacket.AddRange(((CipMessage)messageHandler.Message.OriginalMessage).IOI);
            }

            if (((CipMessage)messageHandler.Message.OriginalMessage).ServiceData != null)
            {
                cipPacket.AddRange(((CipMessage)messageHandler.Message.OriginalMessage).ServiceData);
            }

            uint context = AddActiveMessage(messageHandler);
            int m_errorCode;

            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder messageText = new StringBuilder();
                messageText.AppendLine("Sending CIP message via DTL_PCCC_MSG_CB");
                messageText.AppendLine(string.Format(CultureInfo.InvariantCulture, "\tContext = 0x{0:X8}", context));
                messageText.AppendLine(ConnectionPath);
                RendererMap rendererMap = LogManager.GetRepository().RendererMap;
                messageText.Append(rendererMap.FindAndRender(messageHandler.Message.OriginalMessage));
                Logger.Instance.Debug(messageText.ToString());
            }

            m_errorCode = NativeMethods.DTL_PCCC_MSG_CB(
                    DtsaPccc,
                    11,
                    cipPacket.ToArray(),
                    (uint)cipPacket.Count,
                    messageHandler.ResponseDataIntPtr,
                    messageHandler.ResponseSizeIntPtr,
                    messageHandler.Message.OriginalMessage.Timeout,
                    m_callbackClass.CallbackPointer,
                    context);

            if (m_errorCode != 0)
            {
                ErrorSendingMessage(messageHandler, context, m_errorCode, "DTL_PCCC_MSG_CB");
            }

            return m_errorCode;
        }

        #endregion

        /// <summary>
        /// Cleans up after RSLinx refused a send: frees the context slot, records the error text
        /// and the method that failed, and lets ProcessIOStatusError decide whether the status
        /// counts as a communications error, which changes the connection status unless the sender
        /// asked to ignore it.
        /// </summary>
        private void ErrorSendingMessage(MessageHandler messageHandler, uint currentContext, int result, string methodUsed)
        {
            RemoveActiveMessage(currentContext);
            StringBuilder errorText = new StringBuilder(1024);
            NativeMethods.DTL_ERROR_S((uint)result, errorText, errorText.Capacity);
            messageHandler.Message.Result = new RSLinxResult((uint)result, "error sending message")
            {
                Header = LORLEVEX.Comm.RSLinx.Properties.Resources.RSLinxErrorCaption,
                Message = errorText.ToString()
            };

            // in all cases, this is a result of an RSLinx error
            messageHandler.Message.Result.AppendLog(
                string.Format(CultureInfo.InvariantCulture, "Error occurred while attempting to send the message using {0}.", methodUsed));

            if (messageHandler.IsNotNull() && ProcessIOStatusError((uint)result, messageHandler))
            {
                if (!messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.IgnoreCommunicationError))
                {
                    OnCommStatusChange(StatusConnection.ConnectedWithCommErrors);
                }
            }
        }

        #endregion Message Sending Logic

        #endregion Message Stuff

        /////////////////////////////////////////////////////////////////////////
        //                      BEGIN DISCONNECT
        /////////////////////////////////////////////////////////////////////////

        // None of these methods can be called from the context on the 'main' thread.
        // When the DtsaPccc and DtsaCip items are allocated/freed, they should
        // be on the context of the worker thread. The reason for this is that if
        // we change context (happens inside DTL_CIP_CONNECTION_CLOSE, and perhaps other places)
        // then the thread that calls the function needs to be an STA thread
        public async Task DisconnectAsync()
        {
            if (Logger.Instance.IsDebugEnabled) { Logger.Instance.Debug("Entered RSLinxCommConnection.Disconnect()"); }
            // Cleared first so no new CIP send takes the connected route while the session is
            // closing. Because it is already false, a ConnectionClosed call from the status
            // callback only logs its warning and frees nothing, and the finally block below does
            // the freeing.
            IsCipConnected = false;

            if (ConnectedDtsa != IntPtr.Zero)
            {
                try
                {
                    // Replaced before the close call so the status reported for this close
                    // completes this source.
                    m_connectionProcessComplete = new TaskCompletionSource<ConnectionStatus>();
                    uint errorCode = NativeMethods.DTL_CIP_CONNECTION_CLOSE(ConnectionId, 5000);
                    if (errorCode != 0)
                    {
                        StringBuilder errorText = new StringBuilder(1024);
                        NativeMethods.DTL_ERROR_S(errorCode, errorText, errorText.Capacity);
                        if (Logger.Instance.IsErrorEnabled) { Logger.Instance.Error(ConnectionPath + Environment.NewLine + errorText); }
                        //Note: the call is asynchornous, 5 second timeout for server response.  If none, callback sent with code indicating timed out (DTL_CONN_TIMEOUT), inside that code connection status is changed.
                    }
                    else
                    {
                        // Only a Disconnected status counts as a clean close; anything else is
                        // logged, and the memory is freed in either case.
                        var status = await m_connectionProcessComplete.Task;
                        if (status != ConnectionStatus.Disconnected)
                        {
                            if (Logger.Instance.IsErrorEnabled) { Logger.Instance.Error(ConnectionPath + Environment.NewLine + "Unable to properly disconnect from RSLinx connected messaging"); }
                        }
                    }
                }
                finally
                {
                    // Runs whether the close succeeded, failed at once or threw, so ConnectedDtsa,
                    // Cip_connPtr and ConnectionId are always reset when this block is reached.
                    Marshal.FreeHGlobal(ConnectedDtsa);
                    Marshal.FreeHGlobal(Cip_connPtr);
                    ConnectedDtsa = IntPtr.Zero;
                    Cip_connPtr = IntPtr.Zero;
                    m_threadData.ConnectionId = 0;
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////
        //                      END DISCONNECT
        ///////////////////////////////////////////////////////////////////////

        private void ConnectComplete(Response<CommConnection> response)
        {
            // Completion handler for OpenThread: recovers the ValuePairClass from the user token,
            // stores the Response and releases the wait in Open.
            ValuePairClass valuePairClass = response.UserToken as ValuePairClass;
            valuePairClass.Response = response;
            valuePairClass.ResetEvent.Set();
        }

        #endregion Private

        #region UI

        /// <summary>
        /// Shows the RSLinx hardware configuration dialog in its own init and uninit pair,
        /// independent of any connection. Each failure is shown in a message box; a failed init
        /// stops before the dialog.
        /// </summary>
        public static void LaunchConfig()
        {
            // determine the message box options based on the reading direction of the UI culture
            MessageBoxOptions form_options = 0;
            // Right-to-left UI cultures get right-aligned, RTL-reading message boxes.
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                form_options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            int errorCode = NativeMethods.DTL_INIT_RSI(0, 940640517);

            if (errorCode != 0)
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S((uint)errorCode, errorText, errorText.Capacity);
                MessageBoxLocalized.Show(
                    errorText.ToString(),
                    Properties.Resources.RSLinxError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, 
                    MessageBoxDefaultButton.Button1,
                    form_options);
                return;
            }

            errorCode = NativeMethods.DTL_LaunchRSLinxHardwareConfigurationDialog();

            if (errorCode != 0)
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S((uint)errorCode, errorText, errorText.Capacity);
                MessageBoxLocalized.Show(
                    errorText.ToString(),
                    Properties.Resources.RSLinxError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    form_options);
            }

            // shut off RSLinx
            errorCode = NativeMethods.DTL_UNINIT(24);

            if (errorCode != 0)
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S((uint)errorCode, errorText, errorText.Capacity);
                MessageBoxLocalized.Show(
                    errorText.ToString(),
                    Properties.Resources.RSLinxError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    form_options);
            }
        }

        #endregion UI

        /// <summary>
        /// Logs a finished or cancelled message and starts its callback asynchronously; Handler
        /// must be non-null. Failures are logged when Info is enabled and everything when Debug is
        /// enabled, with the reply bytes and either the rendered Result or "(Success)".
        /// </summary>
        private static void LogAndCallback(MessageHandler messageHandler)
        {
            if ((!messageHandler.Message.Result.IsSuccess() && Logger.Instance.IsInfoEnabled) || Logger.Instance.IsDebugEnabled)
            {
                StringBuilder messageText = new StringBuilder();
                using (StringWriter sw = new StringWriter(messageText, CultureInfo.InvariantCulture))
                {
                    sw.NewLine = Environment.NewLine + "\t";
                    sw.WriteLine("Received Callback (message completed or canceled)");
                    sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", messageHandler.UserData));
                    if (messageHandler.Message.Data.IsNotNull())
                    {
                        sw.WriteLine();
                        sw.Write("Response = ");
                        sw.Write(messageHandler.Message.Data.ToByteString());
                    }

                    if (!messageHandler.Message.Result.IsSuccess())
                    {
                        sw.WriteLine();
                        Logger.Instance.Render(messageHandler.Message.Result, sw);
                    }
                    else
                    {
                        sw.WriteLine();
                        sw.Write("(Success)");
                    }

                    // Successes and failures the sender marked with SuppressErrorMessage go to the
                    // Debug level; other failures go to Info.
                    if (messageHandler.Message.Result.IsSuccess() || messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.SuppressErrorMessage))
                    {
                        Logger.Instance.Debug(messageText.ToString());
                    }
                    else
                    {
                        Logger.Instance.Info(messageText.ToString());
                    }
                }
            }

            // Runs the caller's callback asynchronously, so it never runs inside the message lock
            // or on the native callback thread.
            messageHandler.Handler.BeginInvoke(messageHandler.Message);
        }
    }
}
