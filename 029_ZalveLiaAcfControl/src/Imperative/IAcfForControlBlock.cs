namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// The initialisation or progress part of a FOR loop.
    /// </summary>
    public interface IAcfForControlBlock : IAcfExpression
    {

    }
}
