namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// An enumerated data type.
    /// </summary>
    public interface IAcfEnumType : IAcfDataType, IAcfEnumValueCollectionProvider
    {

    }
}
