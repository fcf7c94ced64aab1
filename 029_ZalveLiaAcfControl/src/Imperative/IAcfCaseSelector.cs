namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A value or range that selects an alternative of a CASE.
    /// </summary>
    public interface IAcfCaseSelector : IAcfExpression
    {

    }
}
