namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A named group of a variable scope.
    /// </summary>
    public interface IAcfGroup : IAcfSymbolicElement
    {
    }
}
