namespace ZalveLia.ObviFen.Control.Imperative
{
    using ZalveLia.Acf.Control.Imperative;

    /// <summary>
    /// Defines the Isa5PouCall interface.
    /// The Isa5PouCall class represents in the ZalveLia V5 model an execution of a called function or function block.
    /// <para></para>
    /// The IIsa5PouCall interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    /// <seealso cref="ZalveLia.Acf.Control.Imperative.IAcfArgument"/>
    /// <seealso cref="ZalveLia.Acf.Control.Imperative.IAcfArgumentCollectionProvider"/>
    public interface IIsa5PouCall : IAcfPouCall
    {
        /// <summary>
        /// Provides access to the value that indicates if the instance must be 
        /// automatically created.
        /// </summary>
        /// <value>Return true if the instance must be automatically created; otherwise return false.</value>
        bool IsAutomaticInstance { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the box identifier.
        /// </summary>
        int BoxNumber { get; set; }
    }
}
