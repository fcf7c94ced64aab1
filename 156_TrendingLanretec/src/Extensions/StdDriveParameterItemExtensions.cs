/*
 * Reads the maximum and minimum scaled values of a drive parameter as strings, handling DPI and
 * DSI parameter items the same way.
 */
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;

namespace Trending.Lanretec.Extensions
{
    internal static class StdDriveParameterItemExtensions
    {
        internal static ParameterScaledData GetScaledData(this IStdDriveParameterItem item)
        {
            var scaledData = new ParameterScaledData();

            // Items that are neither DPI nor DSI fall through, and the ParameterScaledData is
            // returned as its constructor left it.
            if (item is IDpiParameterItem)
            {
               var dpiItem = item as IDpiParameterItem;
               // Each null-conditional step yields null for Maximum or Minimum when the scaled
               // data or its Data is missing, instead of throwing.
               scaledData.Maximum = dpiItem?.MaximumScaledData?.Data?.Value.ToString();
               scaledData.Minimum = dpiItem?.MinimumScaledData?.Data?.Value.ToString();
            }
            else if (item is IDsiParameterItem)
            {
                var dsiItem = item as IDsiParameterItem;
                scaledData.Maximum = dsiItem?.MaximumScaledData?.Data?.Value.ToString();
                scaledData.Minimum = dsiItem?.MinimumScaledData?.Data?.Value.ToString();
            }
            return scaledData;
        }
    }
}
