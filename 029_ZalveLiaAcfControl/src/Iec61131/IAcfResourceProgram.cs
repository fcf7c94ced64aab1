using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A program instance of a resource, with the tasks that run it.
    /// </summary>
    public interface IAcfResourceProgram : IAcfSymbolicElement
    {
        IAcfCollection<IAcfTask> WithTasks { get; }
        IAcfPouCall PouCall { get; }
    }
}
