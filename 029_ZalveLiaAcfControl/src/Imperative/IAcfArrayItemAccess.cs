namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An access to an item of an array variable.
    /// </summary>
    public interface IAcfArrayItemAccess : IAcfVariableAccess, IAcfLeftExpressionProvider
    {

    }
}
