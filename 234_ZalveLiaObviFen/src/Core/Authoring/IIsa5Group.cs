namespace ZalveLia.ObviFen.Core.Authoring
{
    using ZalveLia.Acf.Core.Authoring;

    /// <summary>
    /// Defines the Isa5Group interface.
    /// The Isa5Network class represents in the ZalveLia V5 model a group.
    /// <para></para>
    /// The IIsa5Group interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    /// <seealso cref="ZalveLia.Acf.Control.Iec61131.IAcfConfiguration"/>
    public interface IIsa5Group : IAcfGroup
    {
        /// <summary>
        /// Provides the access to the value that indicates a group identifier.
        /// </summary>
        long GroupId { get; set; }
    }
}
