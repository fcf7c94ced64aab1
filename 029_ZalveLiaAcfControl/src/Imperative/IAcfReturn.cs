namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A RETURN statement.
    /// </summary>
    public interface IAcfReturn : IAcfExpression
    {

    }
}
