using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An element holding configurations (a library).
    /// </summary>
    public interface IAcfConfigurationCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IAcfConfiguration> Configurations { get; }
        IAcfConfiguration CreateConfiguration();
    }
}
