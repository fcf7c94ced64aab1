/*
 * Holds DeviceLogix HLP bytes as a writable, read-only byte list.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  public interface IDpiDeviceLogixHlpData : IWritableData<ReadOnlyList<byte>>
  {
    IDpiDeviceLogixClass Manager
    {
      get;
    }
  }
}
