namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A comment box placed in graphical code.
    /// </summary>
    public interface IAcfComment : IAcfExpression
    {

    }
}
