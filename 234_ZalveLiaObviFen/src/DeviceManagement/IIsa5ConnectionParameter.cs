namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the Isa5ConnectionParameter interface.
    /// The Isa5ConnectionParameter class represents in the ZalveLia V5 model a connection parameter.
    /// <para></para>
    /// The IIsa5ConnectionParameter interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5ConnectionParameter : IAcfSymbolicElement
        , IIsa5OrderedElement
    {
        /// <summary>
        /// Provides access to a value that indicates the default value of the connection parameter.
        /// </summary>
        IAcfValue DefaultValue { get; set; }

        /// <summary>
        /// Provides access to the format of the <see cref="Text"/> and <see cref="Value"/> properties.
        /// </summary>
        string Format { get; set; }

        /// <summary>
        /// Parses the specified value according to the <see cref="Type"/> and the <see cref="Format"/> properties values.
        /// </summary>
        /// <param name="value">A text value.</param>
        /// <returns>A valid value according this connection parameter definition.</returns>
        IAcfValue ParseValue(string value);

        /// <summary>
        /// Provides access to the value that indicates if the connection parameter applies to the local network.
        /// </summary>
        bool LocalNet { get; set; }

        /// <summary>
        /// Provides access to the value that indicates if the connection parameter applies to the distributed network.
        /// </summary>
        bool DistributedNet { get; set; }
    }   
}
