/*
 * Builds the device-details tree shown for a device. The root is named by the manager's device
 * description and holds two leaf entries: the product series text and the firmware revision text.
 * Default assembles this tree from the manager's series number and its owner's module version.
 * GetData wraps any tree with an empty display string.
 */
using System;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    class DeviceDetailsValue : BasicChangingData<DeviceDetailsInfo, IStdDriveDeviceInfoClass>, IStdDriveDeviceDetailsValue
    {
        public DeviceDetailsValue(IDsiDeviceInfoClass manager)
            : base(manager, "DeviceDetails")
        {
        }

        public override Datum<DeviceDetailsInfo> GetData(DeviceDetailsInfo value, DateTime utcTimeStamp)
        {
            // The display string is left empty because the value is a tree of entries, not a
            // single line of text.
            return new Datum<DeviceDetailsInfo>(value, String.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Resources.DeviceInfo;
            }
        }

        public override Datum<DeviceDetailsInfo> Default
        {
            get
            {
                var childrenChain = new System.Collections.Generic.List<DeviceDetailsInfo>();

                // First, there is the product series.
                string formattedName = String.Format(CultureInfo.CurrentCulture, Resources.ProductSeries, Manager.SeriesNumber.Default.String[0]);
                childrenChain.Add(new DeviceDetailsInfo(formattedName, null));
                var ver = Manager.Owner.ModuleId.Version;
                // The minor number is padded to three digits, so version 2.5 gives "2.005" and
                // version 3.12 gives "3.012". Both parts use invariant digits, and only the
                // surrounding resource text is culture-specific.
                formattedName = String.Format(CultureInfo.CurrentCulture, Resources.FirmwareRevision, ver.Major.ToString(CultureInfo.InvariantCulture) + "." + ver.Minor.ToString("000", CultureInfo.InvariantCulture));
                childrenChain.Add(new DeviceDetailsInfo(formattedName, null));

                string name = Manager.DeviceDescription;
                DeviceDetailsInfo currentLevel = new DeviceDetailsInfo(name, childrenChain);

                // The DateTime.MinValue stamp matches the other defaults in this folder, which
                // mark a value that has not been read.
                return this.GetData(currentLevel, DateTime.MinValue);
            }
        }
    }
}
