namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines services for a collection of ResourceTargetParameterValue.
    /// </summary>
    public interface IIsa5ResourceTargetParameterValueCollectionProvider : IAcfServiceProviderElement
    {
        /// <summary>
        /// Provides a collection all user network parameters.
        /// This collection may be empty if the element has no child.
        /// </summary>
        IAcfCollection<IIsa5ResourceTargetParameterValue> ResourceTargetParameterValues { get; }

        /// <summary>
        /// Creates an instance of type IIsa5ResourceTargetParameterValue.
        /// </summary>
        /// <returns>A new resource target parameter object.</returns>
        IIsa5ResourceTargetParameterValue CreateResourceTargetParameterValue();
    }
}
