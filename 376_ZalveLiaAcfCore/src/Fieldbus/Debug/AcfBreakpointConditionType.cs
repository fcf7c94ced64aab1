namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// How the condition of a conditional breakpoint is read (kept by the breakpoint for whatever
    /// evaluates it).
    /// </summary>
    public enum AcfBreakpointConditionType
    {
    }
}
