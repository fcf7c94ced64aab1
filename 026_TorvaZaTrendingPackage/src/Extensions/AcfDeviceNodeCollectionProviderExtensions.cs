/*
 * Reports whether a project exposes at least one device node.
 */
using ZalveLia.Acf.Control.Network;

namespace TorvaZa.TrendingPackage.Extensions
{
    static class AcfDeviceNodeCollectionProviderExtensions
    {
        internal static bool AnyDeviceNodes(this IAcfDeviceNodeCollectionProvider camProject)
        {
            var anyDevice = false;
            // A null provider or null DevicesNodes yields false instead of throwing, and only a
            // count above zero yields true.
            var devicesNodes = camProject?.DevicesNodes;
            if (devicesNodes != null && devicesNodes.Count > 0)
            {
                anyDevice = true;
            }
            return anyDevice;
        }
    }
}
