/*
 * Copies device definition block data held in a DnoPortInfo into the live data of a DPI module's
 * components. UpdateLiveFromDdb runs five builders in a fixed sequence: device info, rating table,
 * parameters, DeviceLogix and process display. Each builder fills a fresh live data object tagged
 * ConfigNvsData with the port's source version. It then hands that object to the matching
 * component's SetLiveData, passing the caller's UpdatedDataSet so every change lands in the same
 * set. Device info and parameters are always written, while the other three are skipped when the
 * port's support bits or data say the object is absent.
 */
using System;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.ProcessDisplay;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Adapter to convert extracted DPI DDB port information into LiveData classes.
    /// </summary>
    internal static class DdbLiveDpiAdapter
    {
        #region Methods

        /// <summary>
        /// Updates the live data for the DPI module using the DDB port information.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="portInfo">The port information.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <param name="updater">The updater.</param>
        public static void UpdateLiveFromDdb(IDpiModule module, DnoPortInfo portInfo, bool isVirtual, UpdatedDataSet updater)
        {
            // Each step reads DateTime.UtcNow on its own, so the five components can receive
            // slightly different timestamps.
            UpdateDeviceInfoData(module, portInfo, isVirtual, updater);
            UpdateRatingTableData(module, portInfo, updater);
            UpdateParametersData(module, portInfo, isVirtual, updater);
            UpdateDeviceLogixData(module, portInfo, updater);
            UpdateProcessDisplayData(module, portInfo, updater);
        }

        private static void UpdateProcessDisplayData(IDpiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            // Process display needs both the base support flag and parsed data; with either
            // missing, no SetLiveData call is made and the component's live data is left as it
            // was.
            if (!portInfo.SupportBits.HasFlag(DpiProductSupportOptions.ProcessDisplayObj))
            {
                return;
            }

            if (portInfo.ProcessDisplayData.IsNull())
            {
                return;
            }

            Guid processDisplayDpiComponentGuid = typeof(IDpiProcessDisplayClass).GUID;
            var data = new ProcessDisplayLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            // One item is built per process display instance: the scale factor is narrowed to
            // short, the parameter number to ushort, and the custom text has surrounding
            // whitespace trimmed before storage.
            data.ProcessDisplays.AddRange(portInfo.ProcessDisplayData.processDisplayInstances.Select(x => new ProcessDisplayItemLiveData()
            {
                ScalingFactorValue = (short)x.Value.nScaleFactor,
                CustomTextString = x.Value.strCustomText.Trim(),
                ParameterInstanceNumber = (ushort)x.Value.nParameterNumber,
            }));

            module.ProcessDisplay.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        private static void UpdateDeviceInfoData(IDpiModule module, DnoPortInfo portInfo, bool isVirtual, UpdatedDataSet updater)
        {
            Guid driveInfoDpiComponentGuid = typeof(IDpiDeviceInfoClass).GUID;
            var data = new DeviceInfoLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            // UserProjectData exists only on DnoPortInfo, so this step is the reason the adapter
            // takes the DNO subtype rather than DdbPortInfo.
            data.UserText = portInfo.UserProjectData.UserDefinedText;

            module.DeviceInfo.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        private static void UpdateParametersData(IDpiModule module, DnoPortInfo portInfo, bool isVirtual, UpdatedDataSet updater)
        {
            Guid parametersDpiComponentGuid = typeof(IDpiParametersClass).GUID;
            var data = new ParameterLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            // UseVirtual is true only when isVirtual is set and the port reports both the
            // TemporaryChangeableReadOnlyParameters and VirtualObjects extended flags; otherwise
            // the base parameter set is read even for a virtual request.
            bool useVirtual = portInfo.UseVirtual(isVirtual);
            var parameterData = useVirtual
                ? portInfo.VirtualBaseParameterData.ParameterData
                : portInfo.BaseParameterData.ParameterData;

            foreach (var item in parameterData)
            {
                SParameter param = item.Value;
                ParameterLiveItemData parameter = new ParameterLiveItemData();
                parameter.Value = param.dwValue;
                // A virtual parameter set carries no link source, so Link is left at its default
                // when virtual parameter data is read.
                if (!useVirtual)
                {
                    parameter.Link = (ushort)param.nSourceParameter;
                }

                // Keys are narrowed to ushort, so a key above 65535 wraps (65537 becomes 1) and a
                // later entry with the same narrowed key replaces the earlier one.
                data.Parameters[(ushort)item.Key] = parameter;
            }

            module.Parameters.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        private static void UpdateRatingTableData(IDpiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            // Rating table data is pushed only when the extended support bits advertise a rating
            // table object.
            if (!portInfo.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.RatingTableObj))
            {
                return;
            }

            Guid parametersDpiComponentGuid = typeof(IDpiRatingTableClass).GUID;
            var data = new RatingTableLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            data.RatingCode = (uint)portInfo.RatingTableData.nRatingCode;
            // The rating code is reinterpreted as uint and the options keep only their low byte,
            // so an options value of 0x1FF arrives as 0xFF.
            data.RatingOptions = (byte)portInfo.RatingTableData.nRatingOptions;

            module.RatingTable.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        private static void UpdateDeviceLogixData(IDpiModule module, DnoPortInfo portInfo, UpdatedDataSet updater)
        {
            // DeviceLogix is gated on its own extended support flag; without it, the component
            // keeps whatever live data it already had.
            if (!portInfo.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix))
            {
                return;
            }

            Guid parametersDpiComponentGuid = typeof(IDpiRatingTableClass).GUID;
            var data = new DeviceLogixLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = portInfo.GetSourceVersion();
            // The helper block's bytes are appended to the live data's DlxHlpData list.
            data.DlxHlpData.AddRange(portInfo.DlxData.dlxHlpData);

            module.DeviceLogix.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }
        #endregion
    }
}
