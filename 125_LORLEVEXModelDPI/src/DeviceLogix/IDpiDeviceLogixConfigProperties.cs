/*
 * Wraps the writable DeviceLogix ConfigProperties value and links it to its owning DeviceLogix
 * class.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  public interface IDpiDeviceLogixConfigProperties : IWritableData<ConfigProperties>
  {
    IDpiDeviceLogixClass Manager
    {
      get;
    }
  }
}
