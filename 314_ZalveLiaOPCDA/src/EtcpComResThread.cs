/*
 * Implements the ETCP transport for a resource communication thread. It creates the EtcpClient,
 * connects it either blocking or asynchronously, exposes its streams, and writes and reads frames
 * through them. Before a request is sent, GetIxlRestAccess decides whether the restricted access
 * lock must first be obtained from the target, and ReleaseIxlRestAccess gives it back. Both
 * exchanges run over MyNetStream and share the isRestAccessOwnedAuto and isRestAccessOwnedManual
 * flags with the base class. CheckForUnexpectedMessage drains a header that arrives without a
 * request. Frame sizes are fixed at an 8-byte header and a 1-byte integrity footer.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Most overrides cast IxlClient or ConnectionProvider.Connection to EtcpClient, so that client
    /// must be the one GetNetworkClient creates. With any other client type, the direct casts throw
    /// InvalidCastException, OpenConnection returns false and ReadHeaderFromNet reads nothing.
    /// </summary>
    internal class EtcpComResThread : IsaComResThread
    {

        /// <summary>
        /// Save the last unexpected message
        /// </summary>
        UnexpectedMessage lastUnexpectedMessage = new UnexpectedMessage();

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="theResInfo">resInfo</param>
        /// <param name="inputReadRequest">inputReadRequest</param>
        /// <param name="inputRequest">inputRequest</param>
        /// <param name="outputReadAnswer">outputReadAnswer</param>
        /// <param name="outputLockList">outputLockList</param>
        /// <param name="minClientRefreshRate">minClientRefreshRate</param>
        /// <param name="rdcc">rdcc</param>
        /// <param name="isBigEndian">isBigEndian</param>
        /// <param name="theConfigCmgThread">theConfigCmgThread</param>
        /// <param name="theParams">theParams</param>
        /// <param name="theSymbolsLoader">theSymbolsLoader</param>
        public EtcpComResThread(ResourceDescriptor theResInfo, ReadRequestList inputReadRequest, IsaComList inputRequest, ReadRequestCache outputReadAnswer, LockCache outputLockList, int minClientRefreshRate, uint rdcc, bool isBigEndian, IsaComCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader)
            : base(theResInfo, inputReadRequest, inputRequest, outputReadAnswer, outputLockList, minClientRefreshRate, rdcc, isBigEndian, theConfigCmgThread, theParams, theSymbolsLoader) 
        {
        }

        /// <summary>
        /// Instantiates TCP/ETCP client
        /// </summary>
        /// <returns></returns>
        protected override IClient GetNetworkClient()
        {
            return new EtcpClient();
        }

        /// <summary>
        /// Gets network stream
        /// </summary>
        /// <returns></returns>
        protected override NetworkStream GetNetworkStream()
        {
            // The stream comes from GetIsaNetworkStream rather than GetStream, and the cast
            // requires that object to derive from NetworkStream. EtcpMessageProc.ReadMessage in
            // turn casts any stream it is given to IIsaNetworkStream.
            return (NetworkStream)((EtcpClient)ConnectionProvider.Connection).GetIsaNetworkStream();
        }

        protected override void ReadHeaderFromNet(IConnectionProvider connectionProvider, BinaryReader br, IHeaderSerialization theRxHeader)
        {
            // When the connection is not an EtcpClient nothing is read and theRxHeader keeps
            // whatever values it already had.
            var etcpClient = connectionProvider.Connection as EtcpClient;
            if (etcpClient != null)
            {
                IIsaNetworkStream etcpCommonHeaderSerializer = etcpClient.GetIsaNetworkStream();
                etcpCommonHeaderSerializer.ReadHeaderFromNet(br, theRxHeader, resourceNumber);
            }
        }

        /// <summary>
        /// Opens the connection to the target
        /// </summary>
        protected override bool OpenConnection(string host, int port, AsyncCallback requestCallback, object state)
        {
            // Try to connect socket:
            if (!(IxlClient is EtcpClient))
                return false;

            // Index 0 is the stop request and index 1 the physical connect event. WaitAny returns
            // when either is set or when ConnectNoResponseTimeOut elapses, and the outcome is
            // judged afterwards from StopThread and Connected rather than from the returned index.
            ManualResetEvent[] events = new ManualResetEvent[2] { opcRequestVarList.StopThreadEvent, ConnectPhysicalEvent};
            IAsyncResult ar = BeginConnect(hostName, TcpPortNumber, myEtcpConnectHandler, null);

            //as soon as we want to stop the thread we don't care about the result 
            //the result of ar will be handled in the callback by the end connect
            WaitHandle.WaitAny(events, ConnectNoResponseTimeOut, false);
            // Stop takes priority: false is returned even if the socket connected meanwhile, and
            // the pending connect is left to the callback given to BeginConnect.
            if (opcRequestVarList.StopThread) 
            {
                return false;
            }

            EtcpClient etcpClient = (EtcpClient)IxlClient;
            // Reached on timeout or when the event fired without a connection; EndConnect is then
            // not called here.
            if (!etcpClient.Connected)
            {
                return false;
            }

            // EndConnect for ar is reached only after the client reports itself connected.
            etcpClient.EndConnect(ar);
            return true;
        }

        /// <summary>
        /// Initiates an asynchronous operation to connect to a remote host
        /// </summary>
        /// <param name="host">The DNS name of the remote host to which you intend to connect.</param>
        /// <param name="port">The port number of the remote host to which you intend to connect.</param>
        /// <param name="requestCallback">The System.AsyncCallback delegate.</param>
        /// <param name="state">An System.Object that contains state information for this request.</param>
        /// <returns>An System.IAsyncResult object that references the asynchronous connection.</returns>
        protected override IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state)
        {
            // The connection goes to the hostName and TcpPortNumber fields.
            var etcpClient = (EtcpClient)IxlClient;
            return etcpClient.BeginConnect(hostName, TcpPortNumber, requestCallback, state);
        }

        /// <summary>
        /// Connects the client to a remote TCP host using the specified host name and port number.
        /// </summary>
        /// <param name="host">The DNS name of the remote host to which you intend to connect.</param>
        /// <param name="port">The port number of the remote host to which you intend to connect.</param>
        protected override bool Connect(string host, int port)
        {
            bool isOk = true;
            // Only SocketException becomes a false result; any other exception, such as an
            // InvalidCastException from a non-ETCP client, reaches the caller.
            try
            {
                var etcpClient = (EtcpClient)IxlClient;
                etcpClient.Connect(hostName, TcpPortNumber);
            }
            catch (SocketException e)
            {
                e.GetHashCode(); // just to avoid warning
                isOk = false;
            }

            return isOk;
        }

        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size)
        {
            // Frames are written through GetStream, while answer headers are read through
            // GetIsaNetworkStream.
            NetworkStream networkStream = ((EtcpClient)connectionProvider.Connection).GetStream();
            networkStream.Write(buffer, offset, size);
        }

        /// <summary>
        /// Returns true when the request may go ahead. A simulator target never needs the lock.
        /// User parameters can turn off automatic acquisition separately for IsaWrite and for all
        /// other requests. Requests that IsRequestNeedRestrictedAccess rejects skip the lock, and a
        /// lock already held automatically or manually is reused. Only when none of these apply is
        /// a GetIxlRestrictedAccess exchange sent, and its result becomes both the return value and
        /// the automatic ownership flag.
        /// </summary>
        protected override bool GetIxlRestAccess(EtcpRequestCode theRequest)
        {
            if (myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator)
                return true;

            if (theRequest == EtcpRequestCode.IsaWrite)
            {
                if (!myCmgThread.UserParams.AutoRestAccessGetOnWrite)
                    return true;
            }
            else
            {
                if (!myCmgThread.UserParams.AutoRestAccessGetOnAllButWrite)
                    return true;
            }

            if (IsRequestNeedRestrictedAccess(theRequest) == false)
            {
                //no need for restricted access lock 
                return true;
            }



            if (isRestAccessOwnedAuto || isRestAccessOwnedManual)
            {
                //the restricted lock is already own no need for request
                return true;
            }

            Log.InfoFine(Form1.OPCLog, "EtcpComResThread : Requesting the restricted access lock for message :" + theRequest);

            BinaryReader br = new BinaryReader(MyNetStream);
            GetIxlRestrictedAccess getRestAccess = new GetIxlRestrictedAccess();
            // A false result leaves the flag false, so the next request that needs the lock asks
            // for it again.
            isRestAccessOwnedAuto = getRestAccess.SendGetIxlRestAccess(MyNetStream, br, notificationID);

            return isRestAccessOwnedAuto;
        }

        /// <summary>
        /// Simulator targets return true without any exchange. Otherwise both ownership flags are
        /// cleared only when the target confirms the release, so after a failed release
        /// GetIxlRestAccess still treats the lock as held.
        /// </summary>
        protected override bool ReleaseIxlRestAccess()
        {
            bool retVal = true;
            if (myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator) // Auto release IxlAccess
            {
                return retVal;
            }
            BinaryReader br = new BinaryReader(MyNetStream);
            ReleaseIxlRestrictedAccess realeaseRestAccess = new ReleaseIxlRestrictedAccess();
            retVal = realeaseRestAccess.SendReleaseIxlRestAccess(MyNetStream, br, notificationID);
            if (retVal)
            {
                isRestAccessOwnedAuto = false;
                isRestAccessOwnedManual = false;
            }

            return retVal;
        }

        protected override uint GetNetworkHeaderSize()
        {
            return 0x08;
        }

        protected override uint GetNetworkFooterSize()
        {
            return 0x01;
        }

        protected override uint GetNetworkServerToClientMinSize()
        {
            // The minimum answer size is 281 + 8 + 1 = 290 bytes.
            uint messageSize = 281; //ixlData
            messageSize += 8; //header
            messageSize++;    //IntegrityKey

            return messageSize;
        }

        /// <summary>
        /// Returns true whenever a header was consumed from theBR, expected or not. Returns false,
        /// having read nothing, when there is no client, it is disconnected, or fewer than 8 bytes
        /// (one full header) are waiting. Requiring 8 available bytes means the header read does
        /// not wait for more data.
        /// </summary>
        protected override bool CheckForUnexpectedMessage(BinaryReader theBR)
        {

            if (IxlClient != null)
            {
                var etcpClient = (EtcpClient)IxlClient;
                if ((etcpClient.Connected)
                    && (etcpClient.Available >= 8))
                {
                    EtcpCommonHeader rxHeader = new EtcpCommonHeader();

                    if (!rxHeader.ReadHeaderFromNet(theBR))
                    {
                        // Only a header that ReadHeaderFromNet rejects is recorded; an accepted
                        // header leaves the previous value in place.
                        lastUnexpectedMessage = (UnexpectedMessage)rxHeader.LastUnexpectedMessage;

                        // A length of exactly 8 means a header with no body, so code 0x0A of that
                        // size is treated as a ping and logged only at debug level.
                        if ((rxHeader.CommandCode == 0x0A)
                        && (rxHeader.MessageLength == 8))
                        {
                            // got the PING, just dump it...
                            Form1.OPCLog.Debug("IsaComResThread: R:" + resourceNumber + ", PING message received");
                        }
                        else
                        {
                            // The body size is MessageLength minus the 8 header bytes; for
                            // example, a length of 20 logs 12.
                            Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber +
                                ", UNSOLICITED message received : code=" +
                                rxHeader.CommandCode.ToString("X") + ", body size=" + (rxHeader.MessageLength - 8));
                        }
                    }
                    return true;
                }
            }

            return false;

        }
    }
}
