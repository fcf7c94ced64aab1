/*
 * Finds which DPI ports of the connected device are in use and identifies the device on each port,
 * then stores the result in the owner as an exact port arrangement. It can also apply a new
 * arrangement by writing the dynamic port parameters that change. A read flows from
 * GetConnectedPort to ReadPorts, which polls the real and virtual port bitmasks until the
 * connected port appears, then to ReadIds, which calls GetId for each port, and finally to Read,
 * which merges real and virtual IDs keyed by port number. Instances share the owner and the
 * connection captured at construction. A write takes the owner's DisableSetData lock first, and
 * WriteAndUpdate releases it after the parameter writes, before pushing the new data through
 * SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.DPI.Properties;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// Reads and writes the port arrangement of a DPI device.
    /// </summary>
    public class PortManagementDpiReadSource : ILongReadable, ILongWritable<FullPortArrangement>
    {
        #region private data
        /// <summary>
        /// Supplies the manager and connection, the current arrangement (Data), SetData/GetData,
        /// the port-change parameter list and the DisableSetData lock.
        /// </summary>
        private IDpiPortManagement m_owner;
        /// <summary>
        /// Captured once in the constructor; every instance method sends its requests on this
        /// reference.
        /// </summary>
        private IConnection m_comm;
        #endregion

        #region constructor
        /// <summary>
        /// The owner and its Manager must be non-null here, because the connection is taken from
        /// them at once.
        /// </summary>
        public PortManagementDpiReadSource(IDpiPortManagement owner)
        {
            m_owner = owner;
            m_comm = m_owner.Manager.Connection;
        }
        #endregion

        #region Read access protocols
        /// <summary>
        /// handles asynchronous Read operations.
        /// </summary>
        /// <param name="callback">The method to call when the operation completed (or failed).</param>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // The callback is checked before the task starts, so a null callback causes no device
            // traffic.
            if( callback == null )
                throw new ArgumentNullException("callback");

            // The token is disposed only after the callback returns, so it stays usable for the
            // whole read and the report.
            using(TaskToken token = new TaskToken())
            {
                // AsResult turns the outcome of Read into a Result instead of letting it escape.
                // Success or failure is then handed to the callback together with the same
                // updater.
                Result returnValue = await LongTask.AsResult(LongTask.StartAction<UpdatedDataSet>(this.Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, returnValue, updater, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Fixed value that this source reports through ILongReadable.
        /// </summary>
        public uint MessageRatio
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Handles the synchronous Read operation.
        /// </summary>
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // GetIfValid hands a failed read to the token instead of returning it, so the code
            // below only runs with a value.
            var connectedPortValue = GetConnectedPort(m_comm).GetIfValid(token);
            // The port is read as a 16-bit word but stored as a byte. A value such as 300 cannot
            // fit in a byte and ends the read with the CantGetPorts header.
            if( connectedPortValue > byte.MaxValue )
            {
                token.ThrowIfEnding(new Result("connected port is out of range of possible port values: " + Math2.ToDecString(connectedPortValue),
                    Resources.CantGetPorts, string.Format(CultureInfo.CurrentCulture, Resources.NoPort_Message, connectedPortValue)));
            }
            // This narrowing cast cannot lose data, because of the range check above.
            var connectedPort = (byte)connectedPortValue;
            List<byte> realPorts, virtualPorts;
            // Port discovery runs on a zero child token, while the ID reads and the SetData step
            // get tokens split by the weights 1 and 100.
            var zeroToken = token.GetZeroChild();
            var tokens = token.Split(new uint[] { 1, 100 });
            // connectedPort is passed by ref because Test700SDriveLogix may rewrite it to 0 when
            // it also collapses the real port list.
            ReadPorts(zeroToken, ref connectedPort, out realPorts, out virtualPorts);
            Dictionary<byte, DpiId> realIds, virtualIds;
            ReadIds(tokens[0], realPorts, virtualPorts, out realIds, out virtualIds);

            // Port 0 is present in realIds in every path shown. Boot mode adds it, GetRealPorts
            // forces bit 0, the 0x7D case re-adds it, and ReadIds stores an ID for every real
            // port. Its ID is treated as the primary module.
            DpiId connectedId = realIds[0];
            // The primary module must be accepted by the manager before any arrangement is stored.
            // Otherwise the read ends with the InvalidID header.
            if( !this.m_owner.Manager.IsCompatiblePrimaryModule(connectedId) )
            {
                token.ThrowIfEnding(new Result("primary module ID is not compatible with this Node", Resources.InvalidID_Header, Resources.InvalidId_Message));
            }
            // Each entry holds Item1, the ID of the real device on that port (or null), and Item2,
            // the virtual device's ID wrapped with the primary module ID (or null).
            var data = new Dictionary<byte, Tuple<DpiId, DpiSiId>>();
            foreach( var pair in realIds )
            {
                data[pair.Key] = new Tuple<DpiId, DpiSiId>(pair.Value, null);
            }
            // A virtual device on a port number that also has a real device is merged into the
            // same entry and keeps the real ID. For example, real and virtual devices on port 2
            // give (realId2, DpiSiId(virtualId2, connectedId)). A virtual-only port 5 gives (null,
            // DpiSiId(...)).
            foreach( var pair in virtualIds )
            {
                byte portNo = pair.Key;
                var realDevice = data.TryGetValueOrDefault(portNo)?.Item1;
                data[portNo] = new Tuple<DpiId, DpiSiId>(realDevice, new DpiSiId(pair.Value, connectedId));
            }
            // The arrangement carries the merged map, the value 0 and the connected port, and is
            // timestamped now in UTC.
            var dataValue = new Datum<DpiExactArrangement>(new DpiExactArrangement(data, 0, connectedPort), string.Empty, DateTime.UtcNow);
            // The data is stored only after all IDs were read and the primary module passed the
            // check, so a failure anywhere above leaves the owner's data unchanged.
            this.m_owner.SetData(dataValue, tokens[1], updater);
            token.Progress.Report(1);
        }
        #endregion

        #region static methods
        /// <summary>
        /// Holds the host flags that GetHostSupportsVirtual derives and ReadPorts consumes. Both
        /// flags default to false.
        /// </summary>
        private class SptBitInitInfo
        {
            public bool HostSupportsVirtual
            {
                get;
                set;
            }
            public bool HostInBootMode
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Gets the connected port, give the connection object
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static Response<ushort> GetConnectedPort(Utilities.Message.IConnection connection)
        {
            // Requests one typed element at N42:7 over PCCC. The reply's value starts at byte
            // offset 4.
            var message = new PcccMessage();
            message.MakeTypedReadNFileMessage("N42:7", 1);
            // A transport failure is returned unchanged, wrapped in a ushort response.
            var response = connection.SendSyncIfValid(message);
            if( !response.Result.IsSuccess() )
                return new Response<ushort>(response);

            // At least 2 bytes must exist from offset 4 before the 16-bit read below.
            var result = DpiParsing.VerifyMinSize(response.Data, 4, 2);
            if( !result.IsSuccess() )
                return new Response<ushort>(result);

            // BitConverter reads in the machine's byte order.
            return new Response<ushort>(BitConverter.ToUInt16(response.Data, 4), response.ReceiveTimeStamp);
        }


        /// <summary>
        /// Sends CIP service 0x0E (Get_Attribute_Single) and returns the first two reply bytes as a
        /// 16-bit product type. Only Test700SDriveLogix uses it here.
        /// </summary>
        public static Response<ushort> GetProductType(IConnection connection)
        {
            var message = new CipMessage
            {
                IOI = CipMessage.CreateIoi(1, 1, 2, true),
                ServiceNumber = 0x0E,
            };

            Response<byte[]> response = connection.SendSyncIfValid(message);
            if( !response.Result.IsSuccess() )
                return new Response<ushort>(response);

            var result = DpiParsing.VerifyMinSize(response.Data, 0, 2);
            if( !result.IsSuccess() )
                return new Response<ushort>(result);

            return new Response<ushort>(BitConverter.ToUInt16(response.Data, 0), response.ReceiveTimeStamp);
        }


        /// <summary>
        /// Kept separate from GetRealPorts so that callers can build the same PCCC request
        /// themselves.
        /// </summary>
        public static PcccMessage GetRealPortsMessage()
        {
            PcccMessage readPortMessage = new PcccMessage();
            readPortMessage.MakeTypedReadNFileMessage("N42:8", 1);
            return readPortMessage;
        }

        public static Response<List<byte>> GetRealPorts(IConnection connection)
        {
            PcccMessage readPortMessage = GetRealPortsMessage();
            Response<byte[]> response = connection.SendSyncIfValid(readPortMessage);
            if( !response.Result.IsSuccess() )
            {
                // On failure, the message text is replaced by CantGetPorts. The header from the
                // transport is kept.
                response.Result.Message = Resources.CantGetPorts;
                return new Response<List<byte>>(response);
            }
            var result = DpiParsing.VerifyMinSize(response.Data, 4, 2);
            if( !result.IsSuccess() )
            {
                result.Message = Resources.CantGetPorts;
                return new Response<List<byte>>(result);
            }
            // The word is a port bitmask in which bit n set means port n is present.
            ushort b = BitConverter.ToUInt16(response.Data, 4);
            // interpret, remove empty bits, always include port 0.
            b = (ushort)(b | 0x01);
            List<byte> realPortList = new List<byte>();
            for( byte index = 0; index < 16; index++ )
            {
                if( (b & (1 << index)) != 0 )
                {
                    realPortList.Add(index);
                }
            }
            return new Response<List<byte>>(realPortList, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Asks the given port for its active virtual ports and decodes the 16-bit bitmask after
        /// the DPI header. Unlike GetRealPorts, port 0 is not forced, so an all-zero mask gives an
        /// empty list.
        /// </summary>
        public static Response<List<byte>> GetActiveVirtualPorts(IConnection connection, byte portNumber, bool virtualPort)
        {
            var readPortMessage = MessageActiveVirtualPorts(portNumber, virtualPort);
            Response<byte[]> response = connection.SendSyncIfValid(readPortMessage);
            int index = 0;
            // InterpretBaseDpi checks the DPI header and advances index to the first data byte.
            // All later offsets are relative to that index.
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
                return new Response<List<byte>>(result);
            result = DpiParsing.VerifyMinSize(response.Data, index, 2);
            if( !result.IsSuccess() )
                return new Response<List<byte>>(result);
            ushort b = BitConverter.ToUInt16(response.Data, index);
            List<byte> activePorts = new List<byte>();
            for( byte i = 0; i < 16; i++ )
            {
                if( (b & (1 << i)) != 0 )
                {
                    activePorts.Add(i);
                }
            }
            return new Response<List<byte>>(activePorts, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Sends the brand-code request and parses the reply. GetId reaches the same parser through
        /// a batched reply instead.
        /// </summary>
        public static Response<DraroVioBrandCode> GetBrandCode(IConnection connection, byte portNumber, bool virtualPort)
        {
            var response = connection.SendSyncIfValid(MessageBrandCode(portNumber, virtualPort));
            return InterpretBrandCode(response);
        }
        /// <summary>
        /// Shared by GetBrandCode and the batched path in GetId. On failure the header is set to
        /// CantGetBrandCode.
        /// </summary>
        public static Response<DraroVioBrandCode> InterpretBrandCode(OnlineResponseMessage response)
        {
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetBrandCode;
                return new Response<DraroVioBrandCode>(result);
            }
            result = DpiParsing.VerifyMinSize(response.Data, index, 1);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetBrandCode;
                return new Response<DraroVioBrandCode>(result);
            }
            DraroVioBrandCode b;
            // The brand code is read as 16 bits when two bytes remain after index, otherwise as
            // one byte. For example, with data of length 6 and index 4, the result is a 16-bit
            // value from bytes 4–5. With length 5, only byte 4 is used.
            if( (index + 1) < response.Data.Length )
                b = (DraroVioBrandCode)BitConverter.ToUInt16(response.Data, index);
            else
                b = (DraroVioBrandCode)response.Data[index];
            return new Response<DraroVioBrandCode>(b, response.ReceiveTimeStamp);
        }
        public static Response<byte> GetFamilyCode(IConnection connection, byte portNumber, bool virtualPort)
        {
            var response = connection.SendSyncIfValid(MessageFamilyCode(portNumber, virtualPort));
            return InterpretFamilyCode(response);
        }
        /// <summary>
        /// Returns the single byte after the DPI header. Failures get the CantGetFamilyCode header.
        /// </summary>
        public static Response<byte> InterpretFamilyCode(OnlineResponseMessage response)
        {
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetFamilyCode;
                return new Response<byte>(result);
            }
            result = DpiParsing.VerifyMinSize(response.Data, index, 1);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetFamilyCode;
                return new Response<byte>(result);
            }
            return new Response<byte>(response.Data[index], response.ReceiveTimeStamp);
        }
        public static Response<byte> GetConfigCode(IConnection connection, byte portNumber, bool virtualPort)
        {
            var response = connection.SendSyncIfValid(MessageConfigCode(portNumber, virtualPort));
            return InterpretConfigCode(response);
        }
        /// <summary>
        /// Same one-byte layout as the family code, with the CantGetConfigCode header on failure.
        /// </summary>
        public static Response<byte> InterpretConfigCode(OnlineResponseMessage response)
        {
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetConfigCode;
                return new Response<byte>(result);
            }
            result = DpiParsing.VerifyMinSize(response.Data, index, 1);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetConfigCode;
                return new Response<byte>(result);
            }
            return new Response<byte>(response.Data[index], response.ReceiveTimeStamp);
        }
        public static Response<Version> GetNormalVersionCode(IConnection connection, byte portNumber, bool virtualPort)
        {
            var response = connection.SendSyncIfValid(MessageNormalVersion(portNumber, virtualPort));
            return InterpretNormalVersion(response);
        }
        /// <summary>
        /// The reply holds a major byte and then a minor byte after the header. For example, bytes
        /// 3, 7 give version 3.7.
        /// </summary>
        public static Response<Version> InterpretNormalVersion(OnlineResponseMessage response)
        {
            Version majorMinor;
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                // Only a DPI AttributeNotSupported error is tolerated, and it yields version 0 as
                // a success. Any other failure, including a non-DPI one, gets the CantGetVersion
                // header.
                if( (result as DpiResult).IsNotNull() && ((DpiResult)result).ErrorCode == DpiError.AttributeNotSupported )
                {
                    majorMinor = Math2.Version0;
                }
                else
                {
                    result.Header = Resources.CantGetVersion;
                    return new Response<Version>(result);
                }
            }
            else
            {
                result = DpiParsing.VerifyMinSize(response.Data, index, 2);
                if( !result.IsSuccess() )
                {
                    result.Header = Resources.CantGetVersion;
                    return new Response<Version>(result);
                }
                majorMinor = new Version(response.Data[index], response.Data[index + 1]);
            }
            return new Response<Version>(majorMinor, response.ReceiveTimeStamp);
        }
        /// <summary>
        /// Parses the support options after the DPI header. The options stay None if the header
        /// fails, and the result and options are returned together so the caller's GetIfValid
        /// decides.
        /// </summary>
        private static Response<DpiProductSupportOptions> InterpretSupportBits(OnlineResponseMessage response)
        {
            DpiProductSupportOptions options = DpiProductSupportOptions.None;
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( result.IsSuccess() )
            {
                result = SupportBitsDpiAdapter.TryParseData(response.Data, ref index, out options);
            }
            if( !result.IsSuccess() )
            {
                result.Header = CommonStrings.UnableToRead(Properties.Resources.Desc_SupportBits);
            }
            return new Response<DpiProductSupportOptions>(null, result, options, response.ReceiveTimeStamp);
        }
        /// <summary>
        /// Checks three stages, each with the CantGetCustomCode header: the transport result, then
        /// the DPI header, then two data bytes.
        /// </summary>
        public static Response<ushort> GetCustomizationCode(IConnection connection, byte portNumber, bool virtualPort)
        {
            var readPortMessage = MessageCustomCode(portNumber, virtualPort);
            Response<byte[]> response = connection.SendSyncIfValid(readPortMessage);
            if( !response.Result.IsSuccess() )
            {
                response.Result.Header = Resources.CantGetCustomCode;
                return new Response<ushort>(response);
            }
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetCustomCode;
                return new Response<ushort>(result);
            }
            result = DpiParsing.VerifyMinSize(response.Data, index, 2);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetCustomCode;
                return new Response<ushort>(result);
            }
            return new Response<ushort>(BitConverter.ToUInt16(response.Data, index), response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Follows the same three checks as GetCustomizationCode, with the CantGetCustomVersion
        /// header.
        /// </summary>
        public static Response<Version> GetCustomVersion(IConnection connection, byte portNumber, bool virtualPort)
        {
            var readPortMessage = MessageCustomVersion(portNumber, virtualPort);
            Response<byte[]> response = connection.SendSyncIfValid(readPortMessage);
            if( !response.Result.IsSuccess() )
            {
                response.Result.Header = Resources.CantGetCustomVersion;
                return new Response<Version>(response);
            }
            int index = 0;
            var result = DpiParsing.InterpretBaseDpi(response, ref index);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetCustomVersion;
                return new Response<Version>(result);
            }
            result = DpiParsing.VerifyMinSize(response.Data, index, 2);
            if( !result.IsSuccess() )
            {
                result.Header = Resources.CantGetCustomVersion;
                return new Response<Version>(result);
            }
            ushort sw = BitConverter.ToUInt16(response.Data, index);
            // The 16-bit value encodes major*100+minor. For example, 512 gives 5.12, and 7 gives
            // 0.7.
            return new Response<Version>(new Version(sw / 100, sw % 100), response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Calls GetId without an arrangement, so a hidden virtual port cannot be skipped silently.
        /// If the user chooses Continue and the result is null, this overload ends the task with an
        /// AttributeNotSupported DPI error instead.
        /// </summary>
        public static DpiId GetId(TaskToken token, IConnection connection, byte portNumber, bool virtualPort)
        {
            var id = GetId(token, connection, null, portNumber, virtualPort);
            if( id.IsNull() )
            {
                token.ThrowIfEnding(new DpiResult((byte)DpiError.AttributeNotSupported));
            }
            return id;
        }


        //
        // This method deserves to have some details about the rules that are being applied
        //
        // We need to distinguish between two cases, reading a real device or reading a 
        // virtual device. Real devices are always visible, as are the brand code and
        // family code for virtual devices. The only problem is that reading them for
        // virtual devices will result in an error if the device is missing.
        //
        // So, Read the brand code first. All devices, real and virtual, have a brand code.
        // If this succeeds, the device is visible. If it fails, then:
        // - if we're looking at an a real device, we always report that there is a device
        //   there, even if we can't get any ID data for it. This protects the user to a
        //   degree from not being able to talk to the device (access control, physically
        //   disconnecting it, etc.) and then being unable to read the params.
        // - if we're looking at a virtual device, we check to see if the port is visible.
        //   If it is, then we don't do anything special, we just let the rest of the
        //   operations fail as well.
        //   But, if the port is not visible, distinguish between the cases where there
        //   is no device attached (we just "return null" to the parent function and let
        //   it deal with it) and the cases where we are expecting to be able to see data.
        //   The known case where that happens is a 7k connected through an N30 added to
        //   a 1336 Plus, where a secondary device is Used flagged but isn't seen, due to
        //   cascaded ports being 65 - 72, but the Used flag indicating 33-40.
        //
        // Then read all of the rest of the reads. Only allow the device to be found if
        // all reads succeed.
        //
        internal static DpiId GetId(TaskToken token, IConnection connection, FullPortArrangement currentArrangement, byte portNumber, bool virtualPort)
        {
            // These defaults are kept in the fallback path unless the device reports itself as
            // customized.
            ushort serialNumber = 0;
            Version serialVersion = new Version(0, 00);
            OnlineResponseMessage keyInfoResponse;
            var keyInfoMessage = MessageKeyInfo(portNumber, virtualPort);
            // The key-info request is marked to expect a peripheral comm error, because a missing
            // device on the probed port is a normal outcome here.
            keyInfoMessage.ExpectedCommError = ExpectedCommError.PeripheralCommError;
            keyInfoResponse = connection.SendSyncIfValid(keyInfoMessage);

            int index = 0;
            // Tries the single key-info block first. Only when it fails does the code fall back to
            // reading each attribute separately.
            Result result = DpiParsing.InterpretBaseDpi(keyInfoResponse, ref index);
            if( result.IsSuccess() )
            {
                // The block needs 35 bytes after the header. Serial number is at +8, custom
                // version at +10, brand at +12, family at +14, config at +15, and major/minor
                // version at +17/+18.
                DpiParsing.VerifyMinSize(keyInfoResponse.Data, index, 35).ThrowIfEnding(token);
                byte[] keyData = keyInfoResponse.Data;
                serialNumber = BitConverter.ToUInt16(keyData, index + 8);
                ushort customVersion = BitConverter.ToUInt16(keyData, index + 10);
                // The custom version uses the same major*100+minor encoding as GetCustomVersion.
                serialVersion = new Version(customVersion / 100, customVersion % 100);
                var keyBrand = (DraroVioBrandCode)BitConverter.ToUInt16(keyData, index + 12);
                byte keyFamily = keyData[index + 14];
                byte keyConfig = keyData[index + 15];
                var keyVersion = new Version(keyData[index + 17], keyData[index + 18]);
                token.Progress.Report(1);
                return new DpiId(keyVersion, keyBrand, keyFamily, keyConfig, serialNumber, serialVersion);
            }
            // A failure that is not a DPI result, such as a transport failure, ends the task. A
            // DPI error continues into the per-attribute fallback.
            if( !(result is DpiResult) )
            {
                token.ThrowIfEnding(result);
            }
            //
            // peripheral determination failure. 
            // fall into the larger procedure to try to explore for devices.
            //

            var messages = new List<Tuple<OnlineMessage,string,object>>()
                {
                    new Tuple<OnlineMessage,string,object>(MessageBrandCode(portNumber, virtualPort).ConvertDpiToPccc(),null,null),
                    new Tuple<OnlineMessage,string,object>(MessageFamilyCode(portNumber, virtualPort).ConvertDpiToPccc(),null,null),
                    new Tuple<OnlineMessage,string,object>(MessageConfigCode(portNumber, virtualPort).ConvertDpiToPccc(),null,null),
                    new Tuple<OnlineMessage,string,object>(MessageNormalVersion(portNumber, virtualPort).ConvertDpiToPccc(),null,null),
                    new Tuple<OnlineMessage,string,object>(SupportBitsDpiAdapter.GetReadMessage(portNumber, virtualPort).ConvertDpiToPccc(),null,null)
                };
            // The five requests are converted to PCCC and sent as one batch. The replies are read
            // below by position 0–4, so reordering this list breaks the interpretation.
            List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, messages);
            // Each reply's DPI header is interpreted first, before the Interpret* parsers examine
            // it.
            responses.ForEach(r => { r.InterpretDpiHeader(); });

            // brand code error is the only potentially valid error
            var brandCode = InterpretBrandCode(responses[0]);
            // if we are looking at a virtual port, distinguish 3 cases.....
            // 1) if it doesn't have a Used flag set, there is no device here
            // 2) if it has the used flag set, and it's supposed to be visible, we still expect to get data from any item routed to it!!! Error out
            //    Does this require some cascaded port Used flag special detection?
            // 3) it has the used flag set, but it's not supposed to be visible, just return null.
            // 
            if( virtualPort && ((brandCode.Result as LORLEVEX.Utilities.Message.DpiResult).IsError()) )
            {
                // A virtual port whose brand-code read failed returns null without asking the user
                // only when an arrangement is known, it has a primary port, and its port map does
                // not contain this port.
                if( currentArrangement != null )
                {
                    if( currentArrangement.PrimaryPort.HasValue && currentArrangement?.Ports.ContainsKey(portNumber) == false )
                    {
                        return null;
                    }
                }
                // Otherwise the user is asked. Continue marks the error as ignored and returns
                // null, and Cancel cancels the task.
                var buttons = new List<MessageInputButtonData>();
                buttons.Add(new MessageInputButtonData(MessageInputButtons.OK, Resources.Button_Continue) { IsDefault = true });
                buttons.Add(new MessageInputButtonData(MessageInputButtons.Cancel) { IsCancel = true });
                var urus = new ImageStringMessage(
                    string.Format(CultureInfo.CurrentCulture, Resources.NoLoadDevInfo_Header, portNumber),
                    Resources.PortDown_Message, buttons);
                // If no input can be obtained, the brand-code error itself ends the task.
                if( !token.UserInput.RequestInput(urus) )
                {
                    token.ThrowIfEnding(brandCode.Result);
                }
                if( urus.Response == MessageInputButtons.OK )
                {
                    token.WasErrorIgnored = true;
                    return null;
                }
                token.ThrowCancel();
            }
            //
            // otherwise, treat the same way as real devices, and error out on errors
            //
            var brand = brandCode.GetIfValid(token);
            var family = InterpretFamilyCode(responses[1]).GetIfValid(token);
            var config = InterpretConfigCode(responses[2]).GetIfValid(token);
            var version = InterpretNormalVersion(responses[3]).GetIfValid(token);
            var supportBits = InterpretSupportBits(responses[4]).GetIfValid(token);
            //
            // if applicable for major/minor versions, try to get the real version for?
            //
            if( supportBits.HasFlag(DpiProductSupportOptions.CustomizedDevice) )
            {
                serialNumber = GetCustomizationCode(connection, portNumber, virtualPort).GetIfValid(token);
                serialVersion = GetCustomVersion(connection, portNumber, virtualPort).GetIfValid(token);
            }

            return new DpiId(version, brand, family, config, serialNumber, serialVersion);
        }
        /// <summary>
        /// Reads the host's support bits from port 0. Boot mode returns at once with
        /// HostSupportsVirtual false. The extended bits are read, and the virtual-router flag
        /// checked, only when ExtendedProductOptions is set.
        /// </summary>
        private Response<SptBitInitInfo> GetHostSupportsVirtual()
        {
            SptBitInitInfo data = new SptBitInitInfo();
            var response = DeviceInfoDefinitionDpiAdapter.ReadSupportBits(m_comm, 0, false);
            if( !response.Result.IsSuccess() )
            {
                return new Response<SptBitInitInfo>(response);
            }
            if( response.Data.HasFlag(DpiProductSupportOptions.DeviceInBootMode) )
            {
                data.HostInBootMode = true;
                return new Response<SptBitInitInfo>(data, response.ReceiveTimeStamp);
            }
            if( !response.Data.HasFlag(DpiProductSupportOptions.ExtendedProductOptions) )
            {
                data.HostSupportsVirtual = false;
                return new Response<SptBitInitInfo>(data, response.ReceiveTimeStamp);
            }
            var extendedResponse = DeviceInfoDefinitionDpiAdapter.ReadExtendedSupportBits(m_comm, 0, false);
            if( !extendedResponse.Result.IsSuccess() )
            {
                return new Response<SptBitInitInfo>(extendedResponse);
            }
            data.HostSupportsVirtual = extendedResponse.Data.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router);
            return new Response<SptBitInitInfo>(data, extendedResponse.ReceiveTimeStamp);
        }


        /// <summary>
        /// Acts only when the connected port is 7 and port 7 is absent from the real list. If the
        /// product type is 0x7D, the real list becomes just port 0 and the connected port becomes
        /// 0, so the ReadPorts loop can end. Any other product type changes nothing.
        /// </summary>
        private Result Test700SDriveLogix(ref byte connectedPort, List<byte> realPorts)
        {
            if( connectedPort == 7 && !realPorts.Contains(7) )
            {
                //
                // the SPoD command didn't work!
                // when not in boot mode, there is no way for the connected port to be reported as #7 if it isn't present.
                // then the explicit command to read the connected port didn't work either.
                // see if this is a 700S DriveLogix
                //
                var response = GetProductType(m_comm);
                if( !response.Result.IsSuccess() )
                {
                    // A failed product-type read is returned, and ReadPorts ends the task with it.
                    return response.Result;
                }

                if( response.Data == 0x7D )
                {
                    //
                    // There is no port 0, but 7 is OK. don't need to do anything special.
                    //
                    connectedPort = 0;
                    realPorts.Clear();
                    realPorts.Add(0);
                }
            }
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Fills both lists with fresh instances first, so the out parameters are set even on the
        /// boot-mode early return.
        /// </summary>
        private void ReadPorts(TaskToken token, ref byte connectedPort, out List<byte> realPorts, out List<byte> virtualPorts)
        {
            realPorts = new List<byte>();
            virtualPorts = new List<byte>();
            var hostValues = GetHostSupportsVirtual().GetIfValid(token);
            // In boot mode only port 0 is reported, no virtual ports are read, and the connected
            // port is not checked against the list.
            if( hostValues.HostInBootMode )
            {
                realPorts.Add(0);
                return;
            }
            // Polls until the connected port shows up in either list, with at most 10 reads. For
            // example, if port 3 first appears on the third read, the loop sleeps twice, 1 second
            // in total.
            int count = 0;
            do
            {
                if( count > 0 )
                {
                    // The wait blocks the current thread for 500 ms before every attempt except
                    // the first.
                    System.Threading.Thread.Sleep(500);
                }
                ++count;
                // The check runs before the read, so the eleventh pass ends the task instead of
                // reading again.
                if( count > 10 )
                {
                    token.ThrowIfEnding(new Result("unable to find the connected comm module among the ports after 10 tries.",
                        Resources.CantGetPorts, string.Empty));
                }
                realPorts = GetRealPorts(m_comm).GetIfValid(token);
                // The 700S check runs after every real-port read, because GetRealPorts returns a
                // new list each time.
                Test700SDriveLogix(ref connectedPort, realPorts).ThrowIfEnding(token);
                if( hostValues.HostSupportsVirtual )
                {
                    // Virtual ports are read only if the host supports them. Otherwise the list
                    // stays empty and only real ports can satisfy the loop.
                    virtualPorts = GetActiveVirtualPorts(m_comm, 0, false).GetIfValid(token);
                }
            } while( !realPorts.Contains(connectedPort) && !virtualPorts.Contains(connectedPort) );
        }

        /// <summary>
        /// Obsolete with error set to true, so any compile-time reference fails to build.
        /// EditorBrowsable Never also hides it from completion lists.
        /// </summary>
        [Obsolete("could have virtual ID of null, so beware.", true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ReadIds(TaskToken token, IConnection connection, List<byte> realPorts, List<byte> virtualPorts, out List<DpiId> realIds, out List<DpiId> virtualIds)
        {
            realIds = new List<DpiId>();
            virtualIds = new List<DpiId>();
            int totalCount = realPorts.Count + virtualPorts.Count;
            int progressIndex = 0;
            var tokens = token.Split(totalCount);
            foreach( byte portNumber in realPorts )
            {
                var id = GetId(tokens[progressIndex], connection, portNumber, false);
                realIds.Add(id);
                ++progressIndex;
            }
            foreach( byte portNumber in virtualPorts )
            {
                var id = GetId(tokens[progressIndex], connection, portNumber, true);
                virtualIds.Add(id);
                ++progressIndex;
            }
            token.Progress.Report(1);
        }

        /// <summary>
        /// Returns IDs keyed by port number. Real ports never yield null from GetId, and virtual
        /// ports that come back null are left out of virtualIds.
        /// </summary>
        internal void ReadIds(TaskToken token, List<byte> realPorts, List<byte> virtualPorts, out Dictionary<byte,DpiId> realIds, out Dictionary<byte, DpiId> virtualIds)
        {
            realIds = new Dictionary<byte, DpiId>();
            virtualIds = new Dictionary<byte, DpiId>();

            // The owner's current arrangement is read once, before any ID request, and used for
            // the virtual-port visibility test in GetId.
            var currentArrangement = this.m_owner.Data.Value;
            int totalCount = realPorts.Count + virtualPorts.Count;
            int progressIndex = 0;
            // One sub-token is created per port, real ports first and then virtual ports, in list
            // order.
            var tokens = token.Split(totalCount);
            foreach( byte portNumber in realPorts )
            {
                var id = GetId(tokens[progressIndex], this.m_comm, currentArrangement, portNumber, false);
                // Add throws on a duplicate key. The port lists come from bit positions, so each
                // port number appears at most once.
                realIds.Add(portNumber, id);
                ++progressIndex;
            }
            foreach( byte portNumber in virtualPorts )
            {
                var id = GetId(tokens[progressIndex], this.m_comm, currentArrangement, portNumber, true);
                if( id != null )
                {
                    virtualIds.Add(portNumber, id);
                    ++progressIndex;
                }
            }
            token.Progress.Report(1);
        }

        #region messages

        /// <summary>
        /// Each message builder here is a DpiGet on class 0x01, instance 0x00, and they differ only
        /// in attribute number. The path is built from the port number and the virtual flag.
        /// </summary>
        public static DpiMessage MessageBrandCode(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x09
            };
        }

        /// <summary>
        /// Its reply is parsed by InterpretNormalVersion as a major byte followed by a minor byte.
        /// </summary>
        public static DpiMessage MessageNormalVersion(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x11
            };
        }

        /// <summary>
        /// Its reply is a 16-bit value that GetCustomVersion splits into major and minor with /100
        /// and %100.
        /// </summary>
        public static DpiMessage MessageCustomVersion(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x81
            };
        }

        /// <summary>
        /// Its reply is read as a single byte by InterpretFamilyCode.
        /// </summary>
        public static DpiMessage MessageFamilyCode(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x00
            };
        }

        /// <summary>
        /// Its 16-bit reply replaces the serial number in GetId for customized devices.
        /// </summary>
        public static DpiMessage MessageCustomCode(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x80
            };
        }

        /// <summary>
        /// Its reply is read as a single byte by InterpretConfigCode.
        /// </summary>
        public static DpiMessage MessageConfigCode(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x07
            };
        }

        /// <summary>
        /// Its reply is the combined block that GetId decodes at fixed offsets, which needs 35
        /// bytes after the header.
        /// </summary>
        public static DpiMessage MessageKeyInfo(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ServiceType = DpiService.DpiGet,
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x22
            };
        }

        /// <summary>
        /// Its reply is the 16-bit bitmask of active virtual ports decoded by
        /// GetActiveVirtualPorts.
        /// </summary>
        public static DpiMessage MessageActiveVirtualPorts(byte port, bool virtualPort)
        {
            return new DpiMessage()
            {
                Path = DpiParsing.GetMessagePath(port, virtualPort),
                ServiceType = DpiService.DpiGet,
                ClassNumber = 0x01,
                InstanceNumber = 0x00,
                AttributeNumber = 0x20
            };
        }
        #endregion

        #endregion

        /// <summary>
        /// Owns setDataLock and disposes it after the parameter writes, even if a write fails, and
        /// before SetData runs. Sub-token 0 covers the writes and sub-token 1 covers the data
        /// update.
        /// </summary>
        private void WriteAndUpdate(TaskToken token, FullPortArrangement value, IDisposable setDataLock)
        {
            var subToken = token.Split(2);
            using(setDataLock)
            {
                // Gets the dynamic port parameters that the new arrangement changes, paired with
                // their new values.
                var changedParameters = this.m_owner.GetPortChangeDynamicPortParameterWrites(value);
                // The writes run from the last entry to the first. Entries without a write source
                // are skipped.
                for(int index = changedParameters.Count - 1; index >= 0; --index)
                {
                    var dynamicParam = changedParameters[index].Item1;
                    if(!dynamicParam.WriteSource.IsNull())
                    {
                        // Each value is converted to the parameter's internal form and written
                        // synchronously. Any failed write ends the task.
                        dynamicParam.WriteSource.SynchronousWrite(dynamicParam.ParameterItem.GetInternalValue(changedParameters[index].Item2)).ThrowIfEnding(token);
                        subToken[0].Progress.Report(1.0 * changedParameters.Count / (index + 1));
                    }
                }
            }
            // A new UpdatedDataSet gathers the update and is disposed once SetData returns.
            using(var updater = new UpdatedDataSet(m_owner.Manager))
            {
                // setting all of the data in this way will also trigger updates for the 
                // virtual port changes (WHICH CAN'T BE CHANGED), and for any flagged
                // dynamic parameter changes (WHICH HAVE ALREADY BEEN WRITTEN)
                // these extra writes are extra 'just in case' for now.
                m_owner.SetData(m_owner.GetData(value, DateTime.UtcNow), subToken[1], updater);
            }
        }

        /// <summary>
        /// The SetData lock is taken on the calling thread before the task starts. WriteAndUpdate
        /// disposes it, and the outcome reaches the callback as a Response.
        /// </summary>
        public async void BeginWrite(FullPortArrangement value, object userToken, Action<Response> callback)
        {
            // The callback is checked before the lock is taken.
            Guard.ArgumentNotNull(callback, "callback");
            using(TaskToken token = new TaskToken())
            {
                IDisposable lockExcusion = m_owner.DisableSetData();
                Result result = await LongTask.AsResult(LongTask.StartAction<FullPortArrangement, IDisposable>(WriteAndUpdate, token, value, lockExcusion), false);
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Runs the same sequence as BeginWrite on the caller's thread with the caller's token.
        /// WriteAndUpdate releases the lock taken here.
        /// </summary>
        public void Write(TaskToken token, FullPortArrangement value)
        {
            var excusion = m_owner.DisableSetData();
            WriteAndUpdate(token, value, excusion);
        }
    }
}
