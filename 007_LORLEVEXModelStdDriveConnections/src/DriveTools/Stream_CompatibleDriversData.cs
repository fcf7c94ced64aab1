/*
 * Groups the required virtual devices with lists of compatible drivers keyed by an integer.
 */
using LORLEVEX.Model.DPI;
using System.Collections.Generic;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_CompatibleDriversData
  {
    public RequiredVirtualDevices requiredVirtualDevices;
    public SortedDictionary<int, List<SDriverInfo>> compatibleDrivers;
  }
}
