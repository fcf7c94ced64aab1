/*
 * Light-curtain catalog data; FirmwareVersion picks among entries sharing one catalog id.
 */
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.LightCurtain.Types.DeviceInfo
{
  public interface ILightCurtainData : IDeviceData
  {
    int FirmwareVersion { get; }
  }
}
