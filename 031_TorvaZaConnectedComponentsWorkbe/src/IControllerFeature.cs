using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// Defines the base interface for the controller features
    /// </summary>
    internal interface IControllerFeature
    {
        /// <summary>
        /// The Id of the feature, the Id would be shared between different feature versions
        /// </summary>
        string Id { get; }

        /// <summary>
        /// the feature converter id that implemented to feature<->controller object information conversion.
        /// like feature data is stored in memory, but the information should be stored in controller as controller associated object.
        /// The convert performs that.
        /// This is sharable feature wide.
        /// </summary>
        string FeatureConverterId { get; }

        /// <summary>
        /// Indicates the feature whether is configurable or not
        /// </summary>
        bool IsConfigurable { get; }

        /// <summary>
        /// Enumerates the CIP objects that is supported by this feature. The returned CIPs will have the corresponding attributes supported.
        /// </summary>
        IEnumerable<Guid> CIPGuids { get; }

        /// <summary>
        /// Enumerates the target names that this feature is supported. The target names should be retrieved from SupportedDevicesManagement.GetPartnerNamesForKey API.
        /// If a feature needs to be supported on all targets, then the feature will have the AnyController as true. 
        /// </summary>
        IEnumerable<string> TargetsSupported { get; }

    }
}
