using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// A target controller that the converter offers: its name as shown and its catalog data.
    /// </summary>
    public interface IDeviceCatalogItem
    {
        string Name { get; }

        IMicro800Data ControllerData { get; }
    }
}
