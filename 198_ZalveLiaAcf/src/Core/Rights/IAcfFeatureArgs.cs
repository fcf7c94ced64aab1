namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// The arguments of a feature permission check: the element, elements, file or property that
    /// the checked feature acts on.
    /// </summary>
    public interface IAcfFeatureArgs
    {
    }
}
