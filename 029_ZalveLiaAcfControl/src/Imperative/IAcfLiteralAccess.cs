namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A literal written in the code.
    /// </summary>
    public interface IAcfLiteralAccess : IAcfElementAccess
    {

    }
}
