namespace ZalveLia.Acf
{
    /// <summary>
    /// The root of every object of the ACF model: elements, services, factories and sessions.
    /// </summary>
    public interface IAcfPart
    {
        /// <summary>The object to lock on to change the part.</summary>
        object SyncRoot { get; }
    }
}
