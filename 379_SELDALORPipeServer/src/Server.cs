using System;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;

namespace SELDALOR.PipeServer
{
    /// <summary>
    /// The named-pipe server of the communication server process: it owns the connection to the
    /// controller through a communication driver and runs every transaction that a pipe client
    /// sends against itself, one connection at a time.
    /// </summary>
    public class Server : IDisposable, IPipeServer
    {
        /// <summary>
        /// Name of the event that the server creates while it runs and sets for each accepted
        /// client.
        /// </summary>
        public const string CCWServerReadyEvent = "CCW.CommServerReady";

        public const string CCWServerPipeName = "CCW.CommServerPipe";

        public ITraceProvider TraceProvider { get; set; }

        public CommConnection CommDriver { get; private set; }

        public EventWaitHandle ServerReadyEvent { get; private set; }

        public ConnectionStatus ConnectionStatus { get; private set; }

        public DateTime LastSent { get; private set; }

        public bool IsConnected
        {
            get
            {
                ICipConnectedMessaging cip = CommDriver as ICipConnectedMessaging;
                return cip != null && cip.IsCipConnected && ConnectionStatus == ConnectionStatus.Established;
            }
        }

        private ManualResetEvent serverStop_ = new ManualResetEvent(false);
        private ManualResetEvent connectionStatusEvent_ = new ManualResetEvent(false);

        /// <summary>
        /// Whether a communication server is running: its ready event exists (the event lives
        /// while the server runs; under Mono named events are seen in the same process only).
        /// </summary>
        public static bool ServerExists()
        {
            EventWaitHandle readyEvent;
            if (!EventWaitHandle.TryOpenExisting(CCWServerReadyEvent, out readyEvent))
                return false;
            readyEvent.Dispose();
            return true;
        }

        public Server()
        {
            ConnectionStatus = ConnectionStatus.Closed;
            ServerReadyEvent = new EventWaitHandle(false, EventResetMode.AutoReset, CCWServerReadyEvent);
        }

        /// <summary>
        /// Serves one client after the other until a transaction calls Stop. The next pipe instance
        /// listens before the served one closes: a client that connects in between would otherwise
        /// be dropped with the closing instance (Mono maps pipes to unix sockets).
        /// </summary>
        public void ProcessPipeLoop()
        {
            Trace(MessageType.Info, "Pipe server loop started on " + CCWServerPipeName);
            NamedPipeServerStream listening = null;
            do
            {
                new PipeCommsExceptionPolicy(true).Process(() =>
                {
                    using (NamedPipeServerStream pipe = listening ?? NewPipe())
                    {
                        listening = null;
                        pipe.WaitForConnection();
                        listening = NewPipe();
                        ProcessPipeMessage(pipe);
                    }
                });
            }
            while (!serverStop_.WaitOne(0));
            if (listening != null)
                listening.Dispose();
            Trace(MessageType.Info, "Pipe server loop ended");
        }

        private static NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(CCWServerPipeName, PipeDirection.InOut, -1, PipeTransmissionMode.Byte, PipeOptions.WriteThrough);
        }

        /// <summary>
        /// The ready event is one for every client, so a client waiting to be served next can take
        /// the signal meant for this one: it is set again until this client's request has come.
        /// </summary>
        private void ProcessPipeMessage(NamedPipeServerStream pipe)
        {
            EventWaitHandle ready = ServerReadyEvent;
            BinaryFormatter bin = new BinaryFormatter();
            PipeTransaction txn;
            using (new System.Threading.Timer(SetReady, ready, 0, ReadyRepeat))
                txn = (PipeTransaction)bin.Deserialize(pipe);
            Trace(MessageType.Info, "Request: " + txn);
            txn.Execute(this);
            if (txn.ErrorObject != null)
                Trace(MessageType.Warning, "Reply: " + txn + " error " + txn.ErrorObject);
            else
                Trace(MessageType.Info, "Reply: " + txn);

            bin.Serialize(pipe, txn);
            WaitForPipeDrain(pipe);
        }

        private const int ReadyRepeat = 50;

        private static void SetReady(object ready)
        {
            try
            {
                ((EventWaitHandle)ready).Set();
            }
            catch (ObjectDisposedException)
            {
                // The server has ended.
            }
        }

