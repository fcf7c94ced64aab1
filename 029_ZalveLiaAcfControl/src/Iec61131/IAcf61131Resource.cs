using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An IEC 61131 resource: its tasks and program instances.
    /// </summary>
    public interface IAcf61131Resource : IAcfResource, IAcfTaskCollectionProvider, IAcfResourceProgramCollectionProvider
    {
        bool IsGeneratingDebugInfo { get; set; }
    }
}
