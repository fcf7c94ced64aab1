namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.Acf;

    /// <summary>
    /// Defines the Isa5Connection interface.
    /// The Isa5Subnet class represents in the ZalveLia V5 model a single subnet.
    /// <para></para>
    /// The IIsa5Connection interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5Connection : IAcfConnection,
          IAcfSymbolicElement
    { 
        /// <summary>
        /// Each item is a per-connection value that points back to its definition through
        /// ConnectionParameter and keeps an order through IIsa5OrderedElement.
        /// </summary>
        IAcfCollection<IIsa5ConnectionConnectParameter> ConnectionParameters { get; }        
    }
}
