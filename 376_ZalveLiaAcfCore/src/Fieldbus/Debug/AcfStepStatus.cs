namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The stepping of a breakpoint.
    /// </summary>
    public enum AcfStepStatus
    {
        Undefined,
        StepIn,
        StepOver,
        StepOut,
    }
}
