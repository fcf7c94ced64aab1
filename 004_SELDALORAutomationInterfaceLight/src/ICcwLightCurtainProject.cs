/*
 * A light-curtain project is a CCW project that also lists its devices, each pairing a device name
 * with its light-curtain catalog data.
 */
using System.Collections.Generic;
using SELDALOR.AutomationInterface.LightCurtain.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.LightCurtain.Types
{
  public interface ICcwLightCurtainProject : ICcwProject
  {
    IEnumerable<ILightCurtainProjectDeviceDetails> LightCurtainProjectDevices { get; }
  }

  public interface ILightCurtainProjectDeviceDetails
  {
    string DeviceName { get; }
    ILightCurtainData DeviceData { get; }
  }
}
