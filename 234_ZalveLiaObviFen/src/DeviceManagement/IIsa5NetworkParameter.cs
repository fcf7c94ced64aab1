namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the Isa5NetworkParameter interface.
    /// The Isa5NetworkParameter class represents in the ZalveLia V5 model a network parameter.
    /// <para></para>
    /// The IIsa5NetworkParameter interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5NetworkParameter : IAcfSymbolicElement
        , IIsa5OrderedElement
    {
        /// <summary>
        /// Provides access to a value that indicates the default value of the network parameter.
        /// </summary>
        IAcfValue DefaultValue { get; set; }    

        /// <summary>
        /// Provides access to a value that indicates the format(s) of the network's parameter values.
        /// </summary> 
        Isa5Format Format { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network parameter applies to the local network.
        /// </summary>
        bool LocalNet { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network parameter applies to the distributed network.
        /// </summary>
        bool DistributedNet { get; set; }
    }   
}
