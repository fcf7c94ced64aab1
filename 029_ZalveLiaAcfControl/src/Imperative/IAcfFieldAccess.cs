namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An access to a field of a structured variable.
    /// </summary>
    public interface IAcfFieldAccess : IAcfVariableAccess, IAcfLeftExpressionProvider
    {

    }
}
