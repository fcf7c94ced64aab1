namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the Isa5ConnectionParameter interface.
    /// The Isa5ConnectionParameter class represents in the ZalveLia V5 model a connection parameter.
    /// <para></para>
    /// The IIsa5ConnectionParameter interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5ConnectionConnectParameter : IIsa5OrderedElement
    {
        /// <summary>
        /// Provides access to a value that indicates a value which must be associated to this connection parameter.
        /// </summary>
        IAcfValue Value { get; set; }

        /// <summary>
        /// Provides the link between the Connection Parameter of the network and the Connection Parameter Value of the network.
        /// </summary>
        IIsa5ConnectionParameter ConnectionParameter { get; }

        /// <summary>
        /// Sets an string value as value of this connection parameter. 
        /// </summary>
        /// <remarks>
        /// The message must wall be printable, and localizable. 
        /// </remarks>
        /// <param name="value">The value to set.</param>
        void SetTextValue(string value);
    }   
}
