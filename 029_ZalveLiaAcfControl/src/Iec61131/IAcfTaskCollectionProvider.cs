using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An element holding tasks (a resource).
    /// </summary>
    public interface IAcfTaskCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IAcfTask> Tasks { get; }
    }
}
