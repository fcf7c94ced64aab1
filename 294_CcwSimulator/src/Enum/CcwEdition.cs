namespace Ccw.Simulator.Enum
{
    public enum CcwEdition
    {
        Standard, 
        Developer,
        Unknown
    }
}
