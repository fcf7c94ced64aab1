using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    /// <summary>
    ///     Compare module View Model for DPI Device User Text.
    /// </summary>
    public class DpiUserTextViewModel : DpiBaseDifferenceSelection
    {
        /// <inheritdoc />
        public override bool GuiDisplayShowsEqual => string.Equals(DataGridObjects?.First().ProjectText, DataGridObjects?.First().ConfiguredText, StringComparison.Ordinal);

        /// <inheritdoc />
        public override IEnumerable<DataGridDisplayObject> DataGridObjects => GetUserText();

        /// <inheritdoc />
        public override string PropertyHeader => Resources.Compare_Property;

        /// <summary>
        ///     Constructor
        /// </summary>
        public DpiUserTextViewModel() : base(typeof(IDpiDeviceInfoClass).GUID, DeviceSources.Project, DeviceSources.Device) { }

        /// <summary>
        ///     Gets the new and pending User Text data.
        /// </summary>
        /// <returns>The data grid display object containing the information.</returns>
        private IEnumerable<DataGridDisplayObject> GetUserText()
        {
            // The real port takes precedence; the virtual record is used only when no real project
            // record exists, and at most one row is produced.
            if (ProjectRealRecord.IsNotNull())
            {
                yield return GetUserText((DeviceInfoLiveData)ProjectRealRecord, (DeviceInfoLiveData)ConfiguredRealRecord);
            }
            else if (ProjectVirtualRecord.IsNotNull())
            {
                yield return GetUserText((DeviceInfoLiveData)ProjectVirtualRecord, (DeviceInfoLiveData)ConfiguredVirtualRecord);
            }
        }

        /// <summary>
        ///     Gets the new and pending User Text data.
        /// </summary>
        /// <param name="projectDeviceInfo">The new module device information.</param>
        /// <param name="configuredDeviceInfo">The pending module device information.</param>
        /// <returns>The data grid display object containing the information.</returns>
        private DataGridDisplayObject GetUserText(DeviceInfoLiveData projectDeviceInfo,DeviceInfoLiveData configuredDeviceInfo)
        {
            // Null user text is treated as empty so a missing text and an empty one compare equal.
            string newText = projectDeviceInfo.UserText ?? string.Empty;
            string pendingText = configuredDeviceInfo.UserText ?? string.Empty;
            return new DataGridDisplayObject(Title,newText,pendingText);
        }
    }
}
