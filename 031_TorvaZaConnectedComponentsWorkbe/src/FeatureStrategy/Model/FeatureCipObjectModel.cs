using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy.Model
{
    /// <summary>
    /// Implementes interface IFeatureCipObjectModel.
    /// </summary>
    public class FeatureCipObjectModel : IFeatureCipObjectModel
    {
        /// <summary>
        /// Gets or sets CipObject Name.
        /// </summary>
        public string CipObjectName { get; set; }

        /// <summary>
        /// Gets or sets CipObject Guid.
        /// </summary>
        public Guid CipObjectGuid { get; set; }
    }
}
