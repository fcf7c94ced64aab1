/*
 * Typed collection of resource network parameter values whose add and remove operations are tied
 * to the device-management features AddResourceNetworkParameterValue and
 * RemoveResourceNetworkParameterValue.
 */
using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceNetworkParameterValueCollection : Isa5Collection<IIsa5ResourceNetworkParameterValue>
    {
        public Isa5ResourceNetworkParameterValueCollection()
            :
            base(Isa5DeviceManagementFeatures.AddResourceNetworkParameterValue,
            Isa5DeviceManagementFeatures.RemoveResourceNetworkParameterValue)
        {
        }

        /// <summary>
        /// Same feature pairing as the empty constructor, with the collection filled from the given
        /// sequence.
        /// </summary>
        public Isa5ResourceNetworkParameterValueCollection(IEnumerable<IIsa5ResourceNetworkParameterValue> resourceNetworkParameterValues)
            : base(Isa5DeviceManagementFeatures.AddResourceNetworkParameterValue,
            Isa5DeviceManagementFeatures.RemoveResourceNetworkParameterValue, resourceNetworkParameterValues)
        {
        }
    }
}
