using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The part of a library that holds the networks, connections and devices.
    /// </summary>
    public interface IAcfDeviceManagementLibrary : IAcfSymbolicElement, IAcfNetworkInfoCollectionProvider, IAcfNetworkCollectionProvider, IAcfConnectionInfoCollectionProvider, IAcfConnectionCollectionProvider, IAcfDeviceInfoCollectionProvider, IAcfDeviceNodeCollectionProvider
    {

    }
}
