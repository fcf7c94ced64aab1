namespace ZalveLia.OPC.DA
{

    using System;
    using System.IO;
    using SELDALOR.PipeClient;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Thread that carries the ETCP dialog with one controller: connection, start and stop of
    /// dialogs, restricted-access locks and header framing all go through the base class hooks
    /// overridden here.
    /// </summary>
    internal class EtcpComIxdThread : IsaComIxdThread
    {
        public EtcpComIxdThread(IsaComList inputListOfRequest, IsaComCmgThread theConfigCmgThread) : base(inputListOfRequest, theConfigCmgThread) { }

        protected override IClient GetNetworkClient() { return new EtcpClient(); }

        /// <summary>
        /// Read the header from the network
        /// </summary>
        /// <param name="connectionProvider"></param>
        /// <param name="br"></param>
        /// <param name="theRxHeader"></param>
        protected override void ReadHeaderFromNet(IConnectionProvider connectionProvider, BinaryReader br, IHeaderSerialization theRxHeader)
        {
            // The header is read only when the connection is an EtcpClient; for any other
            // connection type nothing is read and theRxHeader is left untouched.
            EtcpClient temp = connectionProvider.Connection as EtcpClient;
            if (temp != null)
            {
                IIsaNetworkStream isaNetworkStream = temp.GetIsaNetworkStream();
                isaNetworkStream.ReadHeaderFromNet(br, theRxHeader, resourceNumber);
            }
        }

        /// <summary>
        /// Performs ETCP stop dialog.
        /// </summary>
        /// <param name="connectionProvider"></param>
        /// <param name="br"></param>
        /// <returns></returns>
        protected override bool StopDialog(IConnectionProvider connectionProvider, BinaryReader br)
        {
            bool returnValue = this.SendStopDialogRequest(connectionProvider, br);
            return returnValue;
        }

        protected override IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, Object state)
        {
            // The host and port arguments are ignored; the connection always uses the hostName and
            // TcpPortNumber fields of this thread.
            TcpClient temp = (TcpClient)IxlClient;
            return temp.BeginConnect(hostName, TcpPortNumber, requestCallback, state);
        }


        protected override bool Connect(string host, int port)
        {

            bool returnValue = true;

            try
            {
                // As in BeginConnect, the host and port parameters are ignored in favour of
                // hostName and TcpPortNumber.
                TcpClient temp = (TcpClient)IxlClient;
                temp.Connect(hostName, TcpPortNumber);
            }

            catch (System.Net.Sockets.SocketException e)
            {

                int i = e.GetHashCode();

                // A socket failure is reported as false instead of being thrown, so the caller
                // decides whether to retry.
                returnValue = false;
            }


            return returnValue;
        }


        protected override bool StartDialog(IConnectionProvider connectionProvider, BinaryReader br, ushort resNum, uint DlgVer)
        {
            bool returnValue = true;

            returnValue = this.SendStartDialogRequest(connectionProvider, br, resNum, DlgVer);
            return returnValue;

        }


        /// <returns>Returns the network stream.</returns> 
        protected override NetworkStream GetNetworkStream()
        {
            // Throws InvalidCastException if the connection is not an EtcpClient or its stream is
            // not a NetworkStream.
            return (NetworkStream)((EtcpClient)this.ConnectionProvider.Connection).GetIsaNetworkStream();
        }


        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset,
                                      int size)
        {
            NetworkStream stream = ((EtcpClient)connectionProvider.Connection).GetStream();
            stream.Write(buffer, offset, size);
        }

        /// <summary>
        /// For ETCP get a lock if necessary for the request :
        /// - If we are running in a Panel environment then no locks are requested (no need under these circumstances).
        /// - No lock is requested if the user indicate so in the OPC configuration dialog.
        /// - If a lock has been requested before by the user from the Item/Access Rights context menu then there is no need to get a lock (set by the user).
        /// - A lock is always required for the write requests.
        /// </summary>
        /// <param name="theRequest">ETCP code for the request.</param>
        /// <returns>True if the request for a lock has been accepted otherwise return false.</returns>
        protected override bool GetIxlRestAccess(EtcpRequestCode theRequest)
        {
            // A lock is not needed if we are running in a Panel environment.
            if (this.myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator)
                return true;

            // Is it necessary to request a lock from the user options point of view?
            if (theRequest == EtcpRequestCode.IsaWrite)
            {
                // Testing Write ?
                if (!this.myCmgThread.UserParams.AutoRestAccessGetOnWrite)
                    return true;
            }
            else
            {
                // Testing other than Write ?
                if (!this.myCmgThread.UserParams.AutoRestAccessGetOnAllButWrite)
                    return true;
            }

            // Is the request one we need to request a restricted lock to ?
            if (!this.IsRequestNeedRestrictedAccess(theRequest))
                return true;

            // Is a lock already requested and set by the user?
            if (this.isRestAccessOwnedAuto || this.isRestAccessOwnedManual)
                return true;

            // Request the lock.
            Form1.OPCLog.InfoFine("EtcpComIxdThread : Requesting the restricted access lock for message :" + theRequest);

            // The reader is built on the current network stream so the lock response is read from
            // the same connection the request is sent on.
            BinaryReader br = new BinaryReader((Stream)this.MyNetStream);
            GetIxlRestrictedAccess getIxlRestAccess = new GetIxlRestrictedAccess();
            // The outcome is kept in isRestAccessOwnedAuto, so later requests skip asking again
            // until ReleaseIxlRestAccess clears it.
            this.isRestAccessOwnedAuto = getIxlRestAccess.SendGetIxlRestAccess(this.MyNetStream, br, this.notificationID);
            return this.isRestAccessOwnedAuto;
        }



        /// <returns>Return true if the request got a response otherwise return false.</returns>
        protected override bool ReleaseIxlRestAccess()
        {
            bool returnValue;

            // There is no need for a lock as we are running in Panel mode.
            if (this.myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator)
            {
                returnValue = true;
            }
            else
            {
                // In Panel mode no release message is sent, since GetIxlRestAccess never takes a
                // lock there.
                BinaryReader br = new BinaryReader((Stream)this.MyNetStream);
                ReleaseIxlRestrictedAccess releaseIxlRestAccess = new ReleaseIxlRestrictedAccess();
                returnValue = releaseIxlRestAccess.SendReleaseIxlRestAccess(this.MyNetStream, br, this.notificationID);

                // Restricted access is released when the exit code is NoErrorAndRelease or Fail.
                if (returnValue)
                {
                    // Both the automatic and the manual ownership flags are cleared, because one
                    // release message gives up the lock however it was taken.
                    this.isRestAccessOwnedAuto = false;
                    this.isRestAccessOwnedManual = false;
                }
            }
            return returnValue;
        }


        protected override uint GetNetworkHeaderSize()
        {
            // Command Code (1), message length (4), notification ID (2), integrity flag (1)
            return EtcpCommonHeader.ETCP_HEADER_SIZE;
        }

        protected override uint GetNetworkFooterSize() { return EtcpCommonHeader.ETCP_FOOTER_SIZE; }

        protected override uint GetNetworkServerToClientMinSize()
        {
            // Smallest reply the server can send: 281 body bytes plus the 8-byte header and 1-byte
            // footer, giving 290.
            uint minSize = 281; //Common part of MessageGetServerVersionResponse

            //Include Header size (commom part to all messages).
            minSize += EtcpCommonHeader.ETCP_HEADER_SIZE;

            minSize += EtcpCommonHeader.ETCP_FOOTER_SIZE;
          
            return minSize;
        }

        protected override bool OpenConnection(string host, int port, AsyncCallback requestCallback, Object state)
        {
            // Only an EtcpClient can be connected here; any other client type fails at once.
            if (!((this.IxlClient) is EtcpClient))
            {
                return false;
            }

            // Wait either for a request for stopping the thread or a connection completion event.
            ManualResetEvent[] waitList = new ManualResetEvent[2];
            waitList[0] = this.opcRequestVarList.StopThreadEvent; //Will be signaled when the thread is requested to stop
            waitList[1] = this.ConnectPhysicalEvent;              //Will be signaled when the event ConnectPhysicalEvent has been signaled
            // The wait below ends on a stop request, a connection completion signalled through
            // ConnectPhysicalEvent, or ConnectNoResponseTimeOut, whichever comes first.
            IAsyncResult result = BeginConnect(this.hostName, this.TcpPortNumber, new AsyncCallback(this.myEtcpConnectHandler), null);
            //Wait for incoming messages
            WaitHandle.WaitAny(waitList, this.ConnectNoResponseTimeOut, false);

            // A stop request takes priority over a connection that may have just completed.
            if (this.opcRequestVarList.StopThread == true) //If we managed to get out of the wait because requested to stop, then exit now.
            {
                return false;
            }

            // After a timeout the client is simply not connected, so this check also covers the
            // no-response case.
            EtcpClient client = (EtcpClient)this.IxlClient;
            // Cannot open the connection
            if (!(client.Connected))
            {
                return false;
            }

            // managed to open the connection to the client.  Now complete the handshake
            client.EndConnect(result);

            return true;
        }
    }
}
