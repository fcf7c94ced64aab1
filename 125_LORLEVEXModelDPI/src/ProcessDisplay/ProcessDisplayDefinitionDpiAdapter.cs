/*
 * Reads the process display class definition from a connected device and upgrades stored
 * definition records, and also reports a load ratio and creates or assigns empty definition
 * records. An upgrade runs only when the stored version is at or below VersionDdbV7 for
 * international devices or VersionDdbV6 for others. The upgrade reads the instance count, then the
 * scale factor limits, then every instance in one batch, appends the results to the record, and
 * stamps it Version1. The steps share an InitializationInformation object, which carries the
 * token, connection, record and manager between them.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using static LORLEVEX.Utilities.Message.DpiParsing;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// A class that wraps up Process Display, version 1.
    /// 
    /// References ODVA Volume 1
    /// </summary>
    public class ProcessDisplayDefinitionDpiAdapter : IConnectionDefinitionAdapter
    {
        /// <summary>
        /// Holds the state that the upgrade steps pass to each other. Port, IsVirtual and
        /// IsInternational are looked up through DataManager each time they are read, so
        /// DataManager must be set, and must also implement IDpiModuleData, before any of them is
        /// used.
        /// </summary>
        internal class InitializationInformation
        {
            public TaskToken Token { get; set; }

            public IDpiProcessDisplayClass DataManager { get; set; }

            public ProcessDisplayDefinitionData DefinitionData { get; set; }

            public IConnection Connection { get; set; }

            public byte Port { get { return ((IDpiModuleData)DataManager).Port.Number; } }

            public bool IsVirtual { get { return ((IDpiModuleData)DataManager).IsVirtualDevice; } }

            public bool IsInternational { get { return DataManager.IsInternational; } }

            /// <summary>
            /// Set to true by InitializeScaleFactorLimits once a value has been stored from the
            /// device; UpgradeDefinitionData copies it into its out parameter.
            /// </summary>
            public bool UpdatedFromConnection { get; set; }
        }

        #region IConnectionDefinitionAdapter Members

        /// <summary>
        /// Returns null for unsupported modules and for definition versions newer than the upgrade
        /// threshold, otherwise 3. A record with no process displays gets 3 before its version is
        /// checked, so an empty record of any version still gets a ratio.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (!((IModuleData)owner).IsSupported)
            {
                return null;
            }
            //no Process Displays are supported
            else if (((ProcessDisplayDefinitionData)definitionData).ProcessDisplays.Count == 0)
            {
                return 3u;
            }

            var isI18NDevice = ((IDpiProcessDisplayClass)owner).IsInternational;

            // && binds tighter than ||, so each device kind is compared only against its own
            // limit. For example, an international device at VersionDdbV7 passes, while a
            // non-international device at that version is unsupported when VersionDdbV7 is above
            // VersionDdbV6.
            var isUnsupported = isI18NDevice && definitionData.Version > DpiModuleData.VersionDdbV7 ||
                                !isI18NDevice && definitionData.Version > DpiModuleData.VersionDdbV6;

            return isUnsupported ? null :
                         new Nullable<uint>(3u);
        }

        /// <summary>
        /// Unsupported modules and records above the threshold return with the record untouched and
        /// the out flag false. The device reads run in a fixed order: count, then limits, then
        /// instances. A count read that ends through ThrowIfEnding leaves the record unchanged. A
        /// limits read that ends there happens before any item is added.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData,
            IConnection connection, out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;

            // Must check for changes so reading back correct after change to different device.
            if (!((IModuleData)owner).IsSupported)
            {
                return;
            }

            InitializationInformation initInfo = new InitializationInformation
            {
                Token = token,
                DataManager = (IDpiProcessDisplayClass)owner,
                DefinitionData = (ProcessDisplayDefinitionData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false
            };
            
            if (!((IModuleData)initInfo.DataManager).IsSupported)
            {
                return;
            }

            // This is the same threshold that GetLoadRatio uses, tested the other way round. Only
            // records that GetLoadRatio still accepts get reread from the device here.
            bool forceUpgrade = initInfo.IsInternational &&
                                initInfo.DefinitionData.Version <= DpiModuleData.VersionDdbV7 ||
                                !initInfo.IsInternational && 
                                initInfo.DefinitionData.Version <= DpiModuleData.VersionDdbV6;

            if (forceUpgrade)
            {
                var numberOfInstances = GetNumberOfInstances(initInfo);
                InitializeScaleFactorLimits(initInfo);
                InitializeProcessDisplays(initInfo, numberOfInstances);

                // Set new version.
                initInfo.DefinitionData.Version = DpiModuleData.Version1;

                updatedDataFromConnection = initInfo.UpdatedFromConnection;
            }
        }

        /// <summary>
        /// The response result is handed to the token's ThrowIfEnding before Data is used as the
        /// count.
        /// </summary>
        private byte GetNumberOfInstances(InitializationInformation initInfo)
        {
            Response<byte> response = ReadNumberOfProcessDisplayInstances(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            initInfo.Token.ThrowIfEnding(response.Result);
            return response.Data;
        }

        /// <summary>
        /// Read number of Process Display instances where this is supported.
        /// 
        /// ODVA 7-41.4
        /// </summary>
        public static Response<byte> ReadNumberOfProcessDisplayInstances(IConnection connection, byte portNumber, bool isVirtual)
        {
            // Sends the request synchronously with SendSyncIfValid, and InterpretByteRead turns
            // the reply into a Response<byte>.
            DpiMessage sendData = MessageReadNumberOfProcessDisplayInstances(portNumber, isVirtual);
            return DpiCommTranslator.InterpretByteRead(connection.SendSyncIfValid(sendData), connection);
        }

        /// <summary>
        /// Construct message to read number of Process Display instances where 
        /// this is supported.
        /// 
        /// ODVA 7-41.4
        /// </summary>
        public static DpiMessage MessageReadNumberOfProcessDisplayInstances(byte port, bool isVirtual)
        {
            // Reads attribute 1 of instance 0 in class 6, the class that ProcessCommandDpiAdapter
            // writes through attribute 0. MessageReadScaleFactorLimits differs from this only in
            // using attribute 2.
            DpiMessage sendData = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = GetMessagePath(port, isVirtual),
                ClassNumber = 6,
                InstanceNumber = 0,
                AttributeNumber = 1,
                Priority = MessagePriority.Low
            };
            return sendData;
        }

        /// <summary>
        /// The 16-bit limits are stored and the updated flag is set only after ThrowIfEnding has
        /// seen the result.
        /// </summary>
        private void InitializeScaleFactorLimits(InitializationInformation initInfo)
        {
            Response<ushort> response = ReadScaleFactorLimits(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            initInfo.Token.ThrowIfEnding(response.Result);
            initInfo.DefinitionData.ScaleFactorLimits = response.Data;
            initInfo.UpdatedFromConnection = true;
        }

        /// <summary>
        /// Read the Scale Factor Limits definition information for the Process Display class.
        /// 
        /// ODVA 7-41.5
        /// </summary>
        public static Response<ushort> ReadScaleFactorLimits(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage sendData = MessageReadScaleFactorLimits(portNumber, isVirtual);
            return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(sendData), connection);
        }

        /// <summary>
        /// Construct message to read the Scale Factor Limits definition information
        /// for the Process Display class.
        /// 
        /// ODVA 7-41.5
        /// </summary>
        public static DpiMessage MessageReadScaleFactorLimits(byte port, bool isVirtual)
        {
            DpiMessage sendData = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = GetMessagePath(port, isVirtual),
                ClassNumber = 6,
                InstanceNumber = 0,
                AttributeNumber = 2,
                Priority = MessagePriority.Low
            };
            return sendData;
        }

        /// <summary>
        /// The byte count widens to ushort. ReadInstances asks for instances 1 through the count,
        /// so a count of 0 sends no messages and adds no items.
        /// </summary>
        private void InitializeProcessDisplays(InitializationInformation initInfo, ushort numberOfProcessDisplays)
        {
            var processDisplays = new List<DpiProcessDisplayFullAllInfo>();

            // Must read all PIDs in at once because that is how the device stores each parameter
            // individually for each string and the strings are overwritten if done one at a time.
            using (var token = new TaskToken())
            {
                // The returned list replaces the empty list created above, and its items are in
                // instance order.
                processDisplays = ProcessDisplayFullDpiAdapter.ReadInstances(
                   token, initInfo.Port, initInfo.IsVirtual, 
                   initInfo.IsInternational, numberOfProcessDisplays, initInfo.Connection);
            }

            ConvertAndInitializeProcessDisplayData(initInfo, processDisplays);
        }

        /// <summary>
        /// Each instance read from the device becomes one definition item, added in order. Items
        /// already in DefinitionData.ProcessDisplays are kept, not cleared.
        /// </summary>
        private void ConvertAndInitializeProcessDisplayData(InitializationInformation initInfo,
            List<DpiProcessDisplayFullAllInfo> displayList)
        {
            foreach (DpiProcessDisplayFullAllInfo procDisp in displayList)
            {
                ProcessDisplayItemDefinitionData defData = new ProcessDisplayItemDefinitionData();

                // Set all start values in definition data indirectly using setters which update Start
                // values _and_ adjust record length for correct allocation of required known variables length.
                defData.DefaultParameterInstanceNumber = procDisp.ParameterNumber;
                defData.DefaultScalingFactorValue = procDisp.ScalingFactorValue;
                defData.DefaultCustomTextString = procDisp.CustomTextString;

                initInfo.DefinitionData.ProcessDisplays.Add(defData);
            }
        }

        public RecordInfo CreateEmptyData()
        {
            return new ProcessDisplayDefinitionData();
        }

        /// <summary>
        /// The target must implement IDpiProcessDisplayClass and the record must be a
        /// ProcessDisplayDefinitionData, or the casts throw InvalidCastException.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiProcessDisplayClass)target).DefinitionData = (ProcessDisplayDefinitionData)databaseData;
        }

        #endregion
    }
}
