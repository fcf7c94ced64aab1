namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy.Model
{
    /// <summary>
    /// Implementes interface IFeatureExceptionModel. 
    /// </summary>
    public class FeatureExceptionModel : IFeatureExceptionModel
    {
        /// <summary>
        /// Gets or sets Feature Name.
        /// </summary>
        public string FeatureName { get; set; }
    }
}
