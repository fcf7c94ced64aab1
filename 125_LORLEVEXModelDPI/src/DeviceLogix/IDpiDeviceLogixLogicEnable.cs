/*
 * Writable logic-enable status; GetLegalValues returns the statuses that are legal for it.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.DeviceLogix;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  public interface IDpiDeviceLogixLogicEnable : IWritableData<LogicEnabledStatus>
  {
    IDpiDeviceLogixClass Manager
    {
      get;
    }

    ICollection<LogicEnabledStatus> GetLegalValues();
  }
}
