namespace SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo
{
    /// <summary>
    /// Terminal family by catalog prefix: 2711R is the PanelView 800, 2711C the PanelView Component.
    /// </summary>
    public enum GraphicTerminalSeries
    {
        NonPvc,
        Series_2711R,
        Series_2711C
    }
}
