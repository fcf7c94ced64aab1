/*
 * Typed collection of resource network parameters; both constructors give the base class the add
 * and remove feature identifiers from Isa5DeviceManagementFeatures.
 */
using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceNetworkParameterCollection : Isa5Collection<IIsa5ResourceNetworkParameter>
    {
        #region Constructors
        public Isa5ResourceNetworkParameterCollection()
            : base(Isa5DeviceManagementFeatures.AddResourceNetworkParameter, Isa5DeviceManagementFeatures.RemoveResourceNetworkParameter)
        { }

        /// <summary>
        /// Uses the same feature identifiers as the empty constructor and also passes the given
        /// sequence to the base.
        /// </summary>
        public Isa5ResourceNetworkParameterCollection(IEnumerable<IIsa5ResourceNetworkParameter> resourceNetworkParameter)
            : base(Isa5DeviceManagementFeatures.AddResourceNetworkParameter, Isa5DeviceManagementFeatures.RemoveResourceNetworkParameter, resourceNetworkParameter)
        { }
        #endregion Constructors
    }
}
