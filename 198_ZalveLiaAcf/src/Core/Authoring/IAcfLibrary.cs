namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A library: the root element of a project's model.
    /// </summary>
    public interface IAcfLibrary : IAcfSymbolicElement
    {
    }
}
