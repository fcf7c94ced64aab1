namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A breakpoint that stops when its condition holds.
    /// </summary>
    public interface IAcfConditionalBreakpoint : IAcfBreakpoint
    {

    }
}
