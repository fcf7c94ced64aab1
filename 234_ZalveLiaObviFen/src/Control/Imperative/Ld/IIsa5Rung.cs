namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    using ZalveLia.Acf.Control.Imperative.Ld;

    /// <summary>
    /// Defines the Isa5Rung interface.
    /// The Isa5Rung class represents in the ZalveLia V5 model a rung in an LD diagram.
    /// <para></para>
    /// The IIsa5Rung interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5Rung : IAcfRung
    {
        /// <summary>
        /// Provides access to the name of the rung.
        /// </summary>
        string Label { get; set; }
    }
}
