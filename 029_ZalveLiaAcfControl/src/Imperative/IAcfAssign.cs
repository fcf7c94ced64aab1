namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An assignment of the right expression to the left one.
    /// </summary>
    public interface IAcfAssign : IAcfLeftExpressionProvider, IAcfRightExpressionProvider
    {

    }
}
