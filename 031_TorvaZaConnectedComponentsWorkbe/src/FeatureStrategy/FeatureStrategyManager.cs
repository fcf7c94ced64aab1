using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy
{
    /// <summary>
    /// Implements IFeatureStrategyManager
    /// </summary>
    public class FeatureStrategyManager : IFeatureStrategyManager
    {
        /// <summary>
        /// Stores instance of FeatureStrategyManager
        /// </summary>
        private static IFeatureStrategyManager instance;

        /// <summary>
        /// Stores instance of Parser
        /// </summary>
        private IFeatureStrategyParser parser;

        /// <summary>
        /// Gets IFeatureStrategyManager instance
        /// </summary>
        public static IFeatureStrategyManager Instance
        {
            get
            {
                // A single shared instance is created on first use. Its parser, and so the parsed
                // data, are kept along with it.
                return instance ?? (instance = new FeatureStrategyManager());
            }
        }

        /// <summary>
        /// Gets IFatureStrategyParser instance
        /// </summary>
        private IFeatureStrategyParser Parser
        {
            get
            {
                return parser ?? (parser = new FeatureStrategyParser());
            }
        }

        /// <summary>
        /// Determines whether feature is in Unsupported list.
        /// </summary>
        /// <param name="featureName">feature name</param>
        /// <param name="uniqueKey">unique Key</param>
        /// <returns>True if it is unsupported otherwise false</returns>
        public bool IsFeatureFoundUnsupported(string featureName, string uniqueKey)
        {
            if (string.IsNullOrWhiteSpace(featureName) || string.IsNullOrWhiteSpace(uniqueKey))
            {
                return false;
            }

            // Feature names are compared ignoring case. Any unique key not in the table means the
            // feature is treated as supported.
            return Parser.UnsupportedFeatureDictionary.ContainsKey(uniqueKey) &&
                   Parser.UnsupportedFeatureDictionary[uniqueKey].Any(feature => feature.FeatureName.Equals(featureName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Determines whether cip object is supported by exteral information.
        /// </summary>
        /// <param name="uniqueKey">unique Key</param>
        /// <returns>returns true if supported.</returns>
        public bool IsCipObjectSupportedByExternalInfo(string uniqueKey)
        {
            if (string.IsNullOrWhiteSpace(uniqueKey))
            {
                return false;
            }

            // Only the presence of the key is checked. A key whose CipObject list is empty still
            // counts as having external information.
            if (Parser.SupportedCipObjectDictionary.ContainsKey(uniqueKey))
            {
                return true;
            }

            return false;            
        }

        /// <summary>
        /// gets list of supported cip object guid.
        /// </summary>
        /// <param name="uniqueKey">unique Key</param>
        /// <returns>returns list of guid.</returns>
        public List<Guid> GetCipObjects(string uniqueKey)
        {
            if (!IsCipObjectSupportedByExternalInfo(uniqueKey))
            {
                return new List<Guid>();
            }

            // Returns the GUIDs in the order the table lists them, and an empty list when the key
            // is blank or unknown.
            return Parser.SupportedCipObjectDictionary[uniqueKey].Select(cipObject => cipObject.CipObjectGuid).ToList();
        }

        /// <summary>
        /// Determines whether cip classs is supported.
        /// If External information is not present then default is true else refers parser info to check
        /// </summary>
        /// <param name="uniqueKey">unique Key</param>
        /// <param name="cipGuid">cip Guid</param>
        /// <returns>true if cip is supported.</returns>
        public bool IsCipObjectSupported(string uniqueKey, Guid cipGuid)
        {
            if (IsCipObjectSupportedByExternalInfo(uniqueKey))
            {
                List<Guid> cipObjects = GetCipObjects(uniqueKey);
                if (cipObjects.Any(cipGuid.Equals))
                {
                    return true;
                }

                return false;                
            }

            // When no external information exists for the key, every CIP object is treated as
            // supported.
            return true;
        }
    }
}
