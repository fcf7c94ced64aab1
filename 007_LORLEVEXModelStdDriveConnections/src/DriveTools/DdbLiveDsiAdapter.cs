/*
 * Copies device definition block data from a DnoPortInfo into a DSI module's live data, writing
 * the DPI extensions component first and then the parameters component. Both objects are tagged
 * ConfigNvsData with the port's source version and handed to SetLiveData with the caller's
 * UpdatedDataSet. Unlike the DPI path, there are no support-bit checks and no virtual parameter
 * choice.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Adapter to convert extracted DSI port information into LiveData classes.
    /// </summary>
    internal static class DdbLiveDsiAdapter
    {
        #region Methods

        /// <summary>
        /// Updates the live data for the DSI module using the DDB port information.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="portInfo">The port information.</param>
        /// <param name="updater">The updater.</param>
        public static void UpdateLiveFromDdb(IDsiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            UpdateDeviceInfoData(module, portInfo, updater);
            UpdateParametersData(module, portInfo, updater);
        }

        private static void UpdateDeviceInfoData(IDsiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            Guid driveInfoDpiComponentGuid = typeof(IDsiDpiExtensionsClass).GUID;
            var data = new DpiExtensionsLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            // This DSI path stores the user text from the user project data in the DPI extensions
            // component.
            data.UserText = portInfo.UserProjectData.UserDefinedText;

            module.DpiExtensions.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        private static void UpdateParametersData(IDsiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            Guid parameterDsiComponentGuid = typeof(IDsiParametersClass).GUID;
            var data = new ParametersLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();

            foreach (var item in portInfo.BaseParameterData.ParameterData)
            {
                SParameter param = item.Value;
                ParametersLiveItemData parameter = new ParametersLiveItemData();
                // Only the low 16 bits of the value are kept, so 0x12345 is stored as 0x2345, and
                // no link source is copied for DSI parameters.
                parameter.Value = (ushort)param.dwValue;
                // Keys are narrowed to ushort as well, so a key that wraps collides with and
                // overwrites the entry at the lower number.
                data.Parameters[(ushort)item.Key] = parameter;
            }

            module.Parameters.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }
        #endregion
    }
}
