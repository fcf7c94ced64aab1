namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Network;

    /// <summary>
    /// Defines the Isa5ResourceNetworkParameter interface.
    /// The Isa5ResourceNetworkParameter class represents in the ZalveLia V5 model a resource network parameter.
    /// <para></para>
    /// The IIsa5ResourceNetworkParameter interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5ResourceNetworkParameter : ZalveLia.Acf.IAcfSymbolicElement
        , ZalveLia.Acf.IAcfViewpointProvider
    {
        /// <summary>
        /// Provides read only access to the network info corresponding to the resource network parameter.
        /// </summary>
        IAcfNetworkInfo Info { get; }

        /// <summary>
        /// Provides the access to a value which is used to identify a network's parameter when talking with the target. 
        /// </summary>
        int OemNumber { get; set; }

        /// <summary>
        /// Provides the access to a value which indicates the damping value of a ResourceNetworkParameter.
        /// </summary>      
        string DefaultValue { get;}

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
