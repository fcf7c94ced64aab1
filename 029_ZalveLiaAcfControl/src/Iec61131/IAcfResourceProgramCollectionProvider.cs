using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An element holding program instances (a resource).
    /// </summary>
    public interface IAcfResourceProgramCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IAcfResourceProgram> Programs { get; }
    }
}
