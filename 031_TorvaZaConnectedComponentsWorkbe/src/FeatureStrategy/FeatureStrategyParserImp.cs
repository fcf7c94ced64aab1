using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy.Model;
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy
{
    /// <summary>
    /// The interface of accessing feature strategy.
    /// </summary>
    public interface IFeatureStrategyManager
    {
        /// <summary>
        /// Detects whether the feature is with supporting cip object definitions but the target is unsupported 
        /// </summary>
        /// <param name="featureName">The feature name</param>
        /// <param name="uniqueKey">The controller unique key</param>
        /// <returns>true, the feature will not be ever displayed; otherwise false</returns>
        bool IsFeatureFoundUnsupported(string featureName, string uniqueKey);

        /// <summary>
        /// Detects whether the external cip objects are supported by the target.
        /// </summary>
        /// <param name="uniqueKey">The target unique key</param>
        /// <returns>true for supported; otherwise false</returns>
        bool IsCipObjectSupportedByExternalInfo(string uniqueKey);

        /// <summary>
        /// Get all the cip object information for the specified target
        /// </summary>
        /// <param name="uniqueKey">The controller unique key</param>
        /// <returns>the list of the cip ojbect information</returns>
        List<Guid> GetCipObjects(string uniqueKey);

        /// <summary>
        /// Detects whether the specified cip object of the target is supported or not
        /// </summary>
        /// <param name="uniqueKey">The controller unique key</param>
        /// <param name="cipGuid">The cip object guid</param>
        /// <returns>true, indicates the cip onject is supported by the target; otherwise false</returns>
        bool IsCipObjectSupported(string uniqueKey, Guid cipGuid);
    }

    /// <summary>
    /// The interface of parsing CipObject.xml to provide list of uavailable compatible features and supported cip objects to specific target
    /// </summary>
    public interface IFeatureStrategyParser
    {
        /// <summary>
        /// List of unavailable compatible features with specific target
        /// </summary>
        Dictionary<string, IEnumerable<IFeatureExceptionModel>> UnsupportedFeatureDictionary { get; }

        /// <summary>
        /// List of supported cip objects
        /// </summary>
        Dictionary<string, IEnumerable<IFeatureCipObjectModel>> SupportedCipObjectDictionary { get; }
    }

}
