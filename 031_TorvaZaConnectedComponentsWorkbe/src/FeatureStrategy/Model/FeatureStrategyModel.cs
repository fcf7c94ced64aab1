using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy.Model
{
    /// <summary>
    /// The models using some extend cip objects, which will not be shipped to customer side.
    /// The cip objects and features exceptions will to make targets feature never available.
    /// </summary>
    public interface IFeatureCipObjectModel
    {
        /// <summary>
        /// Names the CIP object that the guid below identifies.
        /// </summary>
        string CipObjectName { get; set; }
        Guid CipObjectGuid { get; set; }
    }

    /// <summary>
    /// List the features a target always unsupported. The exceptions will enforce targets with the features never be available.
    /// </summary>
    public interface IFeatureExceptionModel
    {
        /// <summary>
        /// A target that lists this feature name never shows the feature.
        /// </summary>
        string FeatureName { get; set; }
    }
}
