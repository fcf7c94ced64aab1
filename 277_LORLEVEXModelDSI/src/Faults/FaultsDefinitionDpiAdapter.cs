/*
 * Fills in and caches the fault definition data, whose only content read from the device here is
 * the size of the device-specific fault buffer. UpgradeDefinitionData is the entry point. For a
 * supported fault object whose cached data is older than Version1, it reads the size over the
 * connection, stores it and raises the version. Its out flag reports whether the device was
 * queried. GetLoadRatio signals that data older than Version1 still needs this work. SetData,
 * GetData and CreateEmptyData move the record between the cache and the fault object's
 * DefinitionData.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Faults
{
    public class FaultsDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>
        /// Bundles the arguments of one upgrade so the helper steps take a single object; Port is
        /// read from the data manager on each access.
        /// </summary>
        private class InitializationInformation
        {
            public IDsiFaultsClass DataManager
            {
                get;
                set;
            }

            public FaultsDefinitionData DefinitionData
            {
                get;
                set;
            }

            public IConnection Connection
            {
                get;
                set;
            }

            public TaskToken Token
            {
                get;
                set;
            }

            public byte Port
            {
                get { return DataManager.PortNumber; }
            }

            public bool UpdatedFromConnection
            {
                get;
                set;
            }
        }


        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Returns null once the data is at Version1 or later and 1 for older data, the same
            // split UpgradeDefinitionData uses to decide whether to read from the device.
            if (definitionData.Version >= DsiModuleData.Version1)
            {
                return null;
            }
            else
            {
                return 1;
            }
        }

        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData,
                                          IConnection connection, out bool updatedDataFromConnection)
        {
            Guard.ArgumentNotNull(token, "token");
            Guard.ArgumentNotNull(owner, "owner");
            Guard.ArgumentNotNull(definitionData, "definitionData");
            Guard.ArgumentNotNull(connection, "connection");

            // Set before any early return, so unsupported objects and data that is already current
            // report that nothing was read.
            updatedDataFromConnection = false;

            var initInfo = new InitializationInformation()
            {
                DataManager = (IDsiFaultsClass) owner,
                DefinitionData = (FaultsDefinitionData) definitionData,
                Connection = connection,
                Token = token,
                UpdatedFromConnection = false
            };

            // Not supported
            if (!initInfo.DataManager.IsSupported)
            {
                return;
            }

            if (definitionData.Version >= DsiModuleData.Version1)
            {
                return;
            }

            InitializeSizeOfFaultBuffer(initInfo);

            // The version is raised only after the buffer size was stored. If the token check
            // throws while ending the task, the data keeps its old version and is upgraded on a
            // later call.
            initInfo.DefinitionData.Version = DsiModuleData.Version1;

            updatedDataFromConnection = initInfo.UpdatedFromConnection;
        }

        private void InitializeSizeOfFaultBuffer(InitializationInformation initInfo) 
        {
            // Repeats the version check, so the helper reads from the device only for old data
            // even when called on its own.
            if (initInfo.DefinitionData.Version < DsiModuleData.Version1)
            {
                Response<ushort> response = ReadSizeOfFaultBuffer(initInfo.Connection, initInfo.Port);

                // Time to End?
                initInfo.Token.ThrowIfEnding(response.Result);

                // Response.Data is stored only after its result has gone through the token check
                // above.
                initInfo.DefinitionData.SizeOfFaultBuffer = response.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<ushort> ReadSizeOfFaultBuffer(IConnection connection, byte portNumber)
        {
            var message = MessageReadSizeOfFaultBuffer(portNumber);
            var response = connection.SendSyncIfValid(message);
            // Sends synchronously and decodes the reply as a 16-bit unsigned value, with the
            // result describing any communication or DPI error.
            return DpiCommTranslator.InterpretUInt16Read(response, connection);
        }

        //
        // Class 0x13, Instance 0x0, Attribute 0x2, "Size of Device-specific Fault Buffer" DPI-Message Service 0x62
        // 
        public static DpiMessage MessageReadSizeOfFaultBuffer(byte portNumber)
        {
            return new DpiMessage
                       {
                           Path = DpiParsing.GetDpiPathSegment(PathSegmentType.Dpi, true, portNumber),
                           ClassNumber = 0x13,
                           InstanceNumber = 0x0,
                           AttributeNumber = 0x2,
                           ServiceType = DpiService.DpiGet
                       };
        }

        public RecordInfo CreateEmptyData()
        {
            return new FaultsDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            Guard.ArgumentNotNull(databaseData, "databaseData");
            Guard.ArgumentNotNull(target, "target");

            ((IDsiFaultsClass) target).DefinitionData = (FaultsDefinitionData) databaseData;
        }

        public RecordInfo GetData(IDataManager target)
        {
            Guard.ArgumentNotNull(target, "target");

            return ((IDsiFaultsClass) target).DefinitionData;
        }
    }
}
