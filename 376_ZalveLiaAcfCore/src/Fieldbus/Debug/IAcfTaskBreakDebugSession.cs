namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A debug session that stops a single task.
    /// </summary>
    public interface IAcfTaskBreakDebugSession : IAcfDebugSession
    {

    }
}
