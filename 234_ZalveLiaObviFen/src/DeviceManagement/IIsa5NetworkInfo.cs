namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf;
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// Defines the Isa5NetworkInfo interface.
    /// The Isa5NetworkInfo class represents in the ZalveLia V5 model a network info.
    /// <para></para>
    /// The IIsa5NetworkInfo interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary> 
    public interface IIsa5NetworkInfo : IAcfNetworkInfo
        , IIsa5ResourceNetworkParameterCollectionProvider
        , IIsa5VarNetParaCollectionProvider
        , IAcfServiceProviderElement
    { 
        /// <summary>
        /// Provides access to the value that indicates the network parameters.
        /// </summary>
        IAcfCollection<IIsa5NetworkParameter> NetworkParameters { get; } 

        /// <summary>
        /// Provides access to the value that indicates the connection parameters.
        /// </summary>
        IAcfCollection<IIsa5ConnectionParameter> ConnectionParameters { get; }

        /// <summary>
        /// Provides access to the value that indicates some text to insert in a documentation source.
        /// </summary>
        string MultiLineComment { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the help.
        /// </summary>
        string Help { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network can be applied to the local network.
        /// </summary>
        bool LocalNet { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network can be applied to the distributed network.
        /// </summary>
        bool DistributedNet { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network can be used for binding.
        /// </summary>
        bool UsedForBinding { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if binding are allowed through this network.
        /// </summary>
        bool BindingService { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the network must be enabled to communicate with Workbench.
        /// </summary>
        bool AllowWorkbenchCommunications { get; set; }
    }
}
