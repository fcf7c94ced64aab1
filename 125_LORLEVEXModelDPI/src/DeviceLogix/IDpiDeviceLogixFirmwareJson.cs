/*
 * Exposes the firmware DeviceLogix JSON as a changing value, not a writable one.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  public interface IDpiDeviceLogixFirmwareJson : IChangingData<SoftwareDlxJson>
  {
    IDpiDeviceLogixClass Manager
    {
      get;
    }
  }
}
