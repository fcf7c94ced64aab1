using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// This class implements the Thread shall traitement of a Request.
    /// </summary>
    internal class EtcpComCmgThread : IsaComCmgThread
    {
        #region Public methods
        /// <summary>
        /// The constructor for ComCmgThread
        /// </summary>
        /// <param name="theResInfo">The resource descriptor</param>
        /// <param name="inputListOfRequest">The input list of request to process</param>
        /// <param name="theParams">The user parameters</param>
        /// <param name="theSymbolsLoader"
        /// >Contains the list of variables and screens loaded from the resource file</param>
        /// <param name="configPassword">The password for restricted access</param>
        /// <param name="theEventDescriptor">The event descriptor</param>
        public EtcpComCmgThread(ResourceDescriptor theResInfo, IsaComList inputListOfRequest, ParamContainer theParams, Isa5Loader theSymbolsLoader, 
            string configPassword,EventDescriptorFile theEventDescriptor)
            : base(theResInfo, inputListOfRequest, theParams, theSymbolsLoader, configPassword, theEventDescriptor)
        {
        }

        /// <summary>
        /// Gets the nerwork client.
        /// </summary>
        /// <returns></returns>
        protected override IClient GetNetworkClient()
        {
            EtcpClient theEtcpClient = new EtcpClient();
            return theEtcpClient;
        }

        /// <summary>
        /// Gets the nerwork stream.
        /// </summary>
        /// <returns></returns>
        protected override NetworkStream GetNetworkStream()
        {
            // This cast throws if the current connection is not an EtcpClient.
            EtcpClient theEtcpClient = (EtcpClient)ConnectionProvider.Connection;
            return (NetworkStream)theEtcpClient.GetIsaNetworkStream();
        }

        /// <summary>
        /// Writes the specified connection provider.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size)
        {
            EtcpClient ixlClient = connectionProvider.Connection as EtcpClient;

            // If the connection is not an EtcpClient, the write is skipped without any error.
            if (ixlClient != null)
            {
                IIsaNetworkStream theNetworkStream = ixlClient.GetIsaNetworkStream();
                theNetworkStream.Write(buffer, offset, size);
            }
        }

        /// <summary>
        /// Reads the header from net.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="br">The binary reader.</param>
        /// <param name="theRxHeader">The header.</param>
        protected override void ReadHeaderFromNet(IConnectionProvider connectionProvider, BinaryReader br, IHeaderSerialization theRxHeader)
        {
            EtcpClient ixlClient = connectionProvider.Connection as EtcpClient;

            // If the connection is not an EtcpClient, nothing is read and theRxHeader is left as
            // it was.
            if (ixlClient != null)
            {
                IIsaNetworkStream theNetworkStream = ixlClient.GetIsaNetworkStream();
                // The resource number is passed along with the header so the stream can check the
                // frame against this resource.
                theNetworkStream.ReadHeaderFromNet(br, theRxHeader, resourceNumber);
            }
        }

        /// <summary>
        /// Starts the dialog.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="br">The br.</param>
        /// <param name="resNum">The res num.</param>
        /// <param name="DlgVer">The dlg ver.</param>
        /// <returns></returns>
        protected override bool StartDialog(IConnectionProvider connectionProvider, BinaryReader br, ushort resNum, uint DlgVer)
        {
            bool dialogStarted = SendStartDialogRequest(connectionProvider, br,  resNum, DlgVer);
            return dialogStarted;
        }

        /// <summary>
        /// Stops the dialog.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="br">The br.</param>
        /// <returns></returns>
        protected override bool StopDialog(IConnectionProvider connectionProvider, BinaryReader br)
        {
            bool isOk = SendStopDialogRequest(connectionProvider, br);
            return isOk;
        }

        protected override bool OpenConnection(string host, int port, System.AsyncCallback requestCallback, object state)
        {
            // Only an EtcpClient can be connected here; any other client type fails the attempt
            // without touching the network.
            if (!(IxlClient is EtcpClient)) return false;

            // The wait ends when the thread is told to stop, when the physical connection event is
            // signalled, or when the connect timeout runs out, whichever comes first.
            ManualResetEvent[] waitObjects = new ManualResetEvent[2];
            waitObjects[0] = opcRequestVarList.StopThreadEvent;
            waitObjects[1] = ConnectPhysicalEvent;

            #region We connect
            //We connect
            IAsyncResult handleCon = BeginConnect(hostName, TcpPortNumber, new AsyncCallback(myEtcpConnectHandler), null);
            WaitHandle.WaitAny(waitObjects, ConnectNoResponseTimeOut, false);
            
            // A stop request takes priority over a connection that may have completed in the
            // meantime.
            if (opcRequestVarList.StopThread)
            {
                return false;
            }
            // After a timeout the client is still not connected, so the attempt is reported as
            // failed without ending the pending connect.
            if (!((EtcpClient)IxlClient).Connected)
            {
                return false;
            }
            ((EtcpClient)IxlClient).EndConnect(handleCon);

            #endregion

            return true;
        }

        protected override IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state)
        {
            return ((EtcpClient)IxlClient).BeginConnect(hostName, TcpPortNumber, requestCallback, state);
        }

        protected override bool Connect(string host, int port)
        {
            // Only an EtcpClient can be connected here; any other client type returns false.
            if (!(IxlClient is EtcpClient)) return false;
            bool retVal = true;
            try
            {
                ((EtcpClient)IxlClient).Connect(hostName, TcpPortNumber);
            }
            catch (SocketException e)
            {
                e.GetHashCode();
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the restricted Ixl access if needed.
        /// </summary>
        /// <param name="theRequest">One of the enum EtcpRequestCode.</param>
        /// <returns></returns>
        protected override bool GetIxlRestAccess(EtcpRequestCode theRequest)
        {
            // A target type of 0 never takes the restricted access lock, so every request proceeds
            // as if the lock were held.
            if (TargetType == 0)
                return true;
            // Write requests and all other requests are governed by separate settings; when the
            // matching setting is off, no lock is requested and the request proceeds.
            if (theRequest == EtcpRequestCode.IsaWrite)
            {
                if (UserParams.AutoRestAccessGetOnWrite == false) return true;
            }
            else
            {
                if (UserParams.AutoRestAccessGetOnAllButWrite == false) return true;
            }
            if (IsRequestNeedRestrictedAccess(theRequest) == false)
            {
                return true;
            }

            // A lock already held, whether taken automatically here or manually, is reused instead
            // of being requested again from the controller.
            if (isRestAccessOwnedAuto == true)
                return true;

            if (isRestAccessOwnedManual == true)
                return true;

            Log.InfoFine(Form1.OPCLog, "EtcpComCmgThread : Requesting the restricted access lock for message :" + theRequest);
            BinaryReader br = new BinaryReader(MyNetStream);
            GetIxlRestrictedAccess theGetter = new GetIxlRestrictedAccess();
            // The result is stored so that later requests skip the lock request until a successful
            // release clears it.
            isRestAccessOwnedAuto = theGetter.SendGetIxlRestAccess(MyNetStream, br, notificationID);

            return isRestAccessOwnedAuto;
        }

        /// <summary>
        /// Releases the restricted Ixl access.
        /// </summary>
        /// <returns>true on succeed</returns>
        protected override bool ReleaseIxlRestAccess()
        {
            bool retVal;
            // With target type 0 no lock was ever taken, so nothing is sent and the release
            // reports success.
            if (TargetType == 0)
                retVal = true;
            else
            {
                BinaryReader br = new BinaryReader(MyNetStream);
                ReleaseIxlRestrictedAccess theReleaser = new ReleaseIxlRestrictedAccess();
                retVal = theReleaser.SendReleaseIxlRestAccess(MyNetStream, br, notificationID);

                // Both ownership flags are cleared only when the release succeeds; on failure they
                // keep their values, so later requests still treat the lock as held.
                if (retVal)
                {
                    isRestAccessOwnedAuto = false;
                    isRestAccessOwnedManual = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the network header size.
        /// </summary>
        /// <returns></returns>
        protected override uint GetNetworkHeaderSize()
        {
            // Every frame starts with an 8-byte network header.
            return 8u;
        }

        /// <summary>
        /// Gets the network footer size.
        /// </summary>
        /// <returns></returns>
        protected override uint GetNetworkFooterSize()
        {
            // Every frame ends with a 1-byte footer.
            return 1u;
        }

        /// <summary>
        /// Gets the network server to client min size.
        /// </summary>
        /// <returns></returns>
        protected override uint GetNetworkServerToClientMinSize()
        {
            uint netSize;
            // The minimum server-to-client size is a body of 281 bytes plus the 8-byte network
            // header and the 1-byte footer, so 281 + 8 + 1 = 290.
            netSize = 281u;
            netSize += 8u;
            netSize += 1u;
            return netSize;
        }
        #endregion
    }
}
