namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// The body type of an embedded document annex.
    /// </summary>
    public interface IAcfDocumentData
    {

    }
}
