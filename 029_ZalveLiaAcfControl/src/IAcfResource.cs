using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A resource of a configuration: the processing unit that runs tasks and programs.
    /// </summary>
    public interface IAcfResource : IAcfScope, IAcfSymbolicElement
    {

    }
}
