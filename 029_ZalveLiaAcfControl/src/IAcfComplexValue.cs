namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A value made of several values (array or structure initial values).
    /// </summary>
    public interface IAcfComplexValue : IAcfValue
    {
        /// <summary>
        /// The values it is made of, in order.
        /// </summary>
        IAcfCollection<IAcfValue> Values { get; }
    }
}
