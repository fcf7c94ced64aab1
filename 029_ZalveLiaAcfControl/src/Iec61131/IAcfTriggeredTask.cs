namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A task that runs when its trigger rises.
    /// </summary>
    public interface IAcfTriggeredTask : IAcfPrioritizedTask
    {

    }
}
