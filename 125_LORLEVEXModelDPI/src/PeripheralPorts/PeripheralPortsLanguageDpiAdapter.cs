/*
 * Upgrades peripheral-port language data stored below version 1.1 by reading selection texts from
 * a live connection. It also reports how much loading work older records need.
 * UpgradeDefinitionData bundles the call's inputs in an InitializationInformation and runs the
 * access-level step and then the user-set step, reporting progress before each one. The version is
 * raised to 1.1 only after both steps finish. Both steps read selection instance numbers from the
 * manager's definition data, so that data must already be set before the upgrade runs.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLanguageDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>
        /// Carries the shared state for each upgrade step. Port, IsVirtual and IsInternational are
        /// read from the manager each time, and UpdatedFromConnection collects whether any step
        /// read from the device.
        /// </summary>
        internal class InitializationInformation
        {
            public TaskToken Token { get; set; }
            public IDpiPeripheralPortsClass DataManager { get; set; }
            public PeripheralPortsLanguageData LanguageData { get; set; }
            public IConnection Connection { get; set; }
            public byte Port { get { return DataManager.Port.Number; } }
            public bool IsVirtual { get { return DataManager.IsVirtualDevice; } }
            public bool IsInternational { get { return DataManager.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings); } }
            public bool UpdatedFromConnection { get; set; }
        }
        
        #region interface IConnectionDefinitionAdapter

        /// <summary>
        /// Newer data needs less work. Version 1.1 or above gives null, version 1 up to 1.1 gives
        /// 1, and anything older gives 2.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1_1)
                return null;
            if (definitionData.Version >= DpiModuleData.Version1)
                return 1;
            return 2;
        }

        #endregion

        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;
            InitializationInformation initInfo = new InitializationInformation()
            {
                Token = token,
                DataManager = (IDpiPeripheralPortsClass) owner,
                LanguageData = (PeripheralPortsLanguageData) definitionData,
                Connection = connection,
                UpdatedFromConnection = false
            };
            // For an unsupported manager the version is left unchanged and the out flag stays
            // false.
            if (!initInfo.DataManager.IsSupported)
                return;

            if (initInfo.LanguageData.Version < DpiModuleData.Version1_1)
            {
                var actions = new System.Collections.Generic.List<Action<InitializationInformation>>();
                actions.Add(InitializeAccessLevelSelections);
                actions.Add(InitializeUserSetSelections);

                // The count is a double so the progress is a fraction: with two steps it reports 0
                // and then 0.5.
                double count = actions.Count;
                for (int i = 0; i < actions.Count; ++i)
                {
                    token.Progress.Report(i / count, string.Format(CultureInfo.CurrentCulture, Resources.SettingUpConfig, initInfo.Port));
                    actions[i](initInfo);
                }

                updatedDataFromConnection = initInfo.UpdatedFromConnection;
                // This is reached only after both steps return. If ThrowIfEnding throws in a step,
                // the data keeps its old version and is upgraded again on the next load.
                definitionData.Version = DpiModuleData.Version1_1;
            }
        }

        /// <summary>
        /// On devices with the PasswordObj support bit, access-level texts are cleared and nothing
        /// is read. Only data below version 1 re-reads them, so version-1 data keeps its stored
        /// texts.
        /// </summary>
        private static void InitializeAccessLevelSelections(InitializationInformation initInfo)
        {
            if (initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PasswordObj))
            {
                initInfo.LanguageData.AccessLevelSelections.Clear();
                return;
            }

            if (initInfo.LanguageData.Version < DpiModuleData.Version1)
            {
                var response = PeripheralPortsDefinitionDpiAdapter.ReadSelectionObjectSelections(initInfo.DataManager.DefinitionData.AccessLevelSelectionInstance, initInfo.Connection, initInfo.Port,
                    initInfo.IsVirtual, initInfo.IsInternational);
                initInfo.Token.ThrowIfEnding(response.Result);

                initInfo.LanguageData.AccessLevelSelections.Clear();
                // Clearing before AddRange replaces the old texts and does not append to them.
                initInfo.LanguageData.AccessLevelSelections.AddRange(response.Data.Values);

                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// This step does nothing on devices without the UserSets bit. Otherwise it re-reads for
        /// any data below 1.1, which is always the case when called from the upgrade.
        /// </summary>
        private static void InitializeUserSetSelections(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.UserSets))
                return;

            if (initInfo.LanguageData.Version < DpiModuleData.Version1_1)
            {
                var response = PeripheralPortsDefinitionDpiAdapter.ReadSelectionObjectSelections(initInfo.DataManager.DefinitionData.UserSetSelectionInstance, initInfo.Connection, initInfo.Port,
                    initInfo.IsVirtual, initInfo.IsInternational);
                initInfo.Token.ThrowIfEnding(response.Result);

                initInfo.LanguageData.UserSetSelections.Clear();
                initInfo.LanguageData.UserSetSelections.AddRange(response.Data.Values);

                initInfo.UpdatedFromConnection = true;
            }
        }

        #region interface IDefinitionCacheAdapter

        public RecordInfo CreateEmptyData()
        {
            return new PeripheralPortsLanguageData();
        }

        /// <summary>
        /// The record must be a PeripheralPortsLanguageData and the manager an
        /// IDpiPeripheralPortsClass, or the casts throw.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiPeripheralPortsClass) target).SetLanguageData((PeripheralPortsLanguageData) databaseData);
        }

        #endregion
    }
}
