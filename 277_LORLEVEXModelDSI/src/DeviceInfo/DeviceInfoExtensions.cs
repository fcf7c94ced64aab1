/*
 * Builds a device's type name for display. A non-empty name in the host's app catalog data wins
 * outright. Otherwise the name is the trimmed family text, followed by the config text unless the
 * module id has multiple config codes.
 */
using System;
using System.Linq;
using System.Text;

using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DSI.HostInfo;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public static class DeviceInfoExtensions
    {
        #region IStdDriveDeviceInfoClass Extensions

        public static string GetTypeString(this IDsiDeviceInfoClass devInfo)
        {
            bool isSeries;
            // This is computed before the host lookup, but it only matters in the fallback branch.
            // There, a series id drops the config text.
            isSeries = devInfo.Node.Utility.IdHasMultipleConfigCodes(devInfo.Owner.ModuleId);

            IDsiHostInfoClass hostInfo;
            if (devInfo.Owner.Data.TryGetValue<IDsiHostInfoClass>(out hostInfo) && hostInfo.AppCatalogData.IsNotNull() && hostInfo.AppCatalogData.Name.HasContent())
            {
                return hostInfo.AppCatalogData.Name;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                if (!String.IsNullOrEmpty(devInfo.FamilyText))
                {
                    sb.Append(devInfo.FamilyText.TrimNullWhite());
                }

                if (isSeries)
                {
                    return sb.ToString();
                }
                else
                {
                    string configText = devInfo.ConfigText;
                    if (!String.IsNullOrEmpty(configText))
                    {
                        // The space is added only between the two parts. With family "A" and
                        // config "B" the result is "A B", and with no family text it is just "B".
                        if (sb.Length > 0)
                        {
                            sb.Append(" ");
                        }
                        sb.Append(configText);
                    }

                    return sb.ToString();

                }
            }
        }

        #endregion
    }
}
