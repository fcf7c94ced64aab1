namespace Ccw.Simulator.Enum
{
    public enum IOViewType
    {
        InputView,
        OutputView
    }
}
