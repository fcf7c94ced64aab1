namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf;

    /// <summary>
    /// Defines the Isa5Network interface.
    /// The Isa5Network class represents in the ZalveLia V5 model a communication line.
    /// <para></para>
    /// The IIsa5Network interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary> 
    public interface IIsa5Network : IAcfNetwork2
    {
        /// <summary>
        /// Provides access to the value that indicates the network parameter values.
        /// </summary>
        IAcfCollection<IIsa5NetworkNetParameter> NetworkParameters { get; }
    }
}
