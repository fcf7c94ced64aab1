namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A debug session that can stop the resource.
    /// </summary>
    public interface IAcfBreakDebugSession : IAcfDebugSession
    {
        void Break();
    }
}
