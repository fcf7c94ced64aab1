namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A named tag (a variable group) that tagged parts refer to through their TagReferences.
    /// </summary>
    public interface IAcfTag : IAcfSymbolicElement
    {
    }
}
