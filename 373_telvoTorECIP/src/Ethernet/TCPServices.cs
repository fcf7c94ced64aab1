/*
 * Wraps a TcpClient and its NetworkStream for one outgoing connection to HostName on LocalPort.
 * Connect starts an asynchronous connect and waits one second for it; on success it stores the
 * stream and sets connectedFlag. SendData and ReceiveData check that flag before touching the
 * socket. Every send, receive or availability probe that finds the client missing, disconnected or
 * throwing clears connectedFlag, so once it drops the caller has to call Connect again. Handled
 * exceptions are written to the console and turned into a false result.
 */
using System;

using System.Net.Sockets;

namespace telvoTor.ECIP.Ethernet
{
    class TCPServices
    {
        private TcpClient tcpClient;
        private NetworkStream stream;
        private string hostName;
        /// <summary>
        /// Passed to BeginConnect as the port to reach on HostName.
        /// </summary>
        private int localPort;
        private bool connectedFlag;
        private double connectionTimeOut;

        public string HostName
        {
            set { hostName = value; }
            get { return hostName; }
        }

        public int LocalPort
        {
            set { localPort = value; }
            get { return localPort; }
        }

        public double ConnectionTimeOut
        {
            set { connectionTimeOut = value; }
            get { return connectionTimeOut; }
        }

        /// <summary>
        /// Reading this refreshes connectedFlag from the client first, but the refresh can only
        /// lower the flag, never raise it.
        /// </summary>
        public bool Connected
        {
            get { IsConnectionValid(); return connectedFlag; }
        }

        /// <summary>
        /// Bytes that can be read without blocking; returns 0 and clears connectedFlag when the
        /// client has dropped or the query throws, as it does on a disposed client.
        /// </summary>
        public int ReceiveBufferCount
        {
            get
            {
                try
                {
                    if (tcpClient == null) return 0;
                    if (!tcpClient.Connected)
                    {
                        connectedFlag = false;
                        return 0;
                    }
                    return tcpClient.Available;
                }
                catch 
                {
                    connectedFlag = false;
                    return 0;
                }
            }
        }

        public TCPServices()
        {
            connectionTimeOut = 2.0;
            // A client exists from construction, but Connect replaces it with a new one on each
            // attempt.
            tcpClient = new TcpClient();
        }

        public bool Connect()
        {
            try
            {
                // Each attempt needs a fresh TcpClient, since a closed one cannot be reused.
                tcpClient = new TcpClient();
                IAsyncResult ar = tcpClient.BeginConnect(hostName, localPort, null, null);
                // Waits up to one second; on timeout the client reference is set to null and
                // connectedFlag cleared.
                bool success = ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1));
                if (!success)
                {
                    Console.WriteLine("Failed to Connect");
                    tcpClient = null;
                    connectedFlag = false;
                    return false;
                }
                // EndConnect rethrows any failure from the attempt, such as a SocketException when
                // the host refuses, which lands in the catch blocks below with connectedFlag left
                // as it was.
                tcpClient.EndConnect(ar);

                // A write that blocks longer than 1000 ms throws instead of hanging, and
                // SendData's catch-all turns that into false.
                tcpClient.SendTimeout = 1000;
                stream = tcpClient.GetStream();
                if (stream == null) connectedFlag = false; else connectedFlag = true;
                return true;
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("ArgumentNullException: {0}", e);
                return false;
            }
            catch (SocketException e)
            {
                Console.WriteLine("SocketException: {0}", e);
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// The flag is cleared first so sends and receives stop even if closing fails. Each close
        /// has its own try block, so a null or already-closed client does not keep the stream from
        /// being closed.
        /// </summary>
        public void Disconnect()
        {
            this.connectedFlag = false;
            try
            {
                tcpClient.Close();
            }
            catch (Exception)
            {

            }
            try
            {
                stream.Close();
            }
            catch (Exception)
            {

            }
        }

        public bool SendData(byte[] sendData)
        {
            // Each check below clears connectedFlag when it fails, so Connected reports false
            // afterwards.
            if (!connectedFlag) return false;
            if (stream == null)
            {
                connectedFlag = false;
                return false;
            }
            if (tcpClient == null)
            {
                connectedFlag = false;
                return false;
            }
            if (!tcpClient.Connected)
            {
                connectedFlag = false;
                return false;
            }

            try
            {
                if (stream.CanWrite)            // Check if socket is valid
                {
                    // Write blocks until every byte is handed to the socket or SendTimeout
                    // expires.
                    stream.Write(sendData, 0, sendData.Length);
                    return true;
                }
                else
                {
                    connectedFlag = false;
                    return false;
                }
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("ArgumentNullException: {0}", e);
                connectedFlag = false;
                return false;
            }
            catch (SocketException e)
            {
                Console.WriteLine("SocketException: {0}", e);
                connectedFlag = false;
                return false;
            }
            catch
            {
                Console.WriteLine("Unknown error");
                connectedFlag = false;
                return false;
            }
        }

        /// <summary>
        /// On success receivedData is replaced with a new array; when nothing is waiting it becomes
        /// an empty array and the result is still true.
        /// </summary>
        public bool ReceiveData(ref byte[] receivedData)
        {
            if (!connectedFlag) return false;
            if (stream == null)
            {
                connectedFlag = false;
                return false;
            }
            if (tcpClient == null)
            {
                connectedFlag = false;
                return false;
            }
            if (!tcpClient.Connected)
            {
                connectedFlag = false;
                return false;
            }

            try
            {
                if (stream.CanRead)                 // Check if socket is valid
                {
                    // Available is sampled once, so only bytes that have already arrived are read;
                    // data still in transit is picked up by a later call.
                    int bufferSize = tcpClient.Available;
                    byte[] tempArray = new byte[bufferSize];
                    stream.Read(tempArray, 0, bufferSize);
                    receivedData = tempArray;
                    return true;
                }
                else 
                {
                    connectedFlag = false;
                    return false;
                }
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("ArgumentNullException: {0}", e);
                connectedFlag = false;
                return false;
            }
            catch (SocketException e)
            {
                Console.WriteLine("SocketException: {0}", e);
                connectedFlag = false;
                return false;
            }
        }

        /// <summary>
        /// Only lowers connectedFlag; setting it back to true happens only in Connect.
        /// </summary>
        private void IsConnectionValid()
        {
            if (tcpClient == null) connectedFlag = false;
            else if (!tcpClient.Connected) connectedFlag = false;
        }
    }
}
