namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;
     
    /// <summary>
    /// Defines services for a collection of ResourceNetworkParameter.
    /// </summary>
    public interface IIsa5ResourceNetworkParameterCollectionProvider : IAcfServiceProviderElement
    {
        /// <summary>
        /// Provides a collection all user network parameters.
        /// This collection may be empty if the element has no child.
        /// </summary>
        IAcfCollection<IIsa5ResourceNetworkParameter> ResourceNetworkParameters { get; } 
        
        /// <summary>
        /// Creates an instance of type IIsa5ResourceNetworkParameter.
        /// </summary>
        /// <returns>A new resource network parameter object.</returns>
        IIsa5ResourceNetworkParameter CreateNetworkParameter();
    } 
}
