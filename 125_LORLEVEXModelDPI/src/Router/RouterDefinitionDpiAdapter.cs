/*
 * Upgrades router definition data saved before DpiModuleData.Version1 by reading its missing
 * fields from the connected device, and supplies the DPI message builders and parsers for those
 * reads. UpgradeDefinitionData wraps the owner, data, connection and token in one
 * InitializationInformation object that the Initialize helpers share. Each helper sends one
 * synchronous DPI Get, gives the response Result to the token, stores the Data and flags that the
 * connection supplied data. The helpers run in a fixed order, and the version is raised to
 * Version1 only after all of them, so each helper's own version check still sees the old version.
 * Data already at Version1 or later is left untouched, and GetLoadRatio returns null for it.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.Model.DPI.Router
{
    /// <summary>
    /// Besides upgrading, this adapter creates blank RouterDefinitionData and attaches loaded data
    /// to a router manager.
    /// </summary>
    public class RouterDefinitionDpiAdapter : IConnectionDefinitionAdapter
    {
        /// <summary>
        /// Returns 6 under the same condition that makes UpgradeDefinitionData do online reads
        /// (version below Version1), and null once the data has reached Version1.
        /// </summary>
        public UInt32? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1)
                return null;

            return 6;
        }

        public void UpgradeDefinitionData(TaskToken token,
                                          IDataManager owner, RecordInfo definitionData, IConnection connection,
                                          out bool updatedDataFromConnection)
        {
            // Assigned before anything else because the out parameter must be set on every normal
            // return, including the two early returns below.
            updatedDataFromConnection = false;
            Guard.ArgumentNotNull(token, "token");
            Guard.ArgumentNotNull(owner, "owner");
            Guard.ArgumentNotNull(definitionData, "definitionData");
            Guard.ArgumentNotNull(connection, "connection");

            // The casts throw InvalidCastException unless owner is an IDpiRouterClass and
            // definitionData a RouterDefinitionData. UpdatedFromConnection starts false, and any
            // helper that performs a read sets it.
            InitializationInformation initInfo = new InitializationInformation
            {
                DataManager = (IDpiRouterClass)owner,
                DefinitionData = (RouterDefinitionData)definitionData,
                Connection = connection,
                Token = token,
                UpdatedFromConnection = false
            };

            // An unsupported router gets no reads and keeps its old version, so GetLoadRatio keeps
            // returning 6 for its data.
            if (!initInfo.DataManager.IsSupported)
                return;

            // Data that is already upgraded needs no device access. Past this point the router is
            // supported and the data is old, so every helper below performs its read. The
            // descriptor is the exception: when IsDescriptorSupported is false, it is copied from
            // the manager instead of being read.
            if (initInfo.DefinitionData.Version >= DpiModuleData.Version1)
                return;

            // Read Number of Instances
            InitializeNumberOfInstances(initInfo);

            // Read Network Text
            InitializeNetworkText(initInfo);

            // Read Network Descriptor Options
            if (initInfo.DataManager.IsDescriptorSupported)
                InitializeNetworkDescriptor(initInfo);
            else
                initInfo.DefinitionData.NetworkDescriptor = initInfo.DataManager.NetworkDescriptor;

            // Read Size of Network Node Address
            InitializeSizeOfNetworkNodeAddress(initInfo);

            // Read Network Min Node Address
            InitializeNetworkMinNodeAddress(initInfo);

            // Read Network Max Node Address
            InitializeNetworkMaxNodeAddress(initInfo);

            // Each helper checks Version < Version1 itself, so moving this assignment above the
            // helpers would silently skip every online read. If a helper throws, the version stays
            // old and the next call repeats all the reads.
            initInfo.DefinitionData.Version = DpiModuleData.Version1;

            // On this path InitializeNumberOfInstances always reads, so the value reported here is
            // true; the early returns above leave it false.
            updatedDataFromConnection = initInfo.UpdatedFromConnection;
        }

        /// <summary>
        /// Per-call state shared by the Initialize helpers. Port and IsVirtual are not stored; they
        /// are fetched from the data manager on each access.
        /// </summary>
        private class InitializationInformation
        {
            public RouterDefinitionData DefinitionData { get; set; }
            public IDpiRouterClass DataManager { get; set; }
            public Byte Port { get { return DataManager.Port.Number; } }
            public Boolean IsVirtual { get { return DataManager.IsVirtualDevice; } }
            public IConnection Connection { get; set; }
            public TaskToken Token { get; set; }
            public Boolean UpdatedFromConnection { get; set; }
        }

        /// <summary>
        /// Reads attribute 2 as a UInt16. The Data is stored only after ThrowIfEnding has been
        /// given the read's Result, and the same pattern repeats in every helper below.
        /// </summary>
        private void InitializeNumberOfInstances(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<UInt16> numInstancesResponse = ReadNumberOfInstances(initInfo.Connection,
                                                                              initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(numInstancesResponse.Result);
                initInfo.DefinitionData.NumberOfInstances = numInstancesResponse.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Same pattern for attribute 3, read as a string.
        /// </summary>
        private void InitializeNetworkText(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<String> networkTextResponse = ReadNetworkText(initInfo.Connection,
                                                                       initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(networkTextResponse.Result);
                initInfo.DefinitionData.NetworkText = networkTextResponse.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Same pattern for attribute 4, read as one byte.
        /// </summary>
        private void InitializeSizeOfNetworkNodeAddress(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<Byte> sizeNodeAddrResponse = ReadSizeOfNetworkNodeAddress(initInfo.Connection,
                                                                                   initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(sizeNodeAddrResponse.Result);
                initInfo.DefinitionData.SizeOfNetworkNodeAddress = sizeNodeAddrResponse.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Passes the router's Network type so the reply is parsed as a 4-byte EthernetIP address
        /// or a 1-byte DeviceNet/ControlNet address. The parsed bytes are appended to MinAddress
        /// with AddRange.
        /// </summary>
        private void InitializeNetworkMinNodeAddress(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<Byte[]> minNodeAddrResponse = ReadNetworkMinNodeAddress(initInfo.Connection,
                                                                                 initInfo.Port, initInfo.IsVirtual,
                                                                                 initInfo.DataManager.Network);
                initInfo.Token.ThrowIfEnding(minNodeAddrResponse.Result);
                initInfo.DefinitionData.MinAddress.AddRange(minNodeAddrResponse.Data);
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Mirror of InitializeNetworkMinNodeAddress for attribute 6, appending to MaxAddress.
        /// </summary>
        private void InitializeNetworkMaxNodeAddress(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<Byte[]> maxNodeAddrResponse = ReadNetworkMaxNodeAddress(initInfo.Connection,
                                                                                 initInfo.Port, initInfo.IsVirtual,
                                                                                 initInfo.DataManager.Network);
                initInfo.Token.ThrowIfEnding(maxNodeAddrResponse.Result);
                initInfo.DefinitionData.MaxAddress.AddRange(maxNodeAddrResponse.Data);
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Called only when IsDescriptorSupported is true, and reads attribute 7 as a 64-bit flags
        /// value.
        /// </summary>
        private void InitializeNetworkDescriptor(InitializationInformation initInfo)
        {
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // We must do online reads to retrieve the information
                Response<DpiNetworkDescriptorOptions> networkDescriptorResponse = ReadNetworkDescriptorBits(initInfo.Connection,
                                                                                          initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(networkDescriptorResponse.Result);
                initInfo.DefinitionData.NetworkDescriptor = networkDescriptorResponse.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }
        #region DPI Specific Read Functions

        // DPI Class # 0x17 Router
        public static Response<UInt16> ReadNumberOfInstances(IConnection connection,
                                                             Byte portNumber, Boolean isVirtual)
        {
            // Builds the Get request, sends it with SendSyncIfValid, and lets DpiCommTranslator
            // turn the reply into a UInt16 Response.
            DpiMessage msg = MessageReadNumberOfInstances(portNumber, isVirtual);
            return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(msg), connection);
        }
        /// <summary>
        /// Every message builder in this region differs only in AttributeNumber. Each builds a
        /// DpiGet to class 23 (the 0x17 above, written in decimal), instance 0, at normal priority,
        /// with the path built from the port number and the virtual flag.
        /// </summary>
        public static DpiMessage MessageReadNumberOfInstances(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 2,
                Priority = MessagePriority.Normal
            };
            return msg;
        }

        public static Response<String> ReadNetworkText(IConnection connection,
                                                       Byte portNumber, Boolean isVirtual)
        {
            DpiMessage msg = MessageReadNetworkText(portNumber, isVirtual);
            return DpiCommTranslator.InterpretStringRead(connection.SendSyncIfValid(msg),
                                                         connection, 16);
        }
        public static DpiMessage MessageReadNetworkText(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 3,
                Priority = MessagePriority.Normal
            };
            return msg;
        }

        public static Response<Byte> ReadSizeOfNetworkNodeAddress(IConnection connection,
                                                                  Byte portNumber, Boolean isVirtual)
        {
            DpiMessage msg = MessageReadSizeOfNetworkNodeAddress(portNumber, isVirtual);
            return DpiCommTranslator.InterpretByteRead(connection.SendSyncIfValid(msg), connection);
        }
        public static DpiMessage MessageReadSizeOfNetworkNodeAddress(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 4,
                Priority = MessagePriority.Normal
            };
            return msg;
        }
        
        /// <summary>
        /// BasicSyncRead takes a parser of the form (data, ref startIndex, out value). The lambda
        /// fits TryParseNodeAddress to that shape by capturing networkType.
        /// </summary>
        public static Response<Byte[]> ReadNetworkMinNodeAddress(IConnection connection,
                                                                 Byte portNumber, Boolean isVirtual, 
                                                                 NetworkType networkType)
        {
            DpiMessage msg = MessageReadNetworkMinNodeAddress(portNumber, isVirtual);
            return connection.BasicSyncRead<Byte[]>(msg, (byte[] data, ref Int32 startIndex, out Byte[] value) =>
                                                                    TryParseNodeAddress(data, ref startIndex, 
                                                                    networkType, out value));
        }
        public static DpiMessage MessageReadNetworkMinNodeAddress(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 5,
                Priority = MessagePriority.Normal
            };
            return msg;
        }
        /// <summary>
        /// Dispatches on networkType: EthernetIP consumes 4 bytes, DeviceNet and ControlNet consume
        /// 1, and any other type returns a failure Result with value null and startIndex unchanged.
        /// Example: an EthernetIP reply of six bytes with startIndex 2 yields bytes 2 to 5 and
        /// leaves startIndex at 6.
        /// </summary>
        public static Result TryParseNodeAddress(Byte[] data, ref Int32 startIndex, NetworkType networkType, out Byte[] value)
        {
            // This success default is overwritten in every branch of the switch.
            Result tryParseResult = Result.GetSuccessResult();
            value = null;

            switch (networkType)
            {
                case NetworkType.EthernetIP:
                    tryParseResult = ParseDpiIPv4Address(data, ref startIndex, out value);
                    break;
                case NetworkType.DeviceNet:
                case NetworkType.ControlNet:
                    tryParseResult = ParseSingleByteAddress(data, ref startIndex, out value);
                    break;
                default:
                    // An unknown network type is reported as a failed Result, not thrown.
                    tryParseResult = new ArgumentException("Descriptor has incorrect data type.  It should at least be \"Invalid\"").GetAsResult();
                    break;
            }

            return tryParseResult;
        }
        /// <summary>
        /// Reads and advances only when VerifyMinSize succeeds. On a failed check, value stays null
        /// and startIndex is unchanged.
        /// </summary>
        private static Result ParseSingleByteAddress(Byte[] data, ref Int32 startIndex, out Byte[] value)
        {
            value = null;
            Result parseResult = DpiParsing.VerifyMinSize(data, startIndex, 1);
            if(parseResult.IsSuccess())
            {
                value = new Byte[] { data[startIndex] };
                startIndex += 1;
            }
            return parseResult;
        }

        /// <summary>
        /// Copies four bytes in their received order into a new array, so later changes to data do
        /// not affect value. startIndex moves by 4 only on success.
        /// </summary>
        private static Result ParseDpiIPv4Address(Byte[] data, ref Int32 startIndex, out Byte[] value)
        {
            value = null;
            Result parseResult = DpiParsing.VerifyMinSize(data, startIndex, 4);

            if (parseResult.IsSuccess())
            {
                value = new Byte[4];
                Array.Copy(data, startIndex, value, 0, 4);
                startIndex += 4;
            }
            return parseResult;
        }

        public static Response<Byte[]> ReadNetworkMaxNodeAddress(IConnection connection,
                                                                 Byte portNumber, Boolean isVirtual, 
                                                                 NetworkType networkType)
        {
            // Same as the min-address read but for attribute 6, and it uses the same
            // network-dependent parser.
            DpiMessage msg = MessageReadNetworkMaxNodeAddress(portNumber, isVirtual);
            return connection.BasicSyncRead<Byte[]>(msg, (byte[] data, ref Int32 startIndex, out Byte[] value) =>
                                                                    TryParseNodeAddress(data, ref startIndex, 
                                                                    networkType, out value));
        }
        public static DpiMessage MessageReadNetworkMaxNodeAddress(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 6,
                Priority = MessagePriority.Normal
            };
            return msg;
        }

        public static Response<DpiNetworkDescriptorOptions> ReadNetworkDescriptorBits(IConnection connection,
                                                                                      Byte portNumber, Boolean isVirtual)
        {
            DpiMessage msg = MessageReadNetworkDescriptorBits(portNumber, isVirtual);
            return connection.BasicSyncRead<DpiNetworkDescriptorOptions>(msg, TryParseNetworkDescriptorBits);
        }
        /// <summary>
        /// Needs eight bytes from startIndex. BitConverter.ToUInt64 uses the host's byte order, so
        /// on a little-endian machine the bytes 01 00 00 00 00 00 00 00 give 1 before the cast to
        /// DpiNetworkDescriptorOptions. On a short buffer, value stays the enum's default.
        /// </summary>
        public static Result TryParseNetworkDescriptorBits(byte[] data, ref int startIndex, out DpiNetworkDescriptorOptions value)
        {
            value = default(DpiNetworkDescriptorOptions);

            Result tryParseResult = DpiParsing.VerifyMinSize(data, startIndex, sizeof(UInt64));
            if (tryParseResult.IsSuccess())
                value = (DpiNetworkDescriptorOptions)BitConverter.ToUInt64(data, startIndex);
            return tryParseResult;
        }
        public static DpiMessage MessageReadNetworkDescriptorBits(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 23,
                InstanceNumber = 0x0000,
                AttributeNumber = 7,
                Priority = MessagePriority.Normal
            };
            return msg;
        }

        #endregion

        /// <summary>
        /// Supplies a blank RouterDefinitionData for the caller to fill.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new RouterDefinitionData();
        }

        /// <summary>
        /// Both casts throw unless target is an IDpiRouterClass and databaseData a
        /// RouterDefinitionData.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiRouterClass)target).DefinitionData = (RouterDefinitionData)databaseData;
        }
    }
}
