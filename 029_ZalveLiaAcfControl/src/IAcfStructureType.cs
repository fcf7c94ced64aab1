namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A structured data type made of fields.
    /// </summary>
    public interface IAcfStructureType : IAcfDataType, IAcfFieldCollectionProvider
    {

    }
}
