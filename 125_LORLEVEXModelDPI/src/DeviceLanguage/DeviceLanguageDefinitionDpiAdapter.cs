using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using System.Collections.Generic;
using static LORLEVEX.Utilities.ResultExtensions;
using static LORLEVEX.Utilities.Message.MessageHelper;
using LORLEVEX.Model.StdDrive;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Connects device language definition data to the device connection and upgrades stored data
    /// older than version 1.1 by reading the supported language list from the device.
    /// </summary>
    public class DeviceLanguageDefinitionDpiAdapter : IConnectionDefinitionAdapter
    {
        #region Methods
        /// <summary>
        /// Intended to give additional load during data retrieve
        /// Only processed on load from database
        /// </summary>
        /// <param name="owner">Object that data belongs to</param>
        /// <param name="definitionData">Blank or new data, empty if new</param>
        /// <returns>Load ratio</returns>
        public UInt32? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Unsupported modules get no load ratio, matching UpgradeDefinitionData, which also
            // returns early for them.
            if (!((IModuleData)owner).IsSupported) { return null; }

            // It is modified after firmware release, load will send message to device
            if (definitionData.Version < DpiModuleData.Version1_1)
            { return 1; }

            // Data at version 1.1 or later needs no device read during load, so no extra load is
            // reported.
            return null;
        }

        /// <summary>
        /// Updates data when loaded from either database or device (definition access)
        /// </summary>
        /// <param name="token">Sequential task token</param>
        /// <param name="owner">Object that the definition data belongs to</param>
        /// <param name="definitionData">Definition data read from file/database, intended to be updated</param>
        /// <param name="connection">Connection information</param>
        /// <param name="updatedDataFromConnection">If changes are based on device connection, they will be back to  database</param>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            // Must be assigned before any early return because it is an out parameter.
            updatedDataFromConnection = false;

            InitInfo initInfo = new InitInfo
            {
                Token = token,
                Owner = (IDpiDeviceLanguageClass)owner,
                DefinitionData = (DeviceLanguageDefinitionData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false,
            };

            if (!((IModuleData)initInfo.Owner).IsSupported) { return; }

            // Initial is stored in database file, missing items will be added from device
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1_1)
            {
                // Reads the language list from the device. An InvalidAttribute reply leaves the
                // list untouched, but the version is still raised below, so the read is not
                // retried on a later load.
                InitializeSupportedLanguagesList(initInfo, token);
                updatedDataFromConnection = initInfo.UpdatedFromConnection;
                // Data is updated and should have the same version as the module
                definitionData.Version = DpiModuleData.Version1_1;
                return;
            }
        }

        public RecordInfo CreateEmptyData()
        {
            return new DeviceLanguageDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDeviceLanguageClass)target).DefinitionData = (DeviceLanguageDefinitionData)databaseData;
        }

        #region Read Language Support List

        /// <summary>
        /// Reads the supported languages over the connection. Any communication or parse failure
        /// comes back as a Response carrying only the failing Result.
        /// </summary>
        public static Response<List<StdDriveLanguage>> ReadLanguageSupportList(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage outgoing = DeviceLanguageSupportedLanguagesDpiAdapter.GetReadMessage(portNumber, isVirtual);

            OnlineResponseMessage incoming = connection.SendSyncIfValid(outgoing);
            int newIndex = 0;

            // The base DPI header is interpreted first. newIndex then points at the attribute
            // payload that TryParseData starts from.
            Result result = DpiCommTranslator.InterpretBaseDpi(incoming, ref newIndex, connection);
            if (!result.IsSuccess()) { return new Response<List<StdDriveLanguage>>(result); }

            result = DeviceLanguageSupportedLanguagesDpiAdapter.TryParseData(incoming.Data, ref newIndex, out ReadOnlyCollection<StdDriveLanguage> languages);
            if (!result.IsSuccess())
            {
                // Only parse failures attach the outgoing message to the log. Base DPI failures
                // are returned as they are.
                result.AppendOriginalMessageToLog(outgoing);
                return new Response<List<StdDriveLanguage>>(result);
            }

            return new Response<List<StdDriveLanguage>>(new List<StdDriveLanguage>(languages), DateTime.UtcNow);
        }

        private void InitializeSupportedLanguagesList(InitInfo initInfo, TaskToken token)
        {
            Response<List<StdDriveLanguage>> response = ReadLanguageSupportList(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);

            // A device that rejects the attribute has no supported list, so the stored list is
            // kept as it is and nothing is marked as updated.
            if (response.Result is DpiResult dpiResult && dpiResult.ErrorCode == DpiError.AttributeNotSupported) { return; }

            // Any other failure, or a token that is ending, stops here before the stored list is
            // cleared.
            response.Result.ThrowIfEnding(token);

            // Languages should never be updated before 1.1, and it will be updated while this function is called only
            initInfo.DefinitionData.Languages.Clear();

            foreach (StdDriveLanguage item in response.Data)
            {
                DeviceLanguageDefinitionSupportedLanguageData lang = new DeviceLanguageDefinitionSupportedLanguageData();
                lang.Language = item;
                initInfo.DefinitionData.Languages.Add(lang);
            }
            // Marks the data for writing back, because the list now comes from the device rather
            // than the file.
            initInfo.UpdatedFromConnection = true;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Bundles the arguments for a single upgrade pass. Port and IsVirtual are read from Owner
        /// each time they are used.
        /// </summary>
        internal class InitInfo
        {
            public TaskToken Token { get; set; }

            public IDpiDeviceLanguageClass Owner { get; set; }

            public DeviceLanguageDefinitionData DefinitionData { get; set; }

            public IConnection Connection { get; set; }

            public byte Port => Owner.Port.Number;

            public bool IsVirtual => Owner.IsVirtualDevice;
            
            public bool UpdatedFromConnection { get; set; }
        }

        #endregion

        #endregion
    }
}
