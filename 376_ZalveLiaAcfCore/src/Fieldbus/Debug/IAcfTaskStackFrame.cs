using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The bottom frame of a task's call stack.
    /// </summary>
    public interface IAcfTaskStackFrame : IAcfStackFrame
    {
        IAcfTask Task { get; }
    }
}
