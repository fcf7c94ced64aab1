namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A variable that gives access to another element by its path.
    /// </summary>
    public interface IAcfAccessPath : IAcfVariable
    {

    }
}
