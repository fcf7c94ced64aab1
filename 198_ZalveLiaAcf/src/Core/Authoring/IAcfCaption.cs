namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A named row or column caption.
    /// </summary>
    public interface IAcfCaption : IAcfSymbolicElement
    {
    }
}
