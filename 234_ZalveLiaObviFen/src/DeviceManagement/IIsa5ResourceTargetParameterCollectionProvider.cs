namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

    /// <summary>
    /// Defines services for a collection of ResourceTargetParameterValue.
    /// </summary>
    public interface IIsa5ResourceTargetParameterCollectionProvider : IAcfServiceProviderElement
    {
        /// <summary>
        /// Provides a collection all user network parameters.
        /// This collection may be empty if the element has no child.
        /// </summary>
        IAcfCollection<IIsa5ResourceTargetParameter> ResourceTargetParameters { get; }

        /// <summary>
        /// Creates an instance of type IIsa5ResourceTargetParameter.
        /// </summary>
        /// <returns>A new resource target parameter object.</returns>
        IIsa5ResourceTargetParameter CreateResourceTargetParameter();
    }
}
