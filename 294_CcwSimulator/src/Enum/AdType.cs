namespace Ccw.Simulator.Enum
{
    public enum AdType
    {
        Analog,
        Digital,
        Unknown
    }
}
