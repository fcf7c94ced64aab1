namespace Ccw.Simulator.Enum
{
    public enum IOType
    {
        Input,
        Output,
        InputOutput
    }
}
