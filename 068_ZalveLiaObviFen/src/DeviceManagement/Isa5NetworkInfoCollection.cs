using System.Collections.Generic;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// The network kinds (network infos) of a library, one per Network row.
    /// </summary>
    public class Isa5NetworkInfoCollection : Isa5Collection<IAcfNetworkInfo>
    {
        public Isa5NetworkInfoCollection()
            : base(Isa5DeviceManagementFeatures.AddNetworkInfo, Isa5DeviceManagementFeatures.RemoveNetworkInfo)
        {
        }

        public Isa5NetworkInfoCollection(IEnumerable<IAcfNetworkInfo> networkInfos)
            : base(Isa5DeviceManagementFeatures.AddNetworkInfo, Isa5DeviceManagementFeatures.RemoveNetworkInfo, networkInfos)
        {
        }
    }
}
