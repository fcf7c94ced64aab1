namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// Tells which breakpoint stopped the resource.
    /// </summary>
    public interface IAcfBreakEventArgs
    {
        IAcfBreakpoint Breakpoint { get; }
    }
}
