namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A task with a priority.
    /// </summary>
    public interface IAcfPrioritizedTask : IAcfTask
    {

    }
}
