namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// Where a breakpoint stops on an SFC element.
    /// </summary>
    public enum AcfSfcBreakpointType
    {
        Activation,
        Deactivation,
        Clearing,
    }
}
