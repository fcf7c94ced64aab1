/*
 * A task user-input interface that is initialized from DpiDeviceLogixTagEditorInitData.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  public interface IDpiDeviceLogixTagEditor : ITaskUserInput
  {
    void Initialize(DpiDeviceLogixTagEditorInitData data);
  }
}
