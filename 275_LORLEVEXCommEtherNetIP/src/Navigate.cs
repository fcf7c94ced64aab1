namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// Class for navigate, which is used within navigate form
    /// </summary>
    internal class Navigate: IDisposable
    {
        /// <summary>
        /// One UDP socket serves both the broadcast and every reply; it is closed only by Dispose.
        /// </summary>
        private Socket m_udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

        private bool m_disposed;
        private bool m_receivingListIdentitiesStarted;

        /// <summary>
        /// List identity method
        /// </summary>
        /// <param name="listIdentityHandler">The callback handler for list identity</param>
        public void SendListIdentity(Action<byte[]> listIdentityHandler)
        {
            // 24-byte encapsulation header with command 0x0063 and a zero-length body.
            List<byte> byteList = new List<byte>(256);
            byteList.Add(0x63);         //Command
            byteList.Add(0x00);         //Command
            byteList.Add(0x00);         //Length
            byteList.Add(0x00);         //Length
            byteList.Add(0x00);         //Session Handle
            byteList.Add(0x00);         //Session Handle
            byteList.Add(0x00);         //Session Handle
            byteList.Add(0x00);         //Session Handle
            byteList.Add(0x00);         //Status
            byteList.Add(0x00);         //Status
            byteList.Add(0x00);         //Status
            byteList.Add(0x00);         //Status
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Sender Context
            byteList.Add(0x00);         //Options
            byteList.Add(0x00);         //Options
            byteList.Add(0x00);         //Options
            byteList.Add(0x00);         //Options

            SocketAsyncEventArgs send = new SocketAsyncEventArgs();
            send.SetBuffer(byteList.ToArray(), 0, byteList.Count);
            // Broadcast to UDP port 0xAF12 (44818).
            send.RemoteEndPoint = new IPEndPoint(IPAddress.Broadcast, 0xAF12);
            send.Completed += this.OnSendListIdentities;
            send.UserToken = listIdentityHandler;

            // Broadcast must be enabled before SendToAsync, or the send to the broadcast address
            // fails.
            this.m_udpSocket.EnableBroadcast = true;
            this.m_udpSocket.SendToAsync(send);

            // Prevents a second receive loop if the broadcast is sent again while one is running.
            if (!this.m_receivingListIdentitiesStarted)
            {
                SocketAsyncEventArgs receive = new SocketAsyncEventArgs();
                receive.SetBuffer(new byte[2048], 0, 2048);
                receive.RemoteEndPoint = new IPEndPoint(IPAddress.Broadcast, 0xAF12);
                receive.Completed += this.OnReceiveListIdentities;
                // Every reply goes to the handler given on the first call.
                receive.UserToken = send.UserToken;

                if (!this.m_udpSocket.ReceiveFromAsync(receive))
                {
                    this.OnReceiveListIdentities(this.m_udpSocket, receive);
                }
            }
        }

        /// <summary>
        /// The send call back function from broadcasting connections
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">The arguments provieded by the caller</param>
        private void OnSendListIdentities(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                if (e.LastOperation == SocketAsyncOperation.SendTo)
                {
                    // Removes the receive handler from the send args so a late completion is not
                    // treated as a reply.
                    e.Completed -= this.OnReceiveListIdentities;
                }
            }
        }

        /// <summary>
        /// The receive call back function from processing received data
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">The arguments provieded by the caller</param>
        private void OnReceiveListIdentities(object sender, SocketAsyncEventArgs e)
        {
            // Marked as running on each reply.
            this.m_receivingListIdentitiesStarted = true;

            if (e.SocketError == SocketError.Success)
            {
                if (e.LastOperation == SocketAsyncOperation.ReceiveFrom)
                {
                    byte[] receiveBuffer = new byte[e.BytesTransferred];
                    Array.Copy(e.Buffer, receiveBuffer, e.BytesTransferred);

                    Action<byte[]> action = (Action<byte[]>)e.UserToken;
                    action(receiveBuffer);

                    // Reposts the receive on the same args, so replies keep arriving until the
                    // socket is closed or an error ends the loop.
                    if (!this.m_udpSocket.ReceiveFromAsync(e))
                    {
                        this.OnReceiveListIdentities(this.m_udpSocket, e);
                    }
                }
            }

            // Cleared when a completion returns, so a later SendListIdentity may start another
            // loop while this one is still posted.
            this.m_receivingListIdentitiesStarted = false;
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
        protected void Dispose(Boolean disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Free other state (managed objects)
                    this.m_udpSocket.Close();
                }
            }

            m_disposed = true;
        }

        #endregion Dispose pattern
    }
}
