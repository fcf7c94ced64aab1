/*
 * Upgrades cached definition data for the DPI config class (class 30) by querying the device.
 * UpgradeDefinitionData builds one InitInfo that three Init steps share, and runs them in a fixed
 * order: class descriptor, instance 1 descriptor, then order dependent blocks. The last step reads
 * the descriptor flag filled in by the first, so the order matters. Each step returns early once
 * the data is at Version1 or later. Any step that reads sets UpdatedDataFromConnection, which
 * raises the data to Version1. The static Message methods build high priority DpiGet requests that
 * the Read methods send synchronously and interpret.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>
        /// Returns null when nothing needs loading, either because the data is already at Version1
        /// or because the owner reports the class unsupported. Otherwise it returns a fixed ratio
        /// of 4.
        /// </summary>
        public UInt32? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1)
                return null;
            if (!((IDpiConfigClass)owner).IsSupported)
                return null;
            return 4;
        }

        /// <summary>
        /// An unsupported owner leaves the data untouched and reports false through the out flag.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out Boolean updatedDataFromConnection)
        {
            if (!((IDpiConfigClass)owner).IsSupported)
            {
                updatedDataFromConnection = false;
                return;
            }
            // The double cast through Object lets a RecordInfo be treated as ConfigDefinitionData.
            // Port and virtual flag are copied once, so every read targets the same device path.
            InitInfo info = new InitInfo { Token = token, Owner = (IDpiConfigClass)owner, Data = (ConfigDefinitionData)(Object)definitionData, Connection = connection};
            info.Port = info.Owner.PortNumber;
            info.IsVirtual = info.Owner.IsVirtualDevice;
            InitClassDescriptor(info);
            InitInstance1Descriptor(info);
            InitOrderDependantBlocks(info);
            updatedDataFromConnection = info.UpdatedDataFromConnection;
            // The version is raised only after a read happened, so later calls skip every Init
            // step and GetLoadRatio returns null.
            if (updatedDataFromConnection)
                definitionData.Version = LORLEVEX.Model.DPI.DpiModuleData.Version1;
        }

        public RecordInfo CreateEmptyData()
        {
            return new ConfigDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiConfigClass)target).DefinitionData = (ConfigDefinitionData)databaseData;
        }

        public RecordInfo GetData(IDataManager target)
        {
            return ((IDpiConfigClass)target).DefinitionData;
        }

        #region Init Methods
        void InitInstance1Descriptor(InitInfo info)
        {
            if (info.Data.Version >= DpiModuleData.Version1)
                return;
            // Reads the configuration descriptor of instance 1, the last argument, using the
            // shared token for validation.
            DpiConfigInstanceDescriptor descriptor = InstanceSetDpiAdapter.ReadConfigurationDescriptor(info.Connection, info.Port, info.IsVirtual, 1).GetIfValid(info.Token);
            info.Data.Instance1Descriptor = descriptor;
            info.UpdatedDataFromConnection = true;
        }
        void InitClassDescriptor(InitInfo info)
        {
            if (info.Data.Version >= DpiModuleData.Version1)
                return;
            // Attribute 3 of class 30 instance 0, read as a UInt32 and cast to descriptor flags.
            Response<DpiConfigClassDescriptor> response = ConfigDefinitionDpiAdapter.ReadClassDescriptor(info.Connection, info.Port, info.IsVirtual);
            info.Data.Descriptor = response.GetIfValid(info.Token);
            info.UpdatedDataFromConnection = true;
        }
        /// <summary>
        /// Per-call state passed through the Init steps. Any step that read from the device sets
        /// UpdatedDataFromConnection.
        /// </summary>
        internal class InitInfo
        {
            public TaskToken Token { get; set; }
            public IDpiConfigClass Owner { get; set; }
            public ConfigDefinitionData Data { get; set; }
            public IConnection Connection { get; set; }
            public Byte Port { get; set; }
            public Boolean IsVirtual { get; set; }
            public Boolean UpdatedDataFromConnection { get; set; }
        }
        #endregion

        #region Communicate Methods
        /// <summary>
        /// Sends synchronously, interprets the reply as a UInt32, then casts it to the
        /// DpiConfigClassDescriptor flag type.
        /// </summary>
        public static Response<DpiConfigClassDescriptor> ReadClassDescriptor(IConnection connection, Byte portNumber, Boolean virtualPort)
        {
            return connection
                .SendSyncIfValid(MessageReadClassDescriptor(portNumber, virtualPort))
                .InterpretUInt32Read(connection)
                .To(a => (DpiConfigClassDescriptor)a);
        }

        public static DpiMessage MessageReadClassDescriptor(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 30,
                InstanceNumber = 0,
                AttributeNumber = 3
            };
            message.Priority = MessagePriority.High;
            return message;
        }
        #endregion

        #region Order Dependent
        void InitOrderDependantBlocks(InitInfo info)
        {
            if (info.Data.Version >= DpiModuleData.Version1)
                return;
            // Without this flag in the descriptor read by InitClassDescriptor, no block count or
            // blocks are read. This is why the class descriptor step runs first.
            if (!info.Data.Descriptor.HasFlag(DpiConfigClassDescriptor.OrderDependantBlocks))
                return;
            UInt16 nBlocks = ReadNumOrderDependantBlocks(info.Connection, info.Port, info.IsVirtual).GetIfValid(info.Token);
            // Passes 1 and the reported count plus 2 to ReadBlocks. For example, a count of 3
            // gives 5. The sum is cast back to UInt16, so counts of 65534 and 65535 wrap to 0 and
            // 1.
            DpiConfigBlockData results = ConfigBlockDpiAdapter.ReadBlocks(info.Token, info.Connection, info.Port, info.IsVirtual, 1, (UInt16)(nBlocks + 2));
            info.Data.OrderDependentInfo = results;
            info.UpdatedDataFromConnection = true;
        }
        /// <summary>
        /// Attribute 4 of class 30 instance 0, interpreted as a UInt16 block count.
        /// </summary>
        public static Response<UInt16> ReadNumOrderDependantBlocks(IConnection connection, Byte portNumber, Boolean virtualPort)
        {
            return connection
                .SendSyncIfValid(MessageReadNumOrderDependantBlocks(portNumber, virtualPort))
                .InterpretUInt16Read(connection);
        }

        public static DpiMessage MessageReadNumOrderDependantBlocks(Byte portNumber, Boolean virtualPort)
        {
            DpiMessage message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 30,
                InstanceNumber = 0,
                AttributeNumber = 4
            };
            message.Priority = MessagePriority.High;
            return message;
        }
        #endregion
    }
}
