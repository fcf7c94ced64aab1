namespace Ccw.Simulator.Enum
{
    public enum CcwStandardLimitation
    {
        Short,
        Mid,
        Long
    }
}
