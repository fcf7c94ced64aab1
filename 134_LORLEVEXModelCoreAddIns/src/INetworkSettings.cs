/*
 * Contract for settings that supply a list of node addresses.
 */
using System.Collections.Generic;

namespace LORLEVEX.Model.Core.AddIns
{
    public interface INetworkSettings
    {
        List<NodeAddress> GetNodeAddresses();
    }
}
