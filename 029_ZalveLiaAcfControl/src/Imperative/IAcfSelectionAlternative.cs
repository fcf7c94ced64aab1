namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// One alternative of a selection statement, with its statements.
    /// </summary>
    public interface IAcfSelectionAlternative : IAcfExpression, IAcfExpressionCollectionProvider
    {

    }
}
