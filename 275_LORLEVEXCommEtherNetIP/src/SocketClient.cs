namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// Class for socket client
    /// </summary>
    public class SocketClient : IDisposable
    {
        private bool m_disposed;
        private IPEndPoint m_hostEndPoint;
        private Socket m_clientSocket;
        private EventHandler<SocketAsyncEventArgs> m_sendEventHandler;
        private EventHandler<SocketAsyncEventArgs> m_receiveEventHandler;
        private Action<SocketError> m_errorHandler;

        /// <summary>
        /// Initializes a new instance of the SocketClient class
        /// </summary>
        public SocketClient()
        {
            // One IPv4 TCP socket per instance; after Disconnect or Dispose it is closed and
            // cannot connect again.
            m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_sendEventHandler = new EventHandler<SocketAsyncEventArgs>(OnSend);
            m_receiveEventHandler = new EventHandler<SocketAsyncEventArgs>(OnReceive);
        }

        /// <summary>
        /// The connect function
        /// </summary>
        /// <param name="address">The target ip address</param>
        /// <param name="port">The port number</param>
        /// <param name="callback">The connection callback handler</param>
        /// <param name="socketErrorHandler">The socket error handler</param>
        public void Connect(IPAddress address, int port, Action<bool> callback, Action<SocketError> socketErrorHandler)
        {
            this.m_hostEndPoint = new IPEndPoint(address, port);
            SocketAsyncEventArgs completeArgs = new SocketAsyncEventArgs();
            completeArgs.UserToken = callback;
            completeArgs.RemoteEndPoint = m_hostEndPoint;
            completeArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnConnect);
            m_errorHandler = socketErrorHandler;

            // ConnectAsync returns false when it completes synchronously, and then Completed is
            // not raised, so the handler is called directly.
            if (!this.m_clientSocket.ConnectAsync(completeArgs))
            {
                this.OnConnect(m_clientSocket, completeArgs);
            }
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        public void Disconnect()
        {
            // Only a connected socket is shut down and closed; otherwise the socket is left open
            // until Dispose.
            if (this.m_clientSocket.Connected == true)
            {
                // Shutdown the socket down
                m_clientSocket.Shutdown(SocketShutdown.Both);
                m_clientSocket.Close();
            }
        }

        /// <summary>
        /// The send function.  This writes the given data into the socket.
        /// The data must remain valid until the callback is called.
        /// </summary>
        /// <param name="callback">The callback message</param>
        public void SendTcp(Action<byte[]> callback, byte[] transmitBuffer)
        {
            // The args carry the callback through both the send and the receive, and are disposed
            // in OnReceive or OnConnect.
            if (this.m_clientSocket.Connected == true)
            {
                SocketAsyncEventArgs completeArgs = new SocketAsyncEventArgs();
                completeArgs.SetBuffer(transmitBuffer, 0, transmitBuffer.Length);
                completeArgs.UserToken = callback;
                completeArgs.RemoteEndPoint = m_hostEndPoint;
                completeArgs.Completed += m_sendEventHandler;

                // Same synchronous completion rule as in Connect.
                if (!this.m_clientSocket.SendAsync(completeArgs))
                {
                    this.OnSend(m_clientSocket, completeArgs);
                }
            }
            else
            {
                // m_errorHandler is set only by Connect, so calling SendTcp before Connect throws
                // here.
                m_errorHandler(SocketError.NotConnected);
            }
        }

        /// <summary>
        /// The connect call back function
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">The arguments provieded by the caller</param>
        private void OnConnect(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                // The callback reports Connected rather than e.SocketError, so a failed connect
                // shows up as false. Setting options on an unconnected socket may throw before the
                // callback runs.
                m_clientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                m_clientSocket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true);
                Action<bool> callback = (Action<bool>)e.UserToken;
                callback(m_clientSocket.Connected);
            }
            finally
            {
                e.Dispose();
            }
        }

        /// <summary>
        /// The send call back function
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">The arguments provieded by the caller</param>
        private void OnSend(object sender, SocketAsyncEventArgs e)
        {
            // The same args object is reused for the reply: the send handler is removed first so a
            // receive completion does not run OnSend.
            if (e.SocketError == SocketError.Success)
            {
                e.Completed -= m_sendEventHandler;
                // A single receive of up to 2048 bytes is taken as the whole reply; longer or
                // split replies are not put back together.
                byte[] receiveBuffer = new byte[2048];
                e.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);
                e.Completed += m_receiveEventHandler;

                if (!this.m_clientSocket.ReceiveAsync(e))
                {
                    this.OnReceive(m_clientSocket, e);
                }
            }
            else
            {
                m_errorHandler(e.SocketError);
            }
        }

        /// <summary>
        /// The receive call back function
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">The arguments provieded by the caller</param>
        private void OnReceive(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                Action<byte[]> callback = (Action<byte[]>)e.UserToken;

                if (e.SocketError == SocketError.Success)
                {
                    // Only the received bytes are copied out, because e is disposed in the finally
                    // block.
                    byte[] receiveBuffer = new byte[e.BytesTransferred];
                    Array.Copy(e.Buffer, receiveBuffer, e.BytesTransferred);
                    callback(receiveBuffer);
                }
                else
                {
                    this.m_errorHandler(e.SocketError);
                }
            }
            finally
            {
                e.Dispose();
            }
        }

        #region Dispose pattern

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A Template method for extracting for the dispose pattern for this class
        /// </summary>
        /// <param name="disposing">Indicates whether this is being disposed from managed objects</param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Free other state (managed objects)
                    this.m_clientSocket.Close();
                }
            }

            m_disposed = true;
        }

        #endregion Dispose pattern
    }
}
