using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// The code of a POU: its language containers.
    /// </summary>
    public interface IAcfPouBody : IAcfLanguageContainerCollectionProvider
    {
        IAcfCollection<IAcfLanguageContainer> LangageContainers { get; }
        bool IsLanguageContainersInitialized();
    }
}
