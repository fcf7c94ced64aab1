/*
 * Returns the device image registered for a catalog ID in DeviceImages.Instance, or null when
 * there is no instance or no entry for that ID.
 */
using System.Drawing;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public static class ImageProvider
    {
        public static Image GetImage(string catalogId)
        {
            if (DeviceImages.Instance != null && DeviceImages.Instance.DeviceImageMap.ContainsKey(catalogId))
            {
                return DeviceImages.Instance.GetDeviceImage(catalogId);
            }

            return null;
        }
    }
}
