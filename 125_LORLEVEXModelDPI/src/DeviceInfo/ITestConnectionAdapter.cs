/*
 * Sends one test message and reports the outcome as a Result.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface ITestConnectionAdapter
  {
    Result SendTest();
  }
}
