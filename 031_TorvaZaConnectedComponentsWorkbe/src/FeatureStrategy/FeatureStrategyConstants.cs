using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy
{
    /// <summary>
    /// Defines the constant values for processing FeatureStrategy parser.
    /// </summary>
    public static class FeatureStrategyConstants
    {
        // Attribute Name
        /// <summary>
        /// Gets the Name of CipObject or Feature attribute.
        /// </summary>
        public static readonly string Name = "Name";
        
        /// <summary>
        /// Gets the Name of Guid attribute.
        /// </summary>
        public static readonly string Guid = "Guid";
    }
}
