namespace Ccw.Simulator.Enum
{
    public enum ControllerModeState
    {
        Program,
        Run,
        Test,
        Unknown
    }
}
