namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A loop with its statements.
    /// </summary>
    public interface IAcfIterationBlock : IAcfConditional, IAcfExpressionCollectionProvider
    {

    }
}
