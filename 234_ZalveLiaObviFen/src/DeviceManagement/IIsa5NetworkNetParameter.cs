namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the Isa5NetworkParameter interface.
    /// The Isa5NetworkParameter class represents in the ZalveLia V5 model a network parameter value.
    /// <para></para>
    /// The IIsa5NetworkParameter interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5NetworkNetParameter : IIsa5OrderedElement
    {
        /// <summary>
        /// Provides access to a value that indicates a value which must be associated to this network parameter.
        /// </summary>
        IAcfValue Value { get; set; }

        /// <summary>
        /// Provides the link between the Network Parameter of the network and the Network Parameter Value of the network.
        /// </summary>
        IIsa5NetworkParameter NetworkParameter { get; } 
    }  
}