        /// <summary>
        /// Sends the transaction to the server and replaces it with the server's answer. A client
        /// that could not open the ready event passes null and does not wait for it.
        /// </summary>
        public static void SendPipeMessage(ref PipeTransaction txn, EventWaitHandle serverReadyEvent, int connectionTimeout)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", CCWServerPipeName, PipeDirection.InOut))
            {
                pipe.Connect(connectionTimeout);

                if (serverReadyEvent != null && !serverReadyEvent.WaitOne(PipeConstants.SERVER_WAIT_FOR_READY_EVENT))
                {
                    txn.AddErrorObject(new CCWNamedPipeErrorObject(2, "NamedPipe Client ServerReady Timeout"));
                    return;
                }

                BinaryFormatter bin = new BinaryFormatter();
                bin.Serialize(pipe, txn);
                WaitForPipeDrain(pipe);
                txn = (PipeTransaction)bin.Deserialize(pipe);
            }
        }

        /// <summary>
        /// Unix pipes of Mono cannot drain; written bytes stay readable after the writer closes.
        /// </summary>
        private static void WaitForPipeDrain(PipeStream pipe)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                pipe.WaitForPipeDrain();
        }

        /// <summary>
        /// Opens the path with the communication browser whose type name is given (the RSLinx
        /// edition chosen by the caller) and opens a CIP connection to the device's message router.
        /// </summary>
        public bool SetPathAndConnect(string cipPath, string rslinxEdition)
        {
            Disconnect();
            if (string.IsNullOrEmpty(cipPath))
                return false;

            foreach (CommBrowser browser in CommBrowser.GetBrowserList())
            {
                if (string.Equals(browser.ToString(), rslinxEdition, StringComparison.Ordinal))
                {
                    CommDriver = browser.CreateComm();
                    break;
                }
            }
            if (CommDriver == null)
            {
                Trace(MessageType.Error, "No communication browser " + rslinxEdition);
                return false;
            }

            Result res = CommDriver.Open(cipPath);
            ICipConnectedMessaging cip = CommDriver as ICipConnectedMessaging;
            if (res.IsSuccess() && cip != null)
            {
                connectionStatusEvent_.Reset();
                byte[] routing = CipMessage.CreateIoi(PipeConstants.CIP_MESSAGEROUTER_CLASS, PipeConstants.CIP_MESSAGEROUTER_INSTANCE, true);
                res = cip.ConnectAsync(routing, PipeConstants.CIP_CONNECTION_MAX_PACKET_SIZE, PipeConstants.CIP_CONNECTION_RPI_DEFAULT_VALUE,
                    PipeConstants.CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE, PipeConstants.ConnUserToken, ConnStatusCallBack).Result;
                if (res.IsSuccess() && !connectionStatusEvent_.WaitOne(PipeConstants.SERVER_SENDMESSAGE_TIMEOUT))
                    Trace(MessageType.Error, "No connection status from " + cipPath);
            }
            if (res.IsSuccess())
                Trace(MessageType.Info, "Connected to " + cipPath);
            else
                Trace(MessageType.Error, "Unable to connect to " + cipPath + ": " + res.Message);
            return res.IsSuccess() && IsConnected;
        }

        private void ConnStatusCallBack(Response<ConnectionStatus> status)
        {
            ConnectionStatus = status.Data;
            connectionStatusEvent_.Set();
        }

        public void Disconnect()
        {
            ICipConnectedMessaging cip = CommDriver as ICipConnectedMessaging;
            if (cip != null && cip.IsCipConnected)
                cip.DisconnectAsync().Wait();
            if (CommDriver != null)
            {
                CommDriver.Dispose();
                CommDriver = null;
            }
            ConnectionStatus = ConnectionStatus.Closed;
        }

        /// <summary>
        /// Ends the pipe loop once the current transaction has been answered.
        /// </summary>
        public void Stop()
        {
            Trace(MessageType.Info, "Stop requested");
            serverStop_.Set();
        }

        public void UpdateLastSent()
        {
            LastSent = DateTime.Now;
        }

        private void Trace(MessageType type, string message)
        {
            if (TraceProvider != null)
                TraceProvider.WriteMessage(type, message);
        }

        public void Dispose()
        {
            Disconnect();
            if (ServerReadyEvent != null)
            {
                ServerReadyEvent.Close();
                ServerReadyEvent = null;
            }
        }
    }
}
