namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using LORLEVEX.Comm.Properties;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    /// <summary>
    /// Class for EtherNetIP communication
    /// </summary>
    public class EtherNetIPCommConnection : CommConnection
    {
        private string m_connectionPath;
        private ReadOnlyCollection<Guid> m_supportedConnections;
        private CipEnet m_cipEnetObject;

        /// <summary>
        /// Initializes a new instance of the EtherNetIPCommConnection class
        /// </summary>
        internal EtherNetIPCommConnection()
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("EtherNetIPCommConnection created");
            }
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">Indicator whether the dispose is called directly or indirectly</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_cipEnetObject != null)
                {
                    // Disconnect comes before Dispose so the link is torn down while the object is
                    // still usable.
                    m_cipEnetObject.Disconnect();
                    m_cipEnetObject.Dispose();
                    m_cipEnetObject = null;
                }
            }

            // Call Dispose in the base class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets connection path
        /// </summary>
        public override string ConnectionPath
        {
            get
            {
                return this.m_connectionPath;
            }
        }

        /// <summary>
        /// Gets the displayed connection path
        /// </summary>
        public override string ConnectionPathDisplay
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_connectionPath;
            }
        }

        /// <summary>
        /// Gets or sets the number of outstanding messages allowed
        /// </summary>
        public override uint MaximumOutstandingMessages
        {
            get
            {
                // m_cipEnetObject exists only after Open, so this property and the Cancel methods
                // throw beforehand.
                return this.m_cipEnetObject.MaximumActiveMessages;
            }

            set
            {
                this.m_cipEnetObject.MaximumActiveMessages = value;
            }
        }

        /// <summary>
        /// Gets the Comm name
        /// </summary>
        public override string Name
        {
            get
            {
                return Properties.Resources.MenuText;
            }
        }

        /// <summary>
        /// Open method
        /// </summary>
        /// <param name="path">The connection path</param>
        /// <returns>A response of result</returns>
        public override Result Open(string path)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Entering Open() method");
            }

            // Segments from the third onward would become bytes, but TryParse of the whole path
            // must succeed first, so a plain dotted address is expected.
            string[] portArray = path.Split('.');

            IPAddress targetIPAddress;
            
            if (!IPAddress.TryParse(path, out targetIPAddress))
            {
                return new Result("unable to parse IP Address from provided path", string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrorConnecting, Properties.Resources.NoPathSelected));
            }

            List<byte> byteList = new List<byte>();
            // Stops at the first empty segment, for example "1.2..4" yields nothing past index 1.
            for (int i = 2; i < portArray.Length && portArray[i].Length > 0; i++)
            {
                // byte.Parse throws for any segment that is not a number from 0 to 255.
                byteList.Add(byte.Parse(portArray[i], CultureInfo.CurrentCulture));
            }

            this.m_connectionPath = path;
            ValuePairClass valuePairClass = new ValuePairClass();
            valuePairClass.ResetEvent = new ManualResetEvent(false);

            this.m_cipEnetObject = new CipEnet(this);
            this.m_cipEnetObject.Connect(valuePairClass, targetIPAddress, this.ConnectComplete);

            // Blocks the calling thread until ConnectComplete sets the event; there is no timeout,
            // so a connect that never completes hangs Open.
            valuePairClass.ResetEvent.WaitOne();

            return valuePairClass.Response.Result;
        }

        /// <summary>
        /// Gets a list of connection types that this connection supports.
        /// The list this property returns must not be empty.
        /// </summary>
        public override IEnumerable<Guid> SupportedConnectionTypes
        {
            get
            {
                // Built lazily once and cached. The list must never be empty, and the order stays
                // CIP, PCCC, DPI.
                if (m_supportedConnections == null)
                {
                    var list = new List<Guid>();

                    list.Add(typeof(CipMessage).GUID);
                    list.Add(typeof(PcccMessage).GUID);
                    list.Add(typeof(DpiMessage).GUID);

                    m_supportedConnections = new ReadOnlyCollection<Guid>(list);
                }

                return m_supportedConnections;
            }
        }

        /// <summary>
        /// Cancel method
        /// </summary>
        /// <param name="messages">The provided messages to be cancelled</param>
        public override void Cancel(IEnumerable<OnlineMessage> messages)
        {
            this.m_cipEnetObject.Cancel(messages);
        }

        /// <summary>
        /// Cancel all messages
        /// </summary>
        public override void CancelAllMessages()
        {
            this.m_cipEnetObject.CancelAllMessages();
        }

        /// <summary>
        /// Send message method
        /// </summary>
        /// <param name="message">The message to be sent</param>
        /// <param name="userToken">The user token for message sending</param>
        /// <param name="callback">The callback of sending message</param>
        public override void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Entering SendMessage() to send a " + message.GetType().Name);
            }

            OnlineResponseMessage response = new OnlineResponseMessage();
            response.OriginalMessage = message;
            response.UserToken = userToken;

            // When not connected, the callback is still raised asynchronously with an error
            // result, so callers always get exactly one callback.
            if ((this.Status == StatusConnection.Disconnected) || (this.Status == StatusConnection.Invalid))
            {
                response.Result = new Result("Trying to send message when this connection is not valid",
                    Resources.CommunicationsErrorCaption, Properties.Resources.NotConnected);

                ThreadInvoker.BeginInvoke(callback, response);
            }
            else
            {
                this.m_cipEnetObject.SendMessage(response, callback);
            }
        }

        /// <summary>
        /// A test method for testing-connection
        /// </summary>
        /// <returns>An <see cref="StatusConnection"/> enumeration value</returns>
        public override Task<StatusConnection> TestConnection()
        {
            OnlineMessage message = null;

            // DPI connections are probed with a PCCC identify-host message as well.
            if (this.PrimaryConnectionType == typeof(PcccMessage).GUID || this.PrimaryConnectionType == typeof(DpiMessage).GUID)
            {
                PcccMessage pcccMessage = new PcccMessage();
                pcccMessage.MakeIdentifyHostMessage();

                message = pcccMessage;
            }
            else if (this.PrimaryConnectionType == typeof(CipMessage).GUID)
            {
                // Unconnected message to the CIP Identity object
                message = new CipMessage() { ServiceNumber = 0x0e, IOI = CipMessage.CreateIoi(1, 1, 1, true) };
            }

            if (message == null)
            {
                return Task.FromResult(this.Status);
            }

            TaskCompletionSource<StatusConnection> promise = new TaskCompletionSource<StatusConnection>();
            // Marks a not-open link as expected, so the probe's failure is not reported as a comm
            // error.
            message.ExpectedCommError = Utilities.Message.ExpectedCommError.ConnectionNotOpen;

            // The promise travels as the user token; the result is the connection Status after the
            // reply, not the reply's own result.
            this.SendMessage(message, promise, (response) =>
            {
                TaskCompletionSource<StatusConnection> task = response.UserToken as TaskCompletionSource<StatusConnection>;
                response.UserToken = null;
                task.TrySetResult(this.Status);
            });

            return promise.Task;
        }

        /// <summary>
        /// Ethernet message rceeived
        /// </summary>
        internal void EthernetMessageReceived()
        {
            this.OnMessageReceived();
        }

        /// <summary>
        /// Connection complete
        /// </summary>
        /// <param name="response">The result response</param>
        private void ConnectComplete(Response<CommConnection> response)
        {
            // The user token must be the ValuePairClass passed to Connect in Open.
            ValuePairClass valuePairClass = response.UserToken as ValuePairClass;
            valuePairClass.Response = response;
            valuePairClass.ResetEvent.Set();
        }

        /// <summary>
        /// ValuePairClass class definition
        /// </summary>
        private class ValuePairClass
        {
            /// <summary>
            /// Gets or sets the manual reset event
            /// </summary>
            public ManualResetEvent ResetEvent
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the response
            /// </summary>
            public Response<CommConnection> Response
            {
                get;
                set;
            }
        }
    }
}
