namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

    /// <summary>
    /// Defines services for a collection of IIsa5ResourceNetworkParameterValue.
    /// </summary>
    public interface IIsa5ResourceNetworkParameterValueCollectionProvider : IAcfServiceProviderElement
    {
        /// <summary>
        /// Provides a collection all user network parameters.
        /// This collection may be empty if the element has no child.
        /// </summary>
        IAcfCollection<IIsa5ResourceNetworkParameterValue> ResourceNetworkParameterValues { get; }

        /// <summary>
        /// Creates an instance of type IIsa5ResourceNetworkParameterValue.
        /// </summary>
        /// <returns>A new resource network parameter object.</returns>
        IIsa5ResourceNetworkParameterValue CreateResourceNetworkParameterValue();
    }
}
