namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;

    /// <summary>
    /// Defines the Isa5ResourceNetworkParameterValue interface.
    /// The Isa5ResourceNetworkParameterValue class represents in the ZalveLia V5 model a resource network parameter value.
    /// <para></para>
    /// The IIsa5ResourceNetworkParameterValue interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5ResourceNetworkParameterValue : IAcfElement
    {
        /// <summary>
        /// Provides access to the resource network parameter this value belongs to.
        /// </summary>  
        IIsa5ResourceNetworkParameter ResourceNetworkParameter { get; } 

        /// <summary>
        /// Provides access to a value that indicates a value which must be associated to this network parameter.
        /// </summary>
        IAcfValue Value { get; set; }
    }
}
