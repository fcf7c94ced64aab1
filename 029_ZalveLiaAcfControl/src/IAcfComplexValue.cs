namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A value made of several values (array or structure initial values).
    /// </summary>
    public interface IAcfComplexValue : IAcfValue
    {

    }
}
