/*
 * Adapts the native DTL driver interface to the CommConnection contract for sending PCCC, DPI and
 * CIP messages. The constructor starts an STA background thread that initializes the driver and
 * pumps a PostableContext loop. Open and sends are posted to that loop, and after Dispose ends it
 * the thread releases the native handles kept in ThreadData. Messages wait in three priority
 * queues, then move into a dictionary keyed by a context number that the driver hands back to
 * RSLinxCallback, which decodes the reply, calls back and refills the slot. ConnectAsync and
 * DisconnectAsync manage an optional connected CIP session through ConnectedStatusProcessing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LORLEVEX.Comm.RSLinxEnterprise.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using log4net;
namespace LORLEVEX.Comm.RSLinxEnterprise
{
    /// <summary>
    /// Communications Connection to an RSLinx Enterprise PLC.
    /// </summary>
    public class RSLECommConnection : CommConnection, ICipConnectedMessaging
    {
        /// <summary>
        /// A timer used to initiate periodic communications with an otherwise idle connection.
        /// </summary>
        /// <remarks>
        /// The timer only holds a weak reference to this class so that an active timer will not
        /// prevent garbage collection.
        /// </remarks>
        private System.Threading.Timer m_statusTimer;
        /// <summary>
        /// Path passed to the driver. It is either a "!!!CIPPATH!!!" path kept as given, or a
        /// machine!network path whose machine part ValidatePath has replaced with the local machine
        /// name.
        /// </summary>
        private string m_connectionPath;
        /// <summary>
        /// Text for display. It equals m_connectionPath except for CIP-encoded paths, where
        /// ConvertCipToRswhoPath rebuilds a backslash path and returns an empty string for segments
        /// it does not handle.
        /// </summary>
        private string m_displayPath;
        /// <summary>
        /// Built on the first read of SupportedConnectionTypes and returned unchanged afterwards.
        /// </summary>
        private ReadOnlyCollection<Guid> m_supportedConnections;
        /// <summary>
        /// Next context number given to the driver with a send and used as the key of
        /// m_activeMessageDictionary. It is seeded randomly in the constructor and incremented
        /// under the message lock, so it wraps from uint.MaxValue to zero.
        /// </summary>
        private uint m_nextContext;
        /// <summary>
        /// Critical messages SendNextMessage has sent in a row; once it reaches two, a pending high
        /// or normal message gets the next slot.
        /// </summary>
        private byte m_criticalMessagesSent;
        /// <summary>
        /// High messages sent since the last normal one; once it reaches two, a pending normal
        /// message gets the next slot, and sending it resets both counters.
        /// </summary>
        private byte m_highMessagesSent;
        /// <summary>
        /// Worker thread that owns the driver session; SendMessage and RSLinxCallback compare it
        /// with the current thread to choose between running work inline and posting it.
        /// </summary>
        private Thread m_rslinxThread;
        /// <summary>
        /// State shared with the static RSLinxThread method, which receives it as its start
        /// parameter; it holds the native handles so the thread can release them after its loop
        /// ends.
        /// </summary>
        private ThreadData m_threadData;
        /// <summary>
        /// Holds the delegates whose function pointers are passed to the driver as the completion
        /// and connection-status callbacks.
        /// </summary>
        private RSLECallbackClass m_callbackClass;
        /// <summary>
        /// Handle to the status delegate from RSLECallbackClass.Create; while allocated it keeps
        /// the delegate reachable, so the function pointer given to DTL_CIP_CONNECTION_OPEN stays
        /// valid until Dispose frees it.
        /// </summary>
        private GCHandle m_statusCallbackGCHandle;
        /// <summary>
        /// Handle to the completion delegate whose pointer goes with every send; Dispose frees it
        /// together with the status handle.
        /// </summary>
        private GCHandle m_gchandle;
        /// <summary>
        /// Caller's delegate from ConnectAsync; ConnectedStatusProcessing passes every connection
        /// event to it, so drops after the session is up are reported as well.
        /// </summary>
        private Action<Response<ConnectionStatus>> m_connectionStatusMessageHandler;
        /// <summary>
        /// Indicates whether the CommConnection has established a connected messaging connection and is able to send or
        ///             receive messages.
        /// </summary>
        /// <returns>True if the CommConnection can send and receive messages, otherwise false.</returns>
        public bool IsCipConnected
        {
            // Stored in ThreadData behind a volatile field, because the driver's status callback
            // writes it while sends and DisconnectAsync read it from other threads.
            get { return m_threadData.IsCipConnected; }
            protected set { m_threadData.IsCipConnected = value; }
        }
        /// <summary>
        /// Address used for PCCC sends, DPI sends and CIP requests tunnelled through PCCC; one of
        /// the two CreateDtsa methods sets it during Open, and RSLinxThread releases it when its
        /// loop ends.
        /// </summary>
        internal IntPtr DtsaPccc
        {
            get { return m_threadData.DtsaPccc; }
            set { m_threadData.DtsaPccc = value; }
        }
        /// <summary>
        /// Address used for unconnected CIP sends and as the base for DTL_CIP_CONNECTION_OPEN;
        /// ConnectAsync also reads a 32-bit value at byte offset 4 of it to fill the connected
        /// address.
        /// </summary>
        internal IntPtr DtsaCip
        {
            get { return m_threadData.DtsaCip; }
            set { m_threadData.DtsaCip = value; }
        }
        /// <summary>
        /// Maximum number of simultaneous messages allowed.  Currently defaults to 4.
        /// </summary>
        private uint m_maximumActiveMessages = 4;
        /// <summary>
        /// object for synchronizing access to all message handling related members such as
        /// activeMessageList, pendingMessageList, etc.
        /// </summary>
        private object m_lockObjectForMessages = new object();
        /// <summary>
        /// Messages already handed to the driver and waiting for its callback, keyed by context
        /// number; SendNextMessage compares its Count with m_maximumActiveMessages.
        /// </summary>
        private Dictionary<uint, MessageHandler> m_activeMessageDictionary = new Dictionary<uint, MessageHandler>();
        /// <summary>
        /// Pending messages waiting for a free slot, one queue per priority; SendMessage_Thread
        /// puts Critical and High into their own queues and every other priority into the normal
        /// queue.
        /// </summary>
        private Queue<MessageHandler> m_pendingCriticalMessageQueue = new Queue<MessageHandler>();
        private Queue<MessageHandler> m_pendingHighMessageQueue = new Queue<MessageHandler>();
        private Queue<MessageHandler> m_pendingNormalMessageQueue = new Queue<MessageHandler>();
        /// <summary>
        /// Used as a synchronization mechanism to wait for the RSLinx Cip messaging connection process to complete either
        /// succesfully or unsuccessfully.
        /// </summary>
        private TaskCompletionSource<ConnectionStatus> m_connectionProcessComplete = null;
        /// <summary>
        /// Construction blocks until the worker thread is ready, because later methods read
        /// m_threadData.Context, which that thread assigns before it sets ResetEvent.
        /// </summary>
        public RSLECommConnection()
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("RSLECommConnection created");
            }
            m_threadData = new ThreadData();
            // Created stopped, with infinite due time and period, and started only by Open. The
            // state object is a WeakReference so that the timer does not root this connection.
            m_statusTimer = new System.Threading.Timer(StatusTimer_Tick, new WeakReference(this), Timeout.Infinite, Timeout.Infinite);
            m_threadData.CipConnectionTimeoutDefaultValue = 5000;
            m_threadData.CipConnectionRpiDefaultValue = 7500;
            m_threadData.CipConnectionMaxPacketSize = 504;
            // The creating thread's cultures are captured so that the worker thread and
            // RSLinxCallback can format text the same way.
            m_threadData.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            m_threadData.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            // Random.Next(Int32.MaxValue) returns 0 to 2147483646, so the first context number
            // always lies in the lower half of the uint range.
            Random random = new Random();
            m_nextContext = (uint) random.Next(Int32.MaxValue);
            // Create hands back both GCHandles through out parameters; they stay allocated until
            // Dispose.
            m_callbackClass = RSLECallbackClass.Create(this, out m_gchandle, out m_statusCallbackGCHandle);
            m_rslinxThread = new Thread(RSLinxThread);
            m_rslinxThread.Name = "RSLinx Enterprise (ThreadId = " + m_rslinxThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture) + ")";
            m_rslinxThread.IsBackground = true;
            // The apartment state has to be set before Start; the thread then runs a Windows Forms
            // message loop.
            m_rslinxThread.SetApartmentState(ApartmentState.STA);
            m_rslinxThread.Start(m_threadData);
            // RSLinxThread sets this event only after the driver initialized and the
            // PostableContext exists. If initialization fails the thread returns without
            // signalling, and after 15000 ms the constructor throws.
            if (!m_threadData.ResetEvent.WaitOne(15000))
            {
                throw new CommException("Could not start the RSLinx thread");
            }
        }
        /// <summary>
        /// ExitThread makes Application.Run on the worker return, after which RSLinxThread closes
        /// any CIP session, releases both addresses and uninitializes the driver on its own thread.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Context stays null when the worker never got past driver initialization.
            if (m_threadData.Context.IsNotNull())
            {
                m_threadData.Context.ExitThread();
            }
            // Both handles are allocated together in RSLECallbackClass.Create, so checking one
            // covers the other; they are freed whether or not disposing is true.
            if (m_gchandle.IsAllocated)
            {
                m_gchandle.Free();
                m_statusCallbackGCHandle.Free();
            }
            // With disposing false, only the steps above and the flag reset below run.
            if (disposing)
            {
                m_statusTimer.Dispose();
                m_threadData.Dispose();
                // Waits at most 1500 ms for the worker to finish its cleanup; disposal continues
                // even if it has not finished.
                m_rslinxThread.Join(1500);
                m_rslinxThread = null;
                m_threadData.ResetEvent.Close();
                m_threadData.ResetEvent = null;
            }
            IsCipConnected = false;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Gets the connection path as required by the communicatoins API for trying to connect.
        /// </summary>
        /// <returns>A path as a <see cref="string"/></returns>
        public override string ConnectionPath
        {
            get { return m_connectionPath; }
        }
        /// <summary>
        /// Gets a representation of connection path suitable for displaying to the user.
        /// </summary>
        /// <returns>A path as a <see cref="string"/></returns>
        public override string ConnectionPathDisplay
        {
            get { return m_displayPath; }
        }
        /// <summary>
        /// Caps the size of m_activeMessageDictionary in SendNextMessage. A new value takes effect
        /// at the next pump and does not cancel messages that are already active.
        /// </summary>
        public override uint MaximumOutstandingMessages
        {
            get { return m_maximumActiveMessages; }
            set
            {
                // Zero is rejected because no message could ever be sent; there is no upper bound.
                if (value == 0)
                {
                    throw new ArgumentOutOfRangeException("value", "value must be greater than zero");
                }
                m_maximumActiveMessages = value;
            }
        }
        /// <summary>
        /// Gets the human readable name of this software communications package.
        /// </summary>
        /// <remarks>
        /// Examples would be ControlLogix 5000, RSLinx Enterprise, etc...
        ///   </remarks>
        /// <returns>A human readable string representation of this communications package</returns>
        public override string Name
        {
            get
            {
                return "RSLinx Enterprise";
            }
        }
        /// <summary>
        /// Rewrites a machine!network path so its machine part is this computer's name. Example: on
        /// a computer named MYPC, "HOST2!Net\1" becomes "MYPC!Net\1", while "MYPC!Net\1" is
        /// returned as it is.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Literals should be localized", MessageId = "path", Justification = "There should not be any exceptions thrown with this method")]
        private static Response<string> ValidatePath(string path)
        {
            Guard.ArgumentNotNull(path, "path");
            // Paths with this prefix are returned unchanged, without the machine-name check.
            if (path.StartsWith("!!!CIPPATH!!!", StringComparison.Ordinal))
            {// ok for already validated in memory paths
                return new Response<string>(path);
            }
            string machineName = Environment.MachineName;
            int bangLoc = path.IndexOf('!');
            // IndexOf returns -1 when there is no '!' and 0 when the path starts with one; both
            // leave no machine name, so both produce a failed Response.
            if (bangLoc <= 0)
            {
                Result result1 = new Result("missing '!' in path to separate machine name from network path",
                                            Resources.PathNotValid,
                                            String.Format(CultureInfo.CurrentCulture, Resources.ThePathIsNotAValidPathX0, path));
                return new Response<string>(result1);
            }
            string networkName = path.Substring(0, bangLoc);
            // The string comparison is ordinal and case-sensitive, so a name that differs only in
            // case still goes through the Replace below.
            if (networkName == machineName)
            {
                return new Response<string>(path);
            }
            path = path.Replace(networkName + "!", Environment.MachineName + "!");
            return new Response<string>(path);
        }
        /// <summary>
        /// Opens unconnected messaging: validates the path, derives the display path, then has the
        /// worker thread build the PCCC and CIP addresses while the caller blocks. A null path
        /// throws through Guard, an empty one throws ArgumentException, and an invalid one returns
        /// a failed Result without contacting the driver.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception", Justification = "Resource authors, not resource consumers, shoudl take care to handle recoverable errors.")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception", Justification = "Resource authors, not resource consumers, shoudl take care to handle recoverable errors.")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        public override Result Open(string path)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Entering Open() method for: " + path);
            }
            Guard.ArgumentNotNull(path, "path");
            // Guard has already rejected null, so this check only catches the empty string.
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentException(@"path must be a valid RSLinx path.  It cannot be blank.", "path");
            }
            Response<string> validPath = ValidatePath(path);
            if (!validPath.Result.IsSuccess())
            {
                return validPath.Result;
            }
            // Stored before the worker runs, because ConnectionPath appears in later log text and
            // OpenThread receives the same value.
            m_connectionPath = validPath.Data;
            // Only CIP-encoded paths need converting for display; a conversion that meets an
            // unhandled segment leaves an empty display path.
            if (m_connectionPath.StartsWith("!!!CIPPATH!!!", StringComparison.Ordinal))
            {//convert a CIP path to an RSWHO path
                m_displayPath = ConvertCipToRswhoPath(m_connectionPath);
            }
            else
            {
                m_displayPath = m_connectionPath;
            }
            // open RSLinx in the worker thread, using an object for the closure that encapsulates a ManualResetEvent so that this code
            // can wait for the response signal
            ValuePairClass message = new ValuePairClass();
            // ConnectComplete sets this event once the worker has stored its Response in the same
            // object.
            message.ResetEvent = new ManualResetEvent(false);
            // OpenThread runs on the worker thread with ConnectComplete as its completion handler,
            // and the ValuePairClass travels along as the user token.
            m_threadData.Context.Post<object, string, Action<Response<CommConnection>>>(OpenThread,
                                                                                        message, m_connectionPath,
                                                                                        ConnectComplete);
            // The wait has no timeout; it ends when the finally block of CreateDtsaInMemory or
            // CreateDtsaUsingRSLinx calls ConnectComplete.
            message.ResetEvent.WaitOne();
            // The status timer and the Active status are set only when the open succeeded.
            if (message.Response.Result.IsSuccess())
            {
                // First tick after 5000 ms, then every 5000 ms; StatusTimer_Tick skips any tick
                // while messages are queued or active.
                m_statusTimer.Change(5000, 5000);
                OnCommStatusChange(StatusConnection.Active);
            }
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Exiting Open() method");
            }
            return message.Response.Result;
        }
        /// <summary>
        /// Turns a "!!!CIPPATH!!!name!hex" path into name\segment\... for display. The 13-character
        /// prefix is skipped, the name runs to the next '!', and TextToHex parses the rest into
        /// bytes. A byte with any of its top three bits set, or with a low nibble of 15, makes the
        /// whole result an empty string.
        /// </summary>
        private static string ConvertCipToRswhoPath(string cipPath)
        {
            // Example: for "!!!CIPPATH!!!Net!..." IndexOf('!', 13) returns 16, so the name is the
            // three characters "Net".
            string networkName = cipPath.Substring(13, cipPath.IndexOf('!', 13) - 13);
            byte[] pathArray = TextToHex(cipPath.Substring(13 + networkName.Count() + 1));
            int ctr = 0, i = 0;
            string parsedPath = String.Empty;
            // Each pass reads one segment starting at i; ctr is moved past that segment's bytes
            // and becomes the next i.
            for (; i < pathArray.Length; i = ctr)
            {
                const byte SLOT_SEGMENT_MASK = 0xE0;
                if ((pathArray[i] & SLOT_SEGMENT_MASK) != 0)
                {
                    return String.Empty;
                }
                // Low nibble 0 adds "\", 1 adds "\Backplane\", and 2 to 14 add the letter 'A' + n
                // - 2 between backslashes, so 2 gives "\A\", 3 gives "\B\" and 14 gives "\M\".
                switch (pathArray[i] & 0x0F)
                {
                    case 0:
                        parsedPath += "\\";
                        break;
                    case 1:
                        parsedPath += "\\Backplane\\";
                        break;
                    case 15:
                        return String.Empty;
                    default:
                        parsedPath += "\\";
                        parsedPath += (char)('A' + (pathArray[i] & 0x0F) - 2);
                        parsedPath += "\\";
                        break;
                }
                ctr++;
                const byte SLOT_SEGMENT_TYPE_MASK = 0x10;
                // With bit 0x10 set, the next byte is a character count and that many bytes follow
                // as characters, plus one skipped pad byte when the count is odd. Example: 12 03
                // 61 62 63 00 yields "\A\abc" and leaves ctr at 6.
                if (Convert.ToBoolean(pathArray[i] & SLOT_SEGMENT_TYPE_MASK))
                {
                    for (int idx = 0; idx < pathArray[i + 1]; idx++)
                    {
                        ctr++;
                        parsedPath += ((char)pathArray[ctr]).ToString();
                    }
                    if (Convert.ToBoolean(pathArray[i + 1] & 0x01))
                    {
                        ctr++;
                    }
                }
                else
                {
                    // Without bit 0x10, the single following byte is appended as a decimal number.
                    // Example: 01 00 02 05 yields "\Backplane\0\A\5".
                    parsedPath += pathArray[ctr].ToString(CultureInfo.InvariantCulture);
                }
                // Steps past the byte just used, so ctr now points at the first byte of the next
                // segment.
                ctr++;
            }
            const string BACKPLANE = "\\Backplane";
            // Only a leading "\Backplane" is removed, keeping its trailing backslash; the example
            // 01 00 02 05 with network "Net" therefore ends as "Net\0\A\5".
            if (parsedPath.StartsWith(BACKPLANE, StringComparison.Ordinal))
            {
                parsedPath = parsedPath.Substring(BACKPLANE.Length);
            }
            parsedPath = parsedPath.Insert(0, networkName);
            return parsedPath;
        }
        /// <summary>
        /// Gets a list of other CommConnection implementations to which this resource supports a
        /// a secondary connection.
        /// </summary>
        /// <remarks>
        /// This is used, where appropriate, to aggregate resources based on a common set of messages
        /// that can be used to communicate with multiple different connections.  The most common example
        /// of this would be Byte and DPI commands which can be sent either via PCCC commands, or for
        /// certain connection types, via Cip Generic messaging.
        /// </remarks>
        public override IEnumerable<Guid> SupportedConnectionTypes
        {
            get
            {
                // Lists the GUIDs of the three message types that SendMessage_Thread accepts; the
                // list is built once and then reused.
                if (m_supportedConnections == null)
                {
                    List<Guid> supportedConnectionTypes = new List<Guid>();
                    supportedConnectionTypes.Add(typeof(CipMessage).GUID);
                    supportedConnectionTypes.Add(typeof(PcccMessage).GUID);
                    supportedConnectionTypes.Add(typeof(DpiMessage).GUID);
                    m_supportedConnections = new ReadOnlyCollection<Guid>(supportedConnectionTypes);
                }
                return m_supportedConnections;
            }
        }
        /// <summary>
        /// Cancel the list of given messages.
        /// </summary>
        /// <param name="messages">List of online messages</param>
        public override void Cancel(IEnumerable<OnlineMessage> messages)
        {
            // Only pending messages can be cancelled here; messages already in
            // m_activeMessageDictionary complete through the driver callback as usual.
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Cancelling a list of messages");
            }
            lock (m_lockObjectForMessages)
            {
                // Clear the messages queue and move out only that have not been executed.
                List<MessageHandler> criticalMessageList = m_pendingCriticalMessageQueue.ToList();
                // Each queue is copied and emptied, then the entries that do not match are
                // enqueued again in their original order, so surviving messages keep their
                // relative positions.
                m_pendingCriticalMessageQueue.Clear();
                List<MessageHandler> highMessageList = m_pendingHighMessageQueue.ToList();
                m_pendingHighMessageQueue.Clear();
                List<MessageHandler> normalMessageList = m_pendingNormalMessageQueue.ToList();
                m_pendingNormalMessageQueue.Clear();
                // Start searching for the matching messages and cancel it.
                foreach (MessageHandler messageHandler in criticalMessageList)
                {
                    // A matched message gets a cancel result, its callback is dispatched through
                    // ThreadInvoker and its handler is disposed; it does not pass through
                    // LogAndCallback, so nothing is logged for it.
                    if (messages.Contains(messageHandler.Message.OriginalMessage))
                    {
                        messageHandler.Message.Result = Result.GetCancelResult();
                        ThreadInvoker.BeginInvoke(messageHandler.Handler, messageHandler.Message);
                        messageHandler.Dispose();
                        continue;
                    }
                    // Re-queue if the message does not match.
                    m_pendingCriticalMessageQueue.Enqueue(messageHandler);
                }
                foreach (MessageHandler messageHandler in highMessageList)
                {
                    if (messages.Contains(messageHandler.Message.OriginalMessage))
                    {
                        messageHandler.Message.Result = Result.GetCancelResult();
                        ThreadInvoker.BeginInvoke(messageHandler.Handler, messageHandler.Message);
                        messageHandler.Dispose();
                        continue;
                    }
                    // Re-queue if the message does not match.
                    m_pendingHighMessageQueue.Enqueue(messageHandler);
                }
                foreach (MessageHandler messageHandler in normalMessageList)
                {
                    if (messages.Contains(messageHandler.Message.OriginalMessage))
                    {
                        messageHandler.Message.Result = Result.GetCancelResult();
                        ThreadInvoker.BeginInvoke(messageHandler.Handler, messageHandler.Message);
                        messageHandler.Dispose();
                        continue;
                    }
                    // Re-queue if the message does not match.
                    m_pendingNormalMessageQueue.Enqueue(messageHandler);
                }
            }
        }
        //cancel all outstanding messages
        public override void CancelAllMessages()
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Cancelling all messages");
            }
            // Pending messages are cancelled and disposed. Active messages get a cancel result and
            // their callback now, but they stay in the dictionary and hold their slots until the
            // driver's own callback removes them.
            lock (m_lockObjectForMessages)
            {
                RemoveAllPendingMessages();
                RemoveAllActiveMessages();
            }
        }
        /// <summary>
        /// Send a message to the PLC.
        /// </summary>
        /// <remarks>
        /// RSI DataTransfer.API can only handle 1 pending communications request at a time so we'll
        /// further enqueue outgoing messages if necessary.
        /// </remarks>
        /// <param name="message">Command Message</param>
        /// <param name="userToken">Message sequence number</param>
        /// <param name="callback">Callback function on ...</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "message", Justification = "Handled in the current method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "message", Justification = "Handled in the current method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "message", Justification = "Handled in the current method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "message", Justification = "Handled in the current method.")]
        public override void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
        {
            // The response object is built before any check, so even a rejected send reaches the
            // callback carrying the caller's userToken and the original message.
            Guard.ArgumentNotNull(message, "message");
            OnlineResponseMessage responseMessage = new OnlineResponseMessage();
            responseMessage.OriginalMessage = message;
            responseMessage.UserToken = userToken;
            // While the status is Closed or Closing nothing is queued; the callback gets a
            // not-connected Result instead.
            if (Status == StatusConnection.Closed || Status == StatusConnection.Closing)
            {
                responseMessage.Result = new Result("cannot send message: not connected", Comm.Properties.Resources.CommunicationsErrorCaption, Resources.NotConnected);
                ThreadInvoker.BeginInvoke(callback, responseMessage);
                return;
            }
            // On the worker thread the message is queued inline, which avoids a round trip through
            // its own loop; from any other thread the work is posted, so the queues are always
            // filled on the worker.
            if (Thread.CurrentThread == m_rslinxThread)
            {
                SendMessage_Thread(responseMessage, callback);
            }
            else
            {
                m_threadData.Context.Post(SendMessage_Thread, responseMessage, callback);
            }
        }
        /// <summary>
        /// Sends the same probe as the idle timer and completes with Status as read when the reply,
        /// or a rejection, comes back; the reply's content is not inspected. With no matching
        /// PrimaryConnectionType the current Status is returned at once.
        /// </summary>
        public override Task<StatusConnection> TestConnection()
        {
            OnlineMessage message = null;
            // If PrimaryConnectionType matches none of the three message types, no probe is sent
            // and the current status is returned.
            if (PrimaryConnectionType == typeof(PcccMessage).GUID || PrimaryConnectionType == typeof(DpiMessage).GUID)
            {
                PcccMessage pcccMessage = new PcccMessage();
                pcccMessage.MakeIdentifyHostMessage();
                message = pcccMessage;
            }
            else if (PrimaryConnectionType == typeof(CipMessage).GUID)
            {
                message = new CipMessage
                {
                    ServiceNumber = (Byte)CipCommonServices.GetAttributeSingle,
                    IOI = CipMessage.CreateIoi(1, 1, 1, true)
                };
            }
            if (message == null)
            {
                return Task.FromResult(this.Status);
            }
            TaskCompletionSource<StatusConnection> result = new TaskCompletionSource<StatusConnection>();
            // DontTrackAsCommError keeps a failed probe from switching Status to Error in
            // RSLinxCallback, so the task reports the status as other traffic left it.
            message.ExpectedCommError = ExpectedCommError.DontTrackAsCommError;
            // The TaskCompletionSource travels as the userToken. The callback takes it back from
            // the response, clears the token and uses TrySetResult, so a repeated completion does
            // nothing.
            SendMessage(message, result, response =>
            {
                TaskCompletionSource<StatusConnection> resultInvoked = (TaskCompletionSource<StatusConnection>)response.UserToken;
                response.UserToken = null;
                resultInvoked.TrySetResult(this.Status);
            });
            return result.Task;
        }
        /// <summary>
        /// Static, so the timer holds no strong reference to the connection; a collected connection
        /// turns the tick into a no-op.
        /// </summary>
        private static void StatusTimer_Tick(object o)
        {// this timer is used to provide periodic status updates even in the absence of messages
            RSLECommConnection connection = ((WeakReference) o).Target as RSLECommConnection;
            if (connection == null)
            {//this connection is no longer active, do nothing
                return;
            }
            // The lock covers only this check, so a message queued just afterwards can run
            // alongside the probe; the check only avoids adding probes while real traffic is
            // already reporting status.
            lock (connection.m_lockObjectForMessages)
            {
                //any pending messages, defer sending a status message since we'll have plenty of opportunities to
                //determining the PLCs status.
                if (connection.m_pendingCriticalMessageQueue.Count > 0 ||
                    connection.m_pendingHighMessageQueue.Count > 0 ||
                    connection.m_pendingNormalMessageQueue.Count > 0 ||
                    connection.m_activeMessageDictionary.Count > 0)
                {
                    return;//do nothing
                }
            }
            // PCCC and DPI primaries are probed with an identify-host PCCC message and CIP
            // primaries with GetAttributeSingle; with no primary type nothing is sent.
            if (connection.PrimaryConnectionType == typeof(PcccMessage).GUID || connection.PrimaryConnectionType == typeof(DpiMessage).GUID)
            {
                PcccMessage statusRequestMessage = new PcccMessage();
                statusRequestMessage.MakeIdentifyHostMessage();
                // The probe's effect comes from RSLinxCallback calling OnCommStatusChange(Error)
                // or OnMessageReceived. Unlike the TestConnection probe it is not marked
                // DontTrackAsCommError, so a comm failure here does mark the link as in error.
                connection.SendMessage(statusRequestMessage, 0, connection.CommStatusResponse);
            }
            else if (connection.PrimaryConnectionType == typeof(CipMessage).GUID)
            {
                CipMessage statusRequestMessage = new CipMessage();
                statusRequestMessage.ServiceNumber = (Byte)CipCommonServices.GetAttributeSingle;
                statusRequestMessage.IOI = CipMessage.CreateIoi(1, 1, 1, true);
                connection.SendMessage(statusRequestMessage, 0, connection.CommStatusResponse);
            }
        }
        /// <summary>
        /// Receives probe replies and does nothing with them; it gives the probes a non-null
        /// handler, because RSLinxCallback skips all decoding and status updates for a handler that
        /// is null.
        /// </summary>
        private void CommStatusResponse(OnlineResponseMessage message)
        {
        }
        /// <summary>
        /// Non-zero only while a connected CIP session's address is allocated; ConnectAsync refuses
        /// to open a second session while it is set.
        /// </summary>
        internal IntPtr ConnectedDtsa
        {
            get { return m_threadData.ConnectedDtsa; }
            set { m_threadData.ConnectedDtsa = value; }
        }
        /// <summary>
        /// Unmanaged copy of the transport parameters passed to DTL_CIP_CONNECTION_OPEN; it is
        /// freed together with ConnectedDtsa.
        /// </summary>
        internal IntPtr Cip_connPtr
        {
            get { return m_threadData.CipConnectionPointer; }
            set { m_threadData.CipConnectionPointer = value; }
        }
        /// <summary>
        /// Gets the default CIP mesaging connection timeout value
        /// </summary>
        public uint CipConnectionTimeoutDefaultValue
        {
            get { return m_threadData.CipConnectionTimeoutDefaultValue; }
        }
        /// <summary>
        /// Gets the default RPI value for CIP connections
        /// </summary>
        public uint CipConnectionRpiDefaultValue
        {
            get { return m_threadData.CipConnectionRpiDefaultValue; }
        }
        /// <summary>
        /// Gets the maximum packet size for CIP connections
        /// </summary>
        public uint CipConnectionMaxPacketSize
        {
            get { return m_threadData.CipConnectionMaxPacketSize; }
        }
        /// <summary>
        /// Gets the Connection Identifier from the RSLinx driver
        /// </summary>
        public uint ConnectionId
        {
            // Set from the driver's connection handle once ConnectAsync succeeds and reset to 0
            // when the session closes; DisconnectAsync and RSLinxThread pass it to
            // DTL_CIP_CONNECTION_CLOSE.
            get { return m_threadData.ConnectionId; }
        }
        /// <summary>
        /// Asynchronously attempts to initiate a Cip messaging connection.  Returns prior to the connection being fully established.
        /// </summary>
        /// <param name="ioi">The IOI as a byte array.</param>
        /// <param name="packetSize">The size of the CIP packet in bytes.  Increasing the packet size can help improve data transfer
        /// performance, because more data can be transferred during each packet.</param>
        /// <param name="rpi">Requested packet interval.  The time duration between packets sent by a scanner (controller) to the 
        /// I/O module.</param>
        /// <param name="connectionTimeout">The maximum amount of time in milliseconds the connection should spend re-trying to connect
        /// when unable to communicate with the remote system.</param>
        /// <param name="userToken">A token that can be used to correlate the supplied delegate with the input call</param>
        /// <param name="connectionStatusDelegate">A delegate that will receive notification asynchronously when the status of the 
        /// connection has changed.  The delegate will receive a ConnectionStatus object that will allow the entity that receives 
        /// the delegate method to handle the transition from one state to another.</param>
        /// <returns>A <see cref="Task{Result}"/> that returns a Result once the connection succeeds or fails with a timeout.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public async Task<Result> ConnectAsync(byte[] ioi, uint packetSize, uint rpi, uint connectionTimeout, uint userToken,
            Action<Response<ConnectionStatus>> connectionStatusDelegate)
        {
            // The native open call runs on the calling thread, not on the worker. The method then
            // awaits the first status event from ConnectedStatusProcessing and allocates the
            // connected address only when that event is Connected.
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Entering ConnectAsync(ConnectedMessagingParameters) method");
            }
            // One session at a time: a non-zero ConnectedDtsa returns a failed Result without
            // calling the driver.
            if (ConnectedDtsa != IntPtr.Zero)
            {
                Result resultInfo = new Result("Attempted to make a CIP messaging connection when one already exists", 
                    "CIP Messaging Connection Error", "Attempted to make a CIP messaging connection when one already exists");
                return resultInfo;
            }
            NativeMethods.DTL_CIP_TRANSPORT_CONNECTION cip_conn = new NativeMethods.DTL_CIP_TRANSPORT_CONNECTION();
            // Stored before the open call, so status events raised during connection setup already
            // reach the caller's delegate.
            m_connectionStatusMessageHandler = connectionStatusDelegate;
            // Apart from packet size and RPI, the transport fields are fixed values, and the OT
            // and TO directions get identical settings.
            cip_conn.ctype = 256;
            cip_conn.mode = 1;
            cip_conn.trigger = 2;
            cip_conn.transport = 3;
            cip_conn.tmo_mult = 1;
            cip_conn.OT.conn_type = 2;
            cip_conn.OT.priority = 0;
            cip_conn.OT.pkt_type = 1;
            // The packet size is cast to ushort, so values above 65535 wrap: 70000 becomes 4464.
            cip_conn.OT.pkt_size = (ushort)packetSize;
            // rpi is multiplied by 1000 for both directions, so the default 7500 from
            // CipConnectionRpiDefaultValue would become 7500000; inputs above 4294967 overflow
            // uint and wrap.
            cip_conn.OT.rpi = rpi * 1000;
            cip_conn.OT.api = 0;
            cip_conn.TO.conn_type = 2;
            cip_conn.TO.priority = 0;
            cip_conn.TO.pkt_type = 1;
            cip_conn.TO.pkt_size = (ushort)packetSize;
            cip_conn.TO.rpi = rpi * 1000;
            cip_conn.TO.api = 0;
            // The structure is copied into unmanaged memory because the driver receives a pointer
            // to it; the copy stays allocated for the life of the session.
            Cip_connPtr = Marshal.AllocHGlobal(Marshal.SizeOf(cip_conn));
            Marshal.StructureToPtr(cip_conn, Cip_connPtr, false);
            List<byte> ioiList = new List<byte>();
            // The IOI gets a prefix giving its length in 16-bit words: a 6-byte IOI gets 3, and an
            // odd length is rounded down, so a 5-byte IOI gets 2.
            ioiList.Add((Byte)(ioi.Count() / 2));
            ioiList.AddRange(ioi);
            NativeMethods.DTSA_AB_CIP_CONN dtsa_conn = new NativeMethods.DTSA_AB_CIP_CONN();
            // Created before DTL_CIP_CONNECTION_OPEN because ConnectedStatusProcessing completes
            // only a source that already exists, and it may run as soon as the call is made.
            m_connectionProcessComplete = new TaskCompletionSource<ConnectionStatus>();
            uint ret_status = NativeMethods.DTL_CIP_CONNECTION_OPEN(DtsaCip, ioiList.ToArray(),
                    ref dtsa_conn.dwConnection, userToken, Cip_connPtr, IntPtr.Zero, m_callbackClass.StatusCallbackDelegatePointer, connectionTimeout);
            // A non-zero return means the open was refused at once; the driver's error text
            // becomes the Result and the transport buffer is released.
            if (ret_status != 0)
            {
                StringBuilder errorText = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S(ret_status, errorText, errorText.Capacity);
                Result resultInfo = new Result("NativeMethods.DTL_CIP_CONNECTION_OPEN failed", Comm.Properties.Resources.CommunicationsErrorCaption, errorText.ToString());
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug(resultInfo);
                }
                Marshal.FreeHGlobal(Cip_connPtr);
                Cip_connPtr = IntPtr.Zero;
                return resultInfo;
            }
            // There is no timeout here; completion depends on the driver raising a status event.
            // ConfigureAwait(false) resumes without the captured context, and clearing the field
            // afterwards keeps later events from touching this source.
            ConnectionStatus reportConnectionStatus = await m_connectionProcessComplete.Task.ConfigureAwait(continueOnCapturedContext:false);
            m_connectionProcessComplete = null;
            if (reportConnectionStatus == ConnectionStatus.Connected)
            {
                // Allocated only after success. The address is built from a fixed type value, the
                // driver id read as an Int32 at offset 4 of DtsaCip with its bits kept as a uint,
                // and the connection handle returned by the open call.
                ConnectedDtsa = Marshal.AllocHGlobal(Marshal.SizeOf(dtsa_conn));
                dtsa_conn.atype = 0x006F;
                dtsa_conn.driver_id = BitConverter.ToUInt32(BitConverter.GetBytes(Marshal.ReadInt32(DtsaCip, 4)), 0);
                m_threadData.ConnectionId = dtsa_conn.dwConnection;
                Marshal.StructureToPtr(dtsa_conn, ConnectedDtsa, false);
                Result resultInfo = Result.GetSuccessResult();
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("CIP Connection Success");
                }
                return resultInfo;
            }
            else
            {
                // Every other outcome (Error, Failed, Timeout or Closed) returns the same
                // CipResult built from 0x01; the specific status is only logged.
                Result resultInfo = new CipResult(0x01);
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.DebugFormat("CIP Connection Failed - {0}", new object[] { reportConnectionStatus });
                }
                return resultInfo;
            }
        }
        /// <summary>
        /// A member function delegate of CIP Connection handler for RSLinx
        /// </summary>
        /// <param name="conn_id"> Connection ID which belongs to this callback</param>
        /// <param name="conn_param">The user token which was given to the <see cref="ConnectAsync"/> method</param>
        /// <param name="status">Status identifying the change in the state of the connection</param>
        /// <param name="info">If status indicates an error, this value should be checked for extended error information.
        /// The info array is defined as follows: uint status_code = info[0]; uint status_word_count = info[1]; uint status_words = info[2];
        /// </param>
        /// <param name="info_size">Size of the info array in bytes</param>
        /// <returns>DTL_RET_OK indicates successful handling of the callback.  DTL_RET_ERROR indicates the
        /// driver, if applicable, may re-try the operation. Determining whether or not the driver acts upon this return code is based on the specific
        /// error condition.</returns>
        private uint ConnectedStatusProcessing(uint conn_id, uint conn_param, uint status, IntPtr info, uint info_size)
        {
            // Runs through RSLECallbackClass whenever the driver reports a connection event. The
            // response starts as Connected, which is the value the default branch passes on.
            Response<ConnectionStatus> response = new Response<ConnectionStatus>(ConnectionStatus.Connected);
            response.UserToken = conn_param;
            switch ((NativeMethods.DTL_DEFINES_CONNECTION_STATE)status)
            {
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_ESTABLISHED:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("CIP messaging connection establishment has completed successfully");
                    }
                    IsCipConnected = true;
                    response.Data = ConnectionStatus.Connected;
                    response.ReceiveTimeStamp = DateTime.UtcNow;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_ERROR:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("CIP messaging connection establishment or closure could not be completed");
                    }
                    // ConnectionClosed only warns unless the flag is still true, so it is called
                    // before the flag is cleared; the session buffers are then released only for a
                    // connection that had been established.
                    if (IsCipConnected)
                    {
                        ConnectionClosed();
                        IsCipConnected = false;
                    }
                    uint statusWord0 = (uint)Marshal.ReadInt32(info);
                    StringBuilder errorInfo = new StringBuilder(256);
                    NativeMethods.DTL_ERROR_S(statusWord0, errorInfo, errorInfo.Capacity);
                    response.Data = ConnectionStatus.Error;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_FAILED:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("CIP messaging connection establishment or closure has received a failure response");
                    }
                    if (IsCipConnected)
                    {
                        ConnectionClosed();
                        IsCipConnected = false;
                    }
                    response.Data = ConnectionStatus.Failed;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_TIMEOUT:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("CIP messaging connection has timed out");
                    }
                    // Unlike the Error and Failed branches, Timeout calls ConnectionClosed without
                    // checking the flag; for a connection that was never established this only
                    // logs the warning.
                    ConnectionClosed();
                    IsCipConnected = false;
                    response.Data = ConnectionStatus.Timeout;
                    break;
                case NativeMethods.DTL_DEFINES_CONNECTION_STATE.DTL_CONN_CLOSED:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("CIP messaging connection has been closed successfully");
                    }
                    // A Closed event does not call ConnectionClosed; the buffers are freed by
                    // DisconnectAsync's finally block.
                    IsCipConnected = false;
                    response.Data = ConnectionStatus.Closed;
                    break;
                default:
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("Unknown CIP messaging connection Event");
                    }
                    break;
            }
            // TrySetResult turns events after the first into no-ops for a source that is already
            // complete; after ConnectAsync clears the field, events skip this step entirely.
            if (m_connectionProcessComplete.IsNotNull())
            {
                m_connectionProcessComplete.TrySetResult(response.Data);
            }
            if (m_connectionStatusMessageHandler != null)
            {
                // The caller's delegate is invoked through ThreadInvoker for every event,
                // including the unrecognized ones.
                ThreadInvoker.BeginInvoke(m_connectionStatusMessageHandler, response);
            }
            // Returns 0 for every event.
            return 0;
        }
        /// <summary>
        /// Clears the session flag and id and frees both connection buffers. It acts only while
        /// IsCipConnected is true, so callers must call it before clearing the flag, and a second
        /// call finds nothing to free.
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
                if (ConnectedDtsa != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ConnectedDtsa);
                    Marshal.FreeHGlobal(Cip_connPtr);
                    ConnectedDtsa = IntPtr.Zero;
                    Cip_connPtr = IntPtr.Zero;
                }
            }
        }
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "iostatus is not a public parameter.")]
        private void RSLinxCallback(uint userData, uint iostatus)
        { // called from within the RSLinx thread
            // Completion path for every send: the driver returns the context number as userData.
            // The cultures captured at construction are applied to whichever thread runs this
            // callback.
            Thread.CurrentThread.CurrentCulture = m_threadData.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = m_threadData.CurrentUICulture;
            // The handler is disposed at the end of this block, after decoding has copied the
            // native reply into managed arrays and LogAndCallback has dispatched the caller's
            // callback.
            using (MessageHandler messageHandler = RemoveActiveMessage(userData))
            {
                // A context that is not in the dictionary is ignored; no slot was freed, so the
                // queue is not pumped.
                if (messageHandler == null)
                {
                    return;
                }
                // A null handler means CancelAllMessages already reported this message as
                // cancelled; its entry is now gone, so only the queue is pumped.
                if (messageHandler.Handler == null)
                {
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("Received Callback, but no handler is available");
                    }
                    m_threadData.Context.Post(SendNextMessage);
                    return;
                }
                bool isCommError;
                if (iostatus != 0)
                {
                    isCommError = ProcessIOStatusError(iostatus, messageHandler);
                }
                else
                {
                    // CIP requests tunnelled through PCCC come back in a different layout, which
                    // SendCipMessage marks by setting CipSentViaPccc.
                    if (messageHandler.CipSentViaPccc && messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
                    {
                        isCommError = ProcessCipByPcccResponse(messageHandler);
                    }
                    else
                    {
                        isCommError = ProcessResponse(messageHandler);
                    }
                }
                // A comm error changes Status to Error unless the message opted out with
                // DontTrackAsCommError; any other outcome, even a failed Result, counts as a
                // received message.
                if (isCommError)
                {
                    if (!messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.DontTrackAsCommError))
                    {
                        OnCommStatusChange(StatusConnection.Error);
                    }
                }
                else
                {
                    OnMessageReceived();
                }
                LogAndCallback(messageHandler);
            } // using messageHandler
            // The freed slot is refilled, inline when already on the worker and otherwise by
            // posting, so the send always happens on the worker thread.
            if (m_rslinxThread == Thread.CurrentThread)
            {// same thread, don't bother to post the work
                SendNextMessage();
            }
            else
            {
                m_threadData.Context.Post(SendNextMessage);
            }
        }
        /// <summary>
        /// Copies the driver's reply, whose length is read as an Int32 from ResponseSizeIntPtr,
        /// into Message.Data and marks it successful; only DPI replies are inspected further. It
        /// returns false in every case, so a completed send never counts as a comm error.
        /// </summary>
        private static bool ProcessResponse(MessageHandler messageHandler)
        {
            int responseByteCount = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
            messageHandler.Message.Data = new byte[responseByteCount];
            Marshal.Copy(messageHandler.ResponseDataIntPtr, messageHandler.Message.Data, 0, responseByteCount);
            messageHandler.Message.Result = Result.GetSuccessResult();
            if (messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
            {
            }
            else if (messageHandler.Message.OriginalMessage.GetType() == typeof(DpiMessage))
            {
                // A DPI reply with a non-zero second byte is an error: with fewer than 4 bytes the
                // status is 0xE1, otherwise it is the fourth byte. Example: the reply 00 07 00 09
                // gives DpiResult(9).
                if (messageHandler.Message.Data[1] != 0)
                {// non-success response
                    if (messageHandler.Message.Data.Length < 4)
                    {// extended status byte is missing
                        messageHandler.Message.Result = new DpiResult(0xE1, messageHandler.Message.OriginalMessage as DpiMessage);
                    }
                    else
                    {// use the extended status byte as the status code
                        messageHandler.Message.Result = new DpiResult(messageHandler.Message.Data[3], messageHandler.Message.OriginalMessage as DpiMessage);
                    }
                }
            }
            else if (messageHandler.Message.OriginalMessage.GetType() == typeof(PcccMessage))
            {
            }
            else
            {
                // Types are compared exactly with GetType, so a subclass of one of the three types
                // lands in this branch.
                messageHandler.Message.Result = new Result(
                    String.Format(CultureInfo.InvariantCulture, "Unknown Message Type = {0}",
                                  messageHandler.Message.OriginalMessage.GetType().Name));
            }
            return false;
        }
        /// <summary>
        /// Decodes a CIP reply carried inside a PCCC reply: bytes before offset 4 are not
        /// inspected, byte 4 is the status and byte 5 counts the bytes that follow from offset 6.
        /// It returns false in every case.
        /// </summary>
        private static bool ProcessCipByPcccResponse(MessageHandler messageHandler)
        {
            int responseByteCount = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
            byte[] pcccResponse = new byte[responseByteCount];
            Marshal.Copy(messageHandler.ResponseDataIntPtr, pcccResponse, 0, responseByteCount);
            if (pcccResponse[4] != 0)
            {//non-success response
                // Example: with byte 4 = 0x05 and byte 5 = 2, bytes 6 and 7 become Data and are
                // passed to CipResult together with status 0x05.
                if (pcccResponse[5] != 0)
                {//there is response data
                    List<byte> messageData = new List<byte>(pcccResponse[5]);
                    for (int ctr = 0; ctr < pcccResponse[5]; ctr++)
                    {
                        messageData.Add(pcccResponse[ctr + 6]);
                    }
                    messageHandler.Message.Data = messageData.ToArray();
                    messageHandler.Message.Result = new CipResult(pcccResponse[4], messageHandler.Message.Data, messageHandler.Message.OriginalMessage as CipMessage);
                }
                else
                {//no response data
                    messageHandler.Message.Result = new CipResult(pcccResponse[4], null, messageHandler.Message.OriginalMessage as CipMessage);
                }
            }
            else
            {
                // On success everything from offset 6 onward is the data, so a 10-byte reply
                // yields 4 bytes.
                messageHandler.Message.Data = new byte[responseByteCount - 6];
                Array.Copy(pcccResponse, 6, messageHandler.Message.Data, 0, responseByteCount - 6);
                messageHandler.Message.Result = Result.GetSuccessResult();
            }
            return false;
        }
        /// <summary>
        /// Turns a non-zero driver status into a Result according to its range and decides whether
        /// it counts as a comm error; only a PCCC-range status can return true.
        /// </summary>
        private bool ProcessIOStatusError(uint iostatus, MessageHandler messageHandler)
        {
            // copy any extended error status body to the response property
            bool isCommError = false;
            byte[] extendedErrorStatusBody = null;
            // For CIP messages the extended status and any partial reply are copied first, since
            // the CIP decoder takes the extended bytes and the caller can read Data.
            if (messageHandler.Message.OriginalMessage.GetType() == typeof(CipMessage))
            {
                if (messageHandler.ExtendedStatusSizeIntPtr != IntPtr.Zero)
                {
                    int extendedErrorDataSize = Marshal.ReadInt32(messageHandler.ExtendedStatusSizeIntPtr);
                    extendedErrorStatusBody = new byte[extendedErrorDataSize];
                    Marshal.Copy(messageHandler.ExtendedStatusDataIntPtr, extendedErrorStatusBody, 0, extendedErrorDataSize);
                }
                if (messageHandler.ResponseSizeIntPtr != IntPtr.Zero)
                {
                    int responseBytesCount = Marshal.ReadInt32(messageHandler.ResponseSizeIntPtr);
                    messageHandler.Message.Data = new byte[responseBytesCount];
                    Marshal.Copy(messageHandler.ResponseDataIntPtr, messageHandler.Message.Data, 0, responseBytesCount);
                }
            }
            // for any communication error, we need to mark the connection as in error
            if (iostatus > 0x100 && iostatus < 0x300)
            {//there is an rslinx pccc error
                messageHandler.Message.Result = DecodeRSLinxPcccError(iostatus, messageHandler.Message.OriginalMessage);
                PcccResult pcccResult = messageHandler.Message.Result as PcccResult;
                // A PcccResult with Status 0x20 counts as a comm error only when
                // PrimaryConnectionType is set and is not the CIP type; Status 0x05 counts
                // whatever the primary type.
                if (pcccResult != null)
                {
                    if (PrimaryConnectionType != Guid.Empty && PrimaryConnectionType != typeof(CipMessage).GUID && pcccResult.Status == 0x20)
                    {
                        isCommError = true; // this comm error only applies to unscheduled pccc connections, not scheduled
                    }
                    if (pcccResult.Status == 0x05)
                    {
                        isCommError = true;
                    }
                }
            }
            else if (iostatus > 0x400 && iostatus < 0x800)
            {//there is an rslinx cip error
                // CIP-range codes are never treated as comm errors here.
                messageHandler.Message.Result = DecodeRSLinxCipError(iostatus, extendedErrorStatusBody, messageHandler.Message.OriginalMessage);
            }
            else
            {
                // Any other code gets the driver's own text from DTL_ERROR_S wrapped in an
                // RSLEResult and does not count as a comm error.
                StringBuilder errorMessage = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S(iostatus, errorMessage, errorMessage.Capacity);
                messageHandler.Message.Result = new RSLEResult(iostatus, "got RSLinx error")
                                                    {
                                                        Header = Resources.RSLinxErrorCaption,
                                                        Message = errorMessage.ToString()
                                                    };
            }
            return isCommError;
        }
        /// <summary>
        /// Body of the worker thread: driver init, message loop and final cleanup run in sequence
        /// on this one thread. Once Application.Run returns, the thread closes any CIP session,
        /// releases both addresses and uninitializes the driver before the PostableContext is
        /// disposed.
        /// </summary>
        private static void RSLinxThread(object o)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("RSLinxThread started");
            }
            // Driver initialization and uninitialization must run on the same thread that makes
            // all the other driver calls. A failure here returns with ResetEvent unset, so the
            // constructor times out after 15 s.
            int result = NativeMethods.DTL_INIT_RSI_EX(10, 0x38110905, 0x20002);
            if (result != 0)
            {
                StringBuilder errorString = new StringBuilder(1024);
                NativeMethods.DTL_ERROR_S((uint)result, errorString, 1024);
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Could not initialize RSLinx." + errorString);
                }
                return;
            }
            // The start parameter is the ThreadData the constructor passed to Start.
            ThreadData threadData = (ThreadData)o;
            //Make thread's culture and UI culture same as main thread
            Thread.CurrentThread.CurrentCulture = threadData.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = threadData.CurrentUICulture;
            // The context is stored in threadData before ResetEvent is set, so the constructor
            // never sees a null Context once its wait succeeds.
            using (PostableContext context = threadData.Context = new PostableContext())
            {
                threadData.ResetEvent.Set(); // let the connection know that its ready (all the properties that it needed to read have been set)
                // Blocks here, running posted work, until Dispose calls ExitThread on the context.
                Application.Run(threadData.Context);
                //clean up anything still existing
                threadData.IsCipConnected = false;
                if (threadData.ConnectedDtsa != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("RSLinxThread closing CIP connection");
                    }
                    // Closes a session that is still open at shutdown, waiting up to 5000 ms.
                    NativeMethods.DTL_CIP_CONNECTION_CLOSE(threadData.ConnectionId, 5000);
                    threadData.ConnectedDtsa = IntPtr.Zero;
                    threadData.ConnectionId = 0;
                }
                if (threadData.DtsaPccc != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("RSLinxThread() destroying PCCC Messaging DTSA");
                    }
                    // Addresses made by DTL_CreateDtsaFromPathString go back through
                    // DTL_DestroyDtsa; in-memory ones came from AllocHGlobal in CreateDtsaInMemory
                    // and are freed with FreeHGlobal. Only the driver branch of OpenThread sets
                    // the flag.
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
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("RSLinxThread() PCCC Messaging DTSA destroyed");
                    }
                }
                if (threadData.DtsaCip != IntPtr.Zero)
                {
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("RSLinxThread() destroying CIP Unconnected Messaging DTSA");
                    }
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
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("RSLinxThread() CIP Unconnected Messaging DTSA destroyed");
                    }
                }
                // DTL_UNINIT runs last, after both addresses are released; a failure here is only
                // logged.
                result = NativeMethods.DTL_UNINIT(24);
                if (result != 0)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        StringBuilder s = new StringBuilder(1024);
                        NativeMethods.DTL_ERROR_S((uint)result, s, s.Capacity);
                        s.AppendLine("NativeMethods.DTL_UNINIT(24) returned error code");
                        Logger.Instance.Error(s);
                    }
                }
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("RSLinxThread Exit");
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread. The "!!!CIPPATH!!!" prefix selects an address built in memory
        /// from hex path bytes, and any other path is resolved by the driver; DtsaCreatedByRSLinx
        /// records that choice for RSLinxThread's cleanup.
        /// </summary>
        private void OpenThread(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("OpenThread opening unconnected RSLinx messaging");
            }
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
        /// Builds one DTSA_AB_CIP_PATH from the driver handle and the decoded path bytes and copies
        /// it into two 256-byte unmanaged buffers, one for DtsaPccc and one for DtsaCip. Early
        /// returns and exceptions still reach the finally block, so Open's wait ends with a Result
        /// in every outcome.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception",
            Justification = "Resource authors, not resource consumers, shoudl take care to handle recoverable errors.")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        private void CreateDtsaInMemory(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            Result operationResult = Result.GetSuccessResult();
            // Status reads Closed until the build succeeds, so meanwhile SendMessage rejects new
            // messages and SendNextMessage holds back queued ones.
            OnCommStatusChange(StatusConnection.Closed);
            try
            {
                //get the driver number (between !!CIPPATH!!! and !) to build the DTSA
                string networkName = path.Substring(13, path.IndexOf('!', 13) - 13);//a.k.a. driver
                // uint.MaxValue is treated as "driver not found".
                uint driver_id = NativeMethods.DTL_GetHandleByDriverName(networkName);
                if (driver_id == uint.MaxValue)
                {
                    operationResult = new Result("Didn't find the driver", Resources.CommunicationsError, Resources.FailedToGetDriverHandle);
                    return;
                }
                //get the path from the path bytes
                byte[] pathArray = TextToHex(path.Substring(13 + networkName.Count() + 1));
                // TextToHex returns null on a parse failure instead of throwing.
                if (pathArray.IsNull())
                {
                    operationResult = new Result("Could not convert CIP Path string to byte array", Resources.CommunicationsError, "Could not convert CIP Path string to byte array");
                    return;
                }
                //create the DTSA for the pccc DTSA
                NativeMethods.DTSA_AB_CIP_PATH cip_path = new NativeMethods.DTSA_AB_CIP_PATH();
                cip_path.atype = 0x006E;
                cip_path.driver_id = (Int32)driver_id;
                cip_path.wControl = 0;
                cip_path.dwLength = (UInt32)pathArray.Count();
                // The path field is a fixed 242-byte array; a longer path makes CopyTo throw,
                // which the catch turns into the returned Result.
                cip_path.baPath = new byte[242];
                pathArray.CopyTo(cip_path.baPath, 0);
                // Both buffers get the same structure; SendCipMessage later recognizes DtsaCip by
                // the 0x006E written into atype here and sends CIP directly instead of tunnelling
                // it.
                DtsaPccc = Marshal.AllocHGlobal(256);
                Marshal.StructureToPtr(cip_path, DtsaPccc, true);
                //create the DTSA for the Cip DTSA
                DtsaCip = Marshal.AllocHGlobal(256);
                Marshal.StructureToPtr(cip_path, DtsaCip, true);
                // Active is set only after both buffers hold the address, which lets
                // SendNextMessage start sending queued messages.
                OnCommStatusChange(StatusConnection.Active);
            }
            catch (Exception e)
            {
                operationResult = e.GetAsResult();
            }
            finally
            {
                connectCompleteHandler(new Response<CommConnection>(connectUserToken, operationResult, this));
            }
        }
        /// <summary>
        /// Parses the hex text with ParseByteString; any exception is logged at debug level and
        /// null is returned in its place.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception", Justification = "This function should not throw exceptions and fits pattern with the rest of the code in this file")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        private static byte[] TextToHex(string path)
        {
            byte[] cipPathAray = null;
            try
            {
                cipPathAray = path.ParseByteString().ToArray();
            }
            catch (Exception e)
            {
                Logger.Instance.Debug("Exception occurred while parsing CIP path", e);
            }
            return cipPathAray;
        }
        /// <summary>
        /// Asks the driver to resolve the same path twice, with a final argument of 0 for the PCCC
        /// address and 1 for the CIP address. Each step stops at the first non-zero rsi_result and
        /// keeps the driver's error text, and the finally block reports the outcome to Open either
        /// way.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception", Justification = "Resource authors, not resource consumers, shoudl take care to handle recoverable errors.")]
        [SuppressMessage("ReSharper", "CatchAllClause")]
        private void CreateDtsaUsingRSLinx(object connectUserToken, string path, Action<Response<CommConnection>> connectCompleteHandler)
        {
            uint rsi_result = 0;
            Result operationResult = Result.GetSuccessResult();
            // As in CreateDtsaInMemory, the status is Closed while building and becomes Active
            // only after both addresses exist.
            OnCommStatusChange(StatusConnection.Closed);
            try
            {
                //create and verify the pccc DTSA
                IntPtr tempPointer = NativeMethods.DTL_CreateDtsaFromPathString(path, ref rsi_result, 0);
                if (rsi_result != 0)
                {
                    StringBuilder errorString = new StringBuilder(1024);
                    NativeMethods.DTL_ERROR_S(rsi_result, errorString, errorString.Capacity);
                    operationResult = new Result("error from DTL_CreateDtsaFromPathString (PCCC)", Resources.RSLinxErrorCaption, errorString.ToString());
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("Unsuccessful RSLinx CreateDtsaFromPathString: " + errorString + " for PCCC DTSA");
                    }
                    return;
                }
                // Stored only after success; if the CIP step then fails, this PCCC address stays
                // set and RSLinxThread releases it at shutdown. rsi_result is still 0 when the
                // second call starts, since this point is reached only on success.
                DtsaPccc = tempPointer;
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("Successful RSLinx CreateDtsaFromPathString for PCCC DTSA = " + ReadDtsa(tempPointer).ToByteString());
                }
                //create the cip dtsa and verify it
                tempPointer = NativeMethods.DTL_CreateDtsaFromPathString(path, ref rsi_result, 1);
                if (rsi_result != 0)
                {
                    StringBuilder errorString = new StringBuilder(1024);
                    NativeMethods.DTL_ERROR_S(rsi_result, errorString, errorString.Capacity);
                    operationResult = new Result("error from DTL_CreateDtsaFromPathString (CIP)", Resources.RSLinxErrorCaption, errorString.ToString());
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("Unsuccessful RSLinx CreateDtsaFromPathString: " + errorString + " for CIP DTSA");
                    }
                    return;
                }
                DtsaCip = tempPointer;
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("Successful RSLinx CreateDtsaFromPathString for CIP DTSA = " + ReadDtsa(tempPointer).ToByteString());
                }
                OnCommStatusChange(StatusConnection.Active);
            }
            catch (Exception exception)
            {
                operationResult = exception.GetAsResult();
            }
            finally
            {
                connectCompleteHandler(new Response<CommConnection>(connectUserToken, operationResult, this));
            }
        }
        /// <summary>
        /// Copies DTL_GET_DTSA_SIZE_MAX bytes from the address for debug logging, so the source
        /// must be at least that large.
        /// </summary>
        private static byte[] ReadDtsa(IntPtr dtsaPointer)
        {
            int dtsaSize = NativeMethods.DTL_GET_DTSA_SIZE_MAX();
            byte[] dtsa = new byte[dtsaSize];
            Marshal.Copy(dtsaPointer, dtsa, 0, dtsaSize);
            return dtsa;
        }
        /// <summary>
        /// Queues a message on the worker thread and then pumps the queue. Only exact CipMessage,
        /// DpiMessage and PcccMessage types are accepted; any other type is only logged at error
        /// level.
        /// </summary>
        private void SendMessage_Thread(OnlineResponseMessage message, Action<OnlineResponseMessage> callback)
        {
            Type messageType = message.OriginalMessage.GetType();
            if (messageType == typeof(CipMessage) || messageType == typeof(DpiMessage) || messageType == typeof(PcccMessage))
            {
                MessageHandler messageHandler = null;
                // Setting messageHandler to null after it is enqueued hands ownership to the
                // queue; if anything throws before that point, the finally block disposes the
                // handler.
                try
                {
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
                            default:
                                m_pendingNormalMessageQueue.Enqueue(messageHandler);
                                break;
                        }
                    }
                    messageHandler = null;
                }
                finally
                {
                    messageHandler?.Dispose();
                }
                // Pumping right away sends the new message at once when a slot is free.
                SendNextMessage();
            }
            else
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unknown message type = " + message.GetType().Name);
                }
            }
        }
        /// <summary>
        /// Examine the RSLinx error value, for a value in the range 0x200 - 0x2FF and convert that to Allen-Bradley PCCC error.
        /// </summary>
        /// <param name="iostatus">The error code from RSLinx that indicates a PCCC error</param>
        /// <param name="originalMessage">The PCCC message that generated the error</param>
        /// <returns>A class containing both the PCCC error and the RSLinx error</returns>
        private static Result DecodeRSLinxPcccError(uint iostatus, OnlineMessage originalMessage)
        {
            // Out-of-range values are only logged, and zero returns success. Values listed in
            // neither group get the driver's text in a generic Result, which is also logged as an
            // error.
            if (iostatus == 0)
            {
                Logger.Instance.Error("iostatus should NOT be zero");
            }
            if (iostatus <= 0x100 || iostatus >= 0x300)
            {
                Logger.Instance.Error("iostatus should be greater than 0x100 and less than 0x300");
            }
            if (iostatus == 0)
            {
                return Result.GetSuccessResult();
            }
            // The cast yields null when the original message is not a PcccMessage, and that null
            // is what the PcccResult receives.
            PcccMessage message = originalMessage as PcccMessage;
            switch ((NativeMethods.RSLinxEnterprisePcccError)(Int32)iostatus)
            {
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS01:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS02:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS03:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS04:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS05:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS06:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS07:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS08:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS10:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS20:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS30:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS40:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS50:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS60:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS70:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS80:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTS90:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA0:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA2:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA4:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA5:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA7:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA8:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSA9:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSB0:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCSTSC0:
                    // Status byte is (byte)(iostatus - 0x100) with extended status 0: 0x1C0 gives
                    // 0xC0.
                    return new PcccResult((byte)(iostatus - 0x100), 0, message);
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT01:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT02:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT03:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT04:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT05:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT06:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT07:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT08:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT09:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0A:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0B:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0C:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0D:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0E:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT0F:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT10:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT11:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT12:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT13:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT14:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT15:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT16:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT17:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT18:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT19:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT1A:
                case NativeMethods.RSLinxEnterprisePcccError.PCCCEXT1B:
                    // Extended codes become status 0x0F with the extended byte (byte)(iostatus -
                    // 0x200): 0x21B gives 0x1B.
                    return new PcccResult(0x0F, (byte)(iostatus - 0x200), message);
            }
            StringBuilder errorBuf = new StringBuilder(1024);
            NativeMethods.DTL_ERROR_S(iostatus, errorBuf, errorBuf.Capacity);
            Result result = new Result("unknown PCCC error - " + Math2.ToHexString(iostatus), Comm.Properties.Resources.CommunicationsErrorCaption, errorBuf.ToString());
            Logger.Instance.Error(result);
            return result;
        }
        /// <summary>
        /// Examine the RSLinx error value, for a value in the range 0x400 - 0x4FF and convert that to Allen-Bradley CIP error.
        /// </summary>
        /// <param name="iostatus">The error code from RSLinx that indicates a CIP error</param>
        /// <param name="extendedStatus">The Cip extended status code from the CIP response</param>
        /// <param name="originalMessage">The CIP message that generated the error</param>
        /// <returns>A class containing both the CIP error and the RSLinx error</returns>
        private static Result DecodeRSLinxCipError(uint iostatus, byte[] extendedStatus, OnlineMessage originalMessage)
        {
            // Keeps only the low byte as the CIP status, so 0x405 gives 0x05 and 0x6FF gives 0xFF;
            // the extended bytes are null when no extended size buffer was available.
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
            byte cipStatus = (byte)(iostatus & 0xFF);
            return new CipResult(cipStatus, extendedStatus, originalMessage as CipMessage);
        }
        /// <summary>
        /// Stamps the send time and registers the handler under a new context number. Senders call
        /// it before the native send, so the entry exists before the driver can call back.
        /// Dictionary.Add throws if the number is still in use, which needs the counter to wrap
        /// around.
        /// </summary>
        private uint AddActiveMessage(MessageHandler handler)
        {
            handler.Message.SendTimeStamp = DateTime.UtcNow;
            uint currentContext;
            lock (m_lockObjectForMessages)
            {
                currentContext = m_nextContext;
                m_nextContext++;
                handler.UserData = currentContext;
                m_activeMessageDictionary.Add(currentContext, handler);
            }
            return currentContext;
        }
        /// <summary>
        /// Removes and returns the handler for a context and stamps its receive time; an unknown
        /// context returns null and is logged at debug level.
        /// </summary>
        private MessageHandler RemoveActiveMessage(uint context)
        {
            MessageHandler messageHandler;
            lock (m_lockObjectForMessages)
            {
                if (m_activeMessageDictionary.TryGetValue(context, out messageHandler))
                {
                    m_activeMessageDictionary.Remove(context);
                    messageHandler.Message.ReceiveTimeStamp = DateTime.UtcNow;
                }
                else
                {
                    string errorMessage = "MessageHandler object 0x" + context.ToString("X8", CultureInfo.InvariantCulture) +
                                       " not found in activeMessageDictionary";
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug(errorMessage);
                    }
                    messageHandler = null;
                }
            }
            return messageHandler;
        }
        /// <summary>
        /// Reports every active message as cancelled but leaves the entries in place, so each slot
        /// stays taken until the driver's completion removes its handler and disposes it; clearing
        /// Handler makes RSLinxCallback skip a second report.
        /// </summary>
        private void RemoveAllActiveMessages()
        {
            lock (m_lockObjectForMessages)
            {
                foreach (KeyValuePair<uint, MessageHandler> activeMessage in m_activeMessageDictionary)
                {
                    MessageHandler messageHandler = activeMessage.Value;
                    messageHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(messageHandler);
                    messageHandler.Handler = null;
                }
            }
        }
        /// <summary>
        /// Cancels each queued message in critical, high, normal order, disposes it and empties the
        /// queues; callers already hold the lock, which Monitor lets the same thread take again.
        /// </summary>
        private void RemoveAllPendingMessages()
        {
            lock (m_lockObjectForMessages)
            {
                foreach (MessageHandler messageHandler in m_pendingCriticalMessageQueue)
                {
                    messageHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(messageHandler);
                    messageHandler.Dispose();
                }
                m_pendingCriticalMessageQueue.Clear();
                foreach (MessageHandler messageHandler in m_pendingHighMessageQueue)
                {
                    messageHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(messageHandler);
                    messageHandler.Dispose();
                }
                m_pendingHighMessageQueue.Clear();
                foreach (MessageHandler messageHandler in m_pendingNormalMessageQueue)
                {
                    messageHandler.Message.Result = Result.GetCancelResult();
                    LogAndCallback(messageHandler);
                    messageHandler.Dispose();
                }
                m_pendingNormalMessageQueue.Clear();
            }
        }
        /// <summary>
        /// Moves pending messages into the active set until MaximumOutstandingMessages are active
        /// or the queues are empty, holding the lock through the native send calls. Nothing is sent
        /// while Closed or Closing; queued messages wait for a later pump.
        /// </summary>
        private void SendNextMessage()
        {
            lock (m_lockObjectForMessages)
            {
                if (Status == StatusConnection.Closed || Status == StatusConnection.Closing)
                {
                    return;
                }
                while (m_activeMessageDictionary.Count < m_maximumActiveMessages)
                {
                    if (m_pendingCriticalMessageQueue.Count == 0 &&
                       m_pendingHighMessageQueue.Count == 0 &&
                        m_pendingNormalMessageQueue.Count == 0)
                    {
                        break;
                    }
                    //there is room in the active pool queue, and we have pending messages to send.
                    MessageHandler messageHandler = null;
                    int result = 0;
                    try
                    {
                        // With all three queues full and both counters at 0, the order is C, C, H,
                        // C, C, H, C, C, N, after which both counters are back at 0 and the
                        // pattern repeats.
                        if (m_criticalMessagesSent < 2 && m_pendingCriticalMessageQueue.Count > 0)
                        {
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
                        // Null arises when a counter is at its limit and the queues below it are
                        // empty, such as two critical sends with only critical messages pending;
                        // resetting the counters lets the next pass take that message.
                        if (messageHandler == null)
                        {
                            m_criticalMessagesSent = 0;
                            m_highMessagesSent = 0;
                            continue;
                        }
                        // Dispatch by exact type; each helper registers the handler, calls the
                        // driver and returns the driver's result code.
                        Type messageType = messageHandler.Message.OriginalMessage.GetType();
                        if (messageType == typeof(CipMessage))
                        {
                            result = SendCipMessage(messageHandler);
                        }
                        else if (messageType == typeof(DpiMessage))
                        {
                            result = SendDpiPcccMessage(messageHandler);
                        }
                        else if (messageType == typeof(PcccMessage))
                        {
                            result = SendPcccMessage(messageHandler);
                        }
                        else
                        {
                            if (Logger.Instance.IsErrorEnabled)
                            {
                                Logger.Instance.Error(ConnectionPath + Environment.NewLine + "Unknown Message Object in SendNextMessage");
                            }
                            // An unexpected type is reported and disposed at once, and the loop
                            // moves on without using a slot.
                            messageHandler.Message.Result = new Result("Unknown Message Object in SendNextMessage", Comm.Properties.Resources.CommunicationsErrorCaption, Resources.UnkMessage);
                            LogAndCallback(messageHandler);
                            messageHandler.Dispose();
                            continue;
                        }
                    }
                    catch (Exception exception)
                    {
                        // If a send throws, the exception becomes the message's Result and result
                        // is set to 1, so the block below reports and disposes the handler.
                        if (messageHandler.IsNotNull())
                        {
                            result = 1;
                            messageHandler.Message.Result = exception.GetAsResult();
                        }
                    }
                    // A non-zero result from a send helper means ErrorSendingMessage has already
                    // removed the context and set the Result; the handler is reported and disposed
                    // here rather than in RSLinxCallback.
                    if (result != 0 && messageHandler.IsNotNull())
                    {
                        LogAndCallback(messageHandler);
                        messageHandler.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Wraps a DPI request in PCCC command 0x0F: a fixed first byte 0x95, a length byte, then
        /// the path, service type, class as 2 bytes, instance, attribute as 2 bytes and any service
        /// data. BitConverter writes the numbers in the machine's byte order.
        /// </summary>
        private int SendDpiPcccMessage(MessageHandler messageHandler)
        {
            List<byte> command = new List<byte>();
            command.Add(0x95);  //bin 1001 0101
            command.Add(0x00);  //Count of bytes from next slot to end

            DpiMessage dpiMessage = messageHandler.Message.OriginalMessage as DpiMessage;
            command.AddRange(dpiMessage.Path);
            command.Add((Byte)dpiMessage.ServiceType);
            command.AddRange(BitConverter.GetBytes((Int16)dpiMessage.ClassNumber));
            command.AddRange(BitConverter.GetBytes(dpiMessage.InstanceNumber));
            command.AddRange(BitConverter.GetBytes((Int16)dpiMessage.AttributeNumber));
            if (dpiMessage.ServiceData != null)
            {
                command.AddRange(dpiMessage.ServiceData);
            }
            // The length byte counts everything after itself, so a 14-byte command gets 12; it is
            // cast to byte, so commands longer than 257 bytes wrap.
            command[1] = (byte)(command.Count - 2);

            // Registered after the command is built and before the native call, so the completion
            // callback finds the entry.
            uint currentContext = AddActiveMessage(messageHandler);
            //send portion of the message
            int result;
            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder s = new StringBuilder();
                using (StringWriter stringWriter = new StringWriter(s, CultureInfo.InvariantCulture))
                {
                    stringWriter.NewLine = Environment.NewLine + "\t";
                    stringWriter.WriteLine("Sending DPI message via DTL_PCCC_MSG_CB");
                    stringWriter.WriteLine(String.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", currentContext));
                    stringWriter.WriteLine(ConnectionPath);
                    Logger.Instance.Render(dpiMessage, stringWriter);
                    Logger.Instance.Debug(s.ToString());
                }
            }
            // currentContext is passed as the callback's user value, which RSLinxCallback receives
            // as userData to find this handler.
            result = NativeMethods.DTL_PCCC_MSG_CB(DtsaPccc,
                                                    0x0F,
                                                    command.ToArray(),
                                                    (uint)command.Count,
                                                    messageHandler.ResponseDataIntPtr,
                                                    messageHandler.ResponseSizeIntPtr,
                                                    dpiMessage.Timeout,
                                                    m_callbackClass.CallbackPointer,
                                                    currentContext);
            // On failure ErrorSendingMessage sets the Result and unregisters the context;
            // SendNextMessage then reports and disposes the handler.
            if (result != 0)
            {
                ErrorSendingMessage(messageHandler, currentContext, result, "DTL_PCCC_MSG_CB");
            }
            return result;

        }
        /// <summary>
        /// Passes the message's own CMD and Data to the driver unchanged; a null Data is sent with
        /// length 0.
        /// </summary>
        private int SendPcccMessage(MessageHandler messageHandler)
        {
            //send portion of the message
            uint dataSize = 0;
            PcccMessage message = messageHandler.Message.OriginalMessage as PcccMessage;
            if (message.Data != null)
            {
                dataSize = (uint)message.Data.Length;
            }
            uint currentContext = AddActiveMessage(messageHandler);
            int result;
            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder s = new StringBuilder();
                using (StringWriter stringWriter = new StringWriter(s, CultureInfo.InvariantCulture))
                {
                    stringWriter.NewLine = Environment.NewLine + "\t";
                    stringWriter.WriteLine("Sending PCCC message via DTL_PCCC_MSG_CB");
                    stringWriter.WriteLine(String.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", currentContext));
                    stringWriter.WriteLine(ConnectionPath);
                    Logger.Instance.Render(message, stringWriter);
                    Logger.Instance.Debug(s.ToString());
                }
            }
            result = NativeMethods.DTL_PCCC_MSG_CB(DtsaPccc,
                                                    message.CMD,
                                                    message.Data,
                                                    dataSize,
                                                    messageHandler.ResponseDataIntPtr,
                                                    messageHandler.ResponseSizeIntPtr,
                                                    message.Timeout,
                                                    m_callbackClass.CallbackPointer,
                                                    currentContext);
            if (result != 0)
            {
                ErrorSendingMessage(messageHandler, currentContext, result, "DTL_PCCC_MSG_CB");
            }
            return result;
        }
        /// <summary>
        /// Picks the route: the connected session when IsCipConnected is true, then DtsaCip when
        /// its first 32-bit value is 0x006E, the atype that CreateDtsaInMemory writes, and
        /// otherwise a PCCC tunnel. The flag set for the tunnel makes RSLinxCallback decode the
        /// reply with ProcessCipByPcccResponse.
        /// </summary>
        private int SendCipMessage(MessageHandler messageHandler)
        {
            //first prefer to send a CIP message using an existing DTL_CIP_CONNECTION
            if (IsCipConnected)
            {
                return SendCipMessageViaCip(messageHandler, ConnectedDtsa);
            }
            //now try the in-memory unconnected CIP messaging DTSA
            if (DtsaCip != IntPtr.Zero && System.Runtime.InteropServices.Marshal.ReadInt32(DtsaCip) == 0x006E)
            {
                return SendCipMessageViaCip(messageHandler, DtsaCip);
            }
            //finally default to sending the message via a PCCC tunnel
            messageHandler.CipSentViaPccc = true;
            return SendCipMessageViaPccc(messageHandler);
        }
        /// <summary>
        /// Sends a CIP request over the given address with the IOI prefixed by its word count, so a
        /// 4-byte IOI gets 2, and passes the extended status buffers that ProcessIOStatusError
        /// reads on failure. A null ServiceData is sent with size 0.
        /// </summary>
        private int SendCipMessageViaCip(MessageHandler messageHandler, IntPtr dtsa)
        {
            List<byte> ioi = new List<byte>();
            ioi.Add((Byte)(((CipMessage)messageHandler.Message.OriginalMessage).IOI.Count() / 2));
            ioi.AddRange(((CipMessage)messageHandler.Message.OriginalMessage).IOI);

            //Get the service data of the message.
            uint datasize = 0;
            if (((CipMessage)messageHandler.Message.OriginalMessage).ServiceData != null)
            {
                datasize = (uint)(((CipMessage)messageHandler.Message.OriginalMessage).ServiceData.Length);
            }

            uint currentContext = AddActiveMessage(messageHandler);
            int result;
            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder s = new StringBuilder();
                s.AppendLine("Sending CIP message via DTL_CIP_MESSAGE_SEND_CB");
                s.AppendLine(String.Format(CultureInfo.InvariantCulture, "\tContext = 0x{0:X8}", currentContext));
                s.AppendLine(ConnectionPath);
                log4net.ObjectRenderer.RendererMap renderer = LogManager.GetRepository().RendererMap;
                s.Append(renderer.FindAndRender(messageHandler.Message.OriginalMessage));
                Logger.Instance.Debug(s.ToString());
            }
            result = NativeMethods.DTL_CIP_MESSAGE_SEND_CB(dtsa,
                                                ((CipMessage)messageHandler.Message.OriginalMessage).ServiceNumber,
                                                ioi.ToArray(),
                                                ((CipMessage)messageHandler.Message.OriginalMessage).ServiceData,
                                                datasize,
                                                messageHandler.ResponseDataIntPtr,
                                                messageHandler.ResponseSizeIntPtr,
                                                messageHandler.ExtendedStatusDataIntPtr,
                                                messageHandler.ExtendedStatusSizeIntPtr,
                                                messageHandler.Message.OriginalMessage.Timeout,
                                                m_callbackClass.CallbackPointer,
                                                currentContext);
            if (result != 0)
            {
                ErrorSendingMessage(messageHandler, currentContext, result, "DTL_CIP_MESSAGE_SEND_CB");
            }
            return result;
        }
        /// <summary>
        /// Builds the tunnel command sent as PCCC command 0x0B: two zero bytes, the service number,
        /// the IOI word count and IOI, then any service data. Example: service S with a 4-byte IOI
        /// and no data gives 00 00 S 02 followed by the 4 IOI bytes, 8 bytes in all.
        /// </summary>
        private int SendCipMessageViaPccc(MessageHandler messageHandler)
        {
            List<byte> command = new List<byte>(256);
            command.Add(0x00);  //No byte count required for the cip service
            command.Add(0x00);  //No byte count required for the cip service
            command.Add(((CipMessage)messageHandler.Message.OriginalMessage).ServiceNumber);
            if (((CipMessage)messageHandler.Message.OriginalMessage).IOI == null)
            {//IOI could be null for a structureless GetInstanceAttribute List message
                // A null IOI is sent as a word count of 0 with no IOI bytes.
                command.Add(0x00);
            }
            else
            {
                command.Add((Byte)(((CipMessage)messageHandler.Message.OriginalMessage).IOI.Count() / 2));
                command.AddRange(((CipMessage)messageHandler.Message.OriginalMessage).IOI);
            }
            if (((CipMessage) messageHandler.Message.OriginalMessage).ServiceData != null)
            {
                command.AddRange(((CipMessage) messageHandler.Message.OriginalMessage).ServiceData);
            }
            uint currentContext = AddActiveMessage(messageHandler);
            int result;
            if (Logger.Instance.IsDebugEnabled)
            {
                StringBuilder s = new StringBuilder();
                s.AppendLine("Sending CIP message via DTL_PCCC_MSG_CB");
                s.AppendLine(String.Format(CultureInfo.InvariantCulture, "\tContext = 0x{0:X8}", currentContext));
                s.AppendLine(ConnectionPath);
                log4net.ObjectRenderer.RendererMap renderer = LogManager.GetRepository().RendererMap;
                s.Append(renderer.FindAndRender(messageHandler.Message.OriginalMessage));
                Logger.Instance.Debug(s.ToString());
            }
            result = NativeMethods.DTL_PCCC_MSG_CB(DtsaPccc,
                                                    0x0B,
                                                    command.ToArray(),
                                                    (uint)command.Count,
                                                    messageHandler.ResponseDataIntPtr,
                                                    messageHandler.ResponseSizeIntPtr,
                                                    messageHandler.Message.OriginalMessage.Timeout,
                                                    m_callbackClass.CallbackPointer,
                                                    currentContext);
            if (result != 0)
            {
                ErrorSendingMessage(messageHandler, currentContext, result, "DTL_PCCC_MSG_CB");
            }
            return result;
        }
        /// <summary>
        /// Handles a non-zero return from a native send. It unregisters the context so a late
        /// callback finds nothing, records an RSLEResult with the driver's text, then lets
        /// ProcessIOStatusError classify the code; the Result that call assigns is the one left on
        /// the message. A comm error marks the link as in error unless the message opted out.
        /// </summary>
        private void ErrorSendingMessage(MessageHandler messageHandler, uint currentContext, int result, String methodUsed)
        {
            RemoveActiveMessage(currentContext);
            StringBuilder errorString = new StringBuilder(1024);
            NativeMethods.DTL_ERROR_S((uint)result, errorString, errorString.Capacity);
            messageHandler.Message.Result = new RSLEResult((uint)result, "error sending message")
                                                    {
                                                        Header = Resources.RSLinxErrorCaption,
                                                        Message = errorString.ToString()
                                                    };
            messageHandler.Message.Result.AppendLog(String.Format(CultureInfo.InvariantCulture, "Error occurred while attempting to send the message using {0}.", methodUsed));
            if (ProcessIOStatusError((uint)result, messageHandler))
            {
                if (!messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.DontTrackAsCommError))
                {
                    OnCommStatusChange(StatusConnection.Error);
                }
            }
        }
        /// <summary>
        /// Disconnects the RSLinx resource if it is connected.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous call.</returns>
        public async Task DisconnectAsync()
        {
            // IsCipConnected is cleared first, so new CIP sends stop using the session and the
            // status callback's Error and Failed branches skip ConnectionClosed, leaving the
            // buffers to the finally block below.
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Entered RSLECommConnection.Disconnect()");
            }
            IsCipConnected = false;
            if (ConnectedDtsa != IntPtr.Zero)
            {
                try
                {
                    // A new source is created before the close call, so the Closed event from
                    // ConnectedStatusProcessing completes this await.
                    m_connectionProcessComplete = new TaskCompletionSource<ConnectionStatus>();
                    uint result = NativeMethods.DTL_CIP_CONNECTION_CLOSE(ConnectionId, 5000);
                    // On a refused close the method logs and returns; the finally block still
                    // frees both buffers and clears the id.
                    if (result != 0)
                    {
                        StringBuilder errorText = new StringBuilder(1024);
                        NativeMethods.DTL_ERROR_S(result, errorText, errorText.Capacity);
                        if (Logger.Instance.IsErrorEnabled)
                        {
                            Logger.Instance.Error(ConnectionPath + Environment.NewLine + errorText.ToString());
                        }
                        return;
                    }
                    // No timeout and no ConfigureAwait here, so the method resumes on the caller's
                    // captured context, if any, once any connection event arrives; anything but
                    // Closed is logged as an error.
                    ConnectionStatus reportConnectionStatus = await m_connectionProcessComplete.Task;
                    if (reportConnectionStatus != ConnectionStatus.Closed)
                    {
                        if (Logger.Instance.IsErrorEnabled)
                        {
                            Logger.Instance.Error(ConnectionPath + Environment.NewLine + "Unable to properly disconnect from RSLinx connected messaging");
                        }
                    }
                }
                finally
                {
                    // Runs whether the close succeeded, was refused or reported another status.
                    Marshal.FreeHGlobal(ConnectedDtsa);
                    Marshal.FreeHGlobal(Cip_connPtr);
                    ConnectedDtsa = IntPtr.Zero;
                    Cip_connPtr = IntPtr.Zero;
                    m_threadData.ConnectionId = 0;
                }
            }
        }
        /// <summary>
        /// Runs on the worker at the end of either CreateDtsa method; the Response is stored before
        /// the event is set, so Open reads it only after waking.
        /// </summary>
        private void ConnectComplete(Response<CommConnection> response)
        {
            ValuePairClass valuePair = (ValuePairClass)response.UserToken;
            valuePair.Response = response;
            valuePair.ResetEvent.Set();
        }
        public static void LaunchConfig()
        {
        }
        /// <summary>
        /// Builds the log text when the message failed and info logging is on, or whenever debug
        /// logging is on. Failures go to Info unless DontLogAsError is set, and everything else
        /// goes to Debug; the caller's callback is dispatched through ThreadInvoker either way.
        /// </summary>
        private static void LogAndCallback(MessageHandler messageHandler)
        {
            if ((!messageHandler.Message.Result.IsSuccess() && Logger.Instance.IsInfoEnabled) || Logger.Instance.IsDebugEnabled)
            {
                StringBuilder s = new StringBuilder();
                using (StringWriter stringWriter = new StringWriter(s, CultureInfo.InvariantCulture))
                {
                    stringWriter.NewLine = Environment.NewLine + "\t";
                    stringWriter.WriteLine("Received Callback (message completed or canceled)");
                    stringWriter.WriteLine(String.Format(CultureInfo.InvariantCulture, "Context = 0x{0:X8}", messageHandler.UserData));
                    if (messageHandler.Message.Data.IsNotNull())
                    {
                        stringWriter.WriteLine();
                        stringWriter.Write("Response = ");
                        stringWriter.Write(messageHandler.Message.Data.ToByteString());

                    }
                    if (!messageHandler.Message.Result.IsSuccess())
                    {
                        stringWriter.WriteLine();
                        Logger.Instance.Render(messageHandler.Message.Result, stringWriter);
                    }
                    else
                    {
                        stringWriter.WriteLine();
                        stringWriter.Write("(Success)");
                    }
                    if (messageHandler.Message.Result.IsSuccess() || messageHandler.Message.OriginalMessage.ExpectedCommError.HasFlag(ExpectedCommError.DontLogAsError))
                    {
                        Logger.Instance.Debug(s.ToString());
                    }
                    else
                    {
                        Logger.Instance.Info(s.ToString());
                    }
                }
            }
            ThreadInvoker.BeginInvoke(messageHandler.Handler, messageHandler.Message);
        }
        /// <summary>
        /// Storage class for miscellaneous data related to the comm thread used by the RSLinx resource
        /// </summary>
        private class ThreadData : IDisposable
        {
            /// <summary>
            /// Holds what both the connection and the worker thread need, so the static thread
            /// method can clean up without a reference to the connection; m_disposed makes a second
            /// Dispose call a no-op.
            /// </summary>
            private bool m_disposed;
            /// <summary>
            /// Volatile because the driver's status callback writes this flag while other threads
            /// read it.
            /// </summary>
            private volatile bool m_isCipConnected;
            public ThreadData()
            {
                // Starts unsignalled; RSLinxThread sets it once when ready, and the constructor
                // waits on it.
                ResetEvent = new AutoResetEvent(false);
            }
            public PostableContext Context
            {
                get;
                set;
            }
            public AutoResetEvent ResetEvent
            {
                get;
                set;
            }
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
            public bool DtsaCreatedByRSLinx
            {
                get;
                set;
            }
            public IntPtr DtsaPccc
            {
                get;
                set;
            }
            public IntPtr DtsaCip
            {
                get;
                set;
            }
            public uint CipConnectionTimeoutDefaultValue
            {
                get;
                set;
            }
            public uint CipConnectionRpiDefaultValue
            {
                get;
                set;
            }
            public uint CipConnectionMaxPacketSize
            {
                get;
                set;
            }
            public IntPtr ConnectedDtsa
            {
                get;
                set;
            }
            public IntPtr CipConnectionPointer
            {
                get;
                set;
            }
            public System.Globalization.CultureInfo CurrentCulture
            {
                get;
                set;
            }
            public System.Globalization.CultureInfo CurrentUICulture
            {
                get;
                set;
            }
            public uint ConnectionId
            {
                get;
                set;
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            protected virtual void Dispose(bool disposing)
            {
                if (!m_disposed)
                {
                    if (disposing)
                    {
                        ResetEvent.Close();
                    }
                    m_disposed = true;
                }
            }
        }
        /// <summary>
        /// Signature of the completion callback: the context number and the driver's I/O status.
        /// </summary>
        private delegate void CallbackDelegate(uint userData, uint ioStatus);
        /// <summary>
        /// Signature of the connection-status callback given to DTL_CIP_CONNECTION_OPEN; its return
        /// value goes back to the driver.
        /// </summary>
        private delegate uint StatusDelegate(uint conn_id, uint conn_param, uint status, IntPtr info, uint info_size);
        /// <summary>
        /// This internal class is used for thread sychronization to coordinate UI and Comm thread when opening this Comm resource
        /// </summary>
        private class ValuePairClass
        {
            public ManualResetEvent ResetEvent { get; set; }
            public Response<CommConnection> Response { get; set; }
        }
        [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
        private class RSLECallbackClass
        {
            /// <summary>
            /// Sits between the driver and the connection. The driver calls these delegates, and
            /// they forward to the owner only while the weak reference still resolves, so the
            /// GCHandles that keep the delegates alive do not also keep the connection alive.
            /// </summary>
            private CallbackDelegate m_callbackDelegate;
            private StatusDelegate m_connectedStatusCallbackDelegate;
            [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
            private WeakReference<RSLECommConnection> m_owner;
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
            /// Each delegate is stored in a field and given a GCHandle before its function pointer
            /// is taken, since a function pointer stays valid only while its delegate is alive.
            /// </summary>
            public static RSLECallbackClass Create(RSLECommConnection owner, out GCHandle gchandle, out GCHandle statusCallbackgchandle)
            {
                RSLECallbackClass instance = new RSLECallbackClass();
                instance.m_owner = new WeakReference<RSLECommConnection>(owner);
                instance.m_callbackDelegate = instance.RSLinxCallback;
                gchandle = GCHandle.Alloc(instance.m_callbackDelegate);
                instance.CallbackPointer = Marshal.GetFunctionPointerForDelegate(instance.m_callbackDelegate);
                instance.m_connectedStatusCallbackDelegate = instance.ConnectedStatusProcessing;
                statusCallbackgchandle = GCHandle.Alloc(instance.m_connectedStatusCallbackDelegate);
                instance.StatusCallbackDelegatePointer = Marshal.GetFunctionPointerForDelegate(instance.m_connectedStatusCallbackDelegate);
                return instance;
            }
            /// <summary>
            /// With the owner collected, the completion is dropped without any action.
            /// </summary>
            private void RSLinxCallback(uint userData, uint iostatus)
            {
                RSLECommConnection owner;
                if (m_owner.TryGetTarget(out owner))
                {
                    owner.RSLinxCallback(userData, iostatus);
                }
            }
            /// <summary>
            /// Returns 0 when the owner is gone, the same value the owner's handler returns for
            /// every event.
            /// </summary>
            private UInt32 ConnectedStatusProcessing(UInt32 conn_id,UInt32 conn_param,UInt32 status,IntPtr info,UInt32 info_size)
            {
                RSLECommConnection owner;
                if (m_owner.TryGetTarget(out owner))
                {
                    return owner.ConnectedStatusProcessing(conn_id, conn_param, status, info, info_size);
                }
                else return 0;
            }
        }
    }
}
