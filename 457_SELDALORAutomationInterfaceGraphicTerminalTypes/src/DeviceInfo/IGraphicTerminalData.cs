using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo
{
    /// <summary>
    /// Catalog data for one graphic terminal; the series picks the default application name.
    /// </summary>
    public interface IGraphicTerminalData : IDeviceData
    {
        GraphicTerminalSeries Series { get; }
    }
}
