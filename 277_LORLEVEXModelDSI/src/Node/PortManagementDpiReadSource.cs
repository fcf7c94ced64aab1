/*
 * Reads a drive's port arrangement over a connection. It finds the port the connection is attached
 * to, lists the ports that exist, polls each one for the identity of its device and leaves out
 * hidden devices. It then checks the primary module and hands a FullPortArrangement to the owner
 * as timestamped data. BeginRead runs Read as a long task with a fresh TaskToken and reports the
 * outcome through the callback. GetId is static and sends its four identity queries for a port as
 * one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiPortManagementReadSource = LORLEVEX.Model.DPI.Node.PortManagementDpiReadSource;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Read from the hardware what devices previously existed on a drive
    /// </summary>
    public class PortManagementDpiReadSource : ILongReadable
    {
        /// <summary>
        /// Owning port management object
        /// </summary>
        public IDsiPortManagement Owner { get; private set; }

        /// <summary>
        /// Connection to the drive
        /// </summary>
        public IConnection Connection { get; private set; }
        
        /// <summary>
        /// Initialize with which object contains this and the hardware access to read
        /// </summary>
        /// <param name="owner">Owning object</param>
        /// <param name="connection">Valid Connection</param>
         /// <exception cref="ArgumentNullException">Thrown if argument null</exception>
        public PortManagementDpiReadSource(IDsiPortManagement owner, IConnection connection)
        {
            // Only the connection is checked here; the owner is stored as given.
            if (connection.IsNull())
                throw new ArgumentNullException("connection");
            Owner = owner;
            Connection = connection;
        }

        /// <see cref="ILongReadable.Read" />
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            UInt16 connectedPort = DpiPortManagementReadSource.GetConnectedPort(Connection).GetIfValid(token);
            // The connected port arrives as a UInt16 but is stored as a byte in the arrangement. A
            // value above 255, such as 300, is reported through token.ThrowIfEnding before the
            // byte cast further down.
            if (connectedPort > byte.MaxValue)
            {
                token.ThrowIfEnding(new Result("connected port is out of range of possible port values: "
                    + connectedPort.ToDecString(),
                    Properties.Resources.CantGetPorts,
                    string.Format(System.Threading.Thread.CurrentThread.CurrentCulture,
                    Properties.Resources.NoPort_Message, connectedPort)));
            }

            //determine bounds of valid port to read (note this is *port* not ID) 
            List<byte> indecies = DpiPortManagementReadSource.GetRealPorts(Connection).GetIfValid(token);
            // Port 5 is the primary when it is listed, and port 0 otherwise. For example, ports
            // {0,1,5} give primary 5 and ports {0,2} give primary 0. Ports {1,2} also give 0,
            // which then fails the check below.
            byte primary = (byte)(indecies.Contains((byte)5) ? 5 : 0);
            if (!indecies.Contains(primary))
            {
                //Bad: missing primary
                token.ThrowIfEnding(new Result("primary module port is missing", 
                    Properties.Resources.InvalidID_Header, 
                    Properties.Resources.InvalidId_Message));
            }
            Dictionary<byte,DraroVioId> ports = new Dictionary<byte,DraroVioId>();

            // The token is split into two children with the weights 1 and 100. The first is split
            // again, one per listed port, for polling. The second is passed to SetData.
            List<TaskToken> tokens = token.Split(new uint[] { 1, 100 });
            IList<TaskToken> tokens2 = tokens[0].Split(indecies.Count);
            int i;
            for (i = 0; i < indecies.Count; ++i)
            {
                byte index = indecies[i];
                // Each listed port is polled in list order with its own child token.
                DsiId id = GetId(tokens2[i], Connection, index);
                // Hidden devices are skipped entirely, so their ports are absent from the
                // dictionary rather than mapped to a placeholder.
                if (Owner.Manager.IsDeviceHidden(id))
                {
                    continue;
                }
                ports.Add(index, (DraroVioId)id);
            }

            //Check primary
            DraroVioId driveType = ports[primary];
            // The manager must accept the primary's identity; otherwise the read ends with an
            // invalid-ID result.
            if (!Owner.Manager.IsCompatiblePrimaryModule(driveType))
            {
                //Bad: primary incompatible
                token.ThrowIfEnding(new Result("primary module ID is not compatible with this Node", 
                    Properties.Resources.InvalidID_Header,
                    Properties.Resources.InvalidId_Message));
            }

            // The range check above guarantees the connected port fits in a byte here.
            FullPortArrangement ret = new FullPortArrangement(ports, primary, (byte)connectedPort);
            // The arrangement is stamped with the current UTC time and stored through the owner,
            // using the second child token.
            Datum data = Owner.GetData(ret, DateTime.UtcNow);
            Owner.SetData(data, tokens[1], updater);
        }

        /// <see cref="ILongReadable.MessageRatio" />
        public uint MessageRatio { get { return 8; } }
        
        /// <see cref="ILongReadable.BeginRead" />
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
                // The callback is required because it is the only way the read result is reported.
                if (callback.IsNull())
                    throw new ArgumentNullException("callback");
                // A new token is made for each call and disposed in the finally block, whether the
                // read succeeds or fails.
                TaskToken token = new TaskToken();
                
                try
                {
                    Result r;
                    // The awaited task outcome is turned into a Result. The callback then gets it
                    // together with the same updater and a UTC timestamp.
                    r = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);

                    callback(new Response<UpdatedDataSet>( userToken, r, updater, DateTime.UtcNow));
                }
                finally
                {
                    if (token != null)
                        token.Dispose();
                }
        }

        /// <summary>
        /// Reads the identity of the device on a port with hardware polling
        /// </summary>
        /// <param name="token">Provides progress feedback and cancellation.  Does not take ownership of the parameter.</param>
        /// <param name="connection">For connecting to the drive</param>
        /// <param name="portNumber">The port to poll</param>
        /// <returns>The identity of the device on the port</returns>
        public static DsiId GetId(TaskToken token, IConnection connection, byte portNumber)
        {
            DraroVioBrandCode brand;
            byte family;
            byte productConfig;
            Version normalVersion;

            // The four queries carry no extra data. Their order matters because the responses are
            // read back by index 0 to 3 in the same order.
            List<Tuple<OnlineMessage, String, Object>> list = new List<Tuple<OnlineMessage, string, object>>()
            {
                new Tuple<OnlineMessage,string,object>(DpiPortManagementReadSource.MessageBrandCode(portNumber, false), null, null), 
                new Tuple<OnlineMessage,string,object>(DpiPortManagementReadSource.MessageFamilyCode(portNumber, false), null, null), 
                new Tuple<OnlineMessage,string,object>(DpiPortManagementReadSource.MessageConfigCode(portNumber, false), null, null), 
                new Tuple<OnlineMessage,string,object>(DpiPortManagementReadSource.MessageNormalVersion(portNumber, false), null, null), 
            };

            List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, list);

            // Each response is interpreted and checked with GetIfValid against the token before
            // the next one is used.
            brand = DpiPortManagementReadSource.InterpretBrandCode(responses[0]).GetIfValid(token);
            family = DpiPortManagementReadSource.InterpretFamilyCode(responses[1]).GetIfValid(token);
            productConfig = DpiPortManagementReadSource.InterpretConfigCode(responses[2]).GetIfValid(token);
            normalVersion = DpiPortManagementReadSource.InterpretNormalVersion(responses[3]).GetIfValid(token);
            
            // DsiId takes the version first, although the version was the last value queried.
            return new DsiId(normalVersion, brand, family, productConfig);
        }

    }
}
