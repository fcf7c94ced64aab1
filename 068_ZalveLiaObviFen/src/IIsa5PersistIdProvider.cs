using ZalveLia.Acf;


namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Internal access to an element's persistent identifier and a way to regenerate it.
    /// </summary>
    internal interface IIsa5PersistIdProvider
    {
        /// <summary>
        /// Gets the PersistId of the element, wrapped-up as a {<see cref="AcfPersistId"/>} object.
        /// </summary>
        AcfPersistId PersistId { get; }

        /// <summary>
        /// Updates the PersistId of the element with a new random PersistId.
        /// </summary>
        void UpdatePersistId();
    }
}
