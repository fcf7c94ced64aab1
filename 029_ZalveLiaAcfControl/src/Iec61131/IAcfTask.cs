using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A task of a resource.
    /// </summary>
    public interface IAcfTask : IAcfSymbolicElement
    {

    }
}
