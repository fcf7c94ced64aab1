namespace ZalveLia.Acf
{
    /// <summary>
    /// An element that holds collections of child elements and creates the parts that go in them.
    /// </summary>
    public interface IAcfCollectionProvider : IAcfElement, IAcfPartFactory
    {
    }
}
