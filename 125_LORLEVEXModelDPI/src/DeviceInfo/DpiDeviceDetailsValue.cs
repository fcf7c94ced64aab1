/*
 * Builds a device-details tree for the drive, with the family text as its root. The root has two
 * leaf children: the product series and the product revision. Values carry empty display text. The
 * default is assembled from the manager's series number default and the owning module's version,
 * not read from the device.
 */
using System.Collections.Generic;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiDeviceDetailsValue : BasicChangingData<DeviceDetailsInfo, IStdDriveDeviceInfoClass>, IStdDriveDeviceDetailsValue
    {
        public const string PathName = "DeviceDetails";

        public DpiDeviceDetailsValue(IDpiDeviceInfoClass manager)
            : base(manager, PathName)
        {
        }

        #region [ IChangingData Overloads ]

        public override Datum<DeviceDetailsInfo> GetData(DeviceDetailsInfo value, System.DateTime utcTimeStamp)
        {
            return new Datum<DeviceDetailsInfo>(value, string.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return LORLEVEX.Model.DPI.Properties.Resources.DeviceDetailsDescription; }
        }

        public override Datum<DeviceDetailsInfo> Default
        {
            get
            {
                // Uses index 0 of the series number default's String, formatted into the
                // ProductSeries resource in the current culture.
                var seriesNumber = string.Format(CultureInfo.CurrentCulture, LORLEVEX.Model.DPI.Properties.Resources.ProductSeries, Manager.SeriesNumber.Default.String[0]);
                var seriesDetailsList = new List<DeviceDetailsInfo>();
                // A null child list makes this entry a leaf.
                seriesDetailsList.Add(new DeviceDetailsInfo(seriesNumber, null));
                var version = Manager.Owner.ModuleId.Version;
                // The minor number is padded to three digits with the invariant culture, so module
                // version 2.5 becomes "2.005".
                var rev = version.Major.ToString(CultureInfo.InvariantCulture) + "." + version.Minor.ToString("000", CultureInfo.InvariantCulture);
                var productRevision = string.Format(CultureInfo.CurrentCulture, LORLEVEX.Model.DPI.Properties.Resources.ProductRevision, rev);
                seriesDetailsList.Add(new DeviceDetailsInfo(productRevision, null));

                // The root entry's children are the series and revision entries, in that order.
                var DeviceDetailsValue = new DeviceDetailsInfo(Manager.FamilyText, seriesDetailsList);
                return GetData(DeviceDetailsValue);
            }
        }

        #endregion

    }
}
