namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A task that runs at a fixed interval.
    /// </summary>
    public interface IAcfPeriodicTask : IAcfPrioritizedTask
    {

    }
}
